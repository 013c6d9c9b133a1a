/*
 * Plain data holder pairing an Alias string with a Filter string.
 */
namespace Hephaistos.Common.Models;

public class AliasToFilterModel
{
	public string Alias { get; set; }
	public string Filter { get; set; }
}
