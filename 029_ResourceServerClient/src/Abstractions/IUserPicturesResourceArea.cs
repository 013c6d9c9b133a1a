using System;
using System.IO;
using System.Threading.Tasks;
using Framework.Common.Pagination;
using ResourceServer.Common.Models.Resources;
using ResourceServer.Common.ModelSearchContracts;
using ResourceServer.Common.Models;
using Framework.Common.DataSource;
using Framework.Common.DataSource.DevExtreme;

namespace ResourceServer.Client.Abstractions
{
    /// <summary>
    /// Contains a list of crud like operations for the UserPictures Area on the ResourceServer
    /// </summary>
    public interface IUserPicturesResourceArea
    {
        /// <summary>
        /// Returns the requested <see cref="UserPicture"/> from the Resource API
        /// </summary>
        Task<Stream> GetUserPictureById(Guid userPictureId);

        /// <summary>
        /// Returns a list of <see cref="UserPicture"/> that match the provided search criteria from the Resource API
        /// </summary>
        Task<PagedResult<ResourceTextAndCommentRepresentation>> GetUserPictureByIdentifierAndOrganizationId(Guid organizationId, string identifier, PaginationModel paginationModel);

        /// <summary>
        /// Creates the <see cref="UserPicture"/> in the Resource API
        /// </summary>
        /// <param name="identifier">Hhj person identifier</param>
        Task<Guid> Create(Guid organizationId, string identifier, string fileName, Stream pictureStream);

        /// <summary>
        /// Removes the specified <see cref="UserPicture"/> from the Resource API
        /// </summary>
        Task Remove(Guid userPictureId);

        /// <summary>
        /// Returns the relative url to download the <see cref="UserPicture"/> from the Resource API
        /// </summary>
        Task<string> GetUserPictureUrlById(Guid userPictureId);
    }
}
