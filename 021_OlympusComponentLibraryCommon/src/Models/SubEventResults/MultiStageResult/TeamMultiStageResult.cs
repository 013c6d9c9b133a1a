using Artemis.Common.TypeDefinitions;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.FunctionalityInterfaces;
using Olympus.Common.Models.ViewModels.MultiStage;
using Olympus.ComponentLibrary.Common.Models.RankingData;

namespace Olympus.ComponentLibrary.Common.Models.SubEventResults.MultiStageResult
{
	/// <summary>
	/// Represents a team result in a multi stage competition.
	/// </summary>
	public class TeamMultiStageResult : IGeneralData, IPrimaryTotal, ISeriesTotals, IInnertens
	{
		/// <summary>
		/// Gets the rank of the team participant.
		/// </summary>
		public string Rank { get; set; } = string.Empty;

		/// <summary>
		/// Gets the unique identifier of the team.
		/// </summary>
		public Guid TeamId { get; set; } = Guid.Empty;

		/// <summary>
		/// Gets the name of the team. 
		/// </summary>
		public string Name { get; set; } = string.Empty;

		/// <summary>
		/// Gets the total team score represented as a string. (Total + '-' + InnerTens).
		/// </summary>
		public string TotalString { get; set; } = string.Empty;

		/// <summary>
		/// Gets the nr of shots fired in the competition. (This will exclude the series bonus shot.)
		/// </summary>
		public int NrOfCompetitionShots { get; set; }

		/// <summary>
		/// Gets the exercise state of the athlete result.
		/// </summary>
		public ExerciseState ExerciseState { get; set; } = Artemis.Common.TypeDefinitions.ExerciseState.NoExercise;

		/// <summary>
		/// Gets the remarks for the athlete result.
		/// </summary>
		public string Remarks { get; set; } = string.Empty;

		/// <summary>
		/// Gets the stage data for each stage of the multi-stage competition.
		/// </summary>
		public List<StageViewData> StageDatas { get; set; } = [];

		/// <summary>
		/// Gets the series totals for the participant across all stages as decimal values
		/// </summary>
		public List<decimal> StageTotals { get; set; } = [];

		/// <summary>
		/// Gets the series totals for the team participant.
		/// </summary>
		public List<List<decimal>> SeriesTotalValues { get; set; } = [];

		/// <summary>
		/// Gets the inner tens count of the team participant.
		/// </summary>
		public int NrOfInnerTens { get; set; }

		/// <summary>
		/// Gets a value indicating whether the team participant uses inner tens.
		/// </summary>
		public bool UseInnerTens { get; set; }

		/// <summary>
		/// Gets the score format of the team participant.
		/// </summary>
		public ScoreFormatEnum ScoreFormat { get; set; }

		/// <summary>
		/// Gets the total score of the team participant.
		/// </summary>
		public decimal Total { get; set; }

		/// <summary>
		/// Gets a list of participants belonging to the team result.
		/// </summary>
		public List<ParticipantReference> Participants { get; set; } = [];

		/// <summary>
		/// Ranking codes for this team; never null after construction.
		/// </summary>
		public RankCodeData RankCodeData { get; set; } = new();

		/// <summary>
		/// Gets the exercise state for the participant.
		/// </summary>
		/// <returns>The ExerciseState for the IInnertens participant.</returns>
		public ExerciseState GetExerciseState()
		{
			return ExerciseState;
		}

		/// <summary>
		/// Gets the progress state for the participant.
		/// </summary>
		/// <returns>The ExerciseResultProgressState representing the participant"s progress state.</returns>
		public ExerciseResultProgressState GetProgressState()
		{
			// No shots means not started, any shot means started; Finished overrides both.
			ExerciseResultProgressState progressState =
				NrOfCompetitionShots == 0
					? ExerciseResultProgressState.NotYetStarted
					: ExerciseResultProgressState.Intermediate;

			if (ExerciseState == ExerciseState.IsFinished)
			{
				progressState = ExerciseResultProgressState.Finished;
			}

			return progressState;
		}

		/// <summary>
		/// Gets the sort name for the participant.
		/// </summary>
		/// <returns>The sort name for the participant, or an empty string if not applicable.</returns>
		public string GetSortName()
		{
			return Name;
		}

		/// <summary>
		/// Gets the average points for the ISeriesTotalsInnertens participant.
		/// </summary>
		/// <returns>The average primary total for the ISeriesTotalsInnertens participant.</returns>
		public decimal GetPrimaryAverage()
		{
			// Zero or a negative shot count returns 0 instead of dividing by zero.
			if (NrOfCompetitionShots <= 0)
				return 0.0m;

			return GetPrimaryTotal() / NrOfCompetitionShots;
		}

		/// <summary>
		/// Gets the primary total points for the IInnertens participant.
		/// </summary>
		/// <returns>The primary total for the IInnertens participant.</returns>
		public decimal GetPrimaryTotal()
		{
			return Total;
		}

		/// <summary>
		/// Gets the total number of series for the participant.
		/// </summary>
		/// <returns>The total number of series for the ISeriesTotalsInnertens participant.</returns>
		public int GetTotalNumberOfSeries()
		{
			// Sums the series counts of every stage. Example: two stages with 4 series each give
			// 8.
			int totalNrOfSeries = 0;
			StageDatas.ForEach(stageData =>
			{
				totalNrOfSeries += stageData.SeriesTotals.Count;
			});
			return totalNrOfSeries;
		}

		/// <summary>
		/// Gets a list of all series totals for the participant.
		/// </summary>
		/// <returns>A list of all series totals for the IInnertens participant.</returns>
		public List<decimal> GetSeriesPrimaryTotals()
		{
			// Flattens the per-stage series in stage order. Example: [[95, 96], [97]] becomes [95,
			// 96, 97]; an empty outer list gives an empty result.
			List<decimal> allSeries = [];
			SeriesTotalValues.ForEach(stageSeries =>
			{
				allSeries.AddRange(stageSeries);
			});
			return allSeries;
		}

		/// <summary>
		/// Gets the number of inner tens achieved by the participant.
		/// </summary>
		/// <returns>The number of inner tens achieved by the IInnertens participant.</returns>
		public int GetNrOfInnertens()
		{
			return NrOfInnerTens;
		}

		/// <summary>
		/// Gets a value indicating whether the participant uses inner tens.
		/// </summary>
		/// <returns>True if the participant uses inner tens; otherwise, false.</returns>
		public bool UsesInnertens()
		{
			return UseInnerTens;
		}
	}
}
