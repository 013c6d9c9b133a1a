namespace Telvedor.ErrorHandling
{
    /// <summary>
    /// Class containing all information about error
    /// </summary>
    public class BravorioError
    {
        /// <summary>
        /// Holds the code shared by every occurrence counted in this summary.
        /// </summary>
        public BravorioErrorCode BravorioErrorCode { get; set; }
        /// <summary>
        /// Gets or sets the occurencies.
        /// </summary>
        /// <value>
        /// The occurencies.
        /// </value>
        public int Occurencies { get; set; }
        /// <summary>
        /// Gets or sets the first error.
        /// </summary>
        /// <value>
        /// The first error.
        /// </value>
        public BravorioRaisedError FirstError { get; set; }
    }
}
