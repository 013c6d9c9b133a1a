/*
 * Holds the document generator's library and object names as constants, plus the document type
 * enum.
 */
namespace FsaDataRecorderStyx;

public static class DocGenServiceNaming
{
    public const string LibraryName = "DocumentGenerator";

    public static class Objects
    {
        public const string CreateDocument = "CreateDocument";
    }
}

public enum DocumentType
{
    HephaistosResult,
}
