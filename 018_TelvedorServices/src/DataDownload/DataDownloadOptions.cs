/*
 * Settings for the download service: chunk buffer size, per-chunk read timeout, temp and final
 * folders, and temp-name format.
 */
namespace Telvedor.Services.DataDownload
{
	public class DataDownloadOptions
	{
		public int ChunkSizeBytes { get; set; } = 4096;
		public int ChunkWaitSeconds { get; set; } = 60;
		public string TempDownloadLocation { get; set; }
		public string FinalDownloadLocation { get; set; }
		public string TempFileNamePattern { get; set; } = "Pending{0}.siuscomponentdownload";
	}
}
