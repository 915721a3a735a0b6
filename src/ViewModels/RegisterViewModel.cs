using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace MelnoVio.ViewModels
{
    /// <summary>
    /// Backs the register screen; signing up itself is the company portal's page.
    /// </summary>
    public class RegisterViewModel : LandingViewModel
    {
        public string Email { get; set; }
        public string ConfirmPassword { get; set; }

        public override ICommand RegisterCommand
        {
            get
            {
                return new Command(() =>
                {
                    Device.OpenUri(new Uri("https://portal.example/prize-app/register.aspx"));
                });
            }
        }
    }
}
