/*
 * Describes one file resource by Guid, file name and numeric type, plus a Metadata object holding
 * a link.
 */
using System;

namespace StyxModels
{
    public class FileEntry
    {
        public Guid ResourceId { get; set; }
        public string FileName { get; set; }
        public int ResourceType { get; set; }
        public Metadata Metadata { get; set; }
    }
}
