// Stand-in for Xamarin.CommunityToolkit's Popup and its navigation extensions, written from the
// app's callers: a popup is shown as a modal page in front of the current page, and Dismiss takes
// it away through the navigation that showed it, completing ShowPopupAsync with the result.
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

[assembly: XmlnsDefinition("http://xamarin.com/schemas/2020/toolkit", "Xamarin.CommunityToolkit.UI.Views")]

namespace Xamarin.CommunityToolkit.UI.Views
{
    public class Popup : ContentPage
    {
        readonly TaskCompletionSource<object> result = new TaskCompletionSource<object>();
        INavigation shownBy;

        [TypeConverter(typeof(SizeTypeConverter))]
        public Size Size { get; set; }

        public bool IsLightDismissEnabled { get; set; }

        internal Task<object> Show(INavigation navigation)
        {
            shownBy = navigation;
            navigation.PushModalAsync(this);
            return result.Task;
        }

        public async void Dismiss(object result)
        {
            await shownBy.PopModalAsync();
            this.result.TrySetResult(result);
        }
    }
}

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class NavigationExtensions
    {
        public static void ShowPopup(this INavigation navigation, Popup popup) => popup.Show(navigation);

        public static Task<object> ShowPopupAsync(this INavigation navigation, Popup popup) => popup.Show(navigation);
    }
}
