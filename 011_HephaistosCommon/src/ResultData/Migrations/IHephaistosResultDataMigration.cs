/*
 * Internal contract for migrations of a named result data class, applied to a JObject for a given
 * NuGet version.
 */
using NuGet.Versioning;
using Newtonsoft.Json.Linq;

namespace Hephaistos.Common.ResultData.Migrations;

internal interface IHephaistosResultDataMigration
{
    string ResultDataClassName { get; }
    void MigrateJObject(JObject resultData, NuGetVersion version);
}
