/*
 * Declares delegate types for callbacks that report a message, a message with a flag, or one
 * received byte.
 */
namespace UsefulThings
{
    public static class UsefulDelegates
    {
        public delegate void ReportMessageDelegate(string message);
        public delegate void ReportMessageBoolDelegate(string message, bool value);
        public delegate void ByteReceivedDelegate(byte value);
    }
}
