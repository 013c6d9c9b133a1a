/*
 * Polls every 100 ms until a file can be opened exclusively and is non-empty, returning true once
 * ready or false if the token is cancelled first.
 */
namespace Telvedor.Common.Filesystem;

public static class FilesystemHelper
{
    public static async Task<bool> WaitForFile(string filename, CancellationToken token)
    {
        while (!IsFileReady(filename))
        {
            if (token.IsCancellationRequested)
            {
                return false;
            }
            
            try
            {
                await Task.Delay(TimeSpan.FromMilliseconds(100), token);
            }
            catch (Exception)
            {
                return false;
            }
        }
        
        return true;
    }

    private static bool IsFileReady(string filename)
    {
        try
        {
            // FileShare.None makes the open fail while any other handle holds the file, so a file
            // still being written counts as not ready; a missing or zero-length file also counts
            // as not ready.
            using (var stream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                return stream.Length > 0;
            }
        }
        catch (Exception)
        {
            return false;
        }
    }
}
