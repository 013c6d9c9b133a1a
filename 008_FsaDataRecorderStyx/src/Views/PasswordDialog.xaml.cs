/*
 * Shows a password dialog that binds to itself, so the XAML can reach its OK, Cancel and Password
 * members.
 */
using System.Windows;
using System.Windows.Input;
using WPFExtensions;
using WPFExtensions.Components;

namespace FsaDataRecorderStyx.Views
{
    public partial class PasswordDialog : Window
    {
        public PasswordDialog()
        {
            InitializeComponent();
            DataContext = this;
            Password = new PasswordCommand();
            // OK passes its command parameter to the PasswordCommand and then closes the dialog
            // with DialogResult true.
            OK = new CommunityToolkit.Mvvm.Input.RelayCommand<object>((object param) =>
            {
                this.OKExecute(param);
            });
            // Cancel closes the dialog with DialogResult false and does not run the
            // PasswordCommand.
            Cancel = new CommunityToolkit.Mvvm.Input.RelayCommand(() =>
            {
                this.CancelExcute();
            });
        }

        public ICommand OK { get; private set; }

        public ICommand Cancel { get; private set; }

        public PasswordCommand Password { get; set; }

        private void OKExecute(object parameter)
        {
            Password.Execute(parameter);
            DialogResult = true;
            Close();
        }

        private void CancelExcute()
        {
            DialogResult = false;
            Close();
        }
    }
}
