/*
 * Supplies serial line settings, starting from 9600 baud, 8 data bits and one stop bit, and
 * replacing each with its appSettings value when that value is present and readable.
 */
using System;
using System.Configuration;
using System.IO.Ports;

namespace Quaridex.Connect.Core.Providers
{
    public class SettingsProvider : ISettingsProvider
    {
        public int BaudRate { get; } = 9600;
        public int DataBits { get; } = 8;
        public StopBits StopBits { get; } = StopBits.One;
        /// <summary>
        /// Not read from configuration; this is the delay in milliseconds that SerialPortManager
        /// waits after sending Initialize.
        /// </summary>
        public int DeviceInitializationTimeout { get; } = 2000;

        public SettingsProvider()
        {
            var value = ConfigurationManager.AppSettings["BaudRate"];
            // A non-numeric value makes int.Parse throw, so construction fails, whereas unreadable
            // StopBits or Parity values are ignored.
            if (!string.IsNullOrWhiteSpace(value))
                BaudRate = int.Parse(value);

            value = ConfigurationManager.AppSettings["DataBits"];
            if (!string.IsNullOrWhiteSpace(value))
                DataBits = int.Parse(value);

            value = ConfigurationManager.AppSettings["StopBits"];
            if (!string.IsNullOrWhiteSpace(value) && Enum.TryParse<StopBits>(value, out var stopBits))
                StopBits = stopBits;

            value = ConfigurationManager.AppSettings["Parity"];
            if (!string.IsNullOrWhiteSpace(value) && Enum.TryParse<Parity>(value, out var parity))
                Parity = parity;
        }

        /// <summary>
        /// Without a valid Parity setting this keeps the enum default, Parity.None.
        /// </summary>
        public Parity Parity { get; }
    }
}
