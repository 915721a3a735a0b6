/*
 * A popup that, as soon as it is built, requests a news item over HTTP, turns the response text
 * into a MainPage.News and shows its title and post in two labels, while its button closes it.
 */
using System;
using System.Net.Http;
using MelnoVio.Views;
using MelnoVio.ViewModels;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
namespace MelnoVio
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyPopup : Popup
    {
        public MyPopup()
        {
            InitializeComponent();
            // getDetails is async void and is not awaited, so the popup can appear before the
            // labels are filled.
            getDetails();
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            // The popup is closed with a null result.
            Dismiss(null);
        }

        private async void getDetails()
        {
            string url = "";
            url = "https://news.example/services/news.ashx?code=";
            // Any exception, such as a non-success status or a failed parse, is caught and leaves
            // the labels unchanged.
            try
            {

                using (var client = new HttpClient())
                {
                    var response = await client.GetAsync(GlobalData.ServiceUrl(url));
                    response.EnsureSuccessStatusCode();

                    var result = await response.Content.ReadAsStringAsync();
                    System.Console.WriteLine(result);
                    MainPage.News news = PipeConvert.Deserialize<MainPage.News>(result);
                    lblPost.Text = news.Post;
                    lblTitle.Text = news.Title;
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
