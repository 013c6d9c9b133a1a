/*
 * One file to download: source URL, target name and expected size; items are equal when their Ids
 * match ignoring case.
 */
using System;

namespace Telvedor.Services.DataDownload
{
	[Serializable]
	public class DataDownloadItem : IEquatable<DataDownloadItem>
	{
		public bool Equals(DataDownloadItem other)
		{
			return Id.ToLower() == other?.Id?.ToLower();
		}

		public string Id { get; set; }
		public string Url { get; set; }
		public string FileName { get; set; }
		public int FileSize { get; set; }
	}
}
