/*
 * Holds one imported organization's id, name and code.
 */
using System;

namespace ResourceServer.Common.Models.Resources.ImportExport
{
    public class ImportOrganizationModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
    }
}
