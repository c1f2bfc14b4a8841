/*
 * Carries out install steps, each wrapped in InstallHelpers.RunWithReporting so progress and
 * errors reach the controller and the log. The certificate override stages certificate files,
 * stops the running remote process, copies the certificates into its program folder, runs the
 * removal and add scripts in order, and starts the executable again if it is not running. The
 * other private steps unpack, run and register installers and controls, apply registry settings,
 * and remove staged files. They all use the paths in InstallComponents, and each writes its files
 * before running or registering them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace TalviZo
{
    public class QuarevoInstaller
    {
        private MainController _controller;

        public QuarevoInstaller(MainController controller)
        {
            _controller = controller;
        }

        internal void FromController_StartInstall()
        {
            try
            {
                InstallHelpers.RunWithReporting(50, 100, _controller, InstallRangerRemoteSecure, "Installing Ranger Remote Secure");
            }
            catch (Exception ex)
            {
                InstallHelpers.ReportError("[ERROR]\tUnidentified Error During Install", ex.Message);
            }
        }

        internal void FromController_EmergencyCertificateOverride()
        {
            // RunWithReporting already catches exceptions from the step and from its progress
            // calls, so this outer catch sees only errors raised while that error is being logged.
            try
            {
                InstallHelpers.RunWithReporting(50, 100, _controller, EmergencyCertificateOverride, "Emergency Ranger Remote Certificate Override");
            }
            catch (Exception ex)
            {
                InstallHelpers.ReportError("[ERROR]\tUnidentified Error During Install", ex.Message);
            }
        }

        internal void EmergencyCertificateOverride()
        {
            // The staging folder must exist before writing, because WriteFiles skips files whose
            // folder is missing, and the copy below would then fail.
            if (!Directory.Exists(InstallComponents.InstallPath))
            {
                Directory.CreateDirectory(InstallComponents.InstallPath);
            }
            InstallHelpers.WriteFiles(InstallComponents.RangerCertificates);

            // Kill Ranger Remote Secure
            foreach (Process process in Process.GetProcesses())
            {
                // The running service is killed, and waited on, before copying so its certificate
                // files are no longer held open and can be overwritten.
                if (process.ProcessName.StartsWith("RangerRemote"))
                {
                    // Kill throws for a process that has already exited or cannot be ended, and
                    // that exception aborts the whole step, which RunWithReporting then logs.
                    process.Kill();
                    process.WaitForExit();
                    process.Close();
                }
            }
            // If this folder does not exist, File.Copy throws and the scripts and the restart
            // below are skipped.
            string programCertificatesPath = AppHelpers.GetProgramFiles() + "Silver Bullet Technology\\Ranger\\Ranger Remote\\Certificates\\";
            // Copy New Certificates to the Ranger Remote Certificates Directory
            foreach (string file in InstallComponents.RangerCertificates.Keys)
            {
                // Copies by file name only, with overwrite enabled, so the staged files replace
                // any same-named certificates already there.
                File.Copy(file, programCertificatesPath + Path.GetFileName(file), true);
            }
            // Remove Certificates from the Windows Store then Add New Certificates 
            foreach (string certificateManagementApp in InstallComponents.RangerCertificateAddRemove)
            {
                // Each script runs with the /S switch and is waited on, so adding starts only
                // after removal has finished. A missing script throws and skips the restart.
                InstallHelpers.RunExeFile(programCertificatesPath + certificateManagementApp);
            }
            // Start Ranger Remote Secure
            bool okayToStart = true;
            // Processes are scanned again, so the executable is started only if no process with
            // exactly this name is running.
            foreach (Process process in Process.GetProcesses())
            {
                if (process.ProcessName == "RangerRemote")
                {
                    okayToStart = false;
                    break;
                }
            }
            if (okayToStart)
            {
                try
                {
                    Process.Start(InstallComponents.RangerRemoteExe()).Dispose();
                }
                catch
                {
                    // A failed start only goes into the log queue. The step still reports
                    // completion and the progress bar still reaches its end value.
                    QuarevoLogger.AddLog("[ERROR]\tFailed to Start Ranger Remote");
                }
            }
        }

        private void Uninstall()
        {
            if (InstallComponents.NeedToInstallRangerFiles())
            {
                // PromptUninstall may show message boxes, so this step waits until the user
                // answers them.
                QuarevoUninstaller.PromptUninstall();
            }
            else
            {
                QuarevoLogger.AddLog("[INFO]\tUninstall Skipped");
            }
        }

        private void UnpackComponents()
        {
            // The staging folder is created first because WriteFiles skips entries whose folder is
            // missing.
            if (!Directory.Exists(InstallComponents.InstallPath))
            {
                Directory.CreateDirectory(InstallComponents.InstallPath);
            }
            InstallHelpers.WriteFiles(InstallComponents.AlternatiffInstallers);
            InstallHelpers.WriteFiles(InstallComponents.ProgramsZiptraceInstallers);
            InstallHelpers.WriteFiles(InstallComponents.DesktopLinkInstallers);
        }

        private void InstallAlternatiff()
        {
            // Each MSI runs in dictionary order and is waited on. A missing MSI throws before the
            // control files below are written.
            foreach (string file in InstallComponents.AlternatiffInstallers.Keys)
            {
                InstallHelpers.RunMsiFile(file);
            }
            // These are written after the MSIs because WriteFiles needs the target folder, which
            // those installers are expected to create.
            InstallHelpers.WriteFiles(InstallComponents.AlternatiffFiles);
        }

        private void RegisterAlternatiff()
        {
            InstallHelpers.RegisterFile(InstallComponents.AlternatiffOcxFile());
        }

        private void ProgramFilesZiptraceInstall()
        {
            if (Directory.Exists(InstallComponents.UserZiptracePath))
            {
                foreach (string file in InstallComponents.UserZiptraceFiles)
                {
                    // The per-user controls are deregistered before their folder is renamed to
                    // .OLD. Directory.Move throws if a folder with the .OLD name already exists,
                    // which aborts the step.
                    InstallHelpers.DeRegisterFile(file);
                }
                Directory.Move(InstallComponents.UserZiptracePath, InstallComponents.UserZiptracePath + ".OLD");
            }
            if (Directory.Exists(InstallComponents.ProgramsZiptracePath))
            {
                // The old Program Files copy is deleted recursively, so the installers below start
                // from an empty folder.
                Directory.Delete(InstallComponents.ProgramsZiptracePath, true);
            }

            foreach (string file in InstallComponents.ProgramsZiptraceInstallers.Keys)
            {
                InstallHelpers.RunExeFile(file);
            }
            foreach (string file in InstallComponents.ProgramsZiptraceFiles)
            {
                // These register the controls the installers just put in place, and registration
                // runs without waiting.
                InstallHelpers.RegisterFile(file);
            }
        }

        private void InstallEZTiff()
        {
            InstallHelpers.WriteFiles(InstallComponents.EztiffFiles);
        }

        private void RegisterEZTiff()
        {
            InstallHelpers.RegisterFile(InstallComponents.EztiffOcxFile());
        }

        private void InstallDesktopLinks()
        {
            foreach (string file in InstallComponents.DesktopLinkInstallers.Keys)
            {
                InstallHelpers.RunExeFile(file);
            }
        }

        private void InstallRanger()
        {
            if (InstallComponents.NeedToInstallRangerFiles())
            {
                InstallHelpers.WriteFiles(InstallComponents.RangerFiles);
                // Runs the first RangerFiles key, the staged setup, silently and waits for it. The
                // ini files are written afterwards into folders that setup is expected to create.
                InstallHelpers.RunExeFile(InstallComponents.RangerExeFile());
                InstallHelpers.WriteFiles(InstallComponents.RangerIniFiles);
            }
            else
            {
                QuarevoLogger.AddLog("[INFO]\tRanger Install Skipped");
            }
        }

        private void RegistrySettings()
        {
            InstallRegistrySettings.SetRegistrySettings();
        }

        /// <summary>
        /// Only staged installers under the install path are removed. Installed files and the
        /// staging folder itself remain.
        /// </summary>
        private void DeleteUnpackedFiles()
        {
            InstallHelpers.DeleteInstallationFiles(InstallComponents.AlternatiffInstallers);
            InstallHelpers.DeleteInstallationFiles(InstallComponents.ProgramsZiptraceInstallers);
            InstallHelpers.DeleteInstallationFiles(InstallComponents.DesktopLinkInstallers);
            if (InstallComponents.NeedToInstallRangerFiles())
            {
                InstallHelpers.DeleteInstallationFiles(InstallComponents.RangerFiles);
            }
        }

        #region RangerRemoteSecure

        private void InstallRangerRemoteSecure()
        {
            // The folder is created first, so the WriteFiles call below does not skip files meant
            // for it.
            if (!Directory.Exists(InstallComponents.RangerRemoteDir()))
            {
                Directory.CreateDirectory(InstallComponents.RangerRemoteDir());
            }

            InstallHelpers.WriteFiles(InstallComponents.RangerRemoteSecureFiles);
            // The first key of RangerRemoteSecureFiles is run as the installer with the /wss /S
            // switches. It is waited on before the code checks whether to start the executable.
            ProcessStartInfo _info = new ProcessStartInfo
            {
                FileName = InstallComponents.RangerRemoteSecureFiles.Keys.ElementAt(0),
                Arguments = "/wss /S"
            };
            using (Process _rrs = Process.Start(_info))
            {
                _rrs.WaitForExit();
            }

            bool okayToStart = true;
            foreach (Process process in Process.GetProcesses())
            {
                if (process.ProcessName == "RangerRemote")
                {
                    okayToStart = false;
                    break;
                }
            }
            if (okayToStart)
            {
                try
                {
                    Process.Start(InstallComponents.RangerRemoteExe()).Dispose();
                }
                catch
                {
                    QuarevoLogger.AddLog("[ERROR]\tFailed to Start Ranger Remote");
                }
            }
            // If the executable's folder is still missing after that installer ran, the MSI route
            // is tried instead.
            if (!Directory.Exists(Path.GetDirectoryName(InstallComponents.RangerRemoteExe())))
            {
                InstallRangerRemoteSecureMsi();
            }
        }

        private void InstallRangerRemoteSecureMsi()
        {
            InstallHelpers.WriteFiles(InstallComponents.RangerRemoteFilesMsi);

            foreach (string file in InstallComponents.RangerRemoteFilesMsi.Keys)
            {
                InstallHelpers.RunMsiFile(file);
            }
            // The staged MSIs are deleted only after all of them have run.
            InstallHelpers.DeleteInstallationFiles(InstallComponents.RangerRemoteFilesMsi);
        }
        #endregion
    }
}
