/*
 * Holds one imported class: its Guid, textual ClassId and name.
 */
using System;

namespace ResourceServer.Common.Models.Resources.ImportExport
{
    public class ImportClassModel
    {
        public Guid Id { get; set; }
        public string ClassId { get; set; }
        public string Name { get; set; }
    }
}
