/*
 * Shows, closes, cancels and completes dialogs. Listeners get a new setup through
 * DialogSetupChanged, results through DialogResultReceived and cancellation through
 * DialogCanceled. DialogSetup holds the current setup.
 */
using Artemis.GuiComponents.Common.DataModels.Payload.Dialog;
using System;

namespace Artemis.GuiComponents.Common.Interfaces;

public interface IDialogController
{
    // Events
    event EventHandler<DialogSetupPayload> DialogSetupChanged;
    event EventHandler<DialogResultPayload> DialogResultReceived;
    event EventHandler DialogCanceled;
    // Properties
    DialogSetupPayload DialogSetup { get; }

    // Methods
    void ShowDialog(DialogSetupPayload dialogSetup);

    void CloseDialog();

    void CancelDialog();

    void SetResult(DialogResultPayload dialogResult);
}
