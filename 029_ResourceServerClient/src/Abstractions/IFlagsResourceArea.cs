using System;
using System.Threading.Tasks;

namespace ResourceServer.Client.Abstractions
{
    public interface IFlagsResourceArea
    {
        /// <summary>
        /// Retrieves a flag from the ResourceServer by the nation
        /// </summary>
        /// <remarks>
        /// This method has been deprecated. Use the method GetFlagBase64StringByNation instead.
        /// </remarks>
        /// <param name="nation">The nation to retrieve the flag for</param>
        /// <returns>A byte array containing the picture of the flag</returns>
        [Obsolete]
        Task<byte[]> GetFlagByNation(string nation);
        
        /// <summary>
        /// Retrieves a flag from the ResourceServer by its flag id
        /// </summary>
        /// <param name="flagId">The flag id</param>
        /// <returns>A byte array containing the picture of the flag</returns>
        Task<byte[]> GetFlagByFlagId(Guid flagId);

        /// <summary>
        /// Get the flag as a byte array for a given nation. If the specified nation (via ISO-code) isn't found, a fallback value is returned.
        /// </summary>
        /// <param name="nation">Nation's ISO-code</param>
        /// <returns>A byte array containing the picture of the flag</returns>
        Task<byte[]> GetFlagByNationOrFallback(string nation);
       
        /// <summary>
        /// Retrieves a flag from the ResourceServer by the nation as a base64 string
        /// </summary>
        /// <param name="nation">The nation to retrieve the flag for</param>
        /// <returns>A base64 formatted string of the flag</returns>
        Task<string> GetFlagBase64StringByNation(string nation);

        /// <summary>
        /// Get the flag as a base 64 formatted string for a given nation. If the specified nation (via ISO-code) isn't found, a fallback value is returned.
        /// </summary>
        /// <param name="nation">The nation to retrieve the flag for</param>
        /// <returns>A base64 formatted string of the flag</returns>
        Task<string> GetFlagBase64StringByNationOrFallback(string nation);

        /// <summary>
        /// Like <see cref="GetFlagBase64StringByNationOrFallback"/> but returns just an emtpy string (not a fallback) in case the queried flag is not found. 
        /// </summary>
        Task<string> GetFlagBase64StringByNationOrEmtpy(string nation);

        /// <summary>
        /// Generates an url that can be used to retrieve a flag from the Resource API
        /// </summary>
        /// <param name="nation">The nation the flag should depict</param>
        /// <returns>A formatted url</returns>
        [Obsolete("Do not use direct http calls for resource server. Use ResourceServerClient instead.")]
        string GenerateFlagUrl(string nation);
    }
}
