using System;
using System.Collections.Generic;

namespace Telvedor.Common.Nfc;

/// <summary>
/// Reader events carry the reader's name as a string; readers are only tracked after Run has
/// started the scan.
/// </summary>
public interface INfcUsbDevices
{
    /// <summary>
    /// Event that is raised every time a new Nfc-Reader is connected
    /// </summary>
    event EventHandler<string> NfcReadersAttached;

    /// <summary>
    /// Event that is raised every time an Nfc-Reader is disconnected
    /// </summary>
    event EventHandler<string> NfcReadersDetached;

    /// <summary>
    /// Event that is raised when the Nfc-Reader Implementation has been initialized
    /// </summary>
    event EventHandler NfcReadersInitialized;

    /// <summary>
    /// Gets list of all available Nfc-Readers
    /// </summary>
    List<string> NfcReaders { get; }

    /// <summary>
    /// Starts the scan for USB devices
    /// </summary>
    void Run();

    /// <summary>
    /// Indicates if at least one Nfc-Reader is connected
    /// </summary>
    bool Available { get; }
}
