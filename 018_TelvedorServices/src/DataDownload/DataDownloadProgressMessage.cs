/*
 * Progress snapshot for one download: bytes so far and whole percent.
 */
namespace Telvedor.Services.DataDownload
{
	public class DataDownloadProgressMessage
	{
		public string DownloadItemId { get; set; }
		public long BytesDownloaded { get; set; }
		public double ProgressPercent { get; set; }
	}
}
