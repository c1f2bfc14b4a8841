/*
 * Holds the static catalogue of what the installer writes, runs and registers. Each dictionary
 * maps a full target path to a resource payload, a byte array or a string, that
 * InstallHelpers.WriteFiles puts on disk. Each list holds paths or bare file names used without
 * payloads. Paths are built once by static field initializers, so they take the AppHelpers results
 * from when the type is first used. Several accessors take the first key of a dictionary, so they
 * depend on the order the initializers add entries.
 */
using System.Collections.Generic;
using System.Linq;
using TalviZo.Properties;

namespace TalviZo
{
    public static class InstallComponents
    {
        /// <summary>
        /// This is the staging folder for unpacked installers and certificates. Many entries below
        /// are built from it, so changing it moves them all.
        /// </summary>
        public static string InstallPath = "C:\\Quarevo\\";
        /// <summary>
        /// GetProgramFiles ends in a backslash, so the folder name joins cleanly. This field has no
        /// trailing separator, which is why the lists below add one.
        /// </summary>
        public static string ProgramsZiptracePath = AppHelpers.GetProgramFiles() + "Carreker\\ZipTrc";
        public static string UserZiptracePath = AppHelpers.GetUserFolder() + "AppData\\Roaming\\Carreker\\ZipTrc";
        public static string RangerPath = AppHelpers.GetProgramFiles() + "Silver Bullet Technology";

        #region File Definitions
        /// <summary>
        /// Static initializers run in textual order, so InstallPath and the path fields above are
        /// set before this and the later dictionaries use them. RangerExeFile returns the first key
        /// here, so the setup executable must stay first.
        /// </summary>
        public static Dictionary<string, object> RangerFiles = new Dictionary<string, object>
        {
            { InstallPath + "setup.dat", Resources.setup }
        };

        /// <summary>
        /// These keys are both staging targets and copy sources. EmergencyCertificateOverride
        /// writes them here, then copies each one by file name into the program's certificate
        /// folder.
        /// </summary>
        public static Dictionary<string, object> RangerCertificates = new Dictionary<string, object>
        {
            { InstallPath + "server.pem", Resources.server },
            { InstallPath + "rootCA.pem", Resources.rootCA }
        };

        /// <summary>
        /// These are bare file names, run in this order from the program's certificate folder, so
        /// removal finishes before adding starts.
        /// </summary>
        public static List<string> RangerCertificateAddRemove = new List<string>
        {
            "remove_ms_certs.cmd",
            "add_ms_certs.cmd"
        };

        /// <summary>
        /// While this is empty, InstallRangerRemoteSecureMsi writes, runs and deletes nothing.
        /// </summary>
        public static Dictionary<string, object> RangerRemoteFilesMsi = new Dictionary<string, object>
        {
        };

        /// <summary>
        /// InstallRangerRemoteSecure takes the first key here as the installer it starts, with its
        /// own switches.
        /// </summary>
        public static Dictionary<string, object> RangerRemoteSecureFiles = new Dictionary<string, object>
        {
        };

        /// <summary>
        /// These are written after the setup executable runs, because WriteFiles skips any entry
        /// whose folder does not exist yet. The setup is expected to create these plug-in folders.
        /// </summary>
        public static Dictionary<string, object> RangerIniFiles = new Dictionary<string, object>
        {
            { "C:\\ProgramData\\Silver Bullet Technology\\Ranger\\Scanner Plug-ins\\Canon-CR135iCR190i\\Canon-CR135iCR190i.ini", Resources.Canon_CR135iCR190i },
            { "C:\\ProgramData\\Silver Bullet Technology\\Ranger\\Scanner Plug-ins\\DigitalCheck-TSSeries\\DigitalCheck-TSSeries.ini", Resources.DigitalCheck_TSSeries },
            { "C:\\ProgramData\\Silver Bullet Technology\\Ranger\\Scanner Plug-ins\\Burroughs-SmartPVA\\Burroughs-SmartPVA.ini", Resources.Burroughs_SmartPVA },
            { "C:\\ProgramData\\Silver Bullet Technology\\Ranger\\Scanner Plug-ins\\Burroughs-SmartPVA\\GenericOptions.ini", Resources.GenericOptions }
        };

        /// <summary>
        /// InstallAlternatiff runs each key in order through msiexec, and DeleteUnpackedFiles
        /// deletes them afterwards.
        /// </summary>
        public static Dictionary<string, object> AlternatiffInstallers = new Dictionary<string, object>
        {
            { InstallPath + "Alternatiff.msi", Resources.Alternatiff },
            { InstallPath + "Alternatiff_Setup_NSI.msi", Resources.Alternatiff_Setup_NSI }
        };

        /// <summary>
        /// The .ocx must stay the first key, because AlternatiffOcxFile returns that key for
        /// registration.
        /// </summary>
        public static Dictionary<string, object> AlternatiffFiles = new Dictionary<string, object>
        {
            { AppHelpers.GetProgramFiles() + "Carreker\\Alternatiff\\alttiff.ocx", Resources.alttiff1 },
            { AppHelpers.GetProgramFiles() + "Carreker\\Alternatiff\\alttiff.inf", Resources.alttiff },
            { AppHelpers.GetProgramFiles() + "Carreker\\Alternatiff\\alttifflicense.dat", Resources.alttifflicense }
        };

        /// <summary>
        /// These controls are deregistered from the per-user folder before that folder is renamed
        /// with an .OLD suffix.
        /// </summary>
        public static List<string> UserZiptraceFiles = new List<string>
        {
            UserZiptracePath + "\\Log4X.ocx",
            UserZiptracePath + "\\SetupLog4x.ocx"
        };

        /// <summary>
        /// ProgramFilesZiptraceInstall runs both in this order, silently, and waits for each, so
        /// the second starts only after the first exits.
        /// </summary>
        public static Dictionary<string, object> ProgramsZiptraceInstallers = new Dictionary<string, object>
        {
            { InstallPath + "SetupZiptrc.old.exe", Resources.SetupZiptrc_old },
            { InstallPath + "SetupZiptrc.exe", Resources.SetupZiptrc }
        };

        /// <summary>
        /// These are registered after the installers above run, since those installers are expected
        /// to put them in place.
        /// </summary>
        public static List<string> ProgramsZiptraceFiles = new List<string>
        {
            ProgramsZiptracePath + "\\Log4X.ocx",
            ProgramsZiptracePath + "\\SetupLog4x.ocx"
        };

        /// <summary>
        /// The .ocx control must stay the first key, because EztiffOcxFile returns it for
        /// registration. The libraries are written beside it.
        /// </summary>
        public static Dictionary<string, object> EztiffFiles = new Dictionary<string, object>
        {
            { "C:\\Windows\\Downloaded Program Files\\EZTwainX.ocx", Resources.EZTwainX1 },
            { "C:\\Windows\\Downloaded Program Files\\EZCurl.dll", Resources.EZCurl },
            { "C:\\Windows\\Downloaded Program Files\\EZDcx.dll", Resources.EZDcx },
            { "C:\\Windows\\Downloaded Program Files\\EZGif.dll", Resources.EZGif },
            { "C:\\Windows\\Downloaded Program Files\\EZJpeg.dll", Resources.EZJpeg },
            { "C:\\Windows\\Downloaded Program Files\\EZOcr.dll", Resources.EZOcr },
            { "C:\\Windows\\Downloaded Program Files\\EZPdf.dll", Resources.EZPdf },
            { "C:\\Windows\\Downloaded Program Files\\EZPng.dll", Resources.EZPng },
            { "C:\\Windows\\Downloaded Program Files\\EZSymbol.dll", Resources.EZSymbol },
            { "C:\\Windows\\Downloaded Program Files\\EZTiff.dll", Resources.EZTiff },
            { "C:\\Windows\\Downloaded Program Files\\EZTwainX.inf", Resources.EZTwainX }
        };

        /// <summary>
        /// InstallDesktopLinks runs each key here silently and waits for it, and
        /// DeleteUnpackedFiles removes it afterwards.
        /// </summary>
        public static Dictionary<string, object> DesktopLinkInstallers = new Dictionary<string, object>
        {
            { InstallPath + "Quarevo_SupportPortal.exe", Resources.Quarevo_SupportPortal }
        };
        #endregion

        /// <summary>
        /// This is true whenever there is a Ranger file; with none, the Ranger install, uninstall
        /// and cleanup are all skipped.
        /// </summary>
        public static bool NeedToInstallRangerFiles()
        {
            return (RangerFiles.Count > 0);
        }

        public static string RangerExeFile()
        {
            // This throws if RangerFiles is empty, so callers check NeedToInstallRangerFiles
            // first.
            return RangerFiles.Keys.ElementAt(0);
        }

        public static string RangerRemoteDir()
        {
            // This folder is created before the secure install runs. It is a different folder from
            // the one that holds RangerRemoteExe.
            return AppHelpers.GetProgramFiles() + "Carreker\\Ranger Remote 1.4.2.0\\";
        }

        public static string RangerRemoteExe()
        {
            return AppHelpers.GetProgramFiles() + "Silver Bullet Technology\\Ranger\\Ranger Remote\\RangerRemote.exe";
        }

        public static string AlternatiffOcxFile()
        {
            return AlternatiffFiles.Keys.ElementAt(0);
        }

        public static string EztiffOcxFile()
        {
            return EztiffFiles.Keys.ElementAt(0);
        }
    }
}
