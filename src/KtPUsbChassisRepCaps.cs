/*
 * Implements the repeated-capability element and collection types. Each element class keeps the
 * name it was built with and nothing else. Each collection class hands its items to
 * RepCapCollection, which copies them into a list and resolves a name to an element. The
 * constructors are internal, so only the driver assembly creates these objects, and outside code
 * reaches them through the interfaces.
 */
namespace Keysight.KtPUsbChassis
{
    /// <summary>
    /// The chassis' repeated capabilities. FinalConstruct registers one collection of each, keyed by
    /// the element class.
    /// </summary>
    public sealed class KtPUsbChassisFan : IKtPUsbChassisFan
    {
        /// <summary>
        /// A fan built as "Fan1" is found by the collection indexer with "Fan1" but not with
        /// "fan1", because the lookup compares names with ==, which is ordinal and case-sensitive.
        /// </summary>
        internal KtPUsbChassisFan(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The private setter keeps the name fixed after construction, so the name a collection
        /// looks up cannot change under it.
        /// </summary>
        public string Name { get; private set; }
    }

    public sealed class KtPUsbChassisTemperatureSensor : IKtPUsbChassisTemperatureSensor
    {
        internal KtPUsbChassisTemperatureSensor(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public sealed class KtPUsbChassisVoltageRail : IKtPUsbChassisVoltageRail
    {
        internal KtPUsbChassisVoltageRail(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public sealed class KtPUsbChassisClocks : IKtPUsbChassisClock
    {
        internal KtPUsbChassisClocks(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public sealed class KtPUsbChassisTriggerPort : IKtPUsbChassisTriggerPort
    {
        internal KtPUsbChassisTriggerPort(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// The base constructor copies the items into its own list, so later changes to the source
    /// sequence do not show. If two items share a name, the indexer returns the first one in list
    /// order.
    /// </summary>
    internal sealed class KtPUsbChassisFanCollection : MindWorks.Nimbus.RepCapCollection<IKtPUsbChassisFan>, IKtPUsbChassisFanCollection
    {
        /// <summary>
        /// Count and enumeration follow the order in which the items are given here.
        /// </summary>
        internal KtPUsbChassisFanCollection(System.Collections.Generic.IEnumerable<IKtPUsbChassisFan> items) : base(items)
        {
        }
    }

    internal sealed class KtPUsbChassisTemperatureSensorCollection : MindWorks.Nimbus.RepCapCollection<IKtPUsbChassisTemperatureSensor>, IKtPUsbChassisTemperatureSensorCollection
    {
        internal KtPUsbChassisTemperatureSensorCollection(System.Collections.Generic.IEnumerable<IKtPUsbChassisTemperatureSensor> items) : base(items)
        {
        }
    }

    internal sealed class KtPUsbChassisVoltageRailCollection : MindWorks.Nimbus.RepCapCollection<IKtPUsbChassisVoltageRail>, IKtPUsbChassisVoltageRailCollection
    {
        internal KtPUsbChassisVoltageRailCollection(System.Collections.Generic.IEnumerable<IKtPUsbChassisVoltageRail> items) : base(items)
        {
        }
    }

    internal sealed class KtPUsbChassisClockCollection : MindWorks.Nimbus.RepCapCollection<IKtPUsbChassisClock>, IKtPUsbChassisClockCollection
    {
        internal KtPUsbChassisClockCollection(System.Collections.Generic.IEnumerable<IKtPUsbChassisClock> items) : base(items)
        {
        }
    }

    internal sealed class KtPUsbChassisTriggerPortCollection : MindWorks.Nimbus.RepCapCollection<IKtPUsbChassisTriggerPort>, IKtPUsbChassisTriggerPortCollection
    {
        internal KtPUsbChassisTriggerPortCollection(System.Collections.Generic.IEnumerable<IKtPUsbChassisTriggerPort> items) : base(items)
        {
        }
    }
}
