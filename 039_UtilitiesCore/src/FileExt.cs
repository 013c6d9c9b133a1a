/*
 * Opens a file through the operating system shell, which picks the associated default application.
 */
using System.Diagnostics;

namespace UtilitiesCore
{
    public class FileExt
    {
        public static void OpenFileByDefaultApp(string fullFilename)
        {
            var proc = new Process { StartInfo = new ProcessStartInfo(fullFilename) { UseShellExecute = true } };
            proc.Start();
        }
    }
}
