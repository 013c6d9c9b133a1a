/*
 * Error payload with a message, a code and a details list that starts empty.
 */
using System.Collections.Generic;

namespace RangeOperations.Common.Models.Errors
{
    public class ApiError
    {
        public string Message { get; set; }
        public string Code { get; set; }
        public List<string> Details { get; set; } = new List<string>();
    }
}
