/*
 * Fills a ticket page from two web services, both keyed by GlobalData.UserCode. One request loads
 * a JSON array of tickets into lstView and shows a total taken from GlobalData. The other reads
 * red and yellow expiry counts through PipeConvert into two labels. Both requests are started from
 * the constructor without awaiting, so they run independently, and each one reports its own
 * failures in an alert.
 */
using MelnoVio.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelnoVio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Laxeia : ContentPage
    {
        /// <summary>
        /// The reply shape read by PipeConvert. Both counts stay strings and are joined into the
        /// label text unchanged.
        /// </summary>
        public class Expires
        {
            public string Reds { get; set; }
            public string Yellows { get; set; }
        }
        /// <summary>
        /// Set only when the ticket request succeeds. It stays null until then.
        /// </summary>
        public List<Example> items;
        public Expires expire { get; private set; }
        public Laxeia()
        {
            InitializeComponent();
            // Both methods are async void, so the constructor returns before any data arrives.
            // Either request may finish first, and their exceptions never reach the constructor.
            getLaxeia(GlobalData.UserCode);
            getReds(GlobalData.UserCode);
        }
        private async void getReds(string code)
        {
            string URL = "";
            // EscapeDataString keeps characters such as '&' or spaces in the code from breaking
            // the query string. The built address then goes through GlobalData.ServiceUrl.
            URL = "https://lottery-service.example/services/getreds.ashx?code=" + Uri.EscapeDataString(code);
            try
            {
                using (var client = new HttpClient())
                {
                    // Request and parse failures are passed on to the alert below. A non-success
                    // status leaves the tiles unchanged.
                    try
                    {
                        var response = await client.GetAsync(GlobalData.ServiceUrl(URL));
                        if (response.IsSuccessStatusCode)
                        {
                            var exp = PipeConvert.Deserialize<Expires>(await response.Content.ReadAsStringAsync());
                            lblReds.Text = exp.Reds + " λήγουν άμεσα";
                            lblYellows.Text = exp.Yellows + " λήγουν σύντομα";
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            catch (Exception er)
            {
                // This catch is the only place a failure surfaces, because an async void method
                // has no caller to receive it.
                await DisplayAlert("Error", er.Message, "OK");
            }
        }
        private async void getLaxeia(string code)
        {
            string URL = "";
            URL = "https://lottery-service.example/services/laxeia.ashx?code=" + Uri.EscapeDataString(code);
            try
            {
                using (var client = new HttpClient())
                {
                    try
                    {
                        var response = await client.GetAsync(GlobalData.ServiceUrl(URL));
                        if (response.IsSuccessStatusCode)
                        {
                            // Json.NET maps each array element to Example and skips properties
                            // that Example does not declare.
                            items = JsonConvert.DeserializeObject<List<Example>>(await response.Content.ReadAsStringAsync());
                            lstView.ItemsSource = items;

                            // The total comes from GlobalData.CountLaxeia, not from the number of
                            // items listed.
                            lblCountLaxeia.Text = "Σύνολο λαχείων: " + GlobalData.CountLaxeia;
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            catch (Exception er)
            {
                await DisplayAlert("Error", er.Message, "OK");
            }
        }
        /// <summary>
        /// One ticket row, holding only the Ticket value from each JSON object.
        /// </summary>
        public class Example
        {
            public string Ticket { get; set; }
        }
    }
}
