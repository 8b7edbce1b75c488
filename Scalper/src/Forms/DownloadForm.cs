/*
 * Fills the dialog from a LastVersion value in the constructor and keeps that value, so the link
 * handler opens the same Url the link shows; a failure to open it is logged and reported in a
 * warning box rather than thrown.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Scalper.Components;
using Scalper.Components.Log;

namespace Scalper.Forms
{
    /// <summary>
    /// Tells about a newer version: its number, its description and a link to download it.
    /// </summary>
    public partial class DownloadForm : Form
    {
        /// <summary>
        /// Kept because the click handler reads Url again after construction.
        /// </summary>
        private readonly LastVersion VersionInfo;

        public DownloadForm(LastVersion VersionInfo)
        {
            InitializeComponent();
            this.VersionInfo = VersionInfo;
            VersionLabel.Text = string.Format("Доступна новая версия программы: {0}", VersionInfo.Version);
            DescriptionTextBox.Text = VersionInfo.Description;
            DownloadLinkLabel.Text = VersionInfo.Url;
        }

        private void DownloadLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Process.Start(VersionInfo.Url);
                // Reached only if Process.Start threw nothing, so a failed attempt leaves the link
                // unvisited.
                DownloadLinkLabel.LinkVisited = true;
            }
            catch (Exception ex)
            {
                LogHelper.WarnException(ex.Message, ex);
                MessageBox.Show(this, ex.Message, "Не удалось открыть ссылку", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
