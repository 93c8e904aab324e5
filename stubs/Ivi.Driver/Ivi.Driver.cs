// Stand-in for the IVI.NET shared components (Ivi.Driver), which no registry serves here. It holds
// only the members that the KtPUsbChassis driver implements or calls.
using System;
using System.Collections.Generic;

namespace Ivi.Driver
{
    public interface IIviDriver
    {
        IIviDriverOperation DriverOperation { get; }
        IIviDriverIdentity Identity { get; }
        IIviDriverUtility Utility { get; }
        void Close();
    }

    public interface IIviComponentIdentity
    {
        string Description { get; }
        string Revision { get; }
        string Vendor { get; }
    }

    public interface IIviDriverIdentity : IIviComponentIdentity
    {
        string InstrumentManufacturer { get; }
        string InstrumentModel { get; }
        string InstrumentFirmwareRevision { get; }
        string Identifier { get; }
        int SpecificationMajorVersion { get; }
        int SpecificationMinorVersion { get; }
        string[] GetSupportedInstrumentModels();
        string[] GetGroupCapabilities();
    }

    public interface IIviDriverOperation
    {
        event EventHandler<WarningEventArgs> Warning;
        event EventHandler<CoercionEventArgs> Coercion;
        event EventHandler<InterchangeCheckWarningEventArgs> InterchangeCheckWarning;
        string LogicalName { get; }
        string IOResourceDescriptor { get; }
        string DriverSetup { get; }
        bool Cache { get; set; }
        bool QueryInstrumentStatus { get; set; }
        bool RangeCheck { get; set; }
        bool Simulate { get; set; }
        void ResetInterchangeCheck();
        void InvalidateAllAttributes();
    }

    public interface IIviDriverUtility
    {
        void Reset();
        void ResetWithDefaults();
        IIviDriverLock Lock();
        IIviDriverLock Lock(PrecisionTimeSpan maxTime);
    }

    /// <summary>Disposing the lock unlocks the driver.</summary>
    public interface IIviDriverLock : IDisposable
    {
    }

    public enum LockType
    {
        AppDomain,
        Machine
    }

    public sealed class PrecisionTimeSpan
    {
        private readonly TimeSpan _span;

        private PrecisionTimeSpan(TimeSpan span)
        {
            _span = span;
        }

        public static PrecisionTimeSpan FromMilliseconds(double milliseconds)
        {
            return new PrecisionTimeSpan(TimeSpan.FromMilliseconds(milliseconds));
        }

        public TimeSpan ToTimeSpan()
        {
            return _span;
        }
    }

    public class WarningEventArgs : EventArgs
    {
    }

    public class CoercionEventArgs : EventArgs
    {
    }

    public class InterchangeCheckWarningEventArgs : EventArgs
    {
    }

    public interface IWaveform<T>
    {
        void PutElements(T[] data);
    }

    /// <summary>
    /// This stub only keeps a copy of the elements it is given, and nothing reads them or the
    /// interval back. IVI.NET's Waveform also returns its elements and interval to callers.
    /// </summary>
    public class Waveform<T> : IWaveform<T>
    {
        private readonly PrecisionTimeSpan _interval;
        private T[] _elements = new T[0];

        public Waveform(PrecisionTimeSpan interval)
        {
            _interval = interval;
        }

        public void PutElements(T[] data)
        {
            _elements = (T[])data.Clone();
        }
    }

    public interface IIviRepeatedCapabilityIdentification
    {
        string Name { get; }
    }

    public interface IIviRepeatedCapabilityCollection<T> : IEnumerable<T>
    {
        int Count { get; }
        T this[string name] { get; }
    }
}
