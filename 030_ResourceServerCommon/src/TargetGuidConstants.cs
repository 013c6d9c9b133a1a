namespace ResourceServer.Common;

/// <summary>
/// These are strings rather than Guid values so they can be used as attribute arguments and in
/// other constant contexts.
/// </summary>
public static class TargetGuidConstants
{
    /// <summary>
    /// Constant that represent EmptyTargetGuid
    /// </summary>
    public const string EmptyTargetGuid = "00000000-0000-0000-0000-000000000000";
    /// <summary>
    /// Constant that represent HitMissTargetGuid
    /// </summary>
    public const string HitMissTargetGuid = "5296db0f-d01f-4e11-a00d-864e09abe73d";

    /// <summary>
    /// Target GUID for SPW Rapid Target
    /// </summary>
    public const string SPWRapid = "0d94a00e-9754-46d2-b4a9-08b98fa7e1fb";
    /// <summary>
    /// Target GUID for RFPM Target
    /// </summary>
    public const string RFPM = "f2b25f35-46f5-40c0-ab0e-d2c0aff66604";
}
