/*
 * Removes an existing scanner software install, but only after asking the user. PromptUninstall
 * does nothing when the program folder is absent, and otherwise asks once. On yes, ForceUninstall
 * stops the listed processes, offers to delete each scanner folder one by one, and then deletes
 * the listed program folders without asking. Process names and folders come from
 * UninstallComponents, and each kill or delete, whether it succeeds or fails, is queued in the
 * log.
 */
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace TalviZo
{
    public static class QuarevoUninstaller
    {
        public static void PromptUninstall()
        {
            // Only the presence of RangerPath decides whether there is anything to remove. Its
            // contents are not checked.
            if (!Directory.Exists(InstallComponents.RangerPath))
            {
                QuarevoLogger.AddLog("[INFO]\tUninstall Unnecessary");
                return;
            }
            else if (PromptUserYesNo("Would you like to uninstall existing Ranger files?", "Uninstall?"))
            {
                ForceUninstall();
                return;
            }
            else
            {
                QuarevoLogger.AddLog("[INFO]\tUninstall Declined");
                return;
            }
        }

        #region PromptUser
        public static bool PromptUserYesNo(string question, string title)
        {
            // This returns true only when the user picks Yes.
            return (MessageBox.Show(question, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
        }
        #endregion

        #region Uninstall Silver Bullet Technology Software

        private static void ForceUninstall()
        {
            // Processes are stopped first, so their files are not held open when the folders are
            // deleted afterwards.
            KillSBTProcesses();
            RequestDeleteScannerDirectories();
            DeleteSBTDirectories();
        }

        private static void KillSBTProcesses()
        {
            foreach (string processName in UninstallComponents.SBTProcessesToKill)
            {
                // Every running instance of each name is killed and waited on. A failure on one
                // instance is logged and the loop moves on to the next.
                foreach (var item in Process.GetProcessesByName(processName))
                {
                    try
                    {
                        item.Kill();
                        item.WaitForExit();
                        QuarevoLogger.AddLog(string.Format("[INFO]\tKilled process {0}", item.ProcessName));
                    }
                    catch
                    {
                        QuarevoLogger.AddLog(string.Format("[ERROR]\tError while killing process {0}", item.ProcessName));
                    }
                }
            }
        }

        private static void RequestDeleteScannerDirectories()
        {
            foreach (string folder in UninstallComponents.ScannerFolders)
            {
                // The existence check runs first, so the user is asked only about folders that are
                // present.
                if (Directory.Exists(folder) && PromptUserYesNo(string.Format("Would you like to delete: {0}?", folder), "Delete Directory?"))
                {
                    try
                    {
                        Directory.Delete(folder, true);
                        QuarevoLogger.AddLog(string.Format("[INFO]\tDeleted {0}", folder));
                    }
                    catch
                    {
                        QuarevoLogger.AddLog(string.Format("[ERROR]\tUnable to delete {0}", folder));
                    }
                }
            }
        }

        private static void DeleteSBTDirectories()
        {
            foreach (string folder in UninstallComponents.SBTFolders)
            {
                // These folders are deleted without a prompt. A failure, such as a file still in
                // use, is logged and the next folder is tried.
                if (Directory.Exists(folder))
                {
                    try
                    {
                        Directory.Delete(folder, true);
                        QuarevoLogger.AddLog(string.Format("[INFO]\tDeleted {0}", folder));
                    }
                    catch
                    {
                        QuarevoLogger.AddLog(string.Format("[ERROR]\tUnable to delete {0}", folder));
                    }
                }
            }
        }
        #endregion
    }
}
