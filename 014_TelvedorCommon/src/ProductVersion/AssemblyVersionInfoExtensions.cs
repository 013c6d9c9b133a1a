using System.Diagnostics;
using System.Reflection;

namespace Telvedor.Common.ProductVersion;

public static class AssemblyVersionInfoExtensions
{
    /// <summary>
    /// Returns the file version information of the program's entry assembly (this library's own
    /// assembly when there is no entry assembly).
    /// </summary>
    public static FileVersionInfo GetVersionInfoOfExecutingAssembly()
    {
        var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
        return FileVersionInfo.GetVersionInfo(assembly.Location);
    }
}
