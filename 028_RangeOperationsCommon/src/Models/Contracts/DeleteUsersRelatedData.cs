/*
 * Carries a batch of users whose data is to be deleted, each identified by a string user id and an
 * organization Guid.
 */
using System;
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Contracts
{
    public class DeleteUsersRelatedData
    {
        /// <summary>
        /// Starts with an empty list so items can be appended directly.
        /// </summary>
        public DeleteUsersRelatedData()
        {
            Items = new List<Item>();
        }

        public List<Item> Items { get; set; }

        public class Item
        {
            public string UserId { get; set; }

            public Guid OrganizationId { get; set; }
        }
    }
}
