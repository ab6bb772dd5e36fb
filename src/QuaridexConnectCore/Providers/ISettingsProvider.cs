/*
 * Supplies serial line settings plus a device initialization timeout, all read-only.
 */
using System.IO.Ports;

namespace Quaridex.Connect.Core.Providers
{
    public interface ISettingsProvider
    {
        int BaudRate { get; }
        int DataBits { get; }
        StopBits StopBits { get; }
        Parity Parity { get; }
        int DeviceInitializationTimeout { get; }
    }
}
