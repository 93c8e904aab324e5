/*
 * Declares the public contract of the chassis driver: a root interface that extends IVI's
 * IIviDriver with the chassis' functional groups. Each repeated capability is a pair of
 * interfaces. The element interface carries only the Name it inherits from
 * IIviRepeatedCapabilityIdentification, and the collection interface adds nothing to
 * IIviRepeatedCapabilityCollection, so callers count, enumerate and look up elements by name.
 * ExternalSignals is a group that holds two such collections, clocks and trigger ports, rather
 * than exposing them from the root.
 */
namespace Keysight.KtPUsbChassis
{
    /// <summary>
    /// The driver's root interface: the IVI inherent members and the chassis' functional groups.
    /// </summary>
    public interface IKtPUsbChassis : Ivi.Driver.IIviDriver
    {
        IKtPUsbChassisSystem System { get; }
        IKtPUsbChassisExternalSignals ExternalSignals { get; }
        IKtPUsbChassisFanCollection Fans { get; }
        IKtPUsbChassisReferenceClock ReferenceClock { get; }
        IKtPUsbChassisTemperatureSensorCollection TemperatureSensors { get; }
        IKtPUsbChassisVoltageRailCollection VoltageRails { get; }
    }

    public interface IKtPUsbChassisSystem
    {
        string SerialNumber { get; }
        string HostID { get; }
        bool FwUpToDate { get; }
        void Identify();
        bool UpdateFw();
    }

    public interface IKtPUsbChassisExternalSignals
    {
        IKtPUsbChassisClockCollection Clocks { get; }
        IKtPUsbChassisTriggerPortCollection TriggerPorts { get; }
    }

    public interface IKtPUsbChassisReferenceClock
    {
        bool IsPhaseLocked { get; }
        /// <summary>
        /// Source is the only writable property this file declares.
        /// </summary>
        RefClockSource Source { get; set; }
        IKtPUsbChassisReferenceClockAlarm Alarm { get; }
    }

    public interface IKtPUsbChassisReferenceClockAlarm
    {
        bool Occurred { get; }
        void Clear();
    }

    /// <summary>
    /// Internal has the value 0 and is the enum's default, so an unassigned field of this type
    /// reads as Internal.
    /// </summary>
    public enum RefClockSource
    {
        Internal,
        External
    }

    public interface IKtPUsbChassisFan : Ivi.Driver.IIviRepeatedCapabilityIdentification
    {
    }

    public interface IKtPUsbChassisTemperatureSensor : Ivi.Driver.IIviRepeatedCapabilityIdentification
    {
    }

    public interface IKtPUsbChassisVoltageRail : Ivi.Driver.IIviRepeatedCapabilityIdentification
    {
    }

    public interface IKtPUsbChassisClock : Ivi.Driver.IIviRepeatedCapabilityIdentification
    {
    }

    public interface IKtPUsbChassisTriggerPort : Ivi.Driver.IIviRepeatedCapabilityIdentification
    {
    }

    /// <summary>
    /// The driver's implementation derives from RepCapCollection, whose indexer throws
    /// ArgumentException for a name it does not hold.
    /// </summary>
    public interface IKtPUsbChassisFanCollection : Ivi.Driver.IIviRepeatedCapabilityCollection<IKtPUsbChassisFan>
    {
    }

    public interface IKtPUsbChassisTemperatureSensorCollection : Ivi.Driver.IIviRepeatedCapabilityCollection<IKtPUsbChassisTemperatureSensor>
    {
    }

    public interface IKtPUsbChassisVoltageRailCollection : Ivi.Driver.IIviRepeatedCapabilityCollection<IKtPUsbChassisVoltageRail>
    {
    }

    public interface IKtPUsbChassisClockCollection : Ivi.Driver.IIviRepeatedCapabilityCollection<IKtPUsbChassisClock>
    {
    }

    public interface IKtPUsbChassisTriggerPortCollection : Ivi.Driver.IIviRepeatedCapabilityCollection<IKtPUsbChassisTriggerPort>
    {
    }
}
