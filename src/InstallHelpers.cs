/*
 * Shared install steps. They run a step with progress reporting, log errors, write resource
 * payloads to disk, run MSI and executable installers silently and wait on them, register controls
 * with regsvr32, and delete staged files. RunWithReporting catches any exception from a step, so a
 * failed step is logged and the caller carries on. Writes and deletions handle each file
 * separately, so one failure does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace TalviZo
{
    public static class InstallHelpers
    {
        /// <summary>
        /// Reports the step name at currentProgress, runs the step, then reports completion at
        /// endProgress. If the step throws, the completion report is skipped, the bar stays at
        /// currentProgress, and only the log records the failure. Example: (50, 100) shows 50 while
        /// running and reaches 100 only on success.
        /// </summary>
        internal static void RunWithReporting(int currentProgress, int endProgress, MainController control, Action action, string methodAction)
        {
            try
            {
                ReportProgress(control, methodAction, currentProgress);
                action.Invoke();
                ReportProgress(control, string.Format("{0} Complete", methodAction), endProgress);
            }
            catch (Exception ex)
            {
                ReportError(string.Format("Error during {0}", methodAction), ex.Message);
            }
        }

        internal static void ReportError(string error, string exceptionMessage)
        {
            // Both lines wait in the queue and reach the file only when the controller next
            // flushes the log.
            QuarevoLogger.AddLog(string.Format("[ERROR]\t{0}", error));
            QuarevoLogger.AddLog(string.Format("[ERROR]\t{0}", exceptionMessage));
        }

        internal static void ReportProgress(MainController control, string message, int progress)
        {
            control.ToMain_ShowStatusText(message);
            control.ToMain_ShowProgress(progress);
        }

        public static void WriteFiles(Dictionary<string, object> files)
        {
            foreach (KeyValuePair<string, object> keyValuePair in files)
            {
                try
                {
                    // Byte arrays are written as binary and strings as text. Any other payload
                    // type throws and is logged as an invalid type for that file only.
                    if (keyValuePair.Value is byte[])
                    {
                        // If the target folder is missing, the file is skipped with no log entry,
                        // so callers create the folder first, as UnpackComponents does.
                        if (Directory.Exists(Path.GetDirectoryName(keyValuePair.Key)))
                        {
                            File.WriteAllBytes(keyValuePair.Key, (byte[])keyValuePair.Value);
                        }
                    }
                    else if (keyValuePair.Value is string)
                    {
                        if (Directory.Exists(Path.GetDirectoryName(keyValuePair.Key)))
                        {
                            File.WriteAllText(keyValuePair.Key, (string)keyValuePair.Value);
                        }
                    }
                    else
                    {
                        throw new Exception(string.Format("Invalid File Type Found: {0}", keyValuePair.Key));
                    }
                }
                catch (Exception ex)
                {
                    ReportError(string.Format("Unable to Write File: {0}", Path.GetFileName(keyValuePair.Key)), ex.Message);
                }
            }
        }

        internal static void RunMsiFile(string fileName)
        {
            // A missing file throws before msiexec starts. The wait below makes MSI installs run
            // one after another.
            if (!File.Exists(fileName))
                throw new Exception(string.Format("Unable to locate {0}", fileName));
            ProcessStartInfo _msiStart = new ProcessStartInfo
            {
                FileName = "msiexec",
                Arguments = string.Format("/i \"{0}\" /quiet", fileName)
            };
            using (Process _msiProcess = Process.Start(_msiStart))
            {
                _msiProcess.WaitForExit();
            }
        }

        internal static void RunExeFile(string fileName)
        {
            if (!File.Exists(fileName))
                throw new Exception(string.Format("Unable to locate {0}", fileName));
            // The /S switch and the hidden window keep the installer silent, and the call blocks
            // until it exits.
            ProcessStartInfo _exeStart = new ProcessStartInfo
            {
                FileName = fileName,
                Arguments = "/S",
                WindowStyle = ProcessWindowStyle.Hidden
            };
            using (Process _exeProcess = Process.Start(_exeStart))
            {
                _exeProcess.WaitForExit();
            }
        }

        internal static void RegisterFile(string fileName)
        {
            // regsvr32 is started without waiting, so registration may still be running when the
            // next step begins. Only the process handle is released here.
            Process.Start("regsvr32.exe", string.Format("/s \"{0}\"", fileName)).Dispose();
        }

        internal static void DeRegisterFile(string fileName)
        {
            Process.Start("regsvr32.exe", string.Format("/u /s \"{0}\"", fileName)).Dispose();
        }

        /// <summary>
        /// Errors such as a locked file are ignored, which leaves the file in place with no log
        /// entry.
        /// </summary>
        internal static void DeleteInstallationFiles(Dictionary<string, object> files)
        {
            foreach (string key in files.Keys)
            {
                try
                {
                    if (File.Exists(key))
                        File.Delete(key);
                }
                catch
                {
                }
            }
        }
    }
}
