using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;

namespace zunplex
{
    /// <summary>
    /// Hands a folder, a file or an address to the desktop with Process.Start. On Linux, Mono's
    /// Process.Start finds xdg-open for what is not a program but does not run it (seen with
    /// Mono 6.8), so xdg-open is then run here. What is neither an existing path nor an address
    /// fails as before.
    /// </summary>
    static class Desktop
    {
        public static void Open(string target)
        {
            bool isPath = File.Exists(target) || Directory.Exists(target);
            try { Process.Start(target); }
            catch (Win32Exception) when (Environment.OSVersion.Platform == PlatformID.Unix && (isPath || target.Contains(":")))
            {
                Process.Start("xdg-open", "\"" + (isPath ? Path.GetFullPath(target) : target) + "\"");
            }
        }
    }
}
