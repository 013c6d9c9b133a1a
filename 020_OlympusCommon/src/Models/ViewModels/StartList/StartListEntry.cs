/*
 * One start list row: lane and relay as text, and the starter's user data, which starts as a new
 * empty object.
 */
using Artemis.Common.DataModels;

namespace Olympus.Common.Models.ViewModels.StartList
{
    public class StartListEntry
    {
        public string Lane { get; set; } = string.Empty;

        public string Relay { get; set; } = string.Empty;

        public UserDataModel Starter { get; set; } = new();
    }
}
