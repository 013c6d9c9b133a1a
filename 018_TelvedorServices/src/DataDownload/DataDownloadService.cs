/*
 * Downloads one item at a time over HTTP into a randomly named temporary file, then moves it into
 * the final folder once the response stream ends. DownloadItem streams the body in chunks of
 * ChunkSizeBytes. It raises DownloadProgress after each chunk, and FilteredDownloadProgress when a
 * caller-supplied predicate accepts the step. Cancellation is cooperative: CancelItem or
 * CancelCurrentItem set a shared flag that the read loop checks between chunks, then poll until
 * DownloadItem's finally block clears it. Failures, including bad configuration, are reported
 * through ErrorOccured rather than thrown, and the temp file is deleted.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Options;
using Serilog;

namespace Telvedor.Services.DataDownload
{
	public class DataDownloadService<TDataDownloadItem> : IDataDownloadService<TDataDownloadItem>
		where TDataDownloadItem : DataDownloadItem
	{
		private readonly IFileSystemService _fileSystemService;
		private readonly IHttpClientFactory _httpClientFactory;
		private readonly DataDownloadOptions _options;
		/// <summary>
		/// Set by CancelCurrentItem, read between chunks in DownloadItem, and cleared only in
		/// DownloadItem's finally block; that clearing is what ends CancelCurrentItem's wait.
		/// </summary>
		private bool _cancelationRequested;
		/// <summary>
		/// True from just before the HTTP request until DownloadItem returns; CancelCurrentItem
		/// sets the cancel flag only while this is true, so a request made earlier has no effect.
		/// </summary>
		private bool _currentlyProcessing;
		/// <summary>
		/// The item DownloadItem is working on; CancelItem compares its Id with this one to decide
		/// whether to cancel.
		/// </summary>
		private TDataDownloadItem _currentItem;

		public DataDownloadService(
			IFileSystemService fileSystemService,
			IHttpClientFactory httpClientFactory,
			IOptions<DataDownloadOptions> options)
		{
			_fileSystemService = fileSystemService;
			_httpClientFactory = httpClientFactory;
			_options = options.Value;
		}

		/// <summary>
		/// When true, a finished file whose name already exists in the final folder gets a numbered
		/// suffix instead of colliding in the move.
		/// </summary>
		public bool AvoidNameCollision { get; set; }

		public event EventHandler<DataDownloadProgressMessage> DownloadProgress;
		public event EventHandler<DataDownloadProgressMessage> FilteredDownloadProgress;
		public event EventHandler<TDataDownloadItem> DownloadCompleted;
		public event EventHandler<TDataDownloadItem> DownloadCancelled;
		public event EventHandler<Exception> ErrorOccured;

		/// <summary>
		/// Receives the previous and current progress messages (previous is null for the first one)
		/// and decides whether FilteredDownloadProgress fires; when unset, that event never fires.
		/// </summary>
		public Func<DataDownloadProgressMessage, DataDownloadProgressMessage, bool> FilteredProgressPredicate { get; set; }

		public async Task DownloadItem(TDataDownloadItem downloadItem)
		{
			int bufferSize = _options.ChunkSizeBytes;
			long bytesDownloaded = 0;
			bool downloadComplete = false;
			_currentItem = downloadItem;

			Log.Debug("Current item to download: {downloaditemid}", downloadItem.Id);

			// The number from the new GUID's hash fills {0} in the pattern, so temp files from
			// separate downloads are unlikely to share a name.
			string tempFileName = string.Format(_options.TempFileNamePattern, Guid.NewGuid().GetHashCode());

			Log.Debug("Temporary file name: {tempfilename}", tempFileName);

			string tempFilePath = Path.Combine(_options.TempDownloadLocation, tempFileName);

			Log.Debug("Temporary file path: {tempfilepath}", tempFilePath);

			string targetFilePath = Path.Combine(_options.FinalDownloadLocation, downloadItem.FileName);

			Log.Debug("Target file path: {targetfilepath}", targetFilePath);

			try
			{
				if (_fileSystemService.FolderExists(_options.TempDownloadLocation) == false)
				{
					throw new InvalidOperationException($"Temporary Download Location does not exist: {_options.TempDownloadLocation}");
				}

				if (_fileSystemService.FolderExists(_options.FinalDownloadLocation) == false)
				{
					throw new InvalidOperationException($"Final Download Location does not exist: {_options.FinalDownloadLocation}");
				}

				// Rejects a FileName such as ..\other.txt that would place the file outside the
				// final folder.
				if (IsInsideFolder(_options.FinalDownloadLocation, targetFilePath) == false)
				{
					throw new InvalidOperationException($"File name resolves outside the Final Download Location: {downloadItem.FileName}");
				}

				Uri downloadLink = new Uri(downloadItem.Url);

				Log.Debug("Download from {downloadlink}", downloadLink);

				_currentlyProcessing = true;
				DataDownloadProgressMessage previousMessage = null;

				// ResponseHeadersRead returns once the headers arrive, so the body is streamed
				// chunk by chunk rather than buffered whole in memory first.
				using (HttpClient httpClient = _httpClientFactory.CreateClient())
				using (HttpResponseMessage response = await httpClient.GetAsync(downloadLink, HttpCompletionOption.ResponseHeadersRead))
				{
					//If not successful
					if (!response.IsSuccessStatusCode)
					{
						Log.Debug("HttpClient Status code: {statuscode}", response.StatusCode);
						throw new InvalidOperationException($"Response status code from {downloadLink} was {response.StatusCode} ({(int)response.StatusCode})");
					}

					using (Stream contentStream = await response.Content.ReadAsStreamAsync())
					{
						Log.Debug("Start downloading ...");

						// FileShare.None keeps anything else from opening the temp file while it
						// is being written.
						using (Stream fileStream = _fileSystemService.CreateFileStream(tempFilePath, FileMode.Create, FileAccess.Write, FileShare.None, bufferSize, true))
						{
							byte[] buffer = new byte[bufferSize];

							// A 0-byte message is raised before the first read so listeners see
							// the download start; previousMessage is still null here.
							DataDownloadProgressMessage currentMessage = CreateProgressMessage(downloadItem, 0);
							DownloadProgress?.Invoke(this, currentMessage);

							if (FilteredProgressPredicate?.Invoke(previousMessage, currentMessage) == true)
								FilteredDownloadProgress?.Invoke(this, currentMessage);

							while (downloadComplete == false)
							{
								// Cancellation is checked only between chunks, so a read already
								// in progress finishes before the loop stops.
								if (_cancelationRequested)
									break;

								// Each read gets its own ChunkWaitSeconds timeout; a stalled read
								// is cancelled, and its exception reaches the catch block, which
								// deletes the temp file.
								CancellationTokenSource tokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(_options.ChunkWaitSeconds));
								int bytesRead = await contentStream.ReadAsync(buffer, 0, buffer.Length, tokenSource.Token);

								// A read of 0 bytes marks the end of the body; a final message
								// with the total is raised before leaving the loop.
								if (bytesRead == 0)
								{
									downloadComplete = true;
									previousMessage = currentMessage;
									currentMessage = CreateProgressMessage(downloadItem, bytesDownloaded);
									DownloadProgress?.Invoke(this, currentMessage);

									if (FilteredProgressPredicate?.Invoke(previousMessage, currentMessage) == true)
										FilteredDownloadProgress?.Invoke(this, currentMessage);

									break;
								}

								await _fileSystemService.WriteToStreamAsync(fileStream, buffer, 0, bytesRead);

								bytesDownloaded += bytesRead;
								previousMessage = currentMessage;
								currentMessage = CreateProgressMessage(downloadItem, bytesDownloaded);
								DownloadProgress?.Invoke(this, currentMessage);

								if (FilteredProgressPredicate?.Invoke(previousMessage, currentMessage) == true)
									FilteredDownloadProgress?.Invoke(this, currentMessage);
							}
						}

						// Runs after the file stream's using block, so the temp file is closed
						// before it is deleted.
						if (_cancelationRequested)
						{
							Log.Debug("Cancellation requested for {downloaditemid}", downloadItem.Id);
							_fileSystemService.DeleteFile(tempFilePath);
							DownloadCancelled?.Invoke(this, downloadItem);
							return;
						}

						// Download Complete - Rename file
						if (downloadComplete)
						{
							Log.Debug("Download completed for {downloaditemid}", downloadItem.Id);

							if (AvoidNameCollision)
							{
								targetFilePath = GetUniqueFileName(targetFilePath);
							}

							// File.Move fails if the target already exists, which is the case
							// AvoidNameCollision works around.
							_fileSystemService.MoveOrRenameFile(tempFilePath, targetFilePath);

							DownloadCompleted?.Invoke(this, downloadItem);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Attaches the item to the exception so ErrorOccured handlers can tell which
				// download failed.
				ex.Data["DataDownloadItem"] = downloadItem;
				ErrorOccured?.Invoke(this, ex);
				_fileSystemService.DeleteFile(tempFilePath);
				Log.Error(ex, "Can not start download. Check error for details.");
			}
			finally
			{
				// Resetting on every exit path lets the next DownloadItem call start clean and
				// releases any CancelCurrentItem call waiting on the flag.
				_cancelationRequested = false;
				_currentlyProcessing = false;
				_currentItem = null;
			}
		}

		/// <summary>
		///   Cancels the item, note this will only work if the item matches the item currently being downloaded, since
		///   only one item is downloaded at a time
		/// </summary>
		public async Task<bool> CancelItem(TDataDownloadItem downloadItem)
		{
			// A lot quicker operation so perform this first
			if (_currentItem?.Id != downloadItem.Id)
				return false;

			return await CancelCurrentItem();
		}

		/// <summary>
		/// Requests cancellation of whatever is downloading and polls once a second until
		/// DownloadItem clears the flag; with nothing downloading it returns true at once.
		/// </summary>
		public async Task<bool> CancelCurrentItem()
		{
			try
			{
				var tokenSource = new CancellationTokenSource(TimeSpan.FromSeconds(_options.ChunkWaitSeconds));

				if (_currentlyProcessing)
				{
					_cancelationRequested = true;
				}

				// Wait for cancellation to finish
				await Task.Run(async () =>
				{
					while (_cancelationRequested)
						await Task.Delay(1000);
				}, tokenSource.Token);
			}
			catch (TaskCanceledException)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns the path unchanged if it is free; otherwise tries numbered names until one is
		/// unused, e.g. data.csv becomes data (1).csv, then data (2).csv if that exists too.
		/// </summary>
		private string GetUniqueFileName(string targetFilePath)
		{
			if (_fileSystemService.FileExists(targetFilePath) == false)
			{
				return targetFilePath;
			}

			string folder = _fileSystemService.GetFolderName(targetFilePath);
			string fileName = _fileSystemService.GetFileName(targetFilePath);
			string root = _fileSystemService.GetFileNameRoot(fileName);
			string extension = _fileSystemService.GetFileNameExtension(fileName);

			int suffixUsed = 0;

			do
			{
				suffixUsed += 1;
				targetFilePath = Path.Combine(folder, $"{root} ({suffixUsed}){extension}");
			} while (_fileSystemService.FileExists(targetFilePath));

			return targetFilePath;
		}

		/// <summary>
		/// Resolves both paths to absolute form and compares them as plain ordinal strings; an
		/// empty folder means the current directory.
		/// </summary>
		private static bool IsInsideFolder(string folder, string filePath)
		{
			string folderFullPath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);

			// The trailing separator stops a sibling such as C:\dl2\file from matching the folder
			// C:\dl.
			if (!folderFullPath.EndsWith(Path.DirectorySeparatorChar.ToString()) && !folderFullPath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
				folderFullPath += Path.DirectorySeparatorChar;

			string fileFullPath = Path.GetFullPath(filePath);

			return fileFullPath.StartsWith(folderFullPath, StringComparison.Ordinal);
		}

		private DataDownloadProgressMessage CreateProgressMessage(TDataDownloadItem downloadItem, long bytesDownloaded)
		{
			// Percent uses integer arithmetic and so is a whole number: 1500 of 4096 bytes gives
			// 150000 / 4096 = 36. A FileSize of 0 gives 0 instead of dividing by zero.
			return new DataDownloadProgressMessage
			{
				DownloadItemId = downloadItem.Id, BytesDownloaded = bytesDownloaded, ProgressPercent = downloadItem.FileSize == 0 ? 0 : 100L * bytesDownloaded / downloadItem.FileSize
			};
		}
	}
}
