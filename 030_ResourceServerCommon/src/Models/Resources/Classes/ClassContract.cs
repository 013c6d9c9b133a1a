/*
 * Carries a class's database Guid, its textual ClassId and display name.
 */
using System;

namespace ResourceServer.Common.Models.Resources.Classes
{
    public class ClassContract
    {
        public Guid Id { get; set; }
        public string ClassId { get; set; }
        public string Name { get; set; }
    }
}
