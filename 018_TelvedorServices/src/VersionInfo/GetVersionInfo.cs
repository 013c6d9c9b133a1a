/*
 * Reads file version metadata for an application binary, adding .exe on Windows and .dll
 * elsewhere, e.g. "Host" becomes Host.dll on Linux.
 */
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Telvedor.Services.VersionInfo
{
    public static class GetVersionInfo
    {
        public static FileVersionInfo FromApplication(string applicationName)
        {
            StringBuilder pathBuilder = new StringBuilder();
            pathBuilder
                .Append(applicationName)
                .Append(RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? ".exe" : ".dll");

            // A name without a directory is resolved against the current working directory; null
            // is returned when the file is absent.
            if (File.Exists(pathBuilder.ToString()))
            {
                return FileVersionInfo.GetVersionInfo(pathBuilder.ToString());
            }
            return null;
        }
    }
}
