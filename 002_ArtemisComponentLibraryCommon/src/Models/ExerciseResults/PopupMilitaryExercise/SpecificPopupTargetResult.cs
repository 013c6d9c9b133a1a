using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using RangeDevices.Common.DeviceInterfaces;
using System;
using System.Collections.Generic;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.PopupMilitaryExercise
{
    /// <summary>
    /// Class holding information for a specific popup target
    /// </summary>
    public class SpecificPopupTargetResult
    {
        /// <summary>
        /// Gets or sets the name of the target.
        /// </summary>
        public string TargetName { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the list of all shots for the target.
        /// </summary>
        public List<ArtemisShot> Shots { get; set; } = new List<ArtemisShot>();

        /// <summary>
        /// Gets or sets a list of totals.
        /// </summary>
        public List<decimal> Totals { get; set; } = new List<decimal>();

        /// <summary>
        /// Gets or sets a list of total string for StringData view.
        /// </summary>
        public List<string> TotalStrings { get; set; } = new List<string>();
        
        /// <summary>
        /// The ID used to identify the physical target on the range.
        /// </summary>
        public int CurrentTargetIdent { get; set; } = -1;

        /// <summary>
        /// ID of the picture to be used for the target background in the GUI. This is
        /// determined by the target type of the target actually used in the exercise.
        /// </summary>
        public Guid CurrentTargetPictureId { get; set; } = Guid.Empty;
        
        /// <summary>
        /// Gets or sets the current target hiders status
        /// </summary>
        public TargetHiderStatus CurrentTargetHiderStatus { get; set; } = TargetHiderStatus.Unknown;

        /// <summary>
        /// The last shot fired in a given target.
        /// </summary>
        public ArtemisShot LastShot { get; set; }

        /// <summary>
        /// Gets or sets the list of parameter results.
        /// </summary>
        public List<ParameterResultAbstract> ParameterResults { get; set; } = new List<ParameterResultAbstract>();

        /// <summary>
        /// Gets or sets the list of info layer contributors.
        /// </summary>
        public List<InfoLayerContributorMetaData> InfoLayerContributorMetaDataList { get; set; } = new List<InfoLayerContributorMetaData>();
    }
}
