/*
 * Writes the per-user browser zone and compatibility settings and the machine-wide system settings
 * the installed components use. SetRegistrySettings runs four groups in a fixed order: it maps the
 * portal host and an address range into zone 2, adds the host to the compatibility list, sets zone
 * 2 values, and then changes two machine-level areas. Values are passed as strings with
 * RegistryValueKind.DWord, so the registry API converts each one to an integer. The
 * HKEY_LOCAL_MACHINE writes need administrative rights, and without them Registry.SetValue throws
 * out of this class.
 */
using Microsoft.Win32;

namespace TalviZo
{
    public static class InstallRegistrySettings
    {
        /// <summary>
        /// An exception in any group skips the groups after it.
        /// </summary>
        public static void SetRegistrySettings()
        {
            AddTrustedSites();
            SetCompatibilityViewSettings();
            SetActiveXSettings();
            SetSystemSettings();
        }

        private static void AddTrustedSites()
        {
            // CreateSubKey ensures the key exists. Registry.SetValue would also create a missing
            // key, so the value is written either way.
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains\capture-portal.example");
            // Zone 2 is the Trusted Sites zone, so the portal host is mapped into it over https only.
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Domains\capture-portal.example", "https", "00000002", RegistryValueKind.DWord);

            // Range99 is just a slot name under Ranges. An existing entry with that name is
            // overwritten, not duplicated.
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Ranges\Range99");
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Ranges\Range99", "https", "00000002", RegistryValueKind.DWord);
            // Every address that matches 10.206.*.* is also placed in the Trusted Sites zone, over https
            // only.
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\ZoneMap\Ranges\Range99", ":Range", "10.206.*.*");
        }

        private static void SetCompatibilityViewSettings()
        {
            Registry.CurrentUser.CreateSubKey(@"Software\Policies\Microsoft\Internet Explorer\BrowserEmulation\PolicyList");
            // The host name is used as both the value name and its data in the compatibility
            // policy list.
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Policies\Microsoft\Internet Explorer\BrowserEmulation\PolicyList", "capture-portal.example", "capture-portal.example");
        }

        private static void SetActiveXSettings()
        {
            // This value is written only if the zone key already exists, unlike the
            // Registry.SetValue calls below, which create the key.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\2", true))
            {
                if (key != null)
                {
                    key.SetValue("2702", @"00000003", RegistryValueKind.DWord);
                }
            }
            // ActiveX Settings
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\2", "1001", "00000000", RegistryValueKind.DWord);
            // Each string is converted to an integer for the DWord kind, so "00000001" is stored
            // as 1. A string that did not parse as a number would make the call throw.
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\2", "1004", "00000001", RegistryValueKind.DWord);
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\2", "1200", "00000000", RegistryValueKind.DWord);
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\2", "1201", "00000000", RegistryValueKind.DWord);
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\2", "1208", "00000000", RegistryValueKind.DWord);
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\2", "1209", "00000001", RegistryValueKind.DWord);
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\2", "1405", "00000000", RegistryValueKind.DWord);
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\2", "1809", "00000003", RegistryValueKind.DWord);
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\2", "2000", "00000000", RegistryValueKind.DWord);
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\2", "2201", "00000000", RegistryValueKind.DWord);
            // This and the next value are written on the parent Internet Settings key rather than
            // on the zone 2 key.
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\", "DisableChachingOfSSLPages", "00000000", RegistryValueKind.DWord);
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Internet Settings\", "SyncMode5", "00000002", RegistryValueKind.DWord);
        }

        private static void SetSystemSettings()
        {
            #region SBT Computer Fix
            // This write goes under HKEY_LOCAL_MACHINE, so it needs an elevated process and
            // affects every user of the machine.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Services\USB\", "DisableSelectiveSuspend", "00000001", RegistryValueKind.DWord);
            #endregion
            #region Document Capture Fix
            // Both Ole values get the same number, and they change machine-wide defaults, not just
            // this user's.
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Ole", "LegacyAuthenticationLevel", "00000002", RegistryValueKind.DWord);
            Registry.SetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Ole", "LegacyImpersonationLevel", "00000002", RegistryValueKind.DWord);
            #endregion
        }
    }
}
