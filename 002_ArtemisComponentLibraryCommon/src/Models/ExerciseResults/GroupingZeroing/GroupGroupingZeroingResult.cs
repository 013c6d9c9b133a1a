/*
 * Holds the outcome of one shot group in a grouping/zeroing exercise: its shots, mean point of
 * impact, extreme spread, verdict flags and parameter results.
 */
using System;
using System.Collections.Generic;
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.GroupingZeroing
{
    public class GroupGroupingZeroingResult
    {
        public List<ArtemisShot> Shots { get; set; } = new List<ArtemisShot>();
        /// <summary>
        /// Position and spread are in metres and stay NaN until set; a NaN is printed as is when
        /// the view data multiplies it by 1000.
        /// </summary>
        public double MpiXInM { get; set; } = Double.NaN;
        public double MpiYInM { get; set; } = Double.NaN;
        public double ExtremeSpreadInM { get; set; } = Double.NaN;
        public bool Decided { get; set; }
        public bool Grouped { get; set; }
        public bool Zeroed { get; set; }
        public ExercisePassedEnum Passed { get; set; }
        public List<ParameterResultAbstract> ParameterResults { get; set; } = new List<ParameterResultAbstract>();
        public List<InfoLayerContributorMetaData> InfoLayerContributorMetaDataList  { get; set; } = new List<InfoLayerContributorMetaData>();
        public ArtemisShot LastShot { get; set; }
    }
}
