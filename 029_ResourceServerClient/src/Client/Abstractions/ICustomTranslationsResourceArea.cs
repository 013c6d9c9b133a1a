using System.Collections.Generic;
using System.Threading.Tasks;

namespace ResourceServer.Client.Client.Abstractions
{
    /// <summary>
    /// Retrieves custom translations from the server.
    /// </summary>
    public interface ICustomTranslationsResourceArea
    {
        /// <summary>
        /// Gets all custom translations for the given language.
        /// </summary>
        /// <param name="languageIdentifier"></param>
        /// <returns></returns>
        Task<Dictionary<string, string>> GetCustomTranslations(string languageIdentifier);
    }
}
