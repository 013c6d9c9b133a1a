/*
 * Lists classes as Text and Value string pairs for lookups; Classes stays null until assigned.
 */
using System.Collections.Generic;

namespace ResourceServer.Common.Models.Resources.Classes
{
    public class ClassesLookupModel
    {
        public List<ClassLookupModel> Classes { get; set; }

        public class ClassLookupModel
        {
            public string Text { get; set; }
            public string Value { get; set; }
        }
    }
}
