using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Telvedor.Settings
{
    /// <summary>
    /// Implement this custom overwrite/merge action to help you perform a merge
    /// </summary>
    public interface  ICustomMigrationAction
    {
        /// <param name="jTokenFromKey">old settings</param>
        /// <param name="version">old version of app</param>
        void Migrate(JToken jTokenFromKey, JToken version);
    }
}
