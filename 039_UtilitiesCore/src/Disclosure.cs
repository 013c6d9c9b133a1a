/*
 * Holds an application name together with a list of text entries.
 */
using System.Collections.Generic;

namespace UtilitiesCore
{
    public class Disclosure
    {
        public string AppName { get; set; }
        public List<string> InfoList { get; set; }
    }
}
