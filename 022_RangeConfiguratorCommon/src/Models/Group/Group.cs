/*
 * A stored group: id, a name of up to 100 characters, type id, creation time, parent id and owning
 * configuration id. ParentId is a plain int here, while GroupNode uses int?.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace RangeConfigurator.Common.Models.Group
{
    public class Group
    {
        public int Id { get; set; }
        [MaxLength(100)]
        public string Name { get; set; }
        public int GroupTypeId { get; set; }
        public DateTime CreatedAt { get; set; }
        public int ParentId { get; set; }

        public int ConfigurationId { get; set; }
    }
}
