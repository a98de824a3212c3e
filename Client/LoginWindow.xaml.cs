/*
 * Shows the login form bound to a LoginViewModel it creates, and starts the view model's loading
 * and auto-login check once the window has loaded.
 */
using System.Windows;
using Client.Modules.LoginV2.ViewModels;

namespace Client
{
    public partial class LoginWindow : Window
    {
        private readonly LoginViewModel viewModel = new LoginViewModel();

        public LoginWindow()
        {
            InitializeComponent();
            DataContext = viewModel;
            // A PasswordBox can't be bound: it shows the password of the user that is restored.
            viewModel.PropertyChanged += (sender, e) =>
            {
                // InitLocalData replaces UserInfo from a worker thread, so the box is set through
                // the dispatcher; setting it fires PasswordChanged, which writes the same text
                // back.
                if (e.PropertyName == "UserInfo")
                    Dispatcher.Invoke(() => Password.Password = viewModel.UserInfo.Password ?? "");
            };
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            viewModel.LoadedAction();
            viewModel.CheckAutoLogin();
        }

        private void Password_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // Writes into whichever UserInfo object is current at that moment.
            viewModel.UserInfo.Password = Password.Password;
        }
    }
}
