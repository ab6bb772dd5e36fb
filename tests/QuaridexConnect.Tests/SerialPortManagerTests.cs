/*
 * Tests SerialPortManager against a socat-backed VirtualTester by reading what the manager writes
 * on the tester end of the pty pair. Each test gets a fresh device and manager, and Dispose
 * releases both. Test parallelization is off for the whole assembly.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Quaridex.Connect.Core;
using Quaridex.Connect.Core.Constants;
using Quaridex.Connect.Core.Providers;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quaridex.Connect.Tests
{
    public sealed class SerialPortManagerTests : IDisposable
    {
        private readonly VirtualTester device = new VirtualTester();
        private readonly SerialPortManager manager = new SerialPortManager(new SettingsProvider());

        public void Dispose()
        {
            manager.Dispose();
            device.Dispose();
        }

        [Fact]
        public void ConnectOpensThePortAndInitializesTheTesterOnce()
        {
            // The second Connect to the same port must not reinitialize. The line after Initialize
            // has to be AutoTest, so a repeated Initialize would fail that check.
            manager.Connect(device.CodePort);
            manager.Connect(device.CodePort);

            Assert.True(manager.IsConnected);
            Assert.Equal(Commands.Initialize, device.Tester.ReadLine());
            manager.SendCommand(Commands.AutoTest);
            Assert.Equal(Commands.AutoTest, device.Tester.ReadLine());

            // Resolves socat's symlink to the real pty path so it can be compared with open
            // descriptors.
            var codeEnd = File.ResolveLinkTarget(device.CodePort, true).FullName;
            using var other = new VirtualTester();
            manager.Connect(other.CodePort);
            Assert.Equal(Commands.Initialize, other.Tester.ReadLine());
            // This Linux-only check requires that no descriptor in /proc/self/fd still links to
            // the first device's pty after switching ports.
            Assert.DoesNotContain(codeEnd, Directory.GetFiles("/proc/self/fd").Select(fd => new FileInfo(fd).LinkTarget));

            // Connect must throw while the symlink is moved aside. Once it is restored, connecting
            // again succeeds and reinitializes the device.
            File.Move(device.CodePort, device.CodePort + ".aside");
            Assert.ThrowsAny<Exception>(() => manager.Connect(device.CodePort));
            File.Move(device.CodePort + ".aside", device.CodePort);
            manager.Connect(device.CodePort);
            Assert.True(manager.IsConnected);
            Assert.Equal(Commands.Initialize, device.Tester.ReadLine());
        }

        [Fact]
        public void SendCommandWritesEachCommandAsALineAndNothingWhileNotConnected()
        {
            // This is sent before any connection. If it reached the device, the first line read
            // would be SimulateError, not Initialize.
            manager.SendCommand(Commands.SimulateError);
            manager.Connect(device.CodePort);
            Assert.Equal(Commands.Initialize, device.Tester.ReadLine());

            foreach (var command in new[] { Commands.AutoTest, Commands.SimulateStateA, Commands.SimulateStateB,
                         Commands.SimulateStateC, Commands.SimulateStateD, Commands.SimulateError })
            {
                manager.SendCommand(command);
                Assert.Equal(command, device.Tester.ReadLine());
            }
        }

        [Fact]
        public void DataReceivedGetsEachLineTheTesterWritesTrimmed()
        {
            var lines = new BlockingCollection<string>();
            manager.DataReceived += lines.Add;
            manager.Connect(device.CodePort);

            // Surrounding spaces and the newline must be stripped before DataReceived fires.
            // TryTake waits up to 5000 ms for the event.
            device.Tester.Write("  State B 12.5 \n");
            Assert.True(lines.TryTake(out var first, 5000));
            Assert.Equal("State B 12.5", first);
            device.Tester.Write("Error\n");
            Assert.True(lines.TryTake(out var second, 5000));
            Assert.Equal("Error", second);
        }

        [Fact]
        public void ReconnectReopensThePortAndDisconnectCloses()
        {
            // With no earlier port, Reconnect must leave the manager disconnected without
            // throwing.
            manager.Reconnect();
            Assert.False(manager.IsConnected);

            manager.Connect(device.CodePort);
            Assert.Equal(Commands.Initialize, device.Tester.ReadLine());
            manager.Reconnect();
            Assert.True(manager.IsConnected);
            Assert.Equal(Commands.Initialize, device.Tester.ReadLine());

            manager.Disconnect();
            Assert.False(manager.IsConnected);
        }
    }
}
