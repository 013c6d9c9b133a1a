/*
 * Holds one imported nation with its id, name and its ISO and IOC codes.
 */
using System;

namespace ResourceServer.Common.Models.Resources.ImportExport
{
    public class ImportNationModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string ISOCode { get; set; }
        public string IOCCode { get; set; }
    }
}
