namespace RangeOperations.Client.Exceptions
{
    using System;
    using System.Linq;
    using RangeOperations.Common.Models.Errors;

    /// <summary>
    /// RangeOperationsSmartTagException.
    /// </summary>
    public class RangeOperationsSmartTagException : Exception
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="RangeOperationsSmartTagException"/> class with a
        /// specified error message.
        /// </summary>
        /// <param name="message">Message exception.</param>
        public RangeOperationsSmartTagException(string message) : base(message) { }

        /// <summary>
        /// Initialize a new instance of the <see cref="RangeOperationsSmartTagException"/> class with a
        /// specified error message and inner exception.
        /// </summary>
        /// <param name="message">Message exception.</param>
        /// <param name="innerException">Inner exception.</param>
        public RangeOperationsSmartTagException(string message, Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Initialize a new instance of the <see cref="RangeOperationsSmartTagException"/> class with a
        /// specified error.
        /// </summary>
        /// <param name="error">error.</param>
        public RangeOperationsSmartTagException(ApiError error) : base(GetErrorMessage(error))
        {
            // Kept so callers can read Code and Details without parsing the message.
            Error = error;
        }

        /// <summary>
        /// Gets the error.
        /// </summary>
        /// <value>
        /// The error.
        /// </value>
        public ApiError Error { get; }

        /// <summary>
        /// Static because it runs in the base constructor call, before the instance exists.
        /// </summary>
        private static string GetErrorMessage(ApiError error)
        {
            // A null error gives an empty message instead of failing, and Error then stays null.
            if ( null == error )
            {
                return string.Empty;
            }

            // Example: Message "Bad tag", Code "E1", Details ["a", "b"] gives "Message: Bad tag,
            // Code: E1, Details: a; b".
            return $"Message: {error.Message}, Code: {error.Code}, Details: {string.Join( "; ", error.Details )}";
        }
    }
}
