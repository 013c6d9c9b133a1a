using Hephaistos.Common.Models;
using System.Collections.Generic;

namespace Artemis.RemoteControl.Client.AthleteMonitor.WatchTower
{
    /// <summary>
    /// Transaction result for WatchTower project 
    /// </summary>
    public class AthleteMonitorClientTransactionResult
    {
        /// <summary>
        /// The Lane number
        /// </summary>
        public int Lane { get; set; }

        /// <summary>
        /// Gets a canceled transaction result
        /// </summary>
        /// <param name="lane">The lane number</param>
        /// <returns>A canceled transaction result</returns>
        public static AthleteMonitorClientTransactionResult GetCanceledResult(int lane)
        {
            // Each call builds a new instance with its own empty error list, so a caller that adds
            // errors to one canceled result never affects another. Unlike a freshly constructed
            // result, whose SuccessCode stays Undefined, this one is marked Canceled, and its
            // Errors list is never null.
            return new AthleteMonitorClientTransactionResult()
            {
                Lane = lane,
                SuccessCode = SuccessCodeType.Canceled,
                Errors = new List<HephaistosError>(),
            };
        }

        /// <summary>
        /// Success code
        /// </summary>
        public SuccessCodeType SuccessCode { get; set; } = SuccessCodeType.Undefined;

        /// <summary>
        /// List of errors returned by the transaction, if any
        /// </summary>
        public List<HephaistosError> Errors { get; set; } = new List<HephaistosError>();
    }
}
