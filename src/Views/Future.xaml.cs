/*
 * Fetches a list from a web service with code "1" when the page is built, turns the JSON reply
 * into Example objects and shows them in lstView. Failures surface as an alert on the page.
 */
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelnoVio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Future : ContentPage
    {
        public List<Example> items;
        public Future()
        {
            InitializeComponent();
            // The method is async void, so the constructor returns at its first await and the list
            // fills in later.
            getKliroseis("1");
        }

        private async void getKliroseis(string code)
        {
            string URI = "";
            URI = "https://lottery.example/services/future.ashx?code=" + code;
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    try
                    {
                        var response = await client.GetAsync(ViewModels.GlobalData.ServiceUrl(URI));

                        // On a non-success status, items stays unset and the list keeps its old
                        // source, with no alert.
                        if (response.IsSuccessStatusCode)
                        {
                            items = JsonConvert.DeserializeObject<List<Example>>(await response.Content.ReadAsStringAsync());
                            lstView.ItemsSource = items;
                        }
                    }
                    catch (Exception)
                    {
                        // Rethrowing passes the error to the outer catch, which shows its message
                        // to the user.
                        throw;
                    }

                }

            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
        }
        /// <summary>
        /// Newtonsoft matches JSON property names to these properties when filling each list entry.
        /// </summary>
        public class Example
        {
            public double Ticket { get; set; }
            public string Created { get; set; }
            public string Name { get; set; }
            public string Gift { get; set; }
        }
    }
}
