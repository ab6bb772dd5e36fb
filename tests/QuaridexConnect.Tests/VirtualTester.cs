using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace Quaridex.Connect.Tests
{
    // Stands in for the tester device: a pair of virtual serial ports made by socat.
    // The code under test opens CodePort; the test reads and writes the other end through Tester.
    public sealed class VirtualTester : IDisposable
    {
        private readonly Process socat;
        private readonly string folder = Directory.CreateTempSubdirectory("quaridex").FullName;

        public VirtualTester()
        {
            CodePort = Path.Combine(folder, "code");
            var testerPort = Path.Combine(folder, "tester");
            // raw,echo=0 passes bytes through unchanged and does not echo them back, so neither
            // side reads its own writes.
            socat = Process.Start("socat", $"pty,raw,echo=0,link={CodePort} pty,raw,echo=0,link={testerPort}");
            // Waits at most 100 × 50 ms = 5 s for socat to create both links. If they never
            // appear, the Open below fails.
            for (var i = 0; i < 100 && !(File.Exists(CodePort) && File.Exists(testerPort)); i++) Thread.Sleep(50);

            // The 5000 ms read timeout turns a missing line into a test failure instead of a hang.
            Tester = new SerialPort(testerPort, 9600) { ReadTimeout = 5000, NewLine = "\n" };
            Tester.Open();
        }

        public string CodePort { get; }
        public SerialPort Tester { get; }

        public void Dispose()
        {
            Tester.Dispose();
            // Waits for socat to exit before the folder holding its links is deleted.
            socat.Kill();
            socat.WaitForExit();
            Directory.Delete(folder, true);
        }
    }
}
