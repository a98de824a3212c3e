/*
 * Declares the objects the login view binds to: menu entries with a checked state, the typed user
 * name and password, language flags marking source and target, and the chosen domain.
 */
using System.Windows.Input;
using Client.Common.ViewModel;

namespace Client.MapModels
{
    public class MenuInfoVModel : ViewModelBase
    {
        private bool isChecked;

        public string Name { get; set; }
        public int ID { get; set; }
        public object Tag { get; set; }
        public ICommand ActionCommand { get; set; }

        /// <summary>
        /// The only property here that raises change notices, and only on a real change through
        /// SetProperty.
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set { SetProperty(ref isChecked, value, "IsChecked"); }
        }
    }

    public class UserInfoVModel
    {
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    public class FlagInfoVModel
    {
        public bool IsSourceLang { get; set; }
        public bool IsTargetLang { get; set; }
    }

    public class UserConfigVModel
    {
        public string DomainType { get; set; }
    }
}
