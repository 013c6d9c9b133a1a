using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using System;
using System.Collections.Generic;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.IssfSingleStage
{
    /// <summary>
    ///     Class holding information for a group of shots.
    /// </summary>
    public class GroupData
    {
        /// <summary>
        ///     Gets or sets the list of shots.
        /// </summary>
        public List<ArtemisShot> Shots { get; set; } = new List<ArtemisShot>();

        /// <summary>
        ///     Gets or sets the identifiers of the target.
        ///     The ID used to identify the physical target on the range.
        /// </summary>
        public int TargetIdent { get; set; } = -1;

        /// <summary>
        /// ID of the picture to be used for the target background in the GUI. This is
        /// determined by the target type of the target actually used in the exercise.
        /// </summary>
        public Guid TargetPictureId { get; set; } = Guid.Empty;

        /// <summary>
        ///     Gets or sets the list of parameter results.
        /// </summary>
        public List<ParameterResultAbstract> ParameterResults { get; set; } = new List<ParameterResultAbstract>();

        /// <summary>
        ///     Gets or sets the list of info layer contributors.
        /// </summary>
        public List<InfoLayerContributorMetaData> InfoLayerContributorMetaDataList { get; set; } = new List<InfoLayerContributorMetaData>();
    }
}
