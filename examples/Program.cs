// Opens the driver in simulation and on one chassis of the ingIOLib emulation, and prints what a
// caller reads.
using System;
using Keysight.KtPUsbChassis;

class Program
{
    static void Main()
    {
        // Registers an emulated chassis in the static Attached table under hardware ID "1". The
        // emulation answers CHASSIS_NOT_FOUND when that table is empty or lacks the ID asked for,
        // so the entry has to exist before a driver opens without simulation.
        ingIOLib.IngotInterface.Attached["1"] = new ingIOLib.IngotInterface.Chassis
        {
            Serial = "MY00000001", Vendor = "Keysight Technologies", Model = "P6001A", PxiModules = 4, Fans = 3
        };
        // The option string "Simulate=true" is the only difference from the next call. The base
        // driver's option parser reads it and sets SimulationEnabled.
        Print("Simulation", new KtPUsbChassis("PXI0::1::INSTR", true, true, "Simulate=true"));
        Print("Chassis", new KtPUsbChassis("PXI0::1::INSTR", true, true));
    }

    static void Print(string title, KtPUsbChassis driver)
    {
        // Disposing the driver closes the session if it is still open and then runs
        // CleanupUnmanagedResources. The using block does this even when one of the reads below
        // throws.
        using (driver)
        {
            Console.WriteLine(title + ":");
            Console.WriteLine("  Identity:     " + driver.Identity.InstrumentManufacturer + " " + driver.Identity.InstrumentModel
                + ", firmware " + driver.Identity.InstrumentFirmwareRevision + ", driver " + driver.Identity.Identifier + " " + driver.Identity.Revision);
            Console.WriteLine("  SerialNumber: " + driver.System.SerialNumber);
            Console.WriteLine("  HostID:       " + driver.System.HostID);
            Console.WriteLine("  FwUpToDate:   " + driver.System.FwUpToDate);
            // The source is written before it is read back, so the printed value is what the
            // driver reports after the write.
            driver.ReferenceClock.Source = RefClockSource.External;
            Console.WriteLine("  RefClock:     " + driver.ReferenceClock.Source);
            Console.WriteLine("  Fans:         " + driver.Fans.Count);
        }
    }
}
