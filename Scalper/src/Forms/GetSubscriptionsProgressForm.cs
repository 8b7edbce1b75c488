/*
 * Runs the order-book subscription query on a pool task and handles its answer back on the UI
 * thread, so the dialog stays responsive while the marquee bar runs. The only shared state it
 * changes is the securities list of the SecuritiesHelper passed in. On success the dialog closes
 * with OK; on error or without a connection it stays open, shows the message and offers only
 * closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Scalper.Components.Log;
using Scalper.Components.Securities;
using Scalper.Connector;

namespace Scalper.Forms
{
    /// <summary>
    /// Asks the terminal which instruments are subscribed to the order book, off the UI thread,
    /// adds those not yet in the list and closes. Closing it earlier drops the answer.
    /// </summary>
    public partial class GetSubscriptionsProgressForm : Form
    {
        private readonly SecuritiesHelper SecuritiesHelper;

        public GetSubscriptionsProgressForm(SecuritiesHelper SecuritiesHelper)
        {
            InitializeComponent();
            this.SecuritiesHelper = SecuritiesHelper;
        }

        private void GetSubscriptionsProgressForm_Shown(object sender, EventArgs e)
        {
            // With no connection, no task is started and the dialog waits for the user to close
            // it.
            if (ConnectorHelper.Connector.ConnectorState != global::Connector.ConnectorState.Connected)
            {
                ShowMessage("Нет подключения к терминалу QUIK.");
                return;
            }

            // The continuation runs on the synchronization context captured here, which is the UI
            // thread because Shown is raised on it. It also runs when the query faults, so
            // GetSubscriptionsCompleted must handle both outcomes.
            Task<List<ISecurityInfo>>.Factory.StartNew(() => ConnectorHelper.Connector.GetServerQuoteLevel2Subscriptions())
                .ContinueWith(GetSubscriptionsCompleted, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void GetSubscriptionsCompleted(Task<List<ISecurityInfo>> task)
        {
            // Once Cancel has closed the dialog it is hidden or disposed, so the answer is dropped
            // and nothing is added.
            if (IsDisposed || !Visible)
            {
                return;
            }

            if (task.IsFaulted)
            {
                // GetBaseException unwraps the AggregateException to the exception the query
                // itself threw.
                Exception ex = task.Exception.GetBaseException();
                LogHelper.ErrorException(ex.Message, ex);
                ShowMessage(ex.Message);
                return;
            }

            foreach (ISecurityInfo sec in task.Result)
            {
                // A pair matches on both class and security code. Pairs already in the list are
                // skipped, so running the import again adds no duplicates.
                if (!SecuritiesHelper.Securities.Any(a => a.ClassCode == sec.ClassCode && a.SecCode == sec.SecCode))
                {
                    SecuritiesHelper.Securities.Add(new SecInfo(true) { SecCode = sec.SecCode, ClassCode = sec.ClassCode });
                }
            }
            // Setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }

        private void ShowMessage(string message)
        {
            StatusLabel.Text = message;
            ProgressBar.Visible = false;
            CloseButton.Text = "Закрыть";
        }
    }
}
