/*
 * Shows the current user's claim result in a popup: the constructor starts a service request for
 * the user's code and fills the date and gift labels when the reply arrives. The two buttons close
 * the popup with "Yes" or "No" as its result.
 */
using System;
using System.Net.Http;
using MelnoVio.ViewModels;
using MelnoVio.Views;
using Newtonsoft.Json;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelnoVio
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Claim : Popup
    {
        public Claim()
        {
            InitializeComponent();
            // getDetails is async void, so the constructor returns and the popup shows before the
            // labels are filled.
            getDetails(GlobalData.UserCode);
        }

        private void Button_Clicked(object sender, EventArgs e)
        {
            this.Dismiss("Yes");
        }

        private async void getDetails(string code)
        {
            string url = "";
            // Escaping the code keeps characters such as & or spaces from breaking the query
            // string.
            url = "https://lucky.example/services/claims.ashx?code=" + Uri.EscapeDataString(code);

            // A failed status, network error or unparseable reply lands in the empty catch,
            // leaving the labels as they were.
            try
            {
                using (var client = new HttpClient())
                {
                    HttpResponseMessage response = await client.GetAsync(GlobalData.ServiceUrl(url));
                    response.EnsureSuccessStatusCode();
                    string jsonString = await response.Content.ReadAsStringAsync();
                    Console.WriteLine(jsonString);
                    MainPage.Kerdos w = PipeConvert.Deserialize<MainPage.Kerdos>(jsonString);
                    lblPost.Text = "Στην κλήρωση της " + w.mDate + " κερδίσατε το δώρο ";
                    lblGift.Text = w.Gift;
                }
            }
            catch (Exception)
            {
            }


        }

        private void Button_Clicked_1(object sender, EventArgs e)
        {
            this.Dismiss("No");
        }

        private void Button_Clicked_2(object sender, EventArgs e)
        {

        }
    }
}
