/*
 * Base result record for one exercise. Its properties are filled with defaults and serialized with
 * Newtonsoft.Json, and subclasses override its virtual hooks to build screen data, list shots and
 * report progress. GetPrintStreamDataCopy splits the stored print text into lines and writes a '
 * C' mark at a place set by the column layout. Deserialize reads JSON into this base type and
 * rewraps any failure. Progress comes from the competition shot count and the current state.
 */
using Artemis.Common.DataModels;
using Artemis.Common.DataModels.ViewModels;
using Artemis.Common.Interfaces;
using Artemis.Common.TypeDefinitions;
using Artemis.ComponentLibrary.Common.Models.ExerciseResults.FunctionalityInterfaces;
using Artemis.ComponentLibrary.Common.Models.ExerciseSpecialEvents;
using Hephaistos.Common.Exceptions;
using Hephaistos.Common.ResultData;
using Telvedor.Services.LanguagesAndTranslation;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

namespace Artemis.ComponentLibrary.Common.Models.ExerciseResults
{
    public class ExerciseResultData : HephaistosComponentResultData, IGeneralData
    {
        #region Properties
        /// <summary>
        /// The methods below read UserSessionInformation.UserData without a null check, so UserData
        /// must be set before they run.
        /// </summary>
        public UserSessionInformation UserSessionInformation { get; set; } = new UserSessionInformation();
        /// <summary>
        /// Every constructed instance gets a new Guid. Deserialization replaces it when the JSON
        /// carries an Id.
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();
        public string RangeId { get; set; } = string.Empty;
        public string RangeName { get; set; } = string.Empty;
        public string LanguageIdentifier { get; set; } = string.Empty;
        public string TimeZone { get; set; } = "UTC";
        public Guid ExerciseAssignmentId { get; set; } = Guid.Empty;
        /// <summary>
        /// Holds the construction time until it is assigned.
        /// </summary>
        public DateTimeOffset ExerciseStart { get; set; } = DateTimeOffset.Now;
        public bool ExerciseEmpty { get; set; } = true;
        public string ExerciseProgress { get; set; } = string.Empty;
        public List<ExerciseSpecialEvent> ExerciseSpecialEvents { get; set; } = new List<ExerciseSpecialEvent>();
        /// <summary>
        /// Written and read as the enum member's name rather than its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public ExerciseState CurrentExerciseState { get; set; } = ExerciseState.NoExercise;

        public string ExerciseName { get; set; } = string.Empty;
        public string TotalString { get; set; } = string.Empty;
        public string FaceSelector { get; set; } = "LiveCompetitionResultsView";
        public TimerViewData TimerViewData { get; set; } = new TimerViewData();
        public string FaceSpecificData { get; set; } = string.Empty;

        public int Serial { get; set; }
        public bool Suspendable { get; set; }
        public Guid WeaponId { get; set; } = Guid.Empty;
        public string WeaponName { get; set; } = string.Empty;
        public string Comment { get; set; } = string.Empty;
        public int Rank { get; set; } = 0;
        public int NrOfCompetitionShots { get; set; } = 0;
        public UserSpecificData UserSpecificData { get; set; } = new UserSpecificData();
        /// <summary>
        /// Under Newtonsoft.Json's default settings, entries read from JSON are added into these
        /// pre-made dictionaries.
        /// </summary>
        public Dictionary<string, string> PreExerciseStepResults { get; set; } = new Dictionary<string, string>();
        public Dictionary<string, string> PostExerciseStepResults { get; set; } = new Dictionary<string, string>();
        public string LastProcessedExerciseStepsList { get; set; } = string.Empty;
        /// <summary>
        /// Starts at -1, which is below any valid list index.
        /// </summary>
        public int LastProcessedExerciseStepsIndex { get; set; } = -1;
        public int FiringPoint { get; set; } = -1;
        public string PrintStreamData { get; set; } = string.Empty;
        #endregion
        #region Methods
        /// <summary>
        /// Each of the three fields is preceded by a tab, so the result begins with a tab. UserData
        /// must not be null.
        /// </summary>
        public virtual string FormatAsSingleLineListStringWithoutRank()
        {
            string result = "\t" + UserSessionInformation.UserData.UserDisplayId
                            + "\t" + UserSessionInformation.UserData.DisplayName
                            + "\t" + UserSessionInformation.UserData.DisplayNation;

            return result;
        }

        public virtual List<string> GetPrintStreamDataCopy(PrintStreamFormatterConfiguration configuration)
        {
            List<string> result = new List<string>();

            // NoPrinting yields an empty list without reading PrintStreamData.
            if (configuration.ColumnFormat == ColumnFormatType.NoPrinting)
            {
                return result;
            }

            // Splitting on Environment.NewLine keeps empty lines. Text that ends with a newline
            // therefore gives an empty last entry, which still gets its own newline below.
            string[] lines = PrintStreamData.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            // Integer division, so PrintWidth 41 gives a 20-character column.
            int columnWidth = configuration.PrintWidth / 2;

            foreach (string line in lines)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder(line);

                switch (configuration.ColumnFormat)
                {
                    case ColumnFormatType.Left:
                        // Take columnWidth 20. A line longer than 18 gets ' C' written over
                        // positions 18 and 19, and any text after position 19 stays. A line of 1
                        // to 18 characters gets ' C' appended, so a 10-character line becomes 12.
                        if (line.Length > columnWidth - 2)
                        {
                            // Lines shorter than two characters get no mark.
                            if (sb.Length >= 2)
                            {
                                // A line one character shorter than the column is lengthened by
                                // one, so the mark ends at the column's last position.
                                sb.Length = Math.Max(sb.Length, columnWidth);
                                sb[columnWidth - 2] = ' ';
                                sb[columnWidth - 1] = 'C';
                            }
                        }
                        else if (line.Length != 0)
                        {
                            sb.Append(" C");
                        }
                        break;

                    case ColumnFormatType.Standard:
                    case ColumnFormatType.Right:
                        // Same rule as Left, but measured against the full PrintWidth. With
                        // PrintWidth 40, positions 38 and 39 take the mark once a line exceeds 38
                        // characters.
                        if (line.Length > (configuration.PrintWidth) - 2)
                        {
                            if (sb.Length >= 2)
                            {
                                sb.Length = Math.Max(sb.Length, configuration.PrintWidth);
                                sb[configuration.PrintWidth - 2] = ' ';
                                sb[configuration.PrintWidth - 1] = 'C';
                            }
                        }
                        else if (line.Length != 0)
                        {
                            sb.Append(" C");
                        }
                        break;

                    case ColumnFormatType.LeftAndRight:
                        // Here the line is never lengthened. With columnWidth 20, lines of 20 or
                        // more have positions 18 and 19 overwritten, while a 19-character line
                        // gets ' C' appended and becomes 21 long.
                        if (line.Length >= columnWidth)
                        {
                            if (sb.Length >= 2 && sb.Length >= columnWidth)
                            {
                                sb[columnWidth - 2] = ' ';
                                sb[columnWidth - 1] = 'C';
                            }
                        }
                        else if (line.Length != 0)
                        {
                            sb.Append(" C");
                        }
                        break;
                }

                // Formats not listed in the switch leave lines unmarked. Every line, marked or
                // not, ends with Environment.NewLine.
                sb.Append(Environment.NewLine);
                result.Add(sb.ToString());
            }

            return result;
        }

        /// <summary>
        /// Returns null at this level. Subclasses override it to build the screen model.
        /// </summary>
        public virtual ExerciseViewData GetExerciseViewData(Telvedor.Services.LanguagesAndTranslation.ITranslationService translationService)
        {
            return null;
        }

        /// <summary>
        /// The base result has no shots, so it returns an empty list.
        /// </summary>
        public virtual List<ArtemisShot> GetAllShots()
        {
            return new List<ArtemisShot>();
        }

        /// <summary>
        /// The result is typed as this base class. Any failure is rethrown as a HephaistosException
        /// whose message holds the full JSON input, the inner message and its stack trace.
        /// </summary>
        public static ExerciseResultData Deserialize(string resultJson)
        {
            try
            {
                return JsonConvert.DeserializeObject<ExerciseResultData>(resultJson);
            }
            catch (Exception ex)
            {
                throw new HephaistosException(@"ExerciseResultData: Exception during deserialization of " + resultJson + Environment.NewLine +
                                              "Inner Exception:" + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Passes the JSON unchanged to ResultDataFactory.
        /// </summary>
        public static HephaistosResultData DeserializeFullResultObject(string resultJson)
        {
            return ResultDataFactory.CreateResultDataFromString(resultJson);
        }

        public virtual string GetSortName()
        {
            // The sort key is the user's display name.
            return UserSessionInformation.UserData.DisplayName;
        }

        public virtual ExerciseResultProgressState GetProgressState()
        {
            // Zero competition shots means not yet started, and any other count means
            // intermediate. IsFinished overrides both, so a finished exercise with 0 shots reports
            // Finished.
            ExerciseResultProgressState result = NrOfCompetitionShots == 0 ? ExerciseResultProgressState.NotYetStarted : ExerciseResultProgressState.Intermediate;

            if (CurrentExerciseState == ExerciseState.IsFinished)
            {
                result = ExerciseResultProgressState.Finished;
            }

            return result;
        }

        public virtual ExerciseState GetExerciseState()
        {
            return CurrentExerciseState;
        }
        #endregion
    }
}
