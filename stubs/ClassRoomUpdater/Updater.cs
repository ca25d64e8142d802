// Stand-in for the ClassRoomUpdater library that 002_iClass calls: while monitoring, uc_Updater reads
// the newest version from the update address in the program's config (appSettings "UpdateUrl"; no
// address: no check) and reports an update when it is newer than the running program's version.
// Form1 is the window that shows one uc_Updater and hands the calls to it.
using System;
using System.Configuration;
using System.Drawing;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

namespace ClassRoomUpdater
{
    public class uc_Updater : UserControl
    {
        private readonly Label lblVersions = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Timer timer = new Timer { Interval = 300000 };
        private readonly Version installed = Assembly.GetEntryAssembly()?.GetName().Version ?? new Version(0, 0);

        public uc_Updater()
        {
            Controls.Add(lblVersions);
            timer.Tick += (s, e) => CheckForUpdate();
            ShowVersions("unknown");
        }

        public bool IsUpdateAvailable { get; set; }

        public void initMonitoring(bool start)
        {
            timer.Enabled = start;
            if (start)
            {
                CheckForUpdate();
            }
        }

        private async void CheckForUpdate()
        {
            string address = ConfigurationManager.AppSettings["UpdateUrl"];
            if (string.IsNullOrEmpty(address))
            {
                return;
            }
            try
            {
                using (var client = new WebClient())
                {
                    Version newest = Version.Parse((await client.DownloadStringTaskAsync(address)).Trim());
                    IsUpdateAvailable = newest > installed;
                    ShowVersions(newest.ToString());
                }
            }
            catch (Exception)
            {
                // Unreachable or unreadable: the next check tries again.
            }
        }

        private void ShowVersions(string newest)
        {
            lblVersions.Text = "Installed version: " + installed + Environment.NewLine + "Newest version: " + newest;
        }
    }

    public class Form1 : Form
    {
        private readonly uc_Updater updater = new uc_Updater { Dock = DockStyle.Fill };

        public Form1()
        {
            Text = "Update";
            ClientSize = new Size(480, 160);
            Controls.Add(updater);
        }

        public bool IsUpdateAvailable => updater.IsUpdateAvailable;

        public void initMonitoring(bool start) => updater.initMonitoring(start);

        public void StopMonitoring() => updater.initMonitoring(false);
    }
}
