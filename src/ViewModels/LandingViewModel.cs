/*
 * Exposes navigation commands for a landing screen. Two push the login or registration page onto
 * the current main page's navigation stack, and two open web pages in the device browser. Each
 * getter builds a new Command on every read.
 */
using MelnoVio.Views;
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace MelnoVio.ViewModels
{
    public class LandingViewModel : BaseViewModel
    {
        public ICommand SignInCommand
        {
            get
            {
                return new Command(() =>
                {
                    Application.Current.MainPage.Navigation.PushAsync(new LoginPage());
                });
            }
        }

        /// <summary>
        /// Virtual, so a subclass can change where registration leads.
        /// </summary>
        public virtual ICommand RegisterCommand
        {
            get
            {
                return new Command(() =>
                {
                    Application.Current.MainPage.Navigation.PushAsync(new RegisterPage());
                });
            }
        }

        public ICommand TermsCommand
        {
            get
            {
                return new Command(() =>
                {
                    // Opens the page outside the app instead of pushing an in-app page.
                    Device.OpenUri(new Uri("https://portal.example/prize-app/policy.aspx"));
                });
            }
        }

        public ICommand ForgotCommand
        {
            get
            {
                return new Command(() =>
                {
                    Device.OpenUri(new Uri("https://portal.example/prize-app/forgot.aspx"));
                });
            }
        }
    }
}
