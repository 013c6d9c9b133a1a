/*
 * Holds a parsed definition together with its template link, version data, component type and
 * filters; the constructor starts ComponentFilters empty.
 */
using System;
using System.Collections.Generic;
using Hephaistos.Common.Definitions;
using Newtonsoft.Json.Linq;
using ResourceServer.Common.Helper;

namespace ResourceServer.Common.Models.Resources.Hephaistos
{
    public class HephaistosEntry : IComparable<HephaistosEntry>
    {
        public HephaistosEntry()
        {
            ComponentFilters = new List<string>();
        }
        public Guid DefinitionId { get; set; }
        public JObject JObject { get; set; }
        public Guid? TemplateId { get; set; }
        public string Name { get; set; }
        public string ClassName { get; set; }
        public string Version { get; set; }
        public string MinimumComponentVersion { get; set; }
        public string Comment { get; set; }
        public HephaistosComponentType ComponentType { get; set; }
        public List<string> ComponentFilters { get; set; }

        /// <summary>
        /// Orders an entry after the entry whose DefinitionId is its TemplateId. If B.TemplateId
        /// equals A.DefinitionId, then B.CompareTo(A) is 1 and A.CompareTo(B) is -1. Entries with
        /// no such link compare as 0, and a null TemplateId never matches.
        /// </summary>
        public int CompareTo(HephaistosEntry other)
        {
            if (this == other)
                return 0;

            if (other == null)
                return 1;

            if (this.TemplateId == other.DefinitionId)
                return 1;

            if (this.DefinitionId == other.TemplateId)
                return -1;
            
            return 0;
        }
    }
}
