// Emulates the chassis USB IO library (ingIOLib) and the chassis attached to it, which are not on
// this machine. LoadLibrary binds the delegate fields that the driver calls to an in-memory
// emulation; its static state (library installed, DLL version, attached chassis) is set by a test
// or the example.
using System.Collections.Generic;
using System.Text;

namespace ingIOLib
{
    public class IngotInterface
    {
        public enum Error
        {
            NONE = 0,
            DLL_NOT_FOUND,
            FPGA_NOT_RUNNING,
            /// <summary>No chassis is attached under that hardware ID, or none at all when enumerating.</summary>
            CHASSIS_NOT_FOUND
        }

        /// <summary>One emulated chassis and its state.</summary>
        public class Chassis
        {
            public string Serial = "";
            public string Vendor = "";
            public string Model = "";
            public uint PxiModules;
            public uint Fans;
            public bool FpgaRunning = true;
            public bool FwUpToDate = true;
            public bool Ext10MHzRefInput;
            public bool IdentifyOn;
            public int IdentifySwitches;
            public uint StatusWord;
        }

        public static bool Installed = true;
        public static uint DllMajor = 1;
        public static uint DllMinor = 0;
        public static uint HostMajor = 1;
        public static uint HostMinor = 0;
        /// <summary>The attached chassis by hardware ID.</summary>
        public static readonly Dictionary<string, Chassis> Attached = new Dictionary<string, Chassis>();

        public delegate int SearchForAttachedChassis(out uint count);
        public delegate int GetChassisInfo(StringBuilder hwID, StringBuilder serial, StringBuilder vendor, StringBuilder model, out uint pxiModules, out uint fans);
        public delegate int GetUInt(StringBuilder hwID, out uint value);
        public delegate int GetBool(StringBuilder hwID, out bool value);
        public delegate int SetBool(StringBuilder hwID, bool value);
        public delegate int GetHardwareFWRevision(StringBuilder hwID, int part, StringBuilder revision);
        public delegate int GetDLLVersion(out uint dllMajor, out uint dllMinor, out uint hostMajor, out uint hostMinor);
        public delegate int ChassisCall(StringBuilder hwID);
        public delegate int ClearStatus(StringBuilder hwID, uint mask);

        public SearchForAttachedChassis ingSearchForAttachedChassis;
        public GetChassisInfo ingGetChassisInfo;
        public GetUInt ingGetNumPXIModules;
        public GetHardwareFWRevision ingGetHardwareFWRevision;
        public GetDLLVersion ingGetDLLVersion;
        public SetBool ingSetChassisIdentify;
        public ChassisCall ingUpdateFW;
        public GetBool ingFWUpToDate;
        public GetBool ingGetExt10MHzRefInputState;
        public SetBool ingSetExt10MHzRefInputState;
        /// <summary>Reads the chassis status word.</summary>
        public GetUInt ingGetChassisStatus;
        /// <summary>Clears the bits of the mask in the chassis status word.</summary>
        public ClearStatus ingClearChassisStatus;

        /// <param name="debug">The emulation has no debug output.</param>
        public IngotInterface(bool debug)
        {
        }

        public Error LoadLibrary(bool debug)
        {
            if (!Installed)
            {
                return Error.DLL_NOT_FOUND;
            }
            ingSearchForAttachedChassis = (out uint count) =>
            {
                count = (uint)Attached.Count;
                return (int)(count == 0 ? Error.CHASSIS_NOT_FOUND : Error.NONE);
            };
            ingGetChassisInfo = (StringBuilder hwID, StringBuilder serial, StringBuilder vendor, StringBuilder model, out uint pxiModules, out uint fans) =>
            {
                pxiModules = 0;
                fans = 0;
                Chassis c;
                if (!Attached.TryGetValue(hwID.ToString(), out c))
                {
                    return (int)Error.CHASSIS_NOT_FOUND;
                }
                serial.Clear().Append(c.Serial);
                model.Clear().Append(c.Model);
                if (!c.FpgaRunning)
                {
                    return (int)Error.FPGA_NOT_RUNNING;
                }
                vendor.Clear().Append(c.Vendor);
                pxiModules = c.PxiModules;
                fans = c.Fans;
                return (int)Error.NONE;
            };
            ingGetNumPXIModules = (StringBuilder hwID, out uint count) =>
            {
                int result = Read(hwID, c => c.PxiModules, out count);
                return result == (int)Error.NONE && !Attached[hwID.ToString()].FpgaRunning ? (int)Error.FPGA_NOT_RUNNING : result;
            };
            // The emulated chassis holds no revisions of its parts, so the revision is left empty.
            ingGetHardwareFWRevision = (hwID, part, revision) => Call(hwID, c => revision.Clear());
            ingGetDLLVersion = (out uint dllMajor, out uint dllMinor, out uint hostMajor, out uint hostMinor) =>
            {
                dllMajor = DllMajor;
                dllMinor = DllMinor;
                hostMajor = HostMajor;
                hostMinor = HostMinor;
                return (int)Error.NONE;
            };
            ingSetChassisIdentify = (hwID, on) => Call(hwID, c => { c.IdentifyOn = on; c.IdentifySwitches++; });
            ingUpdateFW = hwID => Call(hwID, c => c.FwUpToDate = true);
            ingFWUpToDate = (StringBuilder hwID, out bool upToDate) => Read(hwID, c => c.FwUpToDate, out upToDate);
            ingGetExt10MHzRefInputState = (StringBuilder hwID, out bool enabled) => Read(hwID, c => c.Ext10MHzRefInput, out enabled);
            ingSetExt10MHzRefInputState = (hwID, enabled) => Call(hwID, c => c.Ext10MHzRefInput = enabled);
            ingGetChassisStatus = (StringBuilder hwID, out uint status) => Read(hwID, c => c.StatusWord, out status);
            ingClearChassisStatus = (hwID, mask) => Call(hwID, c => c.StatusWord &= ~mask);
            return Error.NONE;
        }

        /// <summary>Runs an action on the chassis attached under hwID; an unknown ID answers CHASSIS_NOT_FOUND.</summary>
        private static int Call(StringBuilder hwID, System.Action<Chassis> action)
        {
            Chassis c;
            if (!Attached.TryGetValue(hwID.ToString(), out c))
            {
                return (int)Error.CHASSIS_NOT_FOUND;
            }
            action(c);
            return (int)Error.NONE;
        }

        /// <summary>Reads a value of the chassis attached under hwID; an unknown ID answers CHASSIS_NOT_FOUND.</summary>
        private static int Read<T>(StringBuilder hwID, System.Func<Chassis, T> read, out T value)
        {
            T found = default(T);
            int result = Call(hwID, c => found = read(c));
            value = found;
            return result;
        }
    }
}
