using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TalviZo.Properties;
using Xunit;

// The logger's queue and the machine's paths are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TalviZo.Tests
{
    /// <summary>
    /// The jobs as the window runs them; stubs/run maps drive C: to this machine's root.
    /// </summary>
    public class MainFormTests
    {
        private const string LogFolder = @"C:\ProgramData\Quarevo";
        private const string RangerRemoteFolder = @"C:\Program Files\Silver Bullet Technology\Ranger\Ranger Remote";
        private const string Certificates = RangerRemoteFolder + @"\Certificates\";
        private const string Store = @"C:\Windows\CertStore\";

        private static string TodaysLog()
        {
            return string.Format(@"{0}\Quarevo_{1}_InstallLog.txt", LogFolder, DateTime.Now.ToString("yyyyMMdd"));
        }

        private static int[] RangerRemoteIds()
        {
            return Process.GetProcessesByName("RangerRemote").Select(p => p.Id).ToArray();
        }

        /// <summary>
        /// Clicks Install and pumps the window until Exit is enabled again.
        /// </summary>
        private static void Install(MainForm form)
        {
            form.installButton.PerformClick();
            Stopwatch watch = Stopwatch.StartNew();
            while ((form.installButton.Enabled || !form.exitButton.Enabled) && watch.Elapsed.TotalSeconds < 60)
            {
                Application.DoEvents();
            }
            Assert.True(form.exitButton.Enabled, "the install did not finish");
        }

        [Fact]
        public void StartShowsTheOpeningTexts()
        {
            using (MainForm form = new MainForm())
            {
                Assert.Equal("Click Install to Begin.", form.mainTextLabel.Text);
                Assert.Equal("TalviZo", form.infoTextLabel.Text);
            }
        }

        [Fact]
        public void ExitClosesTheWindowAndLogsOnAFreshMachine()
        {
            if (Directory.Exists(LogFolder))
                Directory.Delete(LogFolder, true);

            MainForm form = new MainForm();
            form.Show();
            form.exitButton.PerformClick();

            Assert.True(form.IsDisposed);
            Assert.Contains("[INFO]\tApplication is Exiting", File.ReadAllText(TodaysLog()));
        }

        [Fact]
        public void InstallReplacesTheCertificatesAndRestartsRangerRemote()
        {
            File.WriteAllText(Certificates + "server.pem", "old certificate");
            Process old = Process.Start(InstallComponents.RangerRemoteExe());
            int[] before = RangerRemoteIds();
            try
            {
                using (MainForm form = new MainForm())
                {
                    form.Show();
                    Install(form);

                    Assert.Equal(100, form.progressBar.Value);
                    Assert.Equal("Installation Complete", form.mainTextLabel.Text);
                    Assert.Equal("Click Exit to Close", form.statusTextLabel.Text);
                    Assert.False(form.installButton.Enabled);
                }
                foreach (string folder in new[] { Certificates, Store })
                {
                    Assert.Equal(Resources.server, File.ReadAllText(folder + "server.pem"));
                    Assert.Equal(Resources.rootCA, File.ReadAllText(folder + "rootCA.pem"));
                }
                Assert.True(old.WaitForExit(5000));
                Assert.Single(RangerRemoteIds().Except(before));
                Assert.Contains("[INFO]\tEmergency Ranger Remote Certificate Override Complete", File.ReadAllText(TodaysLog()));
            }
            finally
            {
                foreach (int id in RangerRemoteIds().Except(before.Where(id => id != old.Id)))
                {
                    Process.GetProcessById(id).Kill();
                }
            }
        }

        [Fact]
        public void InstallWithoutRangerRemoteLogsTheErrorAndStopsAtHalfway()
        {
            Directory.Move(RangerRemoteFolder, RangerRemoteFolder + ".aside");
            try
            {
                using (MainForm form = new MainForm())
                {
                    form.Show();
                    Install(form);

                    Assert.Equal(50, form.progressBar.Value);
                }
                Assert.Contains("[ERROR]\tError during Emergency Ranger Remote Certificate Override", File.ReadAllText(TodaysLog()));
            }
            finally
            {
                Directory.Move(RangerRemoteFolder + ".aside", RangerRemoteFolder);
            }
        }
    }
}
