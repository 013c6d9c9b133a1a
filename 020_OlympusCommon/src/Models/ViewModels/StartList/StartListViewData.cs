/*
 * Start list view: the shared list header plus one entry per starter.
 */
using System.Collections.Generic;

namespace Olympus.Common.Models.ViewModels.StartList
{
    public class StartListViewData : ListViewDataBase
    {
        public List<StartListEntry> Starters { get; set; } = new List<StartListEntry>();
    }
}
