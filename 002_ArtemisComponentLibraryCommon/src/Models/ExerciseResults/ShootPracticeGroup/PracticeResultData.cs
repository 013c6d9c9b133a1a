/*
 * One practice: its name, its groups of shots, practice totals with display strings, and parameter
 * results. The screen code treats the last group as current.
 */
using System.Collections.Generic;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.ShootPracticeGroup
{
    public class PracticeResultData
    {
        public string PracticeName { get; set; } = string.Empty;
        public List<GroupResultData> Groups { get; set; } = new List<GroupResultData>();
        public List<decimal> Totals { get; set; } = new List<decimal>();
        public List<string> DisplayTotalStrings { get; set; } = new List<string>();
        public List<ParameterResultAbstract> ParameterResults { get; set; } = new List<ParameterResultAbstract>();
    }
}
