using System.Collections.Generic;

namespace TalviZo
{
    /// <summary>
    /// What the uninstaller stops and deletes: the Ranger Remote process, the scanner plug-in
    /// folders that RangerIniFiles writes into, and the Silver Bullet Technology folder.
    /// </summary>
    public static class UninstallComponents
    {
        public static List<string> SBTProcessesToKill = new List<string>
        {
            "RangerRemote"
        };

        public static List<string> ScannerFolders = new List<string>
        {
            "C:\\ProgramData\\Silver Bullet Technology\\Ranger\\Scanner Plug-ins\\Canon-CR135iCR190i",
            "C:\\ProgramData\\Silver Bullet Technology\\Ranger\\Scanner Plug-ins\\DigitalCheck-TSSeries",
            "C:\\ProgramData\\Silver Bullet Technology\\Ranger\\Scanner Plug-ins\\Burroughs-SmartPVA"
        };

        public static List<string> SBTFolders = new List<string>
        {
            InstallComponents.RangerPath
        };
    }
}
