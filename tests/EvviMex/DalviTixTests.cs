/*
 * Runs DalviTix.exe under mono as a separate process, as a user would, and checks its exit code,
 * its console output and the registry values it leaves. RunDalviTix builds the command line from
 * the switches, reads all standard output before waiting for exit, and returns both. The tests
 * share the Registry collection with the base library tests, so their registry writes never
 * overlap. The tests that check keys clear them first.
 */
using System;
using System.Diagnostics;
using System.IO;
using EvviMex;
using Microsoft.Win32;
using Xunit;

namespace Enterprise.Tests.EvviMex
{
    /// <summary>
    /// DalviTix as a user runs it: mono DalviTix.exe with its switches, against the (mono) registry.
    /// </summary>
    [Collection("Registry")]
    public class DalviTixTests
    {
        /// <summary>
        /// The Excel key under Office version 99.0, which the remove test deletes first and then
        /// targets with /o=99.0.
        /// </summary>
        private const string Office = @"HKCU\Software\Microsoft\Office\99.0\Excel";

        private static (int exitCode, string output) RunDalviTix(params string[] args)
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DalviTix.exe");
            // The exe path is quoted so that a base directory containing spaces stays one
            // argument; the switches are joined with spaces and are not quoted.
            var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process p = Process.Start(psi))
            {
                // Output is read to the end before WaitForExit, because waiting first can block
                // once the child fills the output pipe.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return (p.ExitCode, output);
            }
        }

        [Fact]
        public void HelpIsShownWithoutArgumentsAndForQuestionMark()
        {
            var noArgs = RunDalviTix();
            var question = RunDalviTix("/?");
            Assert.Equal(0, noArgs.exitCode);
            Assert.Contains("Syntax:", noArgs.output);
            Assert.Equal(0, question.exitCode);
            Assert.Contains("/i=", question.output);
        }

        [Fact]
        public void RemoveDeletesAddInEntriesRenumbersOpenValuesAndRecordsTheRun()
        {
            // The whole 99.0 branch is removed so that only the values written below exist.
            DVRegistry.DeletePath(@"HKCU\Software\Microsoft\Office\99.0");
            DVRegistry.WriteValue(Office + @"\Add-in Manager", @"C:\AddIns\EvviMexFormulas.xll", "");
            DVRegistry.WriteValue(Office + @"\Add-in Manager", @"C:\AddIns\Other.xla", "");
            DVRegistry.WriteValue(Office + @"\Options", "OPEN", "/R \"C:\\AddIns\\Other.xla\"");
            DVRegistry.WriteValue(Office + @"\Options", "OPEN1", "/R \"C:\\AddIns\\EvviMexFormulas.xll\"");
            DVRegistry.WriteValue(Office + @"\Options", "OPEN2", "/R \"C:\\AddIns\\Third.xlam\"");

            // The add-in name is given in lower case against the stored mixed-case path, so the
            // match must ignore case.
            var run = RunDalviTix("/r", "/i=evvimexformulas.xll", "/o=99.0");

            Assert.Equal(2, run.exitCode);
            // Only the matching add-in entry is removed from Add-in Manager.
            Assert.Equal(new[] { @"C:\AddIns\Other.xla" }, DVRegistry.ReadKeyValues(Office + @"\Add-in Manager").AllKeys);
            Assert.Contains("Other.xla", DVRegistry.ReadStringValue(Office + @"\Options", "Open"));
            // The OPEN values are renumbered without gaps: Other.xla stays in Open, Third.xlam
            // moves from OPEN2 to Open1, and Open2 reads as empty.
            Assert.Contains("Third.xlam", DVRegistry.ReadStringValue(Office + @"\Options", "Open1"));
            Assert.Equal("", DVRegistry.ReadStringValue(Office + @"\Options", "Open2"));
            // The run records its switches and time under its own key; LastRun must fall within
            // the last five minutes.
            Assert.Equal("/r /i=evvimexformulas.xll /o=99.0", DVRegistry.ReadStringValue(@"HKCU\Software\EvviMex\DalviTix", "LastCommand"));
            Assert.True((DateTime.Now - DVRegistry.ReadValue(@"HKCU\Software\EvviMex\DalviTix", "LastRun", DateTime.MinValue)).TotalMinutes < 5);
        }

        [Fact]
        public void UpdateSchedulesTheCleanUpInRunOnce()
        {
            const string runOnce = @"HKCU\Software\Microsoft\Windows\CurrentVersion\RunOnce";
            DVRegistry.DeleteValue(runOnce, "DalviTix.exe");

            // Update is expected to write a RunOnce value that runs DalviTix with /r, the same
            // Office version, and the add-in name in quotes.
            var run = RunDalviTix("/u", "/i=EvviMexFormulas.xll", "/o=16.0");

            Assert.Equal(0, run.exitCode);
            string command = DVRegistry.ReadStringValue(runOnce, "DalviTix.exe");
            Assert.EndsWith("DalviTix.exe /r /o=16.0 /i=\"EvviMexFormulas.xll\"", command);
        }
    }
}
