/*
 * Tabbed page whose content comes from its XAML markup, compiled at build time.
 */
using MelnoVio.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace MelnoVio
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedPage2 : TabbedPage
    {
        public TabbedPage2()
        {
            // Builds the content declared in the page's XAML.
            InitializeComponent();    
        }
    }
}
