/*
 * Owns one SafeSerialPort built from ISettingsProvider values, writes commands to it as lines and
 * raises DataReceived with each trimmed line read back. Connect closes any previous port, opens
 * the new one, sends Initialize and then blocks for the configured delay. Reconnect reuses the
 * current port name, so it does nothing before the first Connect.
 */
using System;
using System.IO.Ports;
using System.Threading;
using Quaridex.Connect.Core.Providers;

namespace Quaridex.Connect.Core
{
    public class SerialPortManager : ISerialPortManager, IDisposable
    {
        /// <summary>
        /// Static, so SendCommand is serialized across every instance; Connect and Disconnect do
        /// not take it.
        /// </summary>
        private static readonly object LockObject = new object();
        private readonly ISettingsProvider settings;
        private SafeSerialPort serialPort;

        public SerialPortManager(ISettingsProvider settings) { this.settings = settings; }

        public event Action<string> DataReceived;

        public bool IsConnected => serialPort?.IsOpen ?? false;

        public void Connect(string port)
        {
            // Names are compared ignoring case, so "COM3" matches an open "com3" and the
            // initialization delay is skipped.
            if (IsConnected && string.Equals(serialPort.PortName, port, StringComparison.InvariantCultureIgnoreCase)) return;

            Disconnect();
            serialPort = new SafeSerialPort(port,
                settings.BaudRate,
                settings.Parity,
                settings.DataBits,
                settings.StopBits);

            serialPort.DataReceived += SerialPortOnDataReceived;
            serialPort.Open();
            InitializeDevice();
        }

        public void Disconnect()
        {
            serialPort?.Close();
            serialPort = null;
        }

        public void Reconnect()
        {
            // Captured before Disconnect clears the field.
            var portName = serialPort?.PortName;
            if (!string.IsNullOrWhiteSpace(portName))
            {
                Disconnect();
                Connect(portName);
            }
        }

        public void SendCommand(string command)
        {
            lock (LockObject)
            {
                // The local copy keeps the null check and the write on the same instance.
                var sp = serialPort;
                if (sp == null) return;

                sp.WriteLine(command);
            }
        }

        public void Dispose()
        {
            if (serialPort != null)
            {
                serialPort.Dispose();
                serialPort = null;
            }
        }

        private void SerialPortOnDataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // Any exception, including a null field after Disconnect, drops the line silently.
                var data = serialPort.ReadLine().Trim();
                DataReceived?.Invoke(data);
            }
            catch (Exception)
            {
                // Ignore
            }
        }

        private void InitializeDevice()
        {
            SendCommand(Constants.Commands.Initialize);
            // Blocks the calling thread, 2000 ms with the shown settings.
            Thread.Sleep(settings.DeviceInitializationTimeout);
        }
    }
}
