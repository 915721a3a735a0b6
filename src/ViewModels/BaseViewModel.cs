using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;

namespace MelnoVio.ViewModels
{
    /// <summary>
    /// The view models' base: change notice for bound values, and the code entry that the login
    /// and register screens share.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        private bool isPassword = true;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Password { get; set; }

        public bool IsPassword
        {
            get { return isPassword; }
            set
            {
                isPassword = value;
                OnPropertyChanged();
            }
        }

        public ICommand IsPasswordCommand
        {
            get
            {
                return new Command(() => IsPassword = !IsPassword);
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
