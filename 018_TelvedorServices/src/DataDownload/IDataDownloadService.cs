/*
 * Contract for downloading items of a DataDownloadItem subtype, with events for progress, filtered
 * progress, completion, cancellation and errors, and methods to cancel the current item or a given
 * one. The filtered progress event is paired with a predicate over two progress messages.
 */
namespace Telvedor.Services.DataDownload
{
    public interface IDataDownloadService<TDataDownloadItem>
        where TDataDownloadItem : DataDownloadItem
    {
        bool AvoidNameCollision { get; set; }

        event EventHandler<DataDownloadProgressMessage>? DownloadProgress;

        event EventHandler<DataDownloadProgressMessage>? FilteredDownloadProgress;

        event EventHandler<TDataDownloadItem>? DownloadCompleted;

        event EventHandler<TDataDownloadItem>? DownloadCancelled;

        event EventHandler<Exception>? ErrorOccured;

        Func<DataDownloadProgressMessage, DataDownloadProgressMessage, bool> FilteredProgressPredicate { get; set; }

        Task DownloadItem(TDataDownloadItem downloadItem);

        Task<bool> CancelCurrentItem();

        Task<bool> CancelItem(TDataDownloadItem downloadItem);
    }
}
