using System.Threading.Tasks;
using Framework.Common.DataSource;
using Framework.Common.DataSource.DevExtreme;
using ResourceServer.Common.Models;
using ResourceServer.Common.Models.Resources;

namespace ResourceServer.Client.Abstractions
{
    public interface IHardwareTargetPicturesResourceArea
    {
        /// <summary>
        /// Retrieves a list of all hardware target pictures on this shooting range
        /// </summary>
        Task<MultipleItemsResponse<StaticResourceContract>> GetHardwareTargetPictures();
        /// <summary>
        /// Paged and filtered variant driven by DevExtreme load options.
        /// </summary>
        Task<IPagingResult<StaticResourceContract>> GetHardwareTargetPictures(DevExtremeLoadOptions options);
    }
}
