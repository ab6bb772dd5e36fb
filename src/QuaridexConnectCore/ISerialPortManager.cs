/*
 * Serial device connection contract: commands go out as strings, incoming lines arrive through
 * DataReceived.
 */
using System;

namespace Quaridex.Connect.Core
{
    public interface ISerialPortManager
    {
        bool IsConnected { get; }
        void Connect(string port);
        void Disconnect();
        void Reconnect();
        void SendCommand(string command);

        event Action<string> DataReceived;
    }
}
