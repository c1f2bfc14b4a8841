/*
 * Sits between the form and the installer. It sets the form's opening text, runs the install on a
 * background task, and forwards status and progress to the form. Each main-text or status update
 * is also queued in the log and flushed to a dated file, so the file grows as the install runs.
 * The install run here performs only the certificate override step.
 */
using System;
using System.Threading.Tasks;

namespace TalviZo
{
    public class MainController
    {
        private MainForm _main;
        /// <summary>
        /// The date is fixed when the controller is created, so a run that passes midnight still
        /// writes to the file named for the day it started.
        /// </summary>
        private string _logFile = string.Format(@"C:\ProgramData\Quarevo\Quarevo_{0}_InstallLog.txt", DateTime.Now.ToString("yyyyMMdd"));

        public MainController(MainForm main)
        {
            _main = main;
            DisplayInitialInformation();
        }

        private void DisplayInitialInformation()
        {
            _main.FromController_ShowMainText("Click Install to Begin.");
            _main.FromController_ShowInfoText(AppHelpers.ReturnAppName());
        }

        internal void FromMain_StartInstall()
        {
            // The install runs on a task instead of the caller's thread, so every form call
            // StartInstall makes comes from that worker thread.
            Task.Factory.StartNew(() => StartInstall());
        }

        internal void StartInstall()
        {
            // Both buttons are disabled first. Only Exit is re-enabled at the end, so Install
            // cannot be started a second time.
            _main.FromController_ExitButtonEnabled(false);
            _main.FromController_InstallButtonEnabled(false);
            _main.FromController_ShowWorking();

            QuarevoLogger.AddLog(new string('*', 50));
            ToMain_ShowMainText(string.Format("Installing {0}", AppHelpers.ReturnAppName()));

            QuarevoInstaller _installer = new QuarevoInstaller(this);
            _installer.FromController_EmergencyCertificateOverride();

            ToMain_ShowMainText("Installation Complete");
            ToMain_ShowStatusText("Click Exit to Close");
            _main.FromController_HideWorking();
            _main.FromController_ExitButtonEnabled(true);
        }

        internal void ToMain_ShowMainText(string message)
        {
            _main.FromController_ShowMainText(message);
            QuarevoLogger.AddLog(string.Format("[INFO]\t{0}", message));
            QuarevoLogger.WriteLog(_logFile);
        }

        internal void ToMain_ShowStatusText(string message)
        {
            _main.FromController_ShowStatusText(message);
            QuarevoLogger.AddLog(string.Format("[INFO]\t{0}", message));
            QuarevoLogger.WriteLog(_logFile);
        }

        internal void ToMain_ShowProgress(int progress)
        {
            // Progress values are not logged, unlike the text updates.
            _main.FromController_ShowProgress(progress);
        }

        internal void FromMain_Closing()
        {
            QuarevoLogger.AddLog("[INFO]\tApplication is Exiting");
            QuarevoLogger.WriteLog(_logFile);
        }
    }
}
