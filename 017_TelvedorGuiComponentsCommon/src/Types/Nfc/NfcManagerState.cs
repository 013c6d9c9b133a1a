namespace Telvedor.GuiComponents.Common.Types.Nfc;

/// <summary>
/// the list can be one of the following values
/// </summary>
public enum NfcManagerState
{
	/// <summary>
	/// dont show anything
	/// </summary>
	Idle,

	/// <summary>
	/// shows that no valid NFC tag is available and could be presented/inserted.
	/// </summary>
	NoTagAvailable,

	/// <summary>
	/// shows message that tag is not valid (and no tag is presented)
	/// </summary>
	InvalidTag,

	/// <summary>
	/// shows displayMode LoginTagPresented: tag is presented, to write data or login. User can remove tag, a new tag is then detected and credentials written on new tag.
	/// </summary>
	LoginTagPresented,

	/// <summary>
	/// shows WriteTagConnectDevice: tag is presented, user need to detach tag for writing to work
	/// </summary>
	PreparingTag,

	/// <summary>
	/// shows displayMode WriteTagRemoveDevice: user need to remove tag otherwise writing doesn't work
	/// </summary>
	ReadyToWriteTag,

	/// <summary>
	/// waiting for user to remove tag (after communication with backend)
	/// </summary>
	WaitForTag,

	/// <summary>
	/// shows displayMode WriteTagWaitForNewTag: data on tag is written, wait for new tag to write AuthCredentials
	/// </summary>
	DisplayTagData,

	/// <summary>
	/// shows displayMode TagFailMessage: login using card failed
	/// </summary>
	TagLoginError
}
