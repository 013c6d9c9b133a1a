namespace FsaDataRecorderStyx.Models
{
	/// <summary>
	/// One line of the shot-import or shooter-export list: when it happened and what.
	/// </summary>
	public class LogEntry
	{
		public string Timemark { get; set; }
		public string Message { get; set; }
	}
}
