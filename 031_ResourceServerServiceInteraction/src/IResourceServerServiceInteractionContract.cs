/*
 * Common shape of resource-change messages: which resources by id, their resource type, and the
 * operation applied.
 */
using System;
using System.Collections.Generic;
using ResourceServer.Common.Models.Enums;

namespace ResourceServer.ServiceInteractionLibrary;

public interface IResourceServerServiceInteractionContract
{
    IEnumerable<Guid> Ids { get; set; }
    ResourceType Type { get; set; }
    ResourceOperationType Operation { get; set; }
}
