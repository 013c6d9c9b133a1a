using System.Runtime.InteropServices;

namespace Telvedor.Common;

public static class RuntimeHelper
{
    public static bool RunsOnWindows => RuntimeInformation.IsOSPlatform(OSPlatform.Windows);

    /// <summary>
    /// Debug mode: when set, the STYX network checks are skipped.
    /// </summary>
    public static bool NoCheck { get; set; }
}
