using Hephaistos.Common.ResultData;

// A result type under the full name the popup migration is written for, holding the fields it
// rewrites; the read-back goes through the factory by type name only.
namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults.PopupMilitaryExercise;

public class PopupMilitaryExerciseResultData : HephaistosComponentResultData
{
    public string FaceSelector { get; set; } = string.Empty;
    public string FaceSpecificData { get; set; } = string.Empty;
    public List<decimal>? Totals { get; set; }
    public List<string>? TotalStrings { get; set; }
    public string? TotalString { get; set; }
    public List<decimal>? ScoreToPass { get; set; }
    public List<PopupTargetResult> TargetSpecificResultData { get; set; } = new();

    public class PopupTargetResult
    {
        public List<decimal>? Totals { get; set; }
        public List<string>? TotalStrings { get; set; }
        public string? TotalString { get; set; }
    }
}
