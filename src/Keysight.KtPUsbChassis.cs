/*
 * Drives a chassis through ingIOLib.IngotInterface on top of a Nimbus driver base class; one
 * object implements every group interface, and the group properties hand out this. Constructors
 * record the resource string, run the base Initialize, then FinalConstruct builds the fan and
 * other collections. Outside simulation, IO setup loads the native library, takes a hardware ID
 * from the resource string and creates the Status helper. Identification then fills in the serial,
 * model and fan count. Each instrument member tests the simulation flag first, so simulation never
 * touches the native interface. Nonzero native status codes become KtPUsbChassisException, and
 * warning CS0108 is silenced for the whole file.
 */
#pragma warning disable 0108

namespace Keysight.KtPUsbChassis
{

    /// <summary>
    /// 	<para>
    /// 	Revision Information
    /// 	</para>
    /// 	<para>
    /// 	Driver Version: 0.1.36.0 
    /// 	</para>
    /// </summary>
    public sealed partial class KtPUsbChassis : MindWorks.Nimbus.Driver, IKtPUsbChassis, IKtPUsbChassisExternalSignals, IKtPUsbChassisReferenceClock, IKtPUsbChassisReferenceClockAlarm, Ivi.Driver.IIviDriver, System.IServiceProvider, System.IDisposable, Ivi.Driver.IIviDriverOperation, Ivi.Driver.IIviDriverIdentity, Ivi.Driver.IIviComponentIdentity, Ivi.Driver.IIviDriverUtility, IKtPUsbChassisSystem
    {
        /// <summary>
        /// Native library wrapper. It is null until InitializeIngotIO creates it and null again
        /// after CloseIngotIO. While it is set, a second InitializeIngotIO throws the
        /// already-initialized error. It stays null in simulation, so every member that calls into
        /// it checks the simulation flag before using it.
        /// </summary>
        internal ingIOLib.IngotInterface _ingotInterface = null;
        /// <summary>
        /// Hardware ID passed to every native call. InitializeIngotIO derives it from the resource
        /// string: the second "::"-separated token when there is one, otherwise the whole string.
        /// It is held as a StringBuilder, the type the native Invoke calls receive.
        /// </summary>
        internal System.Text.StringBuilder _hwID = null;
        /// <summary>
        /// Reads and clears chassis status bits. It is created at the end of InitializeIngotIO from
        /// the same hardware ID and interface, and the reference clock lock and alarm members read
        /// from it.
        /// </summary>
        internal Keysight.KtPUsbChassis.Status _status = null;
        /// <summary>
        /// Resource name as given to the constructor. InitializeIngotIO splits this string, so
        /// every constructor assigns it before calling Initialize.
        /// </summary>
        private string mResourceString;
        /// <summary>
        /// PXI module count, filled by ingGetNumPXIModules during identification. It keeps its
        /// prior value (0 on a new object) when chassis info reports FPGA_NOT_RUNNING, and in
        /// simulation.
        /// </summary>
        public uint _numPxiModules = 0;
        /// <summary>
        /// 				<para>
        /// 				Number of fans in the chassis
        /// 				</para>
        /// </summary>
        public uint _numFans = 0;
        /// <summary>
        /// Message used when LoadLibrary fails with any error other than DLL_NOT_FOUND.
        /// </summary>
        private const string ERROR_NOT_INITIALIZED = "A connection to the instrument has not been established.";
        private const string ERROR_UNEXPECTED_RESPONSE = "Unexpected response from the instrument.";
        /// <summary>
        /// Thrown by Identify when either identify switch call returns a nonzero status.
        /// </summary>
        private const string ERROR_CHASSIS_API = "Chassis returned error.";
        /// <summary>
        /// Thrown during identification when the chassis info, module count, hardware revision or
        /// library version query fails.
        /// </summary>
        private const string ERROR_IO_API = "Chassis returned IO error.";
        /// <summary>
        /// Thrown by InitializeIngotIO when _ingotInterface is already set.
        /// </summary>
        private const string ERROR_ALREADY_INITIALIZED = "The driver is already initialized.";
        private const string WARN_SELF_TEST_RECOMMENDED = "Initialization succeeded with self test issues reported. Please run self test to obtain details.";

        #region Construction

        /// <summary>
        /// Constructs a new driver.
        /// </summary>
        /// <param name="resourceName">
        /// </param>
        /// <param name="idQuery">
        /// 	If <paramref name="idQuery"/> is true, initialization fails if the instrument does not match the driver.
        /// </param>
        /// <param name="reset">
        /// 	If <paramref name="reset"/> is true, the instrument is reset during initialization.
        /// </param>
        public KtPUsbChassis(string resourceName, bool idQuery, bool reset) : this(resourceName, idQuery, reset, string.Empty)
        {
            // The chained constructor has already stored this same value and done all the
            // initialization, with empty options.
            mResourceString = resourceName;
        }

        /// <summary>
        /// Constructs a new driver.
        /// </summary>
        /// <param name="resourceName">
        /// </param>
        /// <param name="idQuery">
        /// 	If <paramref name="idQuery"/> is true, initialization fails if the instrument does not match the driver.
        /// </param>
        /// <param name="reset">
        /// 	If <paramref name="reset"/> is true, the instrument is reset during initialization.
        /// </param>
        /// <param name="options">
        /// </param>
        public KtPUsbChassis(string resourceName, bool idQuery, bool reset, string options)
        {
            mResourceString = resourceName;
            // Uses an AppDomain lock and an empty access key; the lockType overload below passes
            // the caller's own values instead.
            Initialize(resourceName, idQuery, reset, options, Ivi.Driver.LockType.AppDomain, string.Empty, 2000, 2000, 5000);
            // FinalConstruct creates one fan per _numFans, a count that only identification sets.
            // If it runs before that count is known, it builds an empty fan collection.
            this.FinalConstruct();
        }

        /// <summary>
        /// Constructs a new driver.
        /// </summary>
        /// <param name="resourceName">
        /// </param>
        /// <param name="idQuery">
        /// 	If <paramref name="idQuery"/> is true, initialization fails if the instrument does not match the driver.
        /// </param>
        /// <param name="reset">
        /// 	If <paramref name="reset"/> is true, the instrument is reset during initialization.
        /// </param>
        /// <param name="lockType">
        /// </param>
        /// <param name="accessKey">
        /// </param>
        /// <param name="options">
        /// </param>
        public KtPUsbChassis(string resourceName, bool idQuery, bool reset, Ivi.Driver.LockType lockType, string accessKey, string options)
        {
            mResourceString = resourceName;
            // Same sequence as the options-only constructor, but with the caller's lock type and
            // access key.
            Initialize(resourceName, idQuery, reset, options, lockType, accessKey, 2000, 2000, 5000);
            this.FinalConstruct();
        }

        #endregion

        protected override void CleanupUnmanagedResources()
        {
        }

        /// <summary>
        /// Loads the native library and derives the hardware ID. In simulation nothing is loaded,
        /// leaving _ingotInterface, _hwID and _status null.
        /// </summary>
        protected override void InitializeIO()
        {
            if (Session.InitOptions.SimulationEnabled)
            {
                return;
            }

            try
            {
                InitializeIngotIO();
            }
            catch
            {
                // Rethrows with the original stack trace, so exceptions from InitializeIngotIO
                // reach the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Outside simulation this drops the native interface reference; in simulation nothing was
        /// created, so there is nothing to release.
        /// </summary>
        internal override void CloseIO()
        {
            if (Session.InitOptions.SimulationEnabled)
            {
                return;
            }

            try
            {
                CloseIngotIO();
            }
            catch
            {
                throw;
            }
        }

        protected override void ClearIO()
        {
            if (Session.InitOptions.SimulationEnabled)
            {
                return;
            }

        }

        /// <summary>
        /// Fills in the session's manufacturer, serial number, model and firmware revision, and
        /// records the fan and PXI module counts. In simulation it uses fixed strings and leaves
        /// both counts at 0. Otherwise it makes five native calls in order: chassis search, chassis
        /// info, module count, hardware revision, library version. Any error status aborts with an
        /// exception, except FPGA_NOT_RUNNING from chassis info, which is tolerated. The calls use
        /// _ingotInterface and _hwID, so InitializeIngotIO must have run first.
        /// </summary>
        protected override void InitializeIdentification()
        {
            Session.InstrumentManufacturer = "Keysight Technologies";
            ingIOLib.IngotInterface.Error status = ingIOLib.IngotInterface.Error.NONE;

            // The simulation branch returns before _numFans and _numPxiModules are written, so
            // both stay 0 and FinalConstruct later builds no fans.
            if (Session.InitOptions.SimulationEnabled)
            {
                Session.InstrumentSerialNumber = "1234567890";
                Session.InstrumentModel = "P6001A";
                Session.InstrumentFirmwareRevision = "1,0";
                return;
            }

            uint chassisCount = 0;
            // Any nonzero status aborts identification. The returned count is not compared with
            // anything, so finding zero chassis does not fail at this point.
            status = (ingIOLib.IngotInterface.Error)_ingotInterface.ingSearchForAttachedChassis.Invoke(out chassisCount);
            if (status != ingIOLib.IngotInterface.Error.NONE)
            {
                throw new KtPUsbChassisException("Error enumerating chassis.");
            }

            // Output buffers for ingGetChassisInfo, each given its own initial capacity.
            System.Text.StringBuilder serial = new System.Text.StringBuilder("", 32);
            System.Text.StringBuilder vendor = new System.Text.StringBuilder("", 256);
            System.Text.StringBuilder model = new System.Text.StringBuilder("", 32);

            uint nPXIModules = 0;
            uint nFans = 0;

            status = (ingIOLib.IngotInterface.Error)_ingotInterface.ingGetChassisInfo.Invoke(_hwID, serial, vendor, model, out nPXIModules, out nFans);
            // FPGA_NOT_RUNNING is accepted here: serial, model and fan count are still taken from
            // this call, and only the module count query below is skipped.
            if (status != ingIOLib.IngotInterface.Error.NONE && status != ingIOLib.IngotInterface.Error.FPGA_NOT_RUNNING)
            {
                throw new KtPUsbChassisException(KtPUsbChassis.ERROR_IO_API);
            }
            Session.InstrumentSerialNumber = serial.ToString();
            Session.InstrumentModel = model.ToString();
            _numFans = nFans;

            // After FPGA_NOT_RUNNING, _numPxiModules is not queried and keeps its earlier value.
            if (status != ingIOLib.IngotInterface.Error.FPGA_NOT_RUNNING)
            {
                status = (ingIOLib.IngotInterface.Error)_ingotInterface.ingGetNumPXIModules.Invoke(_hwID, out _numPxiModules);
                if (status != ingIOLib.IngotInterface.Error.NONE)
                {
                    throw new KtPUsbChassisException(KtPUsbChassis.ERROR_IO_API);
                }
            }

            System.Text.StringBuilder partRev = new System.Text.StringBuilder("", 16);
            // Only the status of this revision query is acted on: a failure throws, and the text
            // written into partRev is not stored.
            status = (ingIOLib.IngotInterface.Error)_ingotInterface.ingGetHardwareFWRevision.Invoke(_hwID, 2, partRev );
            if (status != ingIOLib.IngotInterface.Error.NONE)
            {
                throw new KtPUsbChassisException(KtPUsbChassis.ERROR_IO_API);
            }

            // IO Library DLL and host driver versions
            uint DLLMajor = 0;
            uint DLLMinor = 0;
            uint hostMajor = 0;
            uint hostMinor = 0;
            // One call returns both the IO library DLL version pair and the host driver version
            // pair.
            status = (ingIOLib.IngotInterface.Error)_ingotInterface.ingGetDLLVersion.Invoke(out DLLMajor, out DLLMinor, out hostMajor, out hostMinor);
            if (status != ingIOLib.IngotInterface.Error.NONE)
            {
                throw new KtPUsbChassisException(KtPUsbChassis.ERROR_IO_API);
            }

            // The DLL major and minor numbers form the revision string, joined by a comma; for
            // example, 3 and 12 give "3,12".
            Session.InstrumentFirmwareRevision = DLLMajor + "," + DLLMinor;
        }


        /// <summary>
        /// Loads the native library, derives _hwID from the resource string and creates _status. It
        /// throws if already initialized. A missing DLL throws the reinstall message, and any other
        /// load failure throws the not-initialized message. The new wrapper is assigned before
        /// loading, so it stays set after a load failure.
        /// </summary>
        private void InitializeIngotIO()
        {
            if (_ingotInterface != null)
            {
                throw new KtPUsbChassisException(KtPUsbChassis.ERROR_ALREADY_INITIALIZED);
            }

            this._ingotInterface = new ingIOLib.IngotInterface(false);
            ingIOLib.IngotInterface.Error result = this._ingotInterface.LoadLibrary(false);
            if (result == ingIOLib.IngotInterface.Error.DLL_NOT_FOUND)
            {
                throw new KtPUsbChassisException("IVI driver installation corrupt, please reinstall.");
            }
            if (result != ingIOLib.IngotInterface.Error.NONE)
            {
                throw new KtPUsbChassisException(KtPUsbChassis.ERROR_NOT_INITIALIZED);
            }
            
            // remove any preceeding VISA stuff
            string[] seps = { "::" };
            // "PXI0::ABC::INSTR" splits into three tokens and "ABC" is kept. A name without "::"
            // gives one token and is used whole. Empty tokens are dropped, so "::ABC" also gives
            // one token and the whole "::ABC" is kept. A null resource name throws here.
            string[] afterSplit = mResourceString.Split(seps, global::System.StringSplitOptions.RemoveEmptyEntries);
            if (afterSplit.Length > 1)
            {
                _hwID = new System.Text.StringBuilder(afterSplit[1]);
            }
            else
            {
                _hwID = new System.Text.StringBuilder(mResourceString);
            }


            // Created last, so it receives the final _hwID together with the loaded interface.
            _status = new Keysight.KtPUsbChassis.Status(_hwID, this._ingotInterface, Session.InitOptions.SimulationEnabled);
        }


        /// <summary>
        /// Only drops the reference, which lets a later InitializeIngotIO pass its
        /// already-initialized check. _hwID and _status are left unchanged.
        /// </summary>
        private void CloseIngotIO()
        {
            this._ingotInterface = null;
        }

        protected override void PollInstrumentErrors()
        {
        }

        internal void ResetVars()
        {
        }

        /// <summary>
        /// Registers the repeated-capability collections: one fan "Fan1".."FanN" for each fan the
        /// chassis reports. The driver holds no count or names for the temperature sensors,
        /// voltage rails, clocks and trigger ports, so those collections are empty.
        /// </summary>
        internal void FinalConstruct()
        {
            // One fan per reported fan, numbered from 1. A _numFans of 3 gives Fan1, Fan2 and
            // Fan3; 0, the value in simulation, gives an empty collection.
            System.Collections.Generic.List<IKtPUsbChassisFan> fans = new System.Collections.Generic.List<IKtPUsbChassisFan>();
            for (uint i = 1; i <= _numFans; i++)
            {
                fans.Add(new KtPUsbChassisFan("Fan" + i));
            }
            // Each collection is keyed by a concrete class type. The matching property (Fans,
            // TemperatureSensors, VoltageRails, Clocks, TriggerPorts) casts the entry stored under
            // that same key, so the keys here and in those properties must stay in step.
            this.CollectionStyleRepCaps.Add(typeof(Keysight.KtPUsbChassis.KtPUsbChassisFan), new KtPUsbChassisFanCollection(fans));
            this.CollectionStyleRepCaps.Add(typeof(Keysight.KtPUsbChassis.KtPUsbChassisTemperatureSensor), new KtPUsbChassisTemperatureSensorCollection(new IKtPUsbChassisTemperatureSensor[0]));
            this.CollectionStyleRepCaps.Add(typeof(Keysight.KtPUsbChassis.KtPUsbChassisVoltageRail), new KtPUsbChassisVoltageRailCollection(new IKtPUsbChassisVoltageRail[0]));
            // The key is the KtPUsbChassisClocks type while the items are IKtPUsbChassisClock; the
            // Clocks property looks up this exact key.
            this.CollectionStyleRepCaps.Add(typeof(Keysight.KtPUsbChassis.KtPUsbChassisClocks), new KtPUsbChassisClockCollection(new IKtPUsbChassisClock[0]));
            this.CollectionStyleRepCaps.Add(typeof(Keysight.KtPUsbChassis.KtPUsbChassisTriggerPort), new KtPUsbChassisTriggerPortCollection(new IKtPUsbChassisTriggerPort[0]));
        }

        /// <summary>
        /// Returns an array of elements zeros for simulated reads. An elements of 0 gives an empty
        /// array, and a negative count throws OverflowException at the allocation.
        /// </summary>
        internal double[] GetSimArrayDouble(int elements)
        {
            double[] zeros = new double[elements];
            for (int i = 0; i < elements; i++)
            {
                zeros[i] = 0;
            }
            return zeros;
        }

        /// <summary>
        /// Same contract as GetSimArrayDouble, for int.
        /// </summary>
        internal int[] GetSimArrayInt(int elements)
        {
            int[] zeros = new int[elements];
            for (int i = 0; i < elements; i++)
            {
                zeros[i] = 0;
            }
            return zeros;
        }

        /// <summary>
        /// Same contract as GetSimArrayDouble, for byte.
        /// </summary>
        internal byte[] GetSimArrayByte(int elements)
        {
            byte[] zeros = new byte[elements];
            for (int i = 0; i < elements; i++)
            {
                zeros[i] = 0;
            }
            return zeros;
        }

        /// <summary>
        /// Every element is set to val; for example, (3, true) gives three true entries.
        /// </summary>
        internal bool[] GetSimArrayBool(int elements, bool val)
        {
            bool[] simBoolArray = new bool[elements];
            for (int i = 0; i < elements; i++)
            {
                simBoolArray[i] = val;
            }
            return simBoolArray;
        }

        /// <summary>
        /// Every slot holds the same val reference, including when val is null.
        /// </summary>
        internal string[] GetSimArrayString(int elements, string val)
        {
            string[] simStringArray = new string[elements];
            for (int i = 0; i < elements; i++)
            {
                simStringArray[i] = val;
            }
            return simStringArray;
        }

        /// <summary>
        /// Parses enumVal as a TEnum member once per element. A bad name, or a TEnum that is not an
        /// enum, throws ArgumentException, but only when elements is above 0.
        /// </summary>
        internal TEnum[] GetSimArrayEnum<TEnum>(int elements, string enumVal)
        {
            TEnum[] returnEnum = new TEnum[elements];
            for (int i = 0; i < elements; i++)
            {
                returnEnum[i] = (TEnum)global::System.Enum.Parse(typeof(TEnum), enumVal);
            }
            return returnEnum;
        }

        /// <summary>
        /// Returns an array of elements TimeSpan values, each zero seconds long.
        /// </summary>
        internal System.TimeSpan[] GetSimArrayTimeSpan(int elements)
        {
            System.TimeSpan[] returnTimeSpans = new System.TimeSpan[elements];
            for (int i = 0; i < elements; i++)
            {
                returnTimeSpans[i] = global::System.TimeSpan.FromSeconds(0);
            }
            return returnTimeSpans;
        }
        /// <summary>
        /// Creates a waveform with a 10 ms PrecisionTimeSpan argument and loads points zeros into
        /// it through PutElements.
        /// </summary>
        internal Ivi.Driver.IWaveform<double> GetSimWaveformDouble(int points)
        {
            Ivi.Driver.IWaveform<double> returnWfm = new Ivi.Driver.Waveform<double>(Ivi.Driver.PrecisionTimeSpan.FromMilliseconds(10));
            double[] zeros = new double[points];
            for (int i = 0; i < points; i++)
            {
                zeros[i] = 0;
            }
            returnWfm.PutElements(zeros);
            return returnWfm;
        }

        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        public Ivi.Driver.IIviDriverOperation DriverOperation
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                // Like the other Inherent forwarders, this takes the driver lock, runs
                // CheckDisposed and returns the base implementation's object. Returning inside the
                // using block still releases the lock on the way out.
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    return this.DefaultImplementation.Inherent.DriverOperation;
                }
            }
        }

        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        public Ivi.Driver.IIviDriverIdentity Identity
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    return this.DefaultImplementation.Inherent.Identity;
                }
            }
        }

        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        public Ivi.Driver.IIviDriverUtility Utility
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    return this.DefaultImplementation.Inherent.Utility;
                }
            }
        }

        [MindWorks.Nimbus.DriverMethod(SuppressPollInstrumentErrors = true)]
        [MindWorks.Nimbus.NimbusCompilerModified]
        public void Close()
        {
            using (AcquireLock())
            {
                this.CheckDisposed();
                // Forwards to the base Close under the lock, after the disposal check.
                this.DefaultImplementation.Inherent.Close();
            }
        }

        /// <summary>
        /// The identity strings are marked Lock = false and never call AcquireLock, so reading them
        /// does not wait on the driver lock.
        /// </summary>
        [MindWorks.Nimbus.DriverProperty(Lock = false, SuppressPollInstrumentErrors = true)]
        string Ivi.Driver.IIviDriverIdentity.InstrumentManufacturer
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                this.CheckDisposed();
                return this.DefaultImplementation.Inherent.InstrumentManufacturer;
            }
        }

        [MindWorks.Nimbus.DriverProperty(Lock = false, SuppressPollInstrumentErrors = true)]
        string Ivi.Driver.IIviDriverIdentity.InstrumentModel
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                this.CheckDisposed();
                return this.DefaultImplementation.Inherent.InstrumentModel;
            }
        }

        [MindWorks.Nimbus.DriverProperty(Lock = false, SuppressPollInstrumentErrors = true)]
        string Ivi.Driver.IIviDriverIdentity.InstrumentFirmwareRevision
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                this.CheckDisposed();
                return this.DefaultImplementation.Inherent.InstrumentFirmwareRevision;
            }
        }

        [MindWorks.Nimbus.DriverProperty(Lock = false, SuppressPollInstrumentErrors = true)]
        string Ivi.Driver.IIviDriverIdentity.Identifier
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                this.CheckDisposed();
                return this.DefaultImplementation.Inherent.Identifier;
            }
        }

        [MindWorks.Nimbus.DriverProperty(Lock = false, SuppressPollInstrumentErrors = true)]
        int Ivi.Driver.IIviDriverIdentity.SpecificationMajorVersion
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                this.CheckDisposed();
                return this.DefaultImplementation.Inherent.SpecificationMajorVersion;
            }
        }

        [MindWorks.Nimbus.DriverProperty(Lock = false, SuppressPollInstrumentErrors = true)]
        int Ivi.Driver.IIviDriverIdentity.SpecificationMinorVersion
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                this.CheckDisposed();
                return this.DefaultImplementation.Inherent.SpecificationMinorVersion;
            }
        }

        /// <returns>
        /// Supported instrument models.
        /// </returns>
        [MindWorks.Nimbus.DriverMethod(SuppressPollInstrumentErrors = true)]
        [MindWorks.Nimbus.NimbusCompilerModified]
        string[] Ivi.Driver.IIviDriverIdentity.GetSupportedInstrumentModels()
        {
            string[] returnValue;
            using (AcquireLock())
            {
                this.CheckDisposed();
                // The result is captured inside the lock and returned after the lock is released.
                returnValue = this.DefaultImplementation.Inherent.GetSupportedInstrumentModels();
            }
            return returnValue;
        }

        /// <returns>
        /// Group capabilities.
        /// </returns>
        [MindWorks.Nimbus.DriverMethod(SuppressPollInstrumentErrors = true)]
        [MindWorks.Nimbus.NimbusCompilerModified]
        string[] Ivi.Driver.IIviDriverIdentity.GetGroupCapabilities()
        {
            string[] returnValue;
            using (AcquireLock())
            {
                this.CheckDisposed();
                returnValue = this.DefaultImplementation.Inherent.GetGroupCapabilities();
            }
            return returnValue;
        }

        [MindWorks.Nimbus.DriverEvent(SuppressPollInstrumentErrors = true)]
        event System.EventHandler<Ivi.Driver.WarningEventArgs> Ivi.Driver.IIviDriverOperation.Warning
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            add
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    // Subscriptions go to the class's own Warning event and are added and removed
                    // under the lock.
                    this.Warning += value;
                }
            }
            [MindWorks.Nimbus.NimbusCompilerModified]
            remove
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    this.Warning -= value;
                }
            }
        }

        [MindWorks.Nimbus.DriverEvent(SuppressPollInstrumentErrors = true)]
        event System.EventHandler<Ivi.Driver.CoercionEventArgs> Ivi.Driver.IIviDriverOperation.Coercion
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            add
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    this.Coercion += value;
                }
            }
            [MindWorks.Nimbus.NimbusCompilerModified]
            remove
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    this.Coercion -= value;
                }
            }
        }

        [MindWorks.Nimbus.DriverEvent(SuppressPollInstrumentErrors = true)]
        event System.EventHandler<Ivi.Driver.InterchangeCheckWarningEventArgs> Ivi.Driver.IIviDriverOperation.InterchangeCheckWarning
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            add
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    // Both accessors throw the not-supported error once the disposal check passes,
                    // so no handler can ever be attached or removed.
                    throw MindWorks.Nimbus.ErrorService.OperationNotSupported("IIviDriverOperation", "InterchangeCheckWarning");
                }
            }
            [MindWorks.Nimbus.NimbusCompilerModified]
            remove
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    throw MindWorks.Nimbus.ErrorService.OperationNotSupported("IIviDriverOperation", "InterchangeCheckWarning");
                }
            }
        }

        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        string Ivi.Driver.IIviDriverOperation.LogicalName
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                string returnValue;
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    returnValue = this.DefaultImplementation.Inherent.LogicalName;
                }
                return returnValue;
            }
        }

        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        string Ivi.Driver.IIviDriverOperation.IOResourceDescriptor
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                string returnValue;
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    returnValue = this.DefaultImplementation.Inherent.IOResourceDescriptor;
                }
                return returnValue;
            }
        }

        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        bool Ivi.Driver.IIviDriverOperation.Cache
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                bool returnValue;
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    // Both the getter and the setter pass straight through to the base
                    // implementation's Cache under the lock. QueryInstrumentStatus, RangeCheck and
                    // Simulate below follow the same pattern.
                    returnValue = this.DefaultImplementation.Inherent.Cache;
                }
                return returnValue;
            }
            [MindWorks.Nimbus.NimbusCompilerModified]
            set
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    this.DefaultImplementation.Inherent.Cache = value;
                }
            }
        }

        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        bool Ivi.Driver.IIviDriverOperation.QueryInstrumentStatus
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                bool returnValue;
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    returnValue = this.DefaultImplementation.Inherent.QueryInstrumentStatus;
                }
                return returnValue;
            }
            [MindWorks.Nimbus.NimbusCompilerModified]
            set
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    this.DefaultImplementation.Inherent.QueryInstrumentStatus = value;
                }
            }
        }

        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        bool Ivi.Driver.IIviDriverOperation.RangeCheck
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                bool returnValue;
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    returnValue = this.DefaultImplementation.Inherent.RangeCheck;
                }
                return returnValue;
            }
            [MindWorks.Nimbus.NimbusCompilerModified]
            set
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    this.DefaultImplementation.Inherent.RangeCheck = value;
                }
            }
        }

        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        bool Ivi.Driver.IIviDriverOperation.Simulate
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                bool returnValue;
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    returnValue = this.DefaultImplementation.Inherent.Simulate;
                }
                return returnValue;
            }
            [MindWorks.Nimbus.NimbusCompilerModified]
            set
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    this.DefaultImplementation.Inherent.Simulate = value;
                }
            }
        }

        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        string Ivi.Driver.IIviDriverOperation.DriverSetup
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                string returnValue;
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    returnValue = this.DefaultImplementation.Inherent.DriverSetup;
                }
                return returnValue;
            }
        }

        [MindWorks.Nimbus.DriverMethod(SuppressPollInstrumentErrors = true)]
        [MindWorks.Nimbus.NimbusCompilerModified]
        void Ivi.Driver.IIviDriverOperation.ResetInterchangeCheck()
        {
            using (AcquireLock())
            {
                this.CheckDisposed();
                this.DefaultImplementation.Inherent.ResetInterchangeCheck();
            }
        }

        [MindWorks.Nimbus.DriverMethod(SuppressPollInstrumentErrors = true)]
        [MindWorks.Nimbus.NimbusCompilerModified]
        void Ivi.Driver.IIviDriverOperation.InvalidateAllAttributes()
        {
            using (AcquireLock())
            {
                this.CheckDisposed();
                this.DefaultImplementation.Inherent.InvalidateAllAttributes();
            }
        }

        /// <summary>
        /// First clears local variables, then runs the base ResetWithDefaults only on real hardware
        /// whose firmware reports up to date. The &amp;&amp; tests simulation first, so the
        /// firmware query never runs in simulation. On hardware, a failed firmware query throws
        /// instead of skipping the reset.
        /// </summary>
        [MindWorks.Nimbus.DriverMethod(SuppressPollInstrumentErrors = true)]
        [MindWorks.Nimbus.NimbusCompilerModified]
        void Ivi.Driver.IIviDriverUtility.ResetWithDefaults()
        {
            using (AcquireLock())
            {
                this.CheckDisposed();
                this.ResetVars();
                // if FW is not update - dont do anything
                if ((this.Session.InitOptions.SimulationEnabled == false) && (this.System.FwUpToDate))
                {
                    this.DefaultImplementation.Inherent.ResetWithDefaults();
                }
            }
        }

        /// <summary>
        /// On real hardware with current firmware, reset amounts to selecting the internal
        /// reference clock. The condition has the same order as in ResetWithDefaults: simulation is
        /// tested first, and a failed firmware query throws.
        /// </summary>
        [MindWorks.Nimbus.DriverMethod(SuppressPollInstrumentErrors = true)]
        [MindWorks.Nimbus.NimbusCompilerModified]
        void Ivi.Driver.IIviDriverUtility.Reset()
        {
            using (AcquireLock())
            {
                this.CheckDisposed();
                this.ResetVars();
                // if FW is not update - dont do anything
                if ((this.Session.InitOptions.SimulationEnabled == false) && (this.System.FwUpToDate))
                {
                    // ReferenceClock returns this, so this assignment runs the Source setter
                    // below, which switches the external reference input off.
                    this.ReferenceClock.Source = RefClockSource.Internal;
                }
            }
        }

        /// <returns>
        /// Driver lock object.
        /// </returns>
        [MindWorks.Nimbus.DriverMethod(Lock = false, SuppressPollInstrumentErrors = true)]
        [MindWorks.Nimbus.NimbusCompilerModified]
        Ivi.Driver.IIviDriverLock Ivi.Driver.IIviDriverUtility.Lock()
        {
            this.CheckDisposed();
            // No AcquireLock is taken before asking the base implementation for the lock object.
            return this.DefaultImplementation.Inherent.Lock();
        }

        /// <param name="maxTime">
        /// </param>
        /// <returns>
        /// Driver lock object.
        /// </returns>
        [MindWorks.Nimbus.DriverMethod(Lock = false, SuppressPollInstrumentErrors = true)]
        [MindWorks.Nimbus.NimbusCompilerModified]
        Ivi.Driver.IIviDriverLock Ivi.Driver.IIviDriverUtility.Lock(Ivi.Driver.PrecisionTimeSpan maxTime)
        {
            this.CheckDisposed();
            // Same as the parameterless Lock, with maxTime passed through to the base
            // implementation.
            return this.DefaultImplementation.Inherent.Lock(maxTime);
        }

        [MindWorks.Nimbus.DriverProperty(Lock = false, SuppressPollInstrumentErrors = true)]
        string Ivi.Driver.IIviComponentIdentity.Description
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                this.CheckDisposed();
                return this.DefaultImplementation.Inherent.Description;
            }
        }

        [MindWorks.Nimbus.DriverProperty(Lock = false, SuppressPollInstrumentErrors = true)]
        string Ivi.Driver.IIviComponentIdentity.Revision
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                this.CheckDisposed();
                return this.DefaultImplementation.Inherent.Revision;
            }
        }

        [MindWorks.Nimbus.DriverProperty(Lock = false, SuppressPollInstrumentErrors = true)]
        string Ivi.Driver.IIviComponentIdentity.Vendor
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                this.CheckDisposed();
                return this.DefaultImplementation.Inherent.Vendor;
            }
        }

        /// <summary>
        /// Returns a collection of all influenced IviDriver methods and
        /// properties which belong to the InstrumentSystem functional group.
        /// </summary>
        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        public IKtPUsbChassisSystem System
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    // The group interfaces are implemented by this class, so the property returns
                    // the driver itself; ExternalSignals, ReferenceClock and Alarm do the same.
                    // Because this property is named System, expressions in the class reach the
                    // base library through global::System.
                    return this;
                }
            }
        }

        /// <summary>
        /// Returns a collection of all influenced IviDriver methods and
        /// properties which belong to the ExternalSignals functional group.
        /// </summary>
        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        public IKtPUsbChassisExternalSignals ExternalSignals
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    return this;
                }
            }
        }

        /// <summary>
        /// Returns a collection of IKtPUsbChassisFan object.
        /// </summary>
        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        public IKtPUsbChassisFanCollection Fans
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    // Casts the collection FinalConstruct stored under the KtPUsbChassisFan type.
                    return (IKtPUsbChassisFanCollection)this.CollectionStyleRepCaps[typeof(Keysight.KtPUsbChassis.KtPUsbChassisFan)];
                }
            }
        }

        /// <summary>
        /// Returns a collection of all influenced IviDriver methods and
        /// properties which belong to the ReferenceClock functional group.
        /// </summary>
        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        public IKtPUsbChassisReferenceClock ReferenceClock
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    return this;
                }
            }
        }

        /// <summary>
        /// Returns a collection of IKtPUsbChassisTemperatureSensor object.
        /// </summary>
        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        public IKtPUsbChassisTemperatureSensorCollection TemperatureSensors
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    return (IKtPUsbChassisTemperatureSensorCollection)this.CollectionStyleRepCaps[typeof(Keysight.KtPUsbChassis.KtPUsbChassisTemperatureSensor)];
                }
            }
        }

        /// <summary>
        /// Returns a collection of IKtPUsbChassisVoltageRail object.
        /// </summary>
        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        public IKtPUsbChassisVoltageRailCollection VoltageRails
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    return (IKtPUsbChassisVoltageRailCollection)this.CollectionStyleRepCaps[typeof(Keysight.KtPUsbChassis.KtPUsbChassisVoltageRail)];
                }
            }
        }

        /// <summary>
        /// Marked Lock = false, so it returns without taking the driver lock. In simulation it
        /// returns "Sim0000", matching the Simulation attribute's default, rather than the session
        /// serial set during identification.
        /// </summary>
        [MindWorks.Nimbus.DriverProperty(Lock = false, SuppressPollInstrumentErrors = true)]
        [MindWorks.Nimbus.Simulation(MindWorks.Nimbus.SimulationMode.ConstantValue, new string[] { }, Default = "Sim0000")]
        string IKtPUsbChassisSystem.SerialNumber
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                this.CheckDisposed();
                if (this.Session.InitOptions.SimulationEnabled == true)
                {
                    return "Sim0000";
                }
                else
                {
                    return Session.InstrumentSerialNumber;
                }
            }
        }

        [MindWorks.Nimbus.DriverMethod]
        [MindWorks.Nimbus.NimbusCompilerModified]
        void IKtPUsbChassisSystem.Identify()
        {
            using (AcquireLock())
            {
                this.CheckDisposed();
                if (Session.InitOptions.SimulationEnabled)
                {
                    // In simulation nothing blinks and the call returns at once.
                    this.PollInstrumentErrors();
                    return;
                }

                // Ten cycles of 250 ms on and 250 ms off blink the chassis for about five seconds,
                // and the driver lock is held for that whole time. A nonzero status from either
                // switch throws.
                for (int i = 0; i < 10; i++)
                {
                    // The name is spelled out with global:: because inside this class the simple
                    // name System binds to the System property.
                    global::System.Threading.Thread.Sleep(250);
                    if (this._ingotInterface.ingSetChassisIdentify.Invoke(_hwID, true) != 0)
                    {
                        throw new KtPUsbChassisException(KtPUsbChassis.ERROR_CHASSIS_API);
                    }
                    global::System.Threading.Thread.Sleep(250);
                    if (this._ingotInterface.ingSetChassisIdentify.Invoke(_hwID, false) != 0)
                    {
                        throw new KtPUsbChassisException(KtPUsbChassis.ERROR_CHASSIS_API);
                    }
                }
                this.PollInstrumentErrors();
            }
        }

        /// <returns>
        /// Update passed flag.
        /// </returns>
        [MindWorks.Nimbus.DriverMethod]
        [MindWorks.Nimbus.NimbusCompilerModified]
        bool IKtPUsbChassisSystem.UpdateFw()
        {
            bool returnValue;
            using (AcquireLock())
            {
                this.CheckDisposed();
                if (this.Session.InitOptions.SimulationEnabled)
                {
                    returnValue = true;
                    this.PollInstrumentErrors();
                    return returnValue;
                }
                // Success sets true and any nonzero status throws, so this method never returns
                // false.
                int status = this._ingotInterface.ingUpdateFW.Invoke(_hwID);
                if (status != 0)
                {
                    throw new KtPUsbChassisException("Error updating the chassis firmware.");

                }
                returnValue = true;
                this.PollInstrumentErrors();
            }
            return returnValue;
        }

        [MindWorks.Nimbus.DriverProperty]
        [MindWorks.Nimbus.Simulation(MindWorks.Nimbus.SimulationMode.ConstantValue, new string[] { }, Default = "")]
        string IKtPUsbChassisSystem.HostID
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    string returnValue;
                    if (this.Session.InitOptions.SimulationEnabled == true)
                    {
                        // Simulation returns an empty string, the same value as the attribute's
                        // default.
                        returnValue = "";
                        this.PollInstrumentErrors();
                        return returnValue;
                    }
                    // Joins model, serial and hardware ID: model "M1", serial "S9" and _hwID "ABC"
                    // give "M1,S9,XABC". Identity and System are this driver's own locking
                    // properties, called while this getter already holds the lock.
                    returnValue = this.Identity.InstrumentModel + "," + this.System.SerialNumber + ",X" + _hwID.ToString();
                    this.PollInstrumentErrors();
                    return returnValue;
                }
            }

        }

        [MindWorks.Nimbus.DriverProperty]
        [MindWorks.Nimbus.Simulation(MindWorks.Nimbus.SimulationMode.ConstantValue, new string[] { }, Default = "True")]
        bool IKtPUsbChassisSystem.FwUpToDate
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    bool upToDate;
                    bool returnValue;
                    if (this.Session.InitOptions.SimulationEnabled == true)
                    {
                        returnValue = true;
                        this.PollInstrumentErrors();
                        return returnValue;
                    }
                    // Any nonzero status throws; otherwise the chassis flag is returned as is.
                    // Reset and ResetWithDefaults read this getter to decide whether to act.
                    if (_ingotInterface.ingFWUpToDate.Invoke(_hwID, out upToDate) != 0)
                    {
                        throw new KtPUsbChassisException("Error checking chassis firmware revision.");
                    }
                    returnValue = upToDate;
                    this.PollInstrumentErrors();
                    return returnValue;
                }
            }
        }

        /// <summary>
        /// Returns a collection of IKtPUsbChassisClock object.
        /// </summary>
        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        IKtPUsbChassisClockCollection IKtPUsbChassisExternalSignals.Clocks
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    return (IKtPUsbChassisClockCollection)this.CollectionStyleRepCaps[typeof(Keysight.KtPUsbChassis.KtPUsbChassisClocks)];
                }
            }
        }

        /// <summary>
        /// Returns a collection of IKtPUsbChassisTriggerPort object.
        /// </summary>
        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        IKtPUsbChassisTriggerPortCollection IKtPUsbChassisExternalSignals.TriggerPorts
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    return (IKtPUsbChassisTriggerPortCollection)this.CollectionStyleRepCaps[typeof(Keysight.KtPUsbChassis.KtPUsbChassisTriggerPort)];
                }
            }
        }

        [MindWorks.Nimbus.DriverProperty]
        [MindWorks.Nimbus.Simulation(MindWorks.Nimbus.SimulationMode.ConstantValue, new string[] { }, Default = "True")]
        bool IKtPUsbChassisReferenceClock.IsPhaseLocked
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    bool returnValue;
                    if (this.Session.InitOptions.SimulationEnabled == true)
                    {
                        returnValue = true;
                        this.PollInstrumentErrors();
                        return returnValue;
                    }

                    // The RefClkLock status bit is inverted here: a clear bit reads as locked, a
                    // set bit as not locked. Alarm.Occurred returns the same bit uninverted, so
                    // for any one bit state it reports the opposite of this property.
                    returnValue = !(this._status.GetStatus(Status.StatusBit.RefClkLock));
                    this.PollInstrumentErrors();
                    return returnValue;
                }
            }
        }

        [MindWorks.Nimbus.DriverProperty]
        [MindWorks.Nimbus.Simulation(MindWorks.Nimbus.SimulationMode.LastValue, new string[] { }, Default = "Internal")]
        RefClockSource IKtPUsbChassisReferenceClock.Source
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    bool externalInput;
                    RefClockSource returnValue;
                    if (this.Session.InitOptions.SimulationEnabled == true)
                    {
                        // Simulation reads the base cache (the attribute's LastValue mode). The
                        // setter stores values with UpdateCacheValue, and this getter returns the
                        // stored value, or Internal when nothing has been cached yet.
                        object tempData;
                        if (GetCacheValue(out tempData))
                        {
                            returnValue = (RefClockSource)tempData;
                        }
                        else
                        {
                            returnValue = RefClockSource.Internal;
                        }
                        this.PollInstrumentErrors();
                        return returnValue;
                    }
                    // Outside simulation the source comes from the chassis's external input state:
                    // true maps to External, false to Internal.
                    if (_ingotInterface.ingGetExt10MHzRefInputState.Invoke(_hwID, out externalInput) != 0)
                    {
                        throw new KtPUsbChassisException("Unable to determine reference clock state.");
                    }
                    if (externalInput == true)
                    {
                        returnValue = RefClockSource.External;
                        this.PollInstrumentErrors();
                        return returnValue;
                    }
                    returnValue = RefClockSource.Internal;
                    this.PollInstrumentErrors();
                    return returnValue;
                }
            }
            [MindWorks.Nimbus.NimbusCompilerModified]
            set
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    if (this.Session.InitOptions.SimulationEnabled == true)
                    {
                        // In simulation the cached value is the only place the setting lives, and
                        // it is what the simulated getter reads back.
                        UpdateCacheValue(value);
                        this.PollInstrumentErrors();
                        return;
                    }
                    // Only External switches the external input on; Internal, or any other
                    // RefClockSource value, sends false.
                    if (this._ingotInterface.ingSetExt10MHzRefInputState.Invoke(_hwID, value == RefClockSource.External) != 0)
                    {
                        throw new KtPUsbChassisException("Unable to set reference clock source.");
                    }
                    this.PollInstrumentErrors();
                }
            }
        }

        /// <summary>
        /// Returns a collection of all influenced IviDriver methods and
        /// properties which belong to the ReferenceClockAlarm functional group.
        /// </summary>
        [MindWorks.Nimbus.DriverProperty(SuppressPollInstrumentErrors = true)]
        IKtPUsbChassisReferenceClockAlarm IKtPUsbChassisReferenceClock.Alarm
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    return this;
                }
            }
        }

        [MindWorks.Nimbus.DriverMethod]
        [MindWorks.Nimbus.NimbusCompilerModified]
        void IKtPUsbChassisReferenceClockAlarm.Clear()
        {
            using (AcquireLock())
            {
                this.CheckDisposed();
                if (this.Session.InitOptions.SimulationEnabled == true)
                {
                    this.PollInstrumentErrors();
                    return;
                }
                // Clears, through the Status helper, the same RefClkLock bit that Occurred and
                // IsPhaseLocked read.
                _status.ClearStatus(Status.StatusBit.RefClkLock);
                this.PollInstrumentErrors();
            }
        }

        [MindWorks.Nimbus.DriverProperty]
        [MindWorks.Nimbus.Simulation(MindWorks.Nimbus.SimulationMode.ConstantValue, new string[] { }, Default = "True")]
        bool IKtPUsbChassisReferenceClockAlarm.Occurred
        {
            [MindWorks.Nimbus.NimbusCompilerModified]
            get
            {
                using (AcquireLock())
                {
                    this.CheckDisposed();
                    bool returnValue;
                    if (this.Session.InitOptions.SimulationEnabled == true)
                    {
                        returnValue = true;
                        this.PollInstrumentErrors();
                        return returnValue;
                    }
                    // Returns the raw RefClkLock bit: true means the bit is set, which
                    // IsPhaseLocked reports as not locked.
                    returnValue = _status.GetStatus(Status.StatusBit.RefClkLock);
                    this.PollInstrumentErrors();
                    return returnValue;
                }
            }
        }
    }
}
