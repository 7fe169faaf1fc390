/*
 * Runs the stubs/modem/start script, builds a Modem, and polls up to 50 times at 100 ms for
 * COM3.log to hold the command the constructor sends.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace Once.Lib.Tests
{
    public class ModemTests
    {
        [Fact]
        public void ConstructorTurnsOnCallerId()
        {
            // Deleting first keeps a log left by an earlier run from satisfying the wait.
            File.Delete("COM3.log");
            Process start = Process.Start("bash", Path.Combine(Util.RepoRoot, "stubs/modem/start"));
            start.WaitForExit();
            Assert.Equal(0, start.ExitCode);
            try
            {
                new Modem();
                for (int i = 0; i < 50 && !File.Exists("COM3.log"); i++) Thread.Sleep(100);
                Assert.Equal("AT+VCID=1\n", File.ReadAllText("COM3.log"));
            }
            finally
            {
                Process.Start("pkill", "-f link=COM3").WaitForExit();
            }
        }
    }
}
