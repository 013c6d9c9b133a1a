using System;
using Artemis.Common.DataModels;

namespace ResourceServer.Common.Models
{
    /// <summary>
    /// A user's data together with the id of its row in the resource server's database.
    /// </summary>
    public class UserDatabaseModel : UserDataModel
    {
        public Guid DatabaseId { get; set; }
    }
}
