/*
 * Wraps a list of Package items; the list is null until assigned.
 */
using System.Collections.Generic;

namespace StyxModels
{
    public class Packages
    {
        public List<Package> items { get; set; }
    }
}
