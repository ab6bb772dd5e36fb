/*
 * A SerialPort subclass whose constructor passes the five line settings straight to the base and
 * adds nothing.
 */
using System.IO.Ports;

namespace Quaridex.Connect.Core
{
    public class SafeSerialPort : SerialPort
    {
        public SafeSerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
            : base(portName, baudRate, parity, dataBits, stopBits)
        {
        }
    }
}
