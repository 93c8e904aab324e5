// Stand-in for the MindWorks Nimbus driver framework, which no registry serves here: the attributes
// that mark the driver's generated members (markers only, nothing reads them) and the error service.
using System;

namespace MindWorks.Nimbus
{
    public enum SimulationMode
    {
        ConstantValue,
        LastValue
    }

    public sealed class DriverMethodAttribute : Attribute
    {
        public bool Lock { get; set; }
        public bool SuppressPollInstrumentErrors { get; set; }
    }

    public sealed class DriverPropertyAttribute : Attribute
    {
        public bool Lock { get; set; }
        public bool SuppressPollInstrumentErrors { get; set; }
    }

    public sealed class DriverEventAttribute : Attribute
    {
        public bool Lock { get; set; }
        public bool SuppressPollInstrumentErrors { get; set; }
    }

    public sealed class NimbusCompilerModifiedAttribute : Attribute
    {
    }

    public sealed class SimulationAttribute : Attribute
    {
        public SimulationAttribute(SimulationMode mode, string[] values)
        {
            Mode = mode;
            Values = values;
        }

        public SimulationMode Mode { get; private set; }
        public string[] Values { get; private set; }
        public string Default { get; set; }
    }

    public static class ErrorService
    {
        /// <summary>The exception for a member that the driver does not support.</summary>
        public static Exception OperationNotSupported(string group, string member)
        {
            return new NotSupportedException(group + "." + member + " is not supported by this driver.");
        }
    }
}
