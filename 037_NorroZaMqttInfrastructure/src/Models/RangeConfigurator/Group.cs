/*
 * Flat record of a configuration group with ids, name, type id, parent id and creation time.
 * ParentId is a non-nullable int, so an absent parent reads as zero.
 */
using System;
using JetBrains.Annotations;

namespace NorroZa.Mqtt.Infrastructure.Models.RangeConfigurator;

[UsedImplicitly]
public class Group
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int GroupTypeId { get; set; }
    public DateTime CreatedAt { get; set; }
    public int ParentId { get; set; }
    public int ConfigurationId { get; set; }
}
