// Stands in for the WPFExtensions package (WPFExtensions.Components.PasswordCommand), which is not
// served: a command that takes the password out of the PasswordBox it is given.

using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace WPFExtensions.Components;

public class PasswordCommand : ICommand
{
    /// <summary>
    /// The password taken by the last Execute; empty until then.
    /// </summary>
    public string Password { get; private set; } = string.Empty;

    /// <summary>
    /// Whether the command can run depends only on its parameter, so this never fires.
    /// </summary>
    public event EventHandler CanExecuteChanged { add { } remove { } }

    public bool CanExecute(object parameter) => parameter is PasswordBox;

    /// <summary>
    /// The parameter is the PasswordBox; anything else leaves the password empty.
    /// </summary>
    public void Execute(object parameter)
    {
        Password = (parameter as PasswordBox)?.Password ?? string.Empty;
    }
}
