/*
 * Holds the fields read from an NFC tag, which default to empty strings and Guid.Empty. IsEmpty is
 * true only when every string is null or empty and TagId is Guid.Empty, so a new instance counts
 * as empty and any single filled field makes it non-empty.
 */
namespace Telvedor.Common.Nfc;

public class NfcTagData
{
    public string CardUid { get; set; } = string.Empty;

    public string Atr { get; set; } = string.Empty;

    public string Version { get; set; } = string.Empty;

    public string IdType { get; set; } = string.Empty;

    public string UserId { get; set; } = string.Empty;
    
    public Guid TagId { get; set; } = Guid.Empty;

    public string CloudSecret { get; set; } = string.Empty;

    public bool IsEmpty() => string.IsNullOrEmpty(CardUid) && string.IsNullOrEmpty(Atr) &&
                             string.IsNullOrEmpty(Version) &&
                             string.IsNullOrEmpty(IdType) && string.IsNullOrEmpty(UserId) &&
                             TagId == Guid.Empty && string.IsNullOrEmpty(CloudSecret);
}
