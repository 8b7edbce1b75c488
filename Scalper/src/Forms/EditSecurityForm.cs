using System;
using System.Linq;
using System.Windows.Forms;
using Scalper.Components.Securities;
using Scalper.Connector;

namespace Scalper.Forms
{
    /// <summary>
    /// Edits the codes, lots and large order size of one instrument. The instrument is changed
    /// only by OK, which needs both codes; Cancel leaves it as it was.
    /// </summary>
    public partial class EditSecurityForm : Form
    {
        private readonly SecInfo Security;
        /// <summary>
        /// Class whose securities fill the code list, so they are not asked for twice.
        /// </summary>
        private string LoadedClassCode;

        public EditSecurityForm(SecInfo security, bool isNew)
        {
            InitializeComponent();
            Security = security;
            Text = isNew ? "Новый инструмент" : string.Format("Инструмент {0}", security.SecCode);
            ClassCodeComboBox.Text = security.ClassCode ?? string.Empty;
            SecCodeComboBox.Text = security.SecCode ?? string.Empty;
            Lots_NUD.Value = Math.Max(Lots_NUD.Minimum, Math.Min(Lots_NUD.Maximum, security.Lots));
            LargeOrder_NUD.Value = Math.Max(LargeOrder_NUD.Minimum, Math.Min(LargeOrder_NUD.Maximum, security.LargeOrder));
        }

        /// <summary>
        /// While the terminal is connected its classes and their securities are offered in the
        /// lists; otherwise the codes are only typed.
        /// </summary>
        private void EditSecurityForm_Load(object sender, EventArgs e)
        {
            if (ConnectorHelper.Connector.ConnectorState != global::Connector.ConnectorState.Connected)
            {
                return;
            }

            string[] classes = ConnectorHelper.Connector.getClassesList(TradeMode.Real);
            if (classes != null)
            {
                string text = ClassCodeComboBox.Text;
                ClassCodeComboBox.Items.AddRange(classes.ToArray<object>());
                ClassCodeComboBox.Text = text;
            }
            LoadSecurities();
        }

        private void LoadSecurities()
        {
            string classCode = ClassCodeComboBox.Text.Trim();
            if (classCode == LoadedClassCode
                || ConnectorHelper.Connector.ConnectorState != global::Connector.ConnectorState.Connected)
            {
                return;
            }

            LoadedClassCode = classCode;
            string text = SecCodeComboBox.Text;
            SecCodeComboBox.Items.Clear();
            if (classCode.Length > 0 && ClassCodeComboBox.Items.Contains(classCode))
            {
                string[] securities = ConnectorHelper.Connector.getClassSecurities(TradeMode.Real, classCode);
                if (securities != null)
                {
                    SecCodeComboBox.Items.AddRange(securities.ToArray<object>());
                }
            }
            SecCodeComboBox.Text = text;
        }

        private void ClassCodeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            LoadSecurities();
        }

        private void ClassCodeComboBox_Leave(object sender, EventArgs e)
        {
            LoadSecurities();
        }

        /// <summary>
        /// Refuses an empty class code or security code, marking the field; otherwise writes the
        /// values into the instrument and closes with OK.
        /// </summary>
        private void OkButton_Click(object sender, EventArgs e)
        {
            string classCode = ClassCodeComboBox.Text.Trim();
            string secCode = SecCodeComboBox.Text.Trim();
            errorProvider1.SetError(ClassCodeComboBox, classCode.Length == 0 ? "Необходимо указать код класса." : string.Empty);
            errorProvider1.SetError(SecCodeComboBox, secCode.Length == 0 ? "Необходимо указать код бумаги." : string.Empty);
            if (classCode.Length == 0 || secCode.Length == 0)
            {
                (classCode.Length == 0 ? ClassCodeComboBox : SecCodeComboBox).Focus();
                return;
            }

            Security.ClassCode = classCode;
            Security.SecCode = secCode;
            Security.Lots = (int)Lots_NUD.Value;
            Security.LargeOrder = (int)LargeOrder_NUD.Value;
            DialogResult = DialogResult.OK;
        }
    }
}
