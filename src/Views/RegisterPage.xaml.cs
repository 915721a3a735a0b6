/*
 * Xamarin.Forms page code-behind whose XAML markup is compiled at build time.
 */
namespace MelnoVio.Views {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class RegisterPage : global::Xamarin.Forms.ContentPage {
        public RegisterPage() {
            // Builds the page's controls from its XAML before anything uses them.
            this.InitializeComponent();
        }
    }
}
