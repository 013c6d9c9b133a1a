using Artemis.Common.TypeDefinitions;

namespace Artemis.Common.DataModels.ViewModels
{
    /// <summary>
    /// This is the container for the best exchangeable data for Artemis display side.
    /// It's a denormalized DTO of the current exercise state, with all required datapoints for displaying a current exercise.
    /// 
    /// This object is used in the IPC (circuit.data event) to provide the display process(es) with all required data for rendering.
    /// 
    /// </summary>
    public class ExerciseViewData
    {
        /// <summary>
        /// Unique identifier of the current session
        /// </summary>
        public Guid SessionId { get; set; } = Guid.Empty;

        /// <summary>
        /// Unique identifier of the current exercise
        /// </summary>
        public Guid ExerciseId { get; set; } = Guid.Empty;

        /// <summary>
        /// Unique identifier of the current ExerciseAssignment
        /// </summary>
        public Guid ExerciseAssignmentId { get; set; } = Guid.Empty;

        /// <summary>
        /// Identifier of the current range
        /// </summary>
        public string RangeId { get; set; } = String.Empty;

        /// <summary>
        /// Name of the current range
        /// </summary>
        public string RangeName { get; set; } = String.Empty;

        /// <summary>
        /// Current lane number
        /// </summary>
        public int LaneNumber { get; set; }

        /// <summary>
        /// Current language of the client
        /// </summary>
        public string LanguageIdentifier { get; set; } = String.Empty;

        /// <summary>
        /// Current timezone of the client
        /// </summary>
        public string TimeZone { get; set; } = String.Empty;

        /// <summary>
        /// Number of Inner 10 scoring (i.e for rifle IFAS scoring)
        /// </summary>
        public int NrOfInnerTens { get; set; }

        /// <summary>
        /// A List of strings that can be used to display the result of the total of shots in a group.
        /// The property used to build this list is ScoreBox.ShotListWithTotal.[DisplayTotal]
        /// </summary>
        public List<List<string>> GroupTotals { get; set; } = new List<List<string>>();

        /// <summary>
        /// Display result of shots in the current group
        /// </summary>
        public List<List<string>> PracticeTotals { get; set; } = new List<List<string>>();

        /// <summary>
        /// The display result in words of the total exercise
        ///  The property used to build this list is ScoreBox.ShotListWithTotal.[DisplayTotal]
        /// </summary>
        public List<string> ShootTotal { get; set; } = new List<string>();

        /// <summary>
        /// The property keeps its empty default. The attribute only warns callers at compile time
        /// and does not remove the property from the serialized data.
        /// </summary>
        [Obsolete]
        public string ShootTotalWithoutInnerten { get; set; } = String.Empty;

        /// <summary>
        /// Computed parameter string of the current Shoot, those formatted strings can user for background or shoot type indication
        /// </summary>
        public List<string> ParameterResultStrings { get; set; } = new List<string>();

        /// <summary>
        /// Data for the timer information of the current.
        /// </summary>
        public TimerViewData TimerViewData { get; set; } = new TimerViewData();

        /// <summary>
        /// Current index of the group in the exercise. Starting at 0.
        /// </summary>
        public int CurrentGroupIndex { get; set; }

        /// <summary>
        /// Current index of the Practice in the exercise. Starting at 0.
        /// </summary>
        public int CurrentPracticeIndex { get; set; }

        /// <summary>
        /// A flag to indicate that the exercise is empty, needed for shortcutting some validations on the client side for faster response.
        /// </summary>
        public bool ExerciseEmpty { get; set; } = true;

        /// <summary>
        /// A string displaying the current progression state of an exercise. At the moment not used.
        /// </summary>
        public string ExerciseProgress { get; set; } = String.Empty;

        /// <summary>
        /// A one liner python parse able display string, at the moment not suitable for external parsing as it uses python dictionary format.
        /// </summary>
        public string DisplayTotalString { get; set; } = String.Empty;

        /// <summary>
        /// The name of the shoot
        /// </summary>
        public string ShootName { get; set; } = String.Empty;

        /// <summary>
        /// The name of the practice
        /// </summary>
        public string PracticeName { get; set; } = String.Empty;

        /// <summary>
        /// Data for the owner of the exercise
        /// </summary>
        public UserDataModel User { get; set; } = new UserDataModel();

        /// <summary>
        /// The rank of the current user can be an omlympic ranking, last years ranking, last Olympic ranking, ...
        /// </summary>
        public string Rank { get; set; } = String.Empty;

        /// <summary>
        /// The current state of the exercise 
        /// </summary>
        public ExerciseState ExerciseState { get; set; } = ExerciseState.Initializing;

        /// <summary>
        /// Flag to indicate that the current exercise will not count for results i.e. sighting shots with infinit time for e.g Rifle shooting
        /// </summary>
        public bool IsSighting { get; set; }

        /// <summary>
        /// Area to enter a general remark that can be displayed to the user or referee (Potentialy no coloring for the comment text e.g. for different kind of notifications, or no markup is allowed)
        /// </summary>
        public string Comment { get; set; } = String.Empty;

        /// <summary>
        /// Indicates which of the targets is the active one, this is important for sequential and sequential random shootings 
        /// </summary>
        public ActiveTargetSelector ActiveTargetSelector { get; set; } = new ActiveTargetSelector();

        /// <summary>
        /// A selector that helps selecting a complex view TargetPicture on the client/display side
        /// </summary>
        public string FaceSelector { get; set; } = "LiveCompetitionResultsView";

        /// <summary>
        /// The face option data are a serialized format of IDynmaicViewDataObject (A typed interface for custom view setting that can be send through, see the IDynamicViewDataInterface documentation).
        /// </summary>
        public string FaceSpecificData { get; set; } = String.Empty;

        /// <summary>
        /// An additional data sequence which contains target specific data and shoot history
        /// </summary>
        public List<TargetViewData> TargetsViewData { get; set; } = new List<TargetViewData>();

        /// <summary>
        /// The shots of the current group
        /// </summary>
        public List<ShotViewData> ShotsInGroup { get; set; } = new List<ShotViewData>();

        /// <summary>
        /// The currently selected shot
        /// </summary>
        public ShotViewData SelectedShot { get; set; }
    }

    /// <summary>
    /// An interface description for an object that return ist content as a dictionary of string => object
    /// </summary>
    public interface IDynamicViewData
    {
        /// <summary>
        /// Implementations add their settings as entries to the dictionary they are given. Each one
        /// uses its own key prefix, such as "ScoreBox." or "FinalFace.", so several contributors
        /// can fill one shared dictionary. Dictionary.Add throws on a duplicate key, so the
        /// prefixes must not collide, and calling AddData twice on the same dictionary throws.
        /// </summary>
        void AddData(Dictionary<string, Object> data);
    }
}
