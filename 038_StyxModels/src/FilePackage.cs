/*
 * Groups a package's name, version and minimum version strings and its Guid with a FileInfo for
 * its file. The version strings are never parsed or compared here.
 */
using System;
using System.IO;


namespace StyxModels
{
    public class FilePackage
    {
        public string Name { get; set; }
        public string Version { get; set; }
        public string MinVersion { get; set; }
        public Guid Guid { get; set; }
        public FileInfo File { get; set; }

    }
}
