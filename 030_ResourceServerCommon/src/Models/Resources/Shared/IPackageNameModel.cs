namespace ResourceServer.Common.Models.Resources.Shared;

/// <summary>
/// This interface is used for those resources which uniquely identifies through <see cref="PackageName"/> property. Eg. MapDatum, RendererProfile ,etc
/// </summary>
public interface IPackageNameModel
{
    /// <summary>
    /// Same role as IPackageNameContract, declared as a separate interface.
    /// </summary>
    string PackageName { get; set; }
}
