using System.Reflection;
using System.Windows.Forms;

namespace Scalper.Forms
{
    /// <summary>
    /// Name and version of the program.
    /// </summary>
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
            VersionLabel.Text = string.Format("Версия {0}", Assembly.GetExecutingAssembly().GetName().Version);
        }
    }
}
