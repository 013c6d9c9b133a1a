using System;
using System.Collections.Generic;
using ResourceServer.Common.Models;
using ResourceServer.Common.Models.Enums;
using ResourceServer.ServiceInteractionLibrary;
using ServiceInteractions.Domain.ServiceTypes.Client;

namespace ResourceServer.Client
{
    public interface IResourceServerNotificationClient
    {
        /// <summary>
        /// Retrieves the ResourceServer event that is associated with the specified ResourceType
        /// </summary>
        /// <param name="type">The ResourceType that the ResourceServer event should be retrieved for</param>
        /// <returns>The ResourceServer client event</returns>
        public ClientServiceEvent<ResourceServerModelContract> GetResourceServerEvent(ResourceType type);

        /// <summary>
        /// Occurs when the resource server has created, updated or deleted a resource
        /// </summary>
        event EventHandler<ResourceServerModelContract> ResourceChanged;
        /// <summary>
        /// Occurs when the resource server has deleted a user
        /// </summary>
        event EventHandler<List<UserContract>> UsersDeleted;

        /// <summary>
        /// Occurs when the resource server wants to flush it's caches
        /// </summary>
        event EventHandler<FlushCacheContract> FlushCache;

        /// <summary>
        /// Event that is raised when the resource server has changed its readiness
        /// </summary>
        event EventHandler<ResourceServerReadyContract> ResourceServerReadinessChanged;
    }
}
