using System.Collections.Generic;
using Artemis.GuiComponents.Common.Command;

namespace Artemis.GuiComponents.Common.DataModels
{
    public class OnlineCompetition
    {
        /// <summary>
        /// Online competition identifier.
        /// </summary>
        public string? Id { get; set; }
        /// <summary>
        /// Online competition display name.
        /// </summary>
        public string? Name { get; set; }
        /// <summary>
        /// Online competition start date.
        /// </summary>
        public string? StartDate { get; set; }
        /// <summary>
        /// Online competition end date.
        /// </summary>
        public string? EndDate { get; set; }
        /// <summary>
        /// Commands used to control the firer state.
        /// </summary>
        public List<ApplicationCommandButton> CommandButtons { get; set; } = new List<ApplicationCommandButton>();

        /// <summary>
        /// Equality depends on Id alone, so names, dates and commands are ignored. Two competitions
        /// with null Id compare equal. A null or non-OnlineCompetition argument gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            var onlineCompetition = obj as OnlineCompetition;
            return onlineCompetition != null && this.Id == onlineCompetition.Id;
        }
    }
}
