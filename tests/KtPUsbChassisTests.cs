/*
 * Unit tests for the KtPUsbChassis driver, run against an emulated chassis library whose static
 * IngotInterface state each test sets up. The constructor installs a fresh emulated chassis under
 * key "7", which the resource string points at. Most tests then open a session either simulated,
 * through the option string, or on the emulated chassis, and check driver results against the
 * chassis fields. Tests that need a failure clear or change the attached chassis mid-test to force
 * errors from later calls. Lock tests use a helper that runs an action on a second thread and
 * hands back any exception it threw.
 */
using System;
using System.Linq;
using System.Threading;
using ingIOLib;
using Ivi.Driver;
using Keysight.KtPUsbChassis;
using Xunit;

// The tests share the emulation's static state, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class KtPUsbChassisTests
{
    /// <summary>
    /// The "7" in this descriptor matches the key under which the constructor attaches the emulated
    /// chassis; other numbers reach no chassis unless simulated.
    /// </summary>
    private const string Resource = "PXI0::7::INSTR";
    /// <summary>
    /// Tests change this chassis's fields directly and read them back to see what the driver wrote
    /// to the hardware.
    /// </summary>
    private readonly IngotInterface.Chassis _chassis = new IngotInterface.Chassis
    {
        Serial = "MY1234", Vendor = "Keysight Technologies", Model = "P6001A", PxiModules = 4, Fans = 3
    };

    /// <summary>
    /// xUnit builds a new instance for every test, so this resets the shared static emulation each
    /// time, undoing changes made by earlier tests.
    /// </summary>
    public KtPUsbChassisTests()
    {
        IngotInterface.Installed = true;
        // DllMajor and DllMinor come back as the firmware revision "3,12" on a non-simulated
        // session.
        IngotInterface.DllMajor = 3;
        IngotInterface.DllMinor = 12;
        IngotInterface.Attached.Clear();
        IngotInterface.Attached["7"] = _chassis;
    }

    /// <summary>
    /// Opens without ID query or reset, so only the option string decides the session's behaviour.
    /// </summary>
    private static KtPUsbChassis Simulated(string options = "Simulate=true")
    {
        return new KtPUsbChassis(Resource, false, false, options);
    }

    // Open a session
    [Fact]
    public void OpensWithEachConstructor()
    {
        // Covers both constructor overloads, including the one that takes a lock type and key;
        // "Simulate=1" shows a numeric true is accepted.
        using (KtPUsbChassis sim = Simulated())
        using (KtPUsbChassis machine = new KtPUsbChassis("PXI0::8::INSTR", true, true, LockType.Machine, "key", "Simulate=1"))
        {
            foreach (KtPUsbChassis driver in new[] { sim, machine })
            {
                Assert.Equal("Keysight Technologies", driver.Identity.InstrumentManufacturer);
                Assert.Equal("P6001A", driver.Identity.InstrumentModel);
                // In simulation the firmware revision is fixed at "1,0" rather than taken from the
                // library version.
                Assert.Equal("1,0", driver.Identity.InstrumentFirmwareRevision);
            }
        }
        // Set before opening with reset=true so that the assert below shows the reset cleared the
        // external reference input.
        _chassis.Ext10MHzRefInput = true;
        using (KtPUsbChassis driver = new KtPUsbChassis(Resource, true, true))
        {
            Assert.Equal("P6001A", driver.Identity.InstrumentModel);
            Assert.Equal("MY1234", driver.System.SerialNumber);
            Assert.Equal("3,12", driver.Identity.InstrumentFirmwareRevision);
            // The module and fan counts are read from the chassis fields at open time.
            Assert.Equal(4u, driver._numPxiModules);
            Assert.Equal(3u, driver._numFans);
            Assert.False(_chassis.Ext10MHzRefInput);
        }
    }

    [Fact]
    public void IdQueryRefusesAnotherModel()
    {
        _chassis.Model = "P9999A";
        // With ID query on, a model other than P6001A is refused; the same model opens when ID
        // query is off.
        Assert.Throws<InvalidOperationException>(() => new KtPUsbChassis(Resource, true, false));
        using (KtPUsbChassis driver = new KtPUsbChassis(Resource, false, false))
        {
            Assert.Equal("P9999A", driver.Identity.InstrumentModel);
        }
    }

    [Fact]
    public void OpenFailsOnLibraryOrChassisErrors()
    {
        // A chassis under another key still exists, giving the IO error; with none attached,
        // enumeration itself fails; with the library not installed, the installation message is
        // thrown first.
        IngotInterface.Attached.Remove("7");
        IngotInterface.Attached["5"] = new IngotInterface.Chassis();
        Assert.Equal("Chassis returned IO error.", Assert.Throws<KtPUsbChassisException>(() => new KtPUsbChassis(Resource, false, false)).Message);
        IngotInterface.Attached.Clear();
        Assert.Equal("Error enumerating chassis.", Assert.Throws<KtPUsbChassisException>(() => new KtPUsbChassis(Resource, false, false)).Message);
        IngotInterface.Installed = false;
        Assert.Equal("IVI driver installation corrupt, please reinstall.", Assert.Throws<KtPUsbChassisException>(() => new KtPUsbChassis(Resource, false, false)).Message);
    }

    [Theory]
    [InlineData("Simulate=yes")]
    [InlineData("Simulate")]
    [InlineData("Simulate=true, Speed=1")]
    public void BadOptionStringIsRefused(string options)
    {
        // Each case fails differently: a value that is not a boolean, a key with no value, and an
        // unknown key.
        Assert.Throws<ArgumentException>(() => Simulated(options));
    }

    [Fact]
    public void StoppedFpgaIsTolerated()
    {
        _chassis.FpgaRunning = false;
        // With the FPGA stopped, open and ID query still succeed and the serial is read, but the
        // module count stays 0.
        using (KtPUsbChassis driver = new KtPUsbChassis(Resource, true, false))
        {
            Assert.Equal("MY1234", driver.System.SerialNumber);
            Assert.Equal(0u, driver._numPxiModules);
        }
    }

    // Driver identity
    [Fact]
    public void IdentityComesFromTheDriverAssembly()
    {
        using (KtPUsbChassis driver = Simulated())
        {
            IIviDriverIdentity identity = driver.Identity;
            Assert.Equal("KtPUsbChassis", identity.Identifier);
            Assert.Equal("0.1.36.0", identity.Revision);
            Assert.Equal("Keysight Technologies", identity.Vendor);
            Assert.Contains("P6001A", identity.Description);
            Assert.Equal(new[] { "P6001A" }, identity.GetSupportedInstrumentModels());
            Assert.Empty(identity.GetGroupCapabilities());
            Assert.Equal(0, identity.SpecificationMajorVersion);
            Assert.Equal(0, identity.SpecificationMinorVersion);
        }
    }

    // Driver operation
    [Fact]
    public void OperationFollowsTheOptionString()
    {
        // Keys are matched case-insensitively, and DriverSetup takes everything after it, commas
        // included, as its value.
        using (KtPUsbChassis driver = Simulated("simulate=TRUE, Cache=0, RangeCheck=false, QueryInstrStatus=1, DriverSetup=Trace=1, Model=P6001A"))
        {
            IIviDriverOperation operation = driver.DriverOperation;
            Assert.True(operation.Simulate);
            Assert.False(operation.Cache);
            Assert.False(operation.RangeCheck);
            Assert.True(operation.QueryInstrumentStatus);
            Assert.Equal("Trace=1, Model=P6001A", operation.DriverSetup);
            Assert.Equal("", operation.LogicalName);
            Assert.Equal(Resource, operation.IOResourceDescriptor);
            operation.Cache = true;
            operation.QueryInstrumentStatus = false;
            Assert.True(operation.Cache);
            Assert.False(operation.QueryInstrumentStatus);
            // Simulation cannot be switched off once on; the session below shows it can be
            // switched on afterwards, after which values come from the simulation.
            Assert.Throws<InvalidOperationException>(() => operation.Simulate = false);
        }
        using (KtPUsbChassis driver = new KtPUsbChassis(Resource, false, false))
        {
            IIviDriverOperation operation = driver.DriverOperation;
            Assert.True(operation.Cache);
            Assert.True(operation.RangeCheck);
            Assert.False(operation.QueryInstrumentStatus);
            Assert.Equal("", operation.DriverSetup);
            operation.Simulate = true;
            Assert.Equal("Sim0000", driver.System.SerialNumber);
        }
    }

    [Fact]
    public void InvalidateAllAttributesAndEvents()
    {
        using (KtPUsbChassis driver = Simulated())
        {
            IIviDriverOperation operation = driver.DriverOperation;
            driver.ReferenceClock.Source = RefClockSource.External;
            // ResetInterchangeCheck leaves the stored source alone, while InvalidateAllAttributes
            // returns it to Internal.
            operation.ResetInterchangeCheck();
            Assert.Equal(RefClockSource.External, driver.ReferenceClock.Source);
            operation.InvalidateAllAttributes();
            Assert.Equal(RefClockSource.Internal, driver.ReferenceClock.Source);

            EventHandler<WarningEventArgs> warning = (s, e) => { };
            EventHandler<CoercionEventArgs> coercion = (s, e) => { };
            operation.Warning += warning;
            operation.Coercion += coercion;
            operation.Warning -= warning;
            operation.Coercion -= coercion;
            // Warning and Coercion accept handlers, but InterchangeCheckWarning throws on both add
            // and remove.
            Assert.Throws<NotSupportedException>(() => operation.InterchangeCheckWarning += (s, e) => { });
            Assert.Throws<NotSupportedException>(() => operation.InterchangeCheckWarning -= (s, e) => { });
        }
    }

    // Utility
    [Fact]
    public void ResetSetsReferenceClockInternalOnlyWithCurrentFirmware()
    {
        using (KtPUsbChassis driver = new KtPUsbChassis(Resource, false, false))
        {
            // On current firmware both reset calls clear the external reference input.
            _chassis.Ext10MHzRefInput = true;
            driver.Utility.Reset();
            Assert.False(_chassis.Ext10MHzRefInput);
            _chassis.Ext10MHzRefInput = true;
            driver.Utility.ResetWithDefaults();
            Assert.False(_chassis.Ext10MHzRefInput);

            // With out-of-date firmware neither reset call touches the input, so it stays true.
            _chassis.FwUpToDate = false;
            _chassis.Ext10MHzRefInput = true;
            driver.Utility.Reset();
            driver.Utility.ResetWithDefaults();
            Assert.True(_chassis.Ext10MHzRefInput);
        }
    }

    /// <summary>
    /// Returns the exception the action threw on a new thread, or null if it finished; Join makes
    /// the call block until the thread ends.
    /// </summary>
    private static Exception OnOtherThread(Action action)
    {
        Exception error = null;
        Thread thread = new Thread(() =>
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                error = e;
            }
        });
        thread.Start();
        thread.Join();
        return error;
    }

    [Fact]
    public void LockHoldsOffOtherThreadsOnTheSameResource()
    {
        using (KtPUsbChassis driver = Simulated())
        using (KtPUsbChassis sameResource = Simulated())
        using (KtPUsbChassis otherResource = new KtPUsbChassis("PXI0::9::INSTR", false, false, "Simulate=true"))
        {
            IIviDriverUtility same = sameResource.Utility;
            IIviDriverUtility other = otherResource.Utility;
            // While this lock is held, a session on the same resource times out from another
            // thread, but one on a different resource locks freely.
            using (driver.Utility.Lock())
            {
                Assert.IsType<TimeoutException>(OnOtherThread(() => same.Lock(PrecisionTimeSpan.FromMilliseconds(50))));
                Assert.Null(OnOtherThread(() => other.Lock(PrecisionTimeSpan.FromMilliseconds(50)).Dispose()));
                // The holding thread can lock again through the same session without waiting.
                using (driver.Utility.Lock(PrecisionTimeSpan.FromMilliseconds(50)))
                {
                    Assert.Equal("Sim0000", driver.System.SerialNumber);
                }
            }
            // Once the outer lock is released, the other thread gets the lock within the timeout.
            Assert.Null(OnOtherThread(() => same.Lock(PrecisionTimeSpan.FromMilliseconds(50)).Dispose()));
        }
    }

    [Fact]
    public void CloseAndDisposeEndTheSession()
    {
        KtPUsbChassis closed = new KtPUsbChassis(Resource, false, false);
        closed.Close();
        // After Close, member access and a second Close throw ObjectDisposedException, yet Dispose
        // after Close does not throw.
        Assert.Throws<ObjectDisposedException>(() => closed.System);
        Assert.Throws<ObjectDisposedException>(() => closed.Close());
        closed.Dispose();

        KtPUsbChassis disposed = Simulated();
        disposed.Dispose();
        Assert.Throws<ObjectDisposedException>(() => disposed.Identity.InstrumentModel);
        // Dispose gives the same result as Close for both identity reads and Lock.
        Assert.Throws<ObjectDisposedException>(() => disposed.Utility.Lock());
    }

    // System
    [Fact]
    public void SystemInSimulation()
    {
        using (KtPUsbChassis driver = Simulated())
        {
            // Simulation returns a fixed serial, an empty HostID, and reports firmware current,
            // with update and identify succeeding without a chassis.
            Assert.Equal("Sim0000", driver.System.SerialNumber);
            Assert.Equal("", driver.System.HostID);
            Assert.True(driver.System.FwUpToDate);
            Assert.True(driver.System.UpdateFw());
            driver.System.Identify();
        }
    }

    [Fact]
    public void SystemOnChassis()
    {
        _chassis.FwUpToDate = false;
        using (KtPUsbChassis driver = new KtPUsbChassis(Resource, false, false))
        {
            Assert.Equal("MY1234", driver.System.SerialNumber);
            // HostID joins model, serial and "X" plus the resource key, here "P6001A,MY1234,X7".
            Assert.Equal("P6001A,MY1234,X7", driver.System.HostID);
            Assert.False(driver.System.FwUpToDate);
            Assert.True(driver.System.UpdateFw());
            Assert.True(driver.System.FwUpToDate);
            driver.System.Identify();
            // Identify toggles the chassis's identify state 20 times, so it ends off.
            Assert.Equal(20, _chassis.IdentifySwitches);
            Assert.False(_chassis.IdentifyOn);

            // Removing the chassis makes each later firmware and identify call fail with the
            // driver's exception.
            IngotInterface.Attached.Clear();
            Assert.Throws<KtPUsbChassisException>(() => driver.System.UpdateFw());
            Assert.Throws<KtPUsbChassisException>(() => driver.System.FwUpToDate);
            Assert.Throws<KtPUsbChassisException>(() => driver.System.Identify());
        }
    }

    // Reference clock
    [Fact]
    public void ReferenceClockOnChassis()
    {
        using (KtPUsbChassis driver = new KtPUsbChassis(Resource, false, false))
        {
            driver.ReferenceClock.Source = RefClockSource.External;
            Assert.True(_chassis.Ext10MHzRefInput);
            Assert.Equal(RefClockSource.External, driver.ReferenceClock.Source);
            driver.ReferenceClock.Source = RefClockSource.Internal;
            Assert.Equal(RefClockSource.Internal, driver.ReferenceClock.Source);

            Assert.True(driver.ReferenceClock.IsPhaseLocked);
            Assert.False(driver.ReferenceClock.Alarm.Occurred);
            // Status 0x3 makes the clock report unlocked and the alarm set.
            _chassis.StatusWord = 0x3;
            Assert.False(driver.ReferenceClock.IsPhaseLocked);
            Assert.True(driver.ReferenceClock.Alarm.Occurred);
            driver.ReferenceClock.Alarm.Clear();
            // Clear drops only the 0x1 bit, taking 0x3 to 0x2, after which the alarm reads false.
            Assert.Equal(0x2u, _chassis.StatusWord);
            Assert.False(driver.ReferenceClock.Alarm.Occurred);

            // With no chassis attached, every source and alarm access throws the driver's
            // exception.
            IngotInterface.Attached.Clear();
            Assert.Throws<KtPUsbChassisException>(() => driver.ReferenceClock.Source);
            Assert.Throws<KtPUsbChassisException>(() => driver.ReferenceClock.Source = RefClockSource.External);
            Assert.Throws<KtPUsbChassisException>(() => driver.ReferenceClock.Alarm.Occurred);
            Assert.Throws<KtPUsbChassisException>(() => driver.ReferenceClock.Alarm.Clear());
        }
    }

    [Fact]
    public void ReferenceClockInSimulation()
    {
        using (KtPUsbChassis driver = Simulated())
        {
            Assert.Equal(RefClockSource.Internal, driver.ReferenceClock.Source);
            driver.ReferenceClock.Source = RefClockSource.External;
            Assert.Equal(RefClockSource.External, driver.ReferenceClock.Source);
            Assert.True(driver.ReferenceClock.IsPhaseLocked);
            // In simulation the clock always reads as phase locked with the alarm set, and Clear
            // succeeds.
            Assert.True(driver.ReferenceClock.Alarm.Occurred);
            driver.ReferenceClock.Alarm.Clear();
        }
    }

    // Chassis parts
    [Fact]
    public void PartsComeFromTheRegistry()
    {
        using (KtPUsbChassis driver = new KtPUsbChassis(Resource, false, false))
        {
            // The three fans match the emulated chassis's Fans value and are named Fan1 to Fan3 in
            // order; an unknown name throws ArgumentException.
            Assert.Equal(3, driver.Fans.Count);
            Assert.Equal("Fan2", driver.Fans["Fan2"].Name);
            Assert.Equal(new[] { "Fan1", "Fan2", "Fan3" }, driver.Fans.Select(f => f.Name));
            Assert.Throws<ArgumentException>(() => driver.Fans["Fan4"]);
            // The other part collections come back empty on this chassis.
            Assert.Empty(driver.TemperatureSensors);
            Assert.Empty(driver.VoltageRails);
            Assert.Empty(driver.ExternalSignals.Clocks);
            Assert.Empty(driver.ExternalSignals.TriggerPorts);
        }
    }

    // IServiceProvider
    [Fact]
    public void GetServiceReturnsTheDriverForItsInterfaces()
    {
        using (KtPUsbChassis driver = Simulated())
        {
            IServiceProvider provider = driver;
            // GetService hands back the driver itself for the interfaces it implements and null
            // for an unrelated type.
            Assert.Same(driver, provider.GetService(typeof(IKtPUsbChassis)));
            Assert.Same(driver, provider.GetService(typeof(IIviDriverUtility)));
            Assert.Null(provider.GetService(typeof(string)));
        }
    }
}
