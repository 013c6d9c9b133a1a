/*
 * Bundles a shot list descriptor, its shot view data and a sighter flag; both objects start as
 * empty instances.
 */
using System.Collections.Generic;
using Artemis.Common.DataModels.ViewModels;
using Artemis.Common.DataModels.ViewModels.ScoreBox.Models;

namespace Artemis.GuiComponents.Common.DataModels.Payload.ShotList
{
    public class ShotListData
    {
        public ShotListDescriptor ShotListDescriptor { get; set; } = new ShotListDescriptor();
        public List<ShotViewData> Shots { get; set; } = new List<ShotViewData>();
        public bool IsSighters { get; set; }
    }
}
