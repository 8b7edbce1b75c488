/*
 * Starts the application at most once per mutex name, computed from the startup path. The first
 * instance upgrades saved settings, sends unhandled exceptions to the dump handler and runs the
 * main form; a later one only shows a message. ConfigPath finds, and creates if needed, the
 * per-user folder other code such as HotKeysHelper uses for its files.
 */
using System;
using System.Configuration;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Scalper.Components;
using Scalper.Components.DumpMaker;
using Scalper.Components.Log;
using Scalper.Forms;

namespace Scalper
{
    static class Program
    {

        /// <summary>
        /// Computed again on every read, including the directory check and creation.
        /// </summary>
        public static string ConfigPath
        {
            get
            {
                return GetConfigPath();
            }
        }

        [STAThread]
        static void Main(string[] args)
        {

            bool firstApplicationInstance;
            // The out flag is true only when this call created the named mutex, which is what
            // tells the first instance apart.
            using (Mutex mutex = new Mutex(true, Crypt.getMd5Hash(Application.StartupPath), out firstApplicationInstance))
            {
                if (firstApplicationInstance)
                {
                    mutex.ReleaseMutex(); //This is needed to allow proper disposal when using the using statement.
                    UpgradeSettingsIfRequired();
                    
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    // ThrowException must be set before any form exists; it keeps UI-thread
                    // exceptions from being swallowed, so they reach the AppDomain handler
                    // registered next.
                    Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
                    AppDomain.CurrentDomain.UnhandledException += DumpMaker.CurrentDomain_UnhandledException;

                    Application.Run(new MainForm());
                }
                else
                {
                    MessageBox.Show("Приложение уже запущено.");
                }
            }
            
        }

        /// <summary>
        /// Takes the folder holding the per-user config file and returns its parent, one level up.
        /// On any failure it logs, requests exit and returns the empty string.
        /// </summary>
        private static string GetConfigPath()
        {
            string dir = string.Empty;
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
                dir = Directory.GetParent(Path.GetDirectoryName(config.FilePath)).ToString();
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
            }
            catch (Exception e)
            {
                LogHelper.ErrorException(e.Message, e);
                Application.Exit();
            }
            return dir;
        }

        /// <summary>
        /// Upgrade pulls settings forward from an earlier version; clearing CallUpgrade and saving
        /// keeps this from repeating on later starts.
        /// </summary>
        public static void UpgradeSettingsIfRequired()
        {
            if (Scalper.Properties.Settings.Default.CallUpgrade)
            {
                Scalper.Properties.Settings.Default.Upgrade();
                Scalper.Properties.Settings.Default.CallUpgrade = false;
                Scalper.Properties.Settings.Default.Save();
            }
        }
    }
}
