/*
 * Resource-change message sent per resource type, adding a FullChange flag and a free-form
 * AdditionalData string to the shared contract members.
 */
using System;
using System.Collections.Generic;
using ResourceServer.Common.Models.Enums;

namespace ResourceServer.ServiceInteractionLibrary;

public class ResourceServerModelContract : IResourceServerServiceInteractionContract
{
    public bool FullChange { get; set; }
    public IEnumerable<Guid> Ids { get; set; }
    public ResourceType Type { get; set; }
    public ResourceOperationType Operation { get; set; }
    public string AdditionalData { get; set; }
}
