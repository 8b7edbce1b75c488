/*
 * Runs the auto stop-loss end to end through the shared connector and the QuikStandIn from
 * ProgramFixture. Feed saves an instrument list and polls ModulesManager's private list, through
 * Securities and Active, until the manager has taken it. AssertStop polls the connector's active
 * stop orders until exactly one matches. The test captures the account, LAST and the book first.
 * In finally it cleans up the position and stop orders, and restores the market, only if RIZ6
 * started flat with no stops. The account is restored in every case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Scalper.Components.Securities;
using Scalper.Connector;
using Scalper.Modules;
using Xunit;

namespace Tests.Program.Modules
{
    /// <summary>
    /// The auto stop-loss on SPBFUT RIZ6 (price step 10) as the program runs it: ModulesManager
    /// started as MainForm starts it, the instrument list saved through SecuritiesHelper, trades and
    /// LAST moved on the stand-in, the stop orders read from the connector's table.
    /// </summary>
    [Collection("Program")]
    public class StopLossTests
    {
        /// <summary>
        /// The terminal's QuikStandIn, shared through the Program collection; its Control commands
        /// answer "OK" on success.
        /// </summary>
        private readonly QuikStandIn quik;

        public StopLossTests(ProgramFixture fixture)
        {
            quik = fixture.Quik;
        }

        /// <summary>
        /// Shorthand for the program's shared connector, which the fixture has started and loaded.
        /// </summary>
        private static IConnectorExtend C { get { return ConnectorHelper.Connector; } }

        private static ActiveSecurity[] Securities()
        {
            // Reads the private static SecuritiesList by reflection, the instruments the manager
            // is running. ToArray copies it, so callers enumerate a snapshot.
            var list = (List<ActiveSecurity>)typeof(ModulesManager).GetField("SecuritiesList", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            return list.ToArray();
        }

        private static string[] Active()
        {
            return Securities().Select(a => a.SecCode).ToArray();
        }

        /// <summary>
        /// Saves the list as the settings window does, and again if the manager has not taken it.
        /// </summary>
        private static void Feed(params SecInfo[] list)
        {
            var helper = new SecuritiesHelper(false);
            helper.Securities.Clear();
            foreach (var s in list)
                helper.Securities.Add(s);
            // Taken means the manager's codes match the fed list in the same order; for an empty
            // list, the manager must hold no instruments.
            Func<bool> taken = () => Active().SequenceEqual(list.Select(s => s.SecCode));
            // At most three saves, each followed by a wait of up to 2 s, before the final assert
            // fails.
            for (var i = 0; i < 3 && !taken(); i++)
            {
                helper.Save();
                QuikStandIn.WaitFor(taken, 2000);
            }
            Assert.True(taken(), "ModulesManager did not take the instrument list");
        }

        /// <summary>
        /// Writes a book side in the "price:qty,price:qty" form of the book command, with invariant
        /// culture so decimals use a dot, and "-" for an empty side.
        /// </summary>
        private static string Side(IQuoteL2Item[] side)
        {
            return side.Length == 0 ? "-"
                : string.Join(",", side.Select(a => a.Price.ToString(CultureInfo.InvariantCulture) + ":" + a.Quantity.ToString(CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Polls for up to 10 s until there is exactly one active stop with the given quantity and
        /// stop price. On failure the message lists every active stop. It then checks that the
        /// order is a sell stop-limit at the given limit price.
        /// </summary>
        private static void AssertStop(SecInfo sec, int qty, decimal stopprice, decimal price)
        {
            Func<IStopOrder[]> active = () => C.getActiveStopOrders(sec);
            Assert.True(QuikStandIn.WaitFor(() => active().Length == 1 && active()[0].Quantity == qty && active()[0].StopPrice == stopprice, 10000),
                "active stop orders: " + string.Join("; ", active().Select(s => string.Format("{0} {1} {2} {3}/{4}", s.StopOrderType, s.Operation, s.Quantity, s.StopPrice, s.Price))));
            var so = active()[0];
            Assert.Equal(new object[] { StopOrderType.StopLimit, Operation.Sell, price }, new object[] { so.StopOrderType, so.Operation, so.Price });
        }

        [Fact]
        public void PlacesResizesMovesToBreakevenAndKillsTheStop()
        {
            var account = Scalper.Properties.Settings.Default.FortsAccount;
            // LAST and the book are captured before the test changes them, so finally can put them
            // back.
            var last = C.getParam<decimal>("SPBFUT", "RIZ6", SecurityParams.LAST);
            var book = C.getQuoteLevel2("SPBFUT", "RIZ6");
            var sec = new SecInfo(true) { ClassCode = "SPBFUT", SecCode = "RIZ6", AutoStopLossEnabled = true, StopType = 0, StopExpire = 0,
                ChangeStopOrderQuantity = true, KillStopOrdersWithoutQuantity = true, UseZeroStop = true,
                DeltaStopUnits = 1, DeltaStop = 10, StopSpreadUnits = 1, StopSpread = 2, PriceStopUnits = 1, PriceStop = 20, DealStepUnits = 1, DealStep = 5 };
            using (new SecuritiesCfg())
            {
                Scalper.Properties.Settings.Default.FortsAccount = "SPBFUT00ABC";
                // Computed before the try, so the cleanup in finally runs only when the test found
                // RIZ6 flat and without stop orders.
                var clean = C.getPosition(sec).Quantity == 0 && C.getActiveStopOrders(sec).Length == 0;
                try
                {
                    Assert.True(clean, "RIZ6 is not flat or has stop orders");
                    // Sets the book to bid 110490 and offer 110500, 100 each, and LAST to 110500,
                    // the entry used below.
                    Assert.Equal("OK", quik.Control("book SPBFUT RIZ6 110490:100 110500:100"));
                    Assert.Equal("OK", quik.Control("param SPBFUT RIZ6 LAST 110500"));
                    // The worker is started before Feed, since Feed waits for the manager to take
                    // the list.
                    ModulesManager.StartWorker();
                    Feed(sec);

                    // long 1 at 110500: a sell stop 10 steps below, its order 2 steps below that
                    C.SendMarketOrder(sec, Operation.Buy, 1);
                    // Worked example: with a price step of 10, the stop is 110500 − 10×10 =
                    // 110400, and its order 2×10 lower at 110380.
                    AssertStop(sec, 1, 110400, 110380);
                    // switched off and on again: its trade helper starts on the stop already there
                    var stop = C.getActiveStopOrders(sec)[0].OrderNum;
                    // An empty list makes the manager drop RIZ6; feeding it again restarts its
                    // module while the stop stays in the table.
                    Feed();
                    Feed(sec);
                    Assert.True(QuikStandIn.WaitFor(() => Securities()[0].Trade.HaveActiveChain(ChainType.NewStopOrder, stop)), "no chain for the stop order");
                    // long 2: the stop is resized, its prices kept
                    C.SendMarketOrder(sec, Operation.Buy, 1);
                    // The position grows to 2 and the same stop now has quantity 2 at the
                    // unchanged prices.
                    AssertStop(sec, 2, 110400, 110380);
                    // the terminal loses its server: the modules stop, and start again once it is back
                    Assert.Equal("OK", quik.Control("disconnect"));
                    // Losing its price subscription is taken as the sign that the modules have
                    // stopped.
                    Assert.True(QuikStandIn.WaitFor(() => !C.IsSubscribedOnPrice("SPBFUT", "RIZ6"), 5000), "the modules were not stopped");
                    Assert.Equal("OK", quik.Control("connect"));
                    // Both the connector reload and the new subscription are awaited before LAST
                    // moves.
                    Assert.True(QuikStandIn.WaitFor(() => C.IsCompleteAdding && C.IsSubscribedOnPrice("SPBFUT", "RIZ6"), 15000), "the modules were not started again");
                    // LAST 20 steps above the entry: the stop moves to the entry plus 5 steps
                    Assert.Equal("OK", quik.Control("param SPBFUT RIZ6 LAST 110700"));
                    // Worked example: 110700 is 110500 + 20×10, which reaches PriceStop; the new
                    // stop is 110500 + 5×10 = 110550, and its order 2×10 lower at 110530.
                    AssertStop(sec, 2, 110550, 110530);
                    // flat: the stop is killed
                    C.SendMarketOrder(sec, Operation.Sell, 2);
                    // Waits for both the flat position and an empty stop table.
                    Assert.True(QuikStandIn.WaitFor(() => C.getPosition(sec).Quantity == 0 && C.getActiveStopOrders(sec).Length == 0, 10000));
                }
                finally
                {
                    if (clean)
                    {
                        // Reconnects in case the test failed while the terminal was disconnected.
                        quik.Control("connect");
                        QuikStandIn.WaitFor(() => C.IsCompleteAdding);
                        // The list is emptied first, so the manager does not place new stops while
                        // they are being killed.
                        Feed();
                        foreach (var so in C.getActiveStopOrders(sec))
                            C.KillStopOrder(so.Account, so.ClassCode, so.SecCode, so.OrderNum);
                        // Any leftover position is closed with a market order on the opposite side
                        // for its full size.
                        var q = C.getPosition(sec).Quantity;
                        if (q != 0)
                            C.SendMarketOrder(sec, q > 0 ? Operation.Sell : Operation.Buy, Math.Abs(q));
                        QuikStandIn.WaitFor(() => C.getPosition(sec).Quantity == 0 && C.getActiveStopOrders(sec).Length == 0);
                        // The book is rebuilt from the captured sides only if one was read at the
                        // start.
                        if (book != null)
                            quik.Control("book SPBFUT RIZ6 " + Side(book.Bid) + " " + Side(book.Offer));
                        quik.Control("param SPBFUT RIZ6 LAST " + last.ToString(CultureInfo.InvariantCulture));
                    }
                    // The account is restored even when RIZ6 was not flat at the start.
                    Scalper.Properties.Settings.Default.FortsAccount = account;
                }
            }
        }
    }
}
