namespace Keysight.KtPUsbChassis
{
    /// <summary>
    /// Thrown when the chassis or its IO library reports an error.
    /// </summary>
    public class KtPUsbChassisException : System.Exception
    {
        public KtPUsbChassisException(string message) : base(message)
        {
        }
    }
}
