/*
 * Wraps file and folder operations behind an interface: stream creation and writing, existence
 * checks, splitting paths into folder, name, root and extension, listing folder items, and moving
 * or deleting files, so callers can be given a substitute implementation.
 */
namespace Telvedor.Services.DataDownload
{
    public interface IFileSystemService
    {
        /// <summary>
        /// The parameters match those of the FileStream constructor taking mode, access, share,
        /// buffer size and an async flag.
        /// </summary>
        Stream CreateFileStream(
            string filePath,
            FileMode fileMode,
            FileAccess fileAccess,
            FileShare fileShare,
            int bufferSize,
            bool useAsync);

        void DeleteFile(string filePath);

        bool FileExists(string filePath);

        bool FolderExists(string targetLocation);

        string GetFileName(string filePath);

        string GetFileNameExtension(string fileName);

        string GetFileNameRoot(string fileName);

        string GetFolderName(string filePath);

        string[] GetItemsInFolder(
            string folderPath,
            string searchPattern = default!);

        void MoveOrRenameFile(string originalFilePath, string newFilePath);

        Task WriteToStreamAsync(
            Stream fileStream,
            byte[] buffer,
            int offset,
            int bytesCount);
    }
}
