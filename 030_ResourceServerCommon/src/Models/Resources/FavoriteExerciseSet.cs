using System;

namespace ResourceServer.Common.Models.Resources
{
    /// <summary>
    /// A user's favourite exercises; Data is an opaque string payload, as in the import model.
    /// </summary>
    public class FavoriteExerciseSet
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Data { get; set; }
    }
}
