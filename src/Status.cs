namespace Keysight.KtPUsbChassis
{
    /// <summary>
    /// Reads and clears bits of the chassis status word through the IO library.
    /// </summary>
    internal sealed class Status
    {
        /// <summary>
        /// Bits of the chassis status word, by position.
        /// </summary>
        internal enum StatusBit
        {
            /// <summary>
            /// Latched when the reference clock loses its lock; stays set until cleared.
            /// </summary>
            RefClkLock
        }

        private readonly System.Text.StringBuilder _hwID;
        private readonly ingIOLib.IngotInterface _ingotInterface;
        private readonly bool _simulation;

        internal Status(System.Text.StringBuilder hwID, ingIOLib.IngotInterface ingotInterface, bool simulation)
        {
            _hwID = hwID;
            _ingotInterface = ingotInterface;
            _simulation = simulation;
        }

        /// <summary>
        /// True when the bit is set. In simulation no chassis is read and every bit is clear.
        /// </summary>
        internal bool GetStatus(StatusBit bit)
        {
            if (_simulation)
            {
                return false;
            }
            uint statusWord;
            if (_ingotInterface.ingGetChassisStatus.Invoke(_hwID, out statusWord) != 0)
            {
                throw new KtPUsbChassisException("Unable to read the chassis status.");
            }
            return (statusWord & Mask(bit)) != 0;
        }

        internal void ClearStatus(StatusBit bit)
        {
            if (_simulation)
            {
                return;
            }
            if (_ingotInterface.ingClearChassisStatus.Invoke(_hwID, Mask(bit)) != 0)
            {
                throw new KtPUsbChassisException("Unable to clear the chassis status.");
            }
        }

        private static uint Mask(StatusBit bit)
        {
            return 1u << (int)bit;
        }
    }
}
