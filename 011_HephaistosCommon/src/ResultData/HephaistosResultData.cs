using System.Diagnostics;

using Newtonsoft.Json;

namespace Hephaistos.Common.ResultData;

/// <summary>
/// Base of all stored results. Every subclass carries its own type name and product version so the
/// reader can rebuild and migrate it.
/// </summary>
public class HephaistosResultData
{
	/// <summary>
	///     the full qualified AssemblyQualified type name for instantiating the ResultData instance from JSON
	/// </summary>
	public string ResultDataType { get; set; } = string.Empty;

	public string ProductVersion { get; set; } = string.Empty;

	public HephaistosResultData()
	{
		Type type = GetType();
		// Written into the JSON so HephaistosResultJsonReader can create the concrete subclass
		// instead of this base.
		ResultDataType = type.AssemblyQualifiedName;
		// Taken from the file version of the assembly that defines the concrete type, not the
		// calling assembly; the reader compares it against migration thresholds.
		ProductVersion = FileVersionInfo.GetVersionInfo(type.Assembly.Location).ProductVersion;
	}

	public virtual string FormatAsReadableString()
	{
		return "Type: " + GetType().Name + Environment.NewLine + " Data: " + JsonConvert.SerializeObject(this, Formatting.Indented);
	}
}
