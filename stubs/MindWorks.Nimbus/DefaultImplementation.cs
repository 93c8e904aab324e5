// Stand-in for the MindWorks Nimbus driver framework, which no registry serves here: the default
// implementation of the IVI inherent members that the driver forwards to, and the list-backed
// repeated-capability collection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Ivi.Driver;

namespace MindWorks.Nimbus
{
    public sealed class DefaultImplementation
    {
        internal DefaultImplementation(Driver driver)
        {
            Inherent = new Inherent(driver);
        }

        public Inherent Inherent { get; private set; }
    }

    /// <summary>
    /// The IVI inherent members. The driver's identity comes from its own type and assembly
    /// attributes, the instrument's from the session.
    /// </summary>
    public sealed class Inherent
    {
        private readonly Driver _driver;

        internal Inherent(Driver driver)
        {
            _driver = driver;
        }

        private Session Session => _driver.Session;
        private Assembly DriverAssembly => _driver.GetType().Assembly;

        public IIviDriverOperation DriverOperation => (IIviDriverOperation)_driver;
        public IIviDriverIdentity Identity => (IIviDriverIdentity)_driver;
        public IIviDriverUtility Utility => (IIviDriverUtility)_driver;

        public string InstrumentManufacturer => Session.InstrumentManufacturer;
        public string InstrumentModel => Session.InstrumentModel;
        public string InstrumentFirmwareRevision => Session.InstrumentFirmwareRevision;
        public string Identifier => _driver.GetType().Name;
        public string Revision => DriverAssembly.GetName().Version.ToString();
        public string Vendor => DriverAssembly.GetCustomAttribute<AssemblyCompanyAttribute>().Company;
        public string Description => DriverAssembly.GetCustomAttribute<AssemblyDescriptionAttribute>().Description;

        // A driver of no IVI class follows no class specification and has no group capabilities.
        public int SpecificationMajorVersion => 0;
        public int SpecificationMinorVersion => 0;

        public string[] GetGroupCapabilities()
        {
            return new string[0];
        }

        public string[] GetSupportedInstrumentModels()
        {
            foreach (AssemblyMetadataAttribute metadata in DriverAssembly.GetCustomAttributes<AssemblyMetadataAttribute>())
            {
                if (metadata.Key == "SupportedInstrumentModels")
                {
                    return metadata.Value.Split(',');
                }
            }
            return new string[0];
        }

        /// <summary>There is no configuration store, so the session is always opened by its resource descriptor.</summary>
        public string LogicalName => string.Empty;
        public string IOResourceDescriptor => Session.ResourceName;
        public string DriverSetup => Session.InitOptions.DriverSetup;

        public bool Cache
        {
            get => Session.InitOptions.Cache;
            set => Session.InitOptions.Cache = value;
        }

        public bool RangeCheck
        {
            get => Session.InitOptions.RangeCheck;
            set => Session.InitOptions.RangeCheck = value;
        }

        public bool QueryInstrumentStatus
        {
            get => Session.InitOptions.QueryInstrumentStatus;
            set => Session.InitOptions.QueryInstrumentStatus = value;
        }

        public bool Simulate
        {
            get => Session.InitOptions.SimulationEnabled;
            set
            {
                if (!value && Session.InitOptions.SimulationEnabled)
                {
                    throw new InvalidOperationException("Simulation cannot be turned off once the driver is initialized.");
                }
                Session.InitOptions.SimulationEnabled = value;
            }
        }

        /// <summary>The driver does no interchangeability checking, so there is nothing to reset.</summary>
        public void ResetInterchangeCheck()
        {
        }

        public void InvalidateAllAttributes()
        {
            _driver._valueCache.Clear();
        }

        public void ResetWithDefaults()
        {
            ((IIviDriverUtility)_driver).Reset();
        }

        public IIviDriverLock Lock()
        {
            return new DriverLock(_driver._lockObject, Timeout.InfiniteTimeSpan);
        }

        public IIviDriverLock Lock(PrecisionTimeSpan maxTime)
        {
            return new DriverLock(_driver._lockObject, maxTime.ToTimeSpan());
        }

        public void Close()
        {
            _driver.CloseSession();
        }
    }

    /// <summary>A repeated-capability collection over a list; an unknown name throws ArgumentException.</summary>
    public class RepCapCollection<T> : IIviRepeatedCapabilityCollection<T> where T : IIviRepeatedCapabilityIdentification
    {
        private readonly List<T> _items;

        public RepCapCollection(IEnumerable<T> items)
        {
            _items = new List<T>(items);
        }

        public int Count => _items.Count;

        public T this[string name]
        {
            get
            {
                foreach (T item in _items)
                {
                    if (item.Name == name)
                    {
                        return item;
                    }
                }
                throw new ArgumentException("Unknown repeated capability name '" + name + "'.", "name");
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
