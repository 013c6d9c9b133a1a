/*
 * Thin wrappers over System.IO's File, Directory, Path and FileStream calls, letting the download
 * service reach the disk only through IFileSystemService.
 */
using System.IO;
using System.Threading.Tasks;

namespace Telvedor.Services.DataDownload
{
	public class FileSystemService : IFileSystemService
	{
		public Stream CreateFileStream(string filePath, FileMode fileMode, FileAccess fileAccess, FileShare fileShare, int bufferSize, bool useAsync)
		{
			return new FileStream(filePath, fileMode, fileAccess, fileShare, bufferSize, true);
		}

		/// <summary>
		/// File.Delete does not throw when the file is already missing.
		/// </summary>
		public void DeleteFile(string filePath)
		{
			File.Delete(filePath);
		}

		public bool FileExists(string filePath)
		{
			return File.Exists(filePath);
		}

		public bool FolderExists(string path)
		{
			return Directory.Exists(path);
		}

		public string GetFileName(string filePath)
		{
			return Path.GetFileName(filePath);
		}

		public string GetFileNameExtension(string fileName)
		{
			return Path.GetExtension(fileName);
		}

		public string GetFileNameRoot(string fileName)
		{
			return Path.GetFileNameWithoutExtension(fileName);
		}

		public string GetFolderName(string filePath)
		{
			return Path.GetDirectoryName(filePath);
		}

		/// <summary>
		/// A null searchPattern lists every file in the folder, without looking in subfolders.
		/// </summary>
		public string[] GetItemsInFolder(string folderPath, string searchPattern = null)
		{
			return Directory.GetFiles(folderPath, searchPattern ?? "*");
		}

		/// <summary>
		/// The two-argument File.Move throws if the destination exists, so callers must pick a free
		/// name first when collisions matter.
		/// </summary>
		public void MoveOrRenameFile(string originalFilePath, string newFilePath)
		{
			File.Move(originalFilePath, newFilePath);
		}

		public async Task WriteToStreamAsync(Stream fileStream, byte[] buffer, int offset, int byteCount)
		{
			await fileStream.WriteAsync(buffer, offset, byteCount);
		}
	}
}
