/*
 * Gives custom migration actions a NuGet version for the assembly that holds this class, not for a
 * derived class's assembly. The version is read from the file version each time the property is
 * read.
 */
using NuGet.Versioning;
using System.Diagnostics;
using System.Reflection;

namespace Telvedor.Settings.CustomMigrationAction
{
    public abstract class AbstractCustomMigrationAction
    {
        public NuGetVersion VersionOfAssembly
        {
            get
            {
                string fileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;

                if (!NuGetVersion.TryParse(fileVersion, out var currentVersion))
                {
                    // Falls back to 1.0.0 when the file version is missing or cannot be parsed as
                    // a NuGet version.
                    return new NuGetVersion(1, 0, 0);
                }

                return currentVersion;
            }
        }

    }
}
