namespace RangeOperations.Client.Exceptions
{
    using System;

    /// <summary>
    /// RangeOperationsCloudException.
    /// </summary>
    public class RangeOperationsCloudException : Exception
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="RangeOperationsCloudException"/> exception.
        /// </summary>
        public RangeOperationsCloudException() { }

        /// <summary>
        /// Initialize a new instance of the <see cref="RangeOperationsCloudException"/> class with a
        /// specified error message.
        /// </summary>
        /// <param name="message">Message exception.</param>
        public RangeOperationsCloudException(string message) : base(message) { }

        /// <summary>
        /// Initialize a new instance of the <see cref="RangeOperationsCloudException"/> class with a
        /// specified error message and inner exception.
        /// </summary>
        /// <param name="message">Message exception.</param>
        /// <param name="inner">Inner exception.</param>
        public RangeOperationsCloudException(string message, Exception inner) : base(message, inner) { }
    }
}
