/*
 * Holds an imported favorite exercise set: its id, name and its data as a string.
 */
using System;

namespace ResourceServer.Common.Models.Resources.ImportExport
{
    public class ImportFavoriteExerciseSetModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Data { get; set; }
    }
}
