/*
 * Single-letter command strings written to the device as lines; SerialPortManager sends Initialize
 * right after opening a port.
 */
namespace Quaridex.Connect.Core.Constants
{
    public static class Commands
    {
        public const string Initialize = "F";
        public const string AutoTest = "I";
        public const string SimulateStateA = "A";
        public const string SimulateStateB = "B";
        public const string SimulateStateC = "C";
        public const string SimulateStateD = "D";
        public const string SimulateError = "E";
    }
}
