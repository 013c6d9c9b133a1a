namespace RangeOperations.Client.Exceptions
{
    using System;
    using RangeOperations.Common.Models.Errors;

    /// <summary>
    /// Client Error.
    /// </summary>
    public class RangeOperationsClientException : Exception
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="RangeOperationsClientException"/> exception.
        /// </summary>
        public RangeOperationsClientException(){}

        /// <summary>
        /// Initialize a new instance of the <see cref="Exception"/> class with a
        /// specified error message.
        /// </summary>
        /// <param name="message">Message exception.</param>
        public RangeOperationsClientException(string message) : base(message)
        {
        }

        /// <summary>
        /// Initialize a new instance of the <see cref="Exception"/> class with a
        /// specified error message and inner exception.
        /// </summary>
        /// <param name="message">Message exception.</param>
        /// <param name="innerException">Inner exception.</param>
        public RangeOperationsClientException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
