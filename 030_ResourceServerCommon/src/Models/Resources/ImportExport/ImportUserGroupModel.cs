/*
 * Holds one imported user group: its Guid, textual UserGroupId and name.
 */
using System;

namespace ResourceServer.Common.Models.Resources.ImportExport
{
    public class ImportUserGroupModel
    {
        public Guid Id { get; set; }
        public string UserGroupId { get; set; }
        public string Name { get; set; }
    }
}
