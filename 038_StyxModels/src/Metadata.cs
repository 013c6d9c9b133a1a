/*
 * Holds a single link string and is reached through FileEntry.Metadata.
 */
namespace StyxModels
{
    public class Metadata
    {
        public string Link { get; set; }
    }

}
