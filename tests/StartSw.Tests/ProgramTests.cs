/*
 * Runs StartSw.exe in-process and checks which SLDWORKS process it leaves running and what path it
 * stores under "sw_path". The constructor clears the stored path, so each test starts from the
 * same state. Dispose kills leftover processes and removes the stub's SharedDLLs entry.
 */
using System;
using System.Diagnostics;
using System.IO;
using Galrarix.WinForm;
using Microsoft.Win32;
using Xunit;

public class ProgramTests : IDisposable
{
    const string sharedDlls = @"Software\Microsoft\Windows\CurrentVersion\SharedDLLs";
    /// <summary>
    /// Resolved against the working directory; this is the path the assertions compare.
    /// </summary>
    static readonly string stub = Path.GetFullPath("SLDWORKS.exe");

    public ProgramTests()
    {
        // An empty string is stored rather than deleted, which is why the last test expects "".
        Storge.SetValue("sw_path", "");
    }

    static void Run() => AppDomain.CurrentDomain.ExecuteAssembly("StartSw.exe");

    static Process[] Running() => Process.GetProcessesByName("SLDWORKS");

    [Fact]
    public void StartsRememberedPath()
    {
        Storge.SetValue("sw_path", stub);
        Run();
        Assert.Equal(stub, Assert.Single(Running()).MainModule.FileName);
    }

    [Fact]
    public void RemembersRunningPath()
    {
        Process.Start(stub);
        Run();
        Assert.Equal(stub, Storge.GetValue("sw_path", ""));
        // Single also proves StartSw did not start a second copy.
        Assert.Single(Running());
    }

    [Fact]
    public void FindsInSharedDlls()
    {
        using (var reg = Registry.LocalMachine.CreateSubKey(sharedDlls))
        {
            // The full path is the value name, and 1 is its data.
            reg.SetValue(stub, 1);
        }
        Run();
        Assert.Equal(stub, Storge.GetValue("sw_path", ""));
        Assert.Equal(stub, Assert.Single(Running()).MainModule.FileName);
    }

    [Fact]
    public void StartsNothingWhenNotFound()
    {
        Run();
        Assert.Empty(Running());
        Assert.Equal("", Storge.GetValue("sw_path", ""));
    }

    public void Dispose()
    {
        foreach (var p in Running())
        {
            p.Kill();
            // Waits so the next test does not see a process that is still exiting.
            p.WaitForExit();
        }
        using (var reg = Registry.LocalMachine.OpenSubKey(sharedDlls, true))
        {
            reg?.DeleteValue(stub, false);
        }
    }
}
