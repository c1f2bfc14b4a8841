/*
 * Static helpers return the names and paths the installer uses to place files. Each directory path
 * they return ends in a backslash, so callers append file or folder names directly.
 */
using System;
using System.IO;
using System.Reflection;

namespace TalviZo
{
    public static class AppHelpers
    {
        public static string ReturnUserName()
        {
            return Environment.UserName;
        }

        public static string ReturnAppName()
        {
            return Assembly.GetExecutingAssembly().GetName().Name;
        }

        public static string ReturnLocalPath()
        {
            string path = "";

            try
            {
                // Any exception while reading the entry assembly's location falls back to the
                // application domain's base directory.
                path = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\";
            }
            catch
            {
                path = AppDomain.CurrentDomain.BaseDirectory + "\\";
            }
            return path;
        }

        public static string GetProgramFiles()
        {
            // The 32-bit folder is chosen whenever it exists. On such a machine every Program
            // Files path the installer builds points into it, and the drive letter is always C.
            if (Directory.Exists("C:\\Program Files (x86)"))
                return "C:\\Program Files (x86)\\";
            else
                return "C:\\Program Files\\";
        }

        public static string GetUserFolder()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\";
        }
    }
}
