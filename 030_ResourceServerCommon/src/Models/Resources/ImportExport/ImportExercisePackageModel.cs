/*
 * Holds an imported exercise package and its items, with Items starting empty. Each item links an
 * exercise by id and has a nullable count, which may be left unset.
 */
using System;
using System.Collections.Generic;

namespace ResourceServer.Common.Models.Resources.ImportExport
{
    public class ImportExercisePackageModel
    {
        public ImportExercisePackageModel()
        {
            Items = new List<Item>();
        }
        public Guid Id { get; set; }
        public string Name { get; set; }

        public List<Item> Items { get; set; }

        public class Item
        {
            public Guid Id { get; set; }
            public Guid ExerciseId { get; set; }

            public int? Count { get; set; }
        }
    }
}
