// Stand-in for the MindWorks Nimbus driver framework, which no registry serves here: the base class
// of the driver, compiled into the driver assembly. It opens the session from the resource name and
// the IVI option string, locks, caches and closes.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using Ivi.Driver;

namespace MindWorks.Nimbus
{
    public abstract class Driver : IDisposable, IServiceProvider
    {
        /// <summary>The lock objects, shared per resource name, or per access key for LockType.Machine.</summary>
        private static readonly Dictionary<string, object> Locks = new Dictionary<string, object>();
        private bool _closed;
        internal object _lockObject;
        /// <summary>The value cache, keyed by the calling member.</summary>
        internal readonly Dictionary<string, object> _valueCache = new Dictionary<string, object>();

        protected Driver()
        {
            DefaultImplementation = new DefaultImplementation(this);
            CollectionStyleRepCaps = new Dictionary<Type, object>();
        }

        protected internal Session Session { get; private set; }
        protected DefaultImplementation DefaultImplementation { get; private set; }
        /// <summary>The repeated-capability collections, keyed by the type of their elements.</summary>
        protected Dictionary<Type, object> CollectionStyleRepCaps { get; private set; }
#pragma warning disable 0067 // the driver attaches handlers to them; nothing in it raises them
        protected event EventHandler<WarningEventArgs> Warning;
        protected event EventHandler<CoercionEventArgs> Coercion;
#pragma warning restore 0067

        /// <summary>
        /// Opens the session. The three trailing values are the framework's IO timeouts in
        /// milliseconds; this stand-in does no IO of its own and leaves them unused.
        /// </summary>
        protected void Initialize(string resourceName, bool idQuery, bool reset, string options, LockType lockType, string accessKey, int timeout1, int timeout2, int timeout3)
        {
            Session = new Session(resourceName, ParseOptions(options ?? string.Empty));
            string lockKey = lockType == LockType.Machine ? "key:" + accessKey : "resource:" + resourceName;
            lock (Locks)
            {
                if (!Locks.TryGetValue(lockKey, out _lockObject))
                {
                    _lockObject = new object();
                    Locks.Add(lockKey, _lockObject);
                }
            }
            InitializeIO();
            InitializeIdentification();
            if (idQuery && !Session.InitOptions.SimulationEnabled && Array.IndexOf(DefaultImplementation.Inherent.GetSupportedInstrumentModels(), Session.InstrumentModel) < 0)
            {
                throw new InvalidOperationException("The instrument model '" + Session.InstrumentModel + "' is not supported by this driver.");
            }
            if (reset)
            {
                ((IIviDriverUtility)this).Reset();
            }
        }

        /// <summary>
        /// Parses "Name=value" pairs separated by commas: Simulate, Cache, RangeCheck and
        /// QueryInstrStatus take true, false, 1 or 0; DriverSetup takes the rest of the string.
        /// </summary>
        private static InitOptions ParseOptions(string options)
        {
            InitOptions result = new InitOptions();
            string[] items = options.Split(',');
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].Trim().Length == 0)
                {
                    continue;
                }
                int equals = items[i].IndexOf('=');
                string name = equals < 0 ? items[i].Trim() : items[i].Substring(0, equals).Trim();
                if (equals >= 0 && name.Equals("DriverSetup", StringComparison.OrdinalIgnoreCase))
                {
                    result.DriverSetup = string.Join(",", items, i, items.Length - i).Substring(equals + 1).Trim();
                    break;
                }
                string value = equals < 0 ? string.Empty : items[i].Substring(equals + 1).Trim();
                bool flag;
                if (value == "1" || value.Equals("true", StringComparison.OrdinalIgnoreCase))
                {
                    flag = true;
                }
                else if (value == "0" || value.Equals("false", StringComparison.OrdinalIgnoreCase))
                {
                    flag = false;
                }
                else
                {
                    throw new ArgumentException("Invalid value '" + value + "' for option '" + name + "'.", "options");
                }
                switch (name.ToLowerInvariant())
                {
                    case "simulate": result.SimulationEnabled = flag; break;
                    case "cache": result.Cache = flag; break;
                    case "rangecheck": result.RangeCheck = flag; break;
                    case "queryinstrstatus": result.QueryInstrumentStatus = flag; break;
                    // Any name other than these four or DriverSetup throws here. This includes
                    // RecordCoercions and InterchangeCheck, which the IVI option string also
                    // defines and an IVI driver accepts.
                    default: throw new ArgumentException("Unknown option '" + name + "'.", "options");
                }
            }
            return result;
        }

        protected abstract void InitializeIO();
        internal abstract void CloseIO();
        protected abstract void ClearIO();
        protected abstract void InitializeIdentification();
        protected abstract void CleanupUnmanagedResources();
        protected abstract void PollInstrumentErrors();

        /// <summary>Takes the driver lock, re-entrant, until the result is disposed.</summary>
        protected IDisposable AcquireLock()
        {
            return DefaultImplementation.Inherent.Lock();
        }

        protected void CheckDisposed()
        {
            if (_closed)
            {
                throw new ObjectDisposedException(GetType().Name);
            }
        }

        internal void CloseSession()
        {
            CloseIO();
            _closed = true;
        }

        protected bool GetCacheValue(out object value, [CallerMemberName] string member = "")
        {
            return _valueCache.TryGetValue(member, out value);
        }

        protected void UpdateCacheValue(object value, [CallerMemberName] string member = "")
        {
            _valueCache[member] = value;
        }

        public void Dispose()
        {
            using (AcquireLock())
            {
                if (!_closed)
                {
                    CloseSession();
                }
                CleanupUnmanagedResources();
            }
        }

        public object GetService(Type serviceType)
        {
            return serviceType.IsInstanceOfType(this) ? this : null;
        }
    }

    public sealed class Session
    {
        internal Session(string resourceName, InitOptions initOptions)
        {
            ResourceName = resourceName;
            InitOptions = initOptions;
        }

        public InitOptions InitOptions { get; private set; }
        public string ResourceName { get; private set; }
        public string InstrumentManufacturer { get; set; }
        public string InstrumentModel { get; set; }
        public string InstrumentSerialNumber { get; set; }
        public string InstrumentFirmwareRevision { get; set; }
    }

    public sealed class InitOptions
    {
        public bool SimulationEnabled { get; set; }
        public bool Cache { get; set; } = true;
        public bool RangeCheck { get; set; } = true;
        public bool QueryInstrumentStatus { get; set; }
        public string DriverSetup { get; set; } = string.Empty;
    }

    /// <summary>Holds a driver lock object (Monitor) until disposed.</summary>
    internal sealed class DriverLock : IIviDriverLock
    {
        private object _lockObject;

        internal DriverLock(object lockObject, TimeSpan maxTime)
        {
            if (!Monitor.TryEnter(lockObject, maxTime))
            {
                throw new TimeoutException("The driver lock was not acquired within " + maxTime + ".");
            }
            _lockObject = lockObject;
        }

        public void Dispose()
        {
            if (_lockObject != null)
            {
                Monitor.Exit(_lockObject);
                _lockObject = null;
            }
        }
    }
}
