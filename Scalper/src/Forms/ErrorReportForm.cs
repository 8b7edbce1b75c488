using System;
using System.Windows.Forms;

namespace Scalper.Forms
{
    /// <summary>
    /// Shown by DumpMaker after a crash: the exception and the path of the dump file written for
    /// it. The program exits once the form is closed.
    /// </summary>
    public partial class ErrorReportForm : Form
    {
        public ErrorReportForm(string fileName, Exception ex)
        {
            InitializeComponent();
            ExceptionTextBox.Text = ex != null ? ex.ToString() : string.Empty;
            FileNameTextBox.Text = fileName;
        }
    }
}
