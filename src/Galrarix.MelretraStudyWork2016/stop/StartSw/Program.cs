/*
 * Starts SLDWORKS.exe unless a process of that name is already running, keeping its path under the
 * "sw_path" key in Storge. If the program is running and no path is stored, the running module's
 * path is saved and nothing is launched. Otherwise a stored path is run directly. Failing that,
 * GetSwPath searches the registry and then the drives, and any path it finds is stored and run.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Microsoft.Win32;
using Galrarix.WinForm;
using System.IO;

namespace Galrarix.Melretra.StartSw
{
    class Program
    {
        static string exeName = "SLDWORKS.exe";

        static void Main(string[] args)
        {
            try
            {
                var processes = Process.GetProcessesByName("SLDWORKS");
                var sw = Storge.GetValue("sw_path", "");

                if (processes.Length > 0)
                {
                    if (string.IsNullOrWhiteSpace(sw))
                    {
                        // With several matching processes, only the first one's path is saved.
                        Storge.SetValue("sw_path", processes[0].MainModule.FileName);
                    }
                    return;
                }

                if (!string.IsNullOrWhiteSpace(sw))
                {
                    Utility.RunProcess(sw);
                    return;
                }

                sw = GetSwPath();
                if (!string.IsNullOrWhiteSpace(sw))
                {
                    Storge.SetValue("sw_path", sw);
                    Utility.RunProcess(sw);
                }
            }
            catch { }
        }
        static string GetSwPath()
        {
            string s;
            using (var reg = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\SharedDLLs", false))
            {
                // Takes the first value name ending in exeName, ignoring case, and returns it as
                // the full path.
                s = reg?.GetValueNames().FirstOrDefault(x => x.EndsWith(exeName, StringComparison.OrdinalIgnoreCase));
                if (!string.IsNullOrEmpty(s))
                {
                    return s;
                }
            }

            var drives = Environment.GetLogicalDrives();
            foreach (var drive in drives)
            {
                // On each drive, top-level folders whose names contain "program" are searched
                // before the drive root itself.
                var dirs = Directory.GetDirectories(drive, "*program*");
                foreach (var item in dirs)
                {
                    var sw = GetSwPathInDir(item);
                    if (!string.IsNullOrWhiteSpace(sw))
                    {
                        return sw;
                    }
                }
                var sw1 = GetSwPathInDir(drive);
                if (!string.IsNullOrWhiteSpace(sw1))
                {
                    return sw1;
                }
            }
            return "";
        }

        private static string GetSwPathInDir(string path)
        {
            var dirs = Directory.GetDirectories(path, "*solidworks*");
            foreach (var item in dirs)
            {
                // The search is recursive, and an exception here ends the search and reaches
                // Main's empty catch.
                var files = Directory.GetFiles(item, exeName, SearchOption.AllDirectories);
                if (files.Length > 0)
                {
                    return files[0];
                }
            }
            // An empty result means not found, and Main then starts nothing.
            return "";
        }
    }
}
