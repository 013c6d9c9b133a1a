/*
 * Holds one group of shots with its totals, display strings, fire kind and target picture. The
 * screen code reads Totals by the same index as each shot's ScoreObjects. It keeps Sighters groups
 * out of the group totals. For Deferred groups it uses ShowIndex to hide later shots, and their
 * scores are taken off the totals shown.
 */
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using Artemis.Common.TypeDefinitions;
using System;
using System.Collections.Generic;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.ShootPracticeGroup
{
    public class GroupResultData
    {
        public List<ArtemisShot> Shots { get; set; } = new List<ArtemisShot>();
        public List<decimal> Totals { get; set; } = new List<decimal>();
        public List<string> DisplayTotalStrings { get; set; } = new List<string>();
        public FireKindEnum FireKind { get; set; } = FireKindEnum.Undefined;
        /// <summary>
        /// For Deferred fire, shots up to and including this index are shown normally; -1 shows none
        /// of them.
        /// </summary>
        public int ShowIndex { get; set; } = -1;
        public int TargetIdent { get; set; } = -1;
        public Guid TargetPictureId { get; set; } = Guid.Empty;
        public List<ParameterResultAbstract> ParameterResults { get; set; } = new List<ParameterResultAbstract>();
        public List<InfoLayerContributorMetaData> InfoLayerContributorMetaDataList { get; set; } = new List<InfoLayerContributorMetaData>();
    }
}
