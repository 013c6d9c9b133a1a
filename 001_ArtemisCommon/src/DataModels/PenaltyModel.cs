namespace Artemis.Common.DataModels
{
    /// <summary>
    /// Model to store penalty information as it is transported to the Results line
    /// </summary>
    public class PenaltyModel
    {
        /// <summary>
        /// A unique identifier for this penalty
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();

        /// <summary>
        /// Description of the overstep as to be displayed on the Results line
        /// </summary>
        public string Description { get; set; } = String.Empty;

        /// <summary>
        /// The regulation article in full detail
        /// </summary>
        public string Rule { get; set; } = String.Empty;

        /// <summary>
        /// Value to be deducted from a total score
        /// </summary>
        public decimal DeductionValue { get; set; }
    }
}
