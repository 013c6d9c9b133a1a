/*
 * Records one special event inside a result: id, creation time, title and description, plus the
 * result data type and product version strings that StyxResult and StyxParameterresult also carry.
 */
using System;

namespace StyxModels
{
    public class StyxExercisespecialevent
    {
        public string Id { get; set; }
        public DateTime CreatedAt { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ResultDataType { get; set; }
        public string ProductVersion { get; set; }
    }
}
