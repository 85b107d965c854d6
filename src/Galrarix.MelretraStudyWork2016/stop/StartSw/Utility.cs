/*
 * Starts a process from the given path; nothing about the started process is returned.
 */
using System.Diagnostics;

namespace Galrarix.WinForm
{
    public static class Utility
    {
        public static void RunProcess(string path)
        {
            Process.Start(path);
        }
    }
}
