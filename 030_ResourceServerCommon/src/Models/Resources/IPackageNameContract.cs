namespace ResourceServer.Common.Models.Resources;

/// <summary>
/// This interface is used for those resources which uniquely identifies through <see cref="PackageName"/> property. Eg. MapDatum, RendererProfile ,etc
/// </summary>
public interface IPackageNameContract
{
    /// <summary>
    /// The implementing resource is identified uniquely by this value.
    /// </summary>
    string PackageName { get; set; }
}
