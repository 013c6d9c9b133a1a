/*
 * Holds one exercise record as plain auto-properties with no behaviour: identifiers, session, name
 * fields, a default-user flag, lane, exercise name, shot count, organization, date and a free
 * comment.
 */
using System;

namespace StyxModels
{
    public class Exercise
    {
        public string id { get; set; }
        public string exerciseId { get; set; }
        public string sessionId { get; set; }
        public string name { get; set; }
        public string firstName { get; set; }
        public bool isDefaultUser { get; set; }
        public int lane { get; set; }
        public string exerciseName { get; set; }
        public int shootsCount { get; set; }
        public string organizationName { get; set; }
        public DateTime exerciseDate { get; set; }
        /// <summary>
        /// Typed as object, so any value fits here; callers must check or cast it before use, and
        /// it stays null until set.
        /// </summary>
        public object resultData { get; set; }
        public string comment { get; set; }

    }
}
