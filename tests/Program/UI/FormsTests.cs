/*
 * Windows Forms tests that build MainForm and EditSecurityForm, reach their private designer
 * fields through Field, and drive them with clicks and settings changes. They pump messages with
 * Application.DoEvents while polling with QuikStandIn.WaitFor. Each test that changes
 * Settings.Default saves those values first, then restores and saves them in finally.
 * SecuritiesCfg puts the instrument file back, and DisposeMainForm unhooks a main window from
 * static events before disposing it. All tests share the Program collection's fixture and its
 * connector.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Scalper;
using Scalper.Components.Securities;
using Scalper.Connector;
using Scalper.Forms;
using Scalper.Properties;
using Tests.Program.Modules;
using Xunit;

namespace Tests.Program.UI
{
    /// <summary>The program's windows and the settings they rest on.</summary>
    [Collection("Program")]
    public class FormsTests
    {
        /// <summary>
        /// Gives access to the shared QuikStandIn for setting the RIZ6 book.
        /// </summary>
        private readonly ProgramFixture fixture;

        public FormsTests(ProgramFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>The stand-in's accounts and RIZ6 market, with RIZ6's orders killed on Dispose.</summary>
        private sealed class Market : Connector.ConnectorTestBase
        {
            /// <summary>
            /// Only passes the fixture to ConnectorTestBase, which does all the work.
            /// </summary>
            public Market(ProgramFixture fixture) : base(fixture)
            {
            }
        }

        /// <summary>A designer field of a form (they are private).</summary>
        internal static T Field<T>(object owner, string name)
        {
            // Looks the field up on the runtime type. A wrong name makes GetField return null, so
            // the call fails with a NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        [Fact]
        public void ColumnStateRoundTripsOntoAFreshGrid()
        {
            // Both grids get the same four columns, so names line up between source and target.
            DataGridView NewGrid()
            {
                var grid = new DataGridView();
                foreach (var name in new[] { "BUY", "PRICE", "SELL", "VOLUME" })
                    grid.Columns.Add(name, name);
                return grid;
            }

            using (var source = NewGrid())
            using (var target = NewGrid())
            {
                // Column order, width and visibility are each changed, so every part of the saved
                // state is checked.
                source.Columns["VOLUME"].DisplayIndex = 0;
                source.Columns["SELL"].DisplayIndex = 1;
                source.Columns["PRICE"].Width = 77;
                source.Columns["BUY"].Visible = false;

                // The state is read from the source grid and applied to a separate grid, so
                // nothing carries over but the state value.
                new DataGridViewColumnSelector(target).RestoreColumnState(new DataGridViewColumnSelector(source).GetColumnState());

                // Every column is matched by name and compared on display index, width and
                // visibility.
                foreach (DataGridViewColumn column in source.Columns)
                {
                    var restored = target.Columns[column.Name];
                    Assert.Equal(column.DisplayIndex, restored.DisplayIndex);
                    Assert.Equal(column.Width, restored.Width);
                    Assert.Equal(column.Visible, restored.Visible);
                }
            }
        }

        /// <summary>
        /// Disposes a main window and drops the handlers it leaves on the settings and on the
        /// securities list (the program closes it only on exit); later changes would reach it.
        /// </summary>
        internal static void DisposeMainForm(MainForm form)
        {
            // CreateDelegate builds a delegate on the form's own handler method. Delegates with
            // the same target and method compare equal, so -= removes the one the form added.
            Settings.Default.PropertyChanged -= (PropertyChangedEventHandler)Delegate.CreateDelegate(typeof(PropertyChangedEventHandler), form, "Default_PropertyChanged");
            // Reads the static event's backing field by reflection; it is null when nothing is
            // subscribed, which the ?. and ?? below turn into an empty sequence.
            var handlers = (Delegate)typeof(SecuritiesHelper).GetField("SecuritiesListChanged", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            // Only handlers whose target is this form are removed, so other windows' handlers
            // stay.
            foreach (var handler in handlers?.GetInvocationList().Where(h => h.Target == form) ?? Enumerable.Empty<Delegate>())
                SecuritiesHelper.SecuritiesListChanged -= (EventHandler<SecuritiesListChangedEventArgs>)handler;
            form.Dispose();
        }

        /// <summary>AutoConfig fills the accounts only while each still equals its default.</summary>
        [Fact]
        public void AccountDefaultsAreThePlaceholders()
        {
            // Compares the defaults declared in the settings table, not the current values, which
            // earlier tests or runs may have changed.
            var properties = Settings.Default.Properties;
            Assert.Equal("NL0000000000", properties.GetDefault<string>("Account"));
            Assert.Equal("11111", properties.GetDefault<string>("ClientCode"));
            Assert.Equal("SPBFUT000000", properties.GetDefault<string>("FortsAccount"));
        }

        /// <summary>
        /// The default window position (-1, -1) centres the main window; the rows menu sets
        /// DOMRowsNum, and the book's rows follow it both ways.
        /// </summary>
        [Fact]
        public void MainFormIsCentredAndItsRowsFollowTheRowsMenu()
        {
            var savedRows = Settings.Default.DOMRowsNum;
            var savedPosition = Settings.Default.Win_StartPosition;
            // Sets the position to the declared default by converting its string form with the
            // invariant culture.
            Settings.Default.Win_StartPosition = (Point)TypeDescriptor.GetConverter(typeof(Point))
                .ConvertFromInvariantString(Settings.Default.Properties.GetDefault<string>("Win_StartPosition"));
            var form = new MainForm();
            try
            {
                Assert.Equal(FormStartPosition.CenterScreen, form.StartPosition);

                // The book's row list that the grid is bound to.
                var rows = Field<BindingList<DGV_Row>>(form, "Rows");
                // The menu items carry their row count as an int in Tag.
                var items = Field<ToolStripMenuItem>(form, "LinesMenuItem").DropDown.Items.Cast<ToolStripMenuItem>().ToList();
                // the largest count adds rows, the smallest then removes them
                foreach (var item in new[] { items.Last(), items.First() }.Where(i => (int)i.Tag != savedRows))
                {
                    item.PerformClick();
                    Assert.Equal((int)item.Tag, Settings.Default.DOMRowsNum);
                    Assert.Equal((int)item.Tag, rows.Count);
                    // After each click, only the clicked item has an image.
                    Assert.Equal(new[] { item }, items.Where(i => i.Image != null));
                }
            }
            finally
            {
                // Values are restored before Save, so the test's values are not written to the
                // user's settings.
                Settings.Default.Win_StartPosition = savedPosition;
                Settings.Default.DOMRowsNum = savedRows;
                Settings.Default.Save();
                DisposeMainForm(form);
            }
        }

        /// <summary>Меню › Справка opens UserGuide.pdf beside the program.</summary>
        [Fact]
        public void TheUserGuideShipsBesideTheProgram()
        {
            // The guide is looked up in the folder of the assembly that holds MainForm.
            Assert.True(System.IO.File.Exists(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "UserGuide.pdf")));
        }

        [Fact]
        public void EditSecurityFormRefusesAnEmptyCode()
        {
            var security = new SecInfo(true);
            using (var form = new EditSecurityForm(security, true))
            {
                // The form is shown so its controls are created and the button click runs its
                // handler.
                form.Show();
                var classCode = Field<ComboBox>(form, "ClassCodeComboBox");
                var secCode = Field<ComboBox>(form, "SecCodeComboBox");
                var ok = Field<Button>(form, "OkButton");
                classCode.Text = "SPBFUT";
                // A code of only a space counts as empty and must be refused.
                secCode.Text = " ";
                Field<NumericUpDown>(form, "Lots_NUD").Value = 5;

                ok.PerformClick();
                // A refused click leaves the SecInfo untouched: the codes stay null and Lots keeps
                // 1, although the box says 5.
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                Assert.Null(security.ClassCode);
                Assert.Null(security.SecCode);
                Assert.Equal(1, security.Lots);
                // The error is set on the instrument box, not on the class box.
                Assert.NotEqual(string.Empty, Field<ErrorProvider>(form, "errorProvider1").GetError(secCode));

                secCode.Text = "RIZ6";
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(new[] { "SPBFUT", "RIZ6" }, new[] { security.ClassCode, security.SecCode });
                Assert.Equal(5, security.Lots);
            }
        }

        /// <summary>
        /// A start selects the instrument saved at exit and checks "Таблица" by the panel's
        /// setting; the position box, the title and the result box follow the current instrument,
        /// and the book is formatted without one once the list is emptied.
        /// </summary>
        [Fact]
        public void MainFormStartsOnTheSavedInstrumentAndFollowsIt()
        {
            var saved = new object[] { Settings.Default.SelectedSecurity, Settings.Default.SecuritiesPanelVisible, Settings.Default.CheckUpdate };
            MainForm form = null;
            // The try sits inside the using, so finally restores settings and disposes the form
            // before SecuritiesCfg puts the file back.
            using (new SecuritiesCfg())
            try
            {
                var list = new SecuritiesHelper(false);
                list.Securities.Clear();
                list.Securities.Add(new SecInfo(true) { ClassCode = "SPBFUT", SecCode = "RIZ6" });
                list.Securities.Add(new SecInfo(true) { ClassCode = "TQBR", SecCode = "SBER" });
                // The list is saved before the form is built, so the form starts on it.
                list.Save(true);
                // SBER is the second item, so selecting it cannot come from just picking the
                // first.
                Settings.Default.SelectedSecurity = "SBER";
                Settings.Default.SecuritiesPanelVisible = false;
                Settings.Default.CheckUpdate = false;
                form = new MainForm();
                form.Show();
                // Pumps messages so work posted during loading and showing has run before the
                // asserts.
                Application.DoEvents();

                var current = (SecInfo)Field<BindingSource>(form, "SecuritiesBindingSource").Current;
                Assert.Equal("SBER", current.SecCode);
                Assert.False(Field<ToolStripMenuItem>(form, "SecPanelShow_ToolStripMenuItem").Checked);
                // Changing Quantity on the current item must reach the box and the title through
                // binding.
                current.Quantity = 7;
                Assert.Equal(new[] { "7", current.Title }, new[] { Field<AdvanceTextBox>(form, "QuantityTextBox").Text, form.Text });
                var result = Field<AdvanceTextBox>(form, "ResultInPointsTextBox");
                // The result box must lie fully inside its parent's client area.
                Assert.True(result.Parent.ClientRectangle.Contains(result.Bounds));

                var book = Field<DataGridView>(form, "DOM_DataGridView");
                // Waits, while pumping messages, until some book row has a volume, which shows
                // market data reached the rows.
                Assert.True(QuikStandIn.WaitFor(() => { Application.DoEvents(); return Field<BindingList<DGV_Row>>(form, "Rows").Any(r => r.VOLUME > 0); }));
                // Saving an empty list from another helper reaches the form through the
                // list-changed event.
                list.Securities.Clear();
                list.Save();
                Application.DoEvents();
                Assert.Null(Field<BindingSource>(form, "SecuritiesBindingSource").Current);
                // With no current instrument, every cell must still yield a formatted value.
                foreach (DataGridViewRow row in book.Rows)
                    foreach (DataGridViewCell cell in row.Cells)
                        Assert.NotNull(cell.FormattedValue);
            }
            finally
            {
                Settings.Default.SelectedSecurity = (string)saved[0];
                Settings.Default.SecuritiesPanelVisible = (bool)saved[1];
                Settings.Default.CheckUpdate = (bool)saved[2];
                Settings.Default.Save();
                if (form != null)
                    DisposeMainForm(form);
            }
        }

        /// <summary>
        /// With "Свои заявки видны всегда" on and more levels than half the rows, each side keeps
        /// the rows with own and stop orders first, then the best prices. With it off, a stop row
        /// between two levels takes its place in the ladder.
        /// </summary>
        [Fact]
        public void AlwaysShownOwnOrdersKeepTheBestPricesAndTheStopRow()
        {
            var settings = Settings.Default;
            // The five settings the test changes are kept for the finally block.
            var saved = new object[] { settings.SelectedSecurity, settings.CheckUpdate, settings.DOMRowsNum, settings.DOMDisperse, settings.DOMAlwaysShowOwnOrders };
            MainForm form = null;
            using (new SecuritiesCfg())
            using (new Market(fixture))
            try
            {
                var list = new SecuritiesHelper(false);
                list.Securities.Clear();
                list.Securities.Add(new SecInfo(true) { ClassCode = "SPBFUT", SecCode = "RIZ6" });
                list.Save(true);
                settings.SelectedSecurity = "RIZ6";
                settings.CheckUpdate = false;
                // Ten rows give five per side, fewer than the twelve levels set on each side
                // below.
                settings.DOMRowsNum = 10;
                settings.DOMDisperse = false;
                settings.DOMAlwaysShowOwnOrders = true;
                // Worked example: offsets 0 to 110 in steps of 10 give bids 110490 down to 110380
                // and offers 110500 up to 110610, 5 lots each.
                var levels = Enumerable.Range(0, 12).Select(i => i * 10);
                Assert.Equal("OK", fixture.Quik.Control("book SPBFUT RIZ6 " + string.Join(",", levels.Select(d => (110490 - d) + ":5"))
                    + " " + string.Join(",", levels.Select(d => (110500 + d) + ":5"))));
                form = new MainForm();
                form.Show();
                // Places a manual buy stop-limit on RIZ6; the asserts below find its row at
                // 110540.
                ConnectorHelper.Connector.NewStopOrder(list.Securities[0], StopOrderType.StopLimit, Operation.Buy, TransOwner.Manual, "", 110550, 110540, 0, 1, false);

                var rows = Field<BindingList<DGV_Row>>(form, "Rows");
                // Prices of the rows of one side, sorted ascending, so the order of rows in the
                // grid does not matter.
                decimal[] Side(RowType type) { return rows.Where(r => r.ROW_TYPE == type).Select(r => r.PRICE).OrderBy(p => p).ToArray(); }
                var offers = new decimal[] { 110500, 110510, 110520, 110530, 110540 };
                // Waits until the sell side shows the five best offers and a stop row exists; the
                // message lists the sell prices seen.
                Assert.True(QuikStandIn.WaitFor(() => { Application.DoEvents(); return Side(RowType.Sell).SequenceEqual(offers) && rows.Any(r => r.STOP_VOLUME != 0); }),
                    "offers " + string.Join(" ", Side(RowType.Sell)));
                Assert.Equal(new decimal[] { 110450, 110460, 110470, 110480, 110490 }, Side(RowType.Buy));
                // Exactly one row has a stop volume, and it is the 110540 offer, which is within
                // the five best here.
                Assert.Equal(110540, rows.Single(r => r.STOP_VOLUME != 0).PRICE);

                settings.DOMAlwaysShowOwnOrders = false;
                // The new book leaves a gap between offers 110510 and 110550, where the stop price
                // 110540 falls.
                Assert.Equal("OK", fixture.Quik.Control("book SPBFUT RIZ6 110490:5,110480:5 110500:5,110510:5,110550:5,110560:5"));
                // Descending ladder with 110540 between 110510 and 110550, taking its place among
                // the levels.
                var ladder = new decimal[] { 110560, 110550, 110540, 110510, 110500, 110490, 110480 };
                // Rows priced zero are left out, so only priced rows are compared with the ladder.
                Assert.True(QuikStandIn.WaitFor(() => { Application.DoEvents(); return rows.Select(r => r.PRICE).Where(p => p > 0).SequenceEqual(ladder); }),
                    "ladder " + string.Join(" ", rows.Select(r => r.PRICE)));
            }
            finally
            {
                settings.SelectedSecurity = (string)saved[0];
                settings.CheckUpdate = (bool)saved[1];
                settings.DOMRowsNum = (int)saved[2];
                settings.DOMDisperse = (bool)saved[3];
                settings.DOMAlwaysShowOwnOrders = (bool)saved[4];
                // Values are restored before Save, so the test's values are not written to the
                // user's settings.
                settings.Save();
                if (form != null)
                    DisposeMainForm(form);
            }
        }
    }
}
