/*
 * Builds a page that, once constructed, requests a JSON list for code "1" over HTTP, deserializes
 * it into Example records and binds them to lstView. Any exception during the request or parsing
 * is shown in an alert.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Newtonsoft.Json;

namespace MelnoVio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Kliroseis : ContentPage
    {

        public List<Example> items;
        
        public Kliroseis()
        {
            InitializeComponent();
            // Not awaited, so the constructor returns before the data arrives, and lstView stays
            // empty until then.
            getKliroseis("1");
        }


        private async void getKliroseis(String code)
        {
            String url = "";
            url = "https://lottery.example/nornenix-lucky/services/kliroseis.ashx?code=" + code;

            try
            {
                using (var client = new HttpClient())
                {
                    try
                    {
                        // The request goes to whatever address GlobalData.ServiceUrl returns for
                        // this URL.
                        using (var response = await client.GetAsync(ViewModels.GlobalData.ServiceUrl(url)))
                        {
                            // A non-success status leaves items and lstView unchanged, with no
                            // alert.
                            if (response.IsSuccessStatusCode)
                            {
                                items = JsonConvert.DeserializeObject<List<Example>>(await response.Content.ReadAsStringAsync());
                                lstView.ItemsSource = items;
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // Passes the exception to the outer handler, which shows its message.
                        throw;
                    }


                }

            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }



        }

        public class Example
        {
            public Double Ticket { get; set; }
            public String Created { get; set; }
            public String Name { get; set; }
            public String Gift { get; set; }
        }

    }
}
