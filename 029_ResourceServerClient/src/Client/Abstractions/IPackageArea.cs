using Framework.Common;
using ResourceServer.Common.Models;
using ResourceServer.Common.Models.Resources;

namespace ResourceServer.Client.Client.Abstractions;

/// <summary>
/// Provides access to endpoints for handling data.
/// </summary>
public interface IPackageArea
{
    /// <summary>
    /// Uploads the given package and applies it.
    /// </summary>
    Task UploadAndApplyPackage(FileInfo fileInfo);

    /// <summary>
    /// Get all available packages derived from the upload history
    /// </summary>
    /// <returns></returns>
    Task<PackagesResponse> GetAllPackages();

    /// <summary>
    /// Deletes a package from the system, all exercises and match results associated with the package.
    /// </summary>
    /// <param name="guid"></param>
    /// <returns></returns>
    Task DeletePackage(Guid guid);

    /// <summary>
    /// Uses the normal upload process and applies the package in the backend. After that, exercises included in the package are activated.
    /// The activation behaves identical to the method <see cref="ResourceServer.Client.Implementations.IExercisesResourceArea.ActivateDeactivate(ActivateDeactivateExcersisesRequest)"/>
    /// This is a specialized method for the outside-we-get-programmed import trigger.
    /// </summary>
    /// <param name="fileInfo"></param>
    /// <returns></returns>
    Task UploadAndApplyPackageAndActivateIncludedExercises(FileInfo fileInfo);
}
