/*
 * Loads the application's XAML markup, then opens the app on the landing page wrapped in a
 * navigation page.
 */
using MelnoVio.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelnoVio
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
            // LandingViewModel's commands push onto this NavigationPage.
            MainPage = new NavigationPage(new LandingPage());
        }
    }
}
