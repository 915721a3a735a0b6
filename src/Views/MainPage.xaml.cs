/*
 * Builds the home screen from web-service data and offers the user a pending prize claim. The
 * constructor starts getDetails and getLucky without awaiting them, so both requests run at once
 * and fill the page after it appears. getDetails fills the labels and copies the counts into
 * GlobalData. getLucky either hands off to getNews or shows the Claim popup, then posts the user's
 * answer to one of two endpoints. The button handlers only open the dialer, mail, browser or
 * another page.
 */
using MelnoVio.ViewModels;
using Newtonsoft.Json;
using Plugin.Fingerprint.Abstractions;
using System;
using System.Linq;
using System.Net.Cache;
using System.Net.Http;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MelnoVio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Holds the customer-service response; the counts stay strings so they go straight into
        /// label text.
        /// </summary>
        public class Customer
        {
            public string Name { get; set; }
            public string Laxeia { get; set; }
            public string Gemismata { get; set; }
            public string Kliroseis { get; set; }
            public string Code { get; set; }
        }

        /// <summary>
        /// Only Title is read, and only to decide whether MyPopup appears.
        /// </summary>
        public class News
        {
            public string Title { get; set; }
            public string Post { get; set; }
        }
        /// <summary>
        /// Holds the claims response; getLucky reads only Ticket, and a Ticket of "-" means there
        /// is no claim to show.
        /// </summary>
        public class Kerdos
        {
            public string mDate { get; set; }
            public string Ticket { get; set; }
            public string Gift { get; set; }
           
        }

        /// <summary>
        /// Both calls are async void and run as fire-and-forget, so the constructor returns before
        /// any label is filled; each call catches its own exceptions.
        /// </summary>
        public MainPage()
        {
            InitializeComponent();
            getDetails(GlobalData.UserCode);
            getLucky(GlobalData.UserCode);
        }

        private void OnLaxeiaTapped(object sender, EventArgs e)
        {
        }

        private void OnGemismaTapped(object sender, EventArgs e)
        {
        }

        private void OnKlirosiTapped(object sender, EventArgs e)
        {
        }

        public Customer MyCustomer { get; private set; }
        public News news { get; private set; }
        public Kerdos kerdos { get; private set; }

        /// <summary>
        /// Opens the device dialer with the fixed support number; no call is placed until the user
        /// confirms.
        /// </summary>
        private void Button_Clicked(object sender, EventArgs e)
        {
            PhoneDialer.Open("+302100000000");
        }

       


        private void Button_Clicked_1(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("mailto:info@company.example"));
        }

        private void Button_Clicked_2(object sender, EventArgs e)
        {
            Device.OpenUri(new Uri("https://portal.example/lucky/news.aspx"));
        }

        /// <summary>
        /// Awaiting the push keeps the handler alive until the navigation finishes.
        /// </summary>
        private async void OnClicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new TabbedPage2());
        }

        /// <summary>
        /// Fetches the user's record, fills the labels and copies the three counts into GlobalData;
        /// any failure shows the exception message in an alert.
        /// </summary>
        async void getDetails(string code)
        {
            string uri = "";
            // Escaping the code means characters such as & or spaces cannot break the query
            // string.
            uri = "https://portal.example/lucky/services/customers.ashx?code=" + Uri.EscapeDataString(code);
            try
            {
                using (var client = new HttpClient())
                {
                    HttpResponseMessage response = await client.GetAsync(GlobalData.ServiceUrl(uri));

                    // Call asynchronous network methods in a try/catch block to handle exceptions.
                    response.EnsureSuccessStatusCode();
                    string responseBody = await response.Content.ReadAsStringAsync();
                    Console.WriteLine(responseBody);

                    // PipeConvert turns the body into a Customer; the label writes below need that
                    // result.
                    Customer Data = PipeConvert.Deserialize<Customer>(responseBody);

                     lblGemismata.Text = Data.Gemismata;
                     lblKliroseis.Text = Data.Kliroseis;
                     lblLaxeia.Text = Data.Laxeia;
                    lblName.Text = Data.Name;
                    lblCode.Text = "Id:" + Data.Code;

                    // The counts also go into the shared GlobalData fields, so they outlast this
                    // page's labels.
                    GlobalData.CountLaxeia = Data.Laxeia;
                    GlobalData.CountGemismata = Data.Gemismata;
                    GlobalData.CountKliroseis = Data.Kliroseis;
                }

            }
            catch (Exception exx)
            {
                await DisplayAlert("Error", exx.Message, "OK");
            }
        }

        /// <summary>
        /// Shows MyPopup when the news service returns a non-empty Title; every exception is
        /// swallowed, so a failure shows nothing at all.
        /// </summary>
        async void getNews()
        {
            string uri = "";
            uri = "https://portal.example/lucky/services/news.ashx?code=";
            try
            {
                using (var client = new HttpClient())
                {
                    HttpResponseMessage response = await client.GetAsync(GlobalData.ServiceUrl(uri));

                    // Call asynchronous network methods in a try/catch block to handle exceptions.
                    response.EnsureSuccessStatusCode();
                    string responseBody = await response.Content.ReadAsStringAsync();
                    Console.WriteLine(responseBody);

                    News Data = PipeConvert.Deserialize<News>(responseBody);
                    // For example, a response whose Title is filled opens the popup, while an
                    // empty Title leaves the page as it is.
                    if (Data.Title != "")
                    {
                        Navigation.ShowPopup(new MyPopup());

                    }
                }

            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Fetches the user's claim; with no claim it falls through to the news check, otherwise it
        /// asks via the Claim popup and reports the choice.
        /// </summary>
        async void getLucky(string code)
        {
            string uri = "";
            uri = "https://portal.example/lucky/services/claims.ashx?code=" + Uri.EscapeDataString(code);
            try
            {
                using (var client = new HttpClient())
                {
                    HttpResponseMessage response = await client.GetAsync(GlobalData.ServiceUrl(uri));

                    // Call asynchronous network methods in a try/catch block to handle exceptions.
                    response.EnsureSuccessStatusCode();
                    string responseBody = await response.Content.ReadAsStringAsync();
                    Console.WriteLine(responseBody);

                    Kerdos Data = PipeConvert.Deserialize<Kerdos>(responseBody);
                    // The return stops the claim flow, so news is checked only when there is no
                    // claim; getNews is not awaited.
                    if (Data.Ticket == "-")
                    {
                        getNews();
                        return;

                    }
                    // The flag is set before the popup opens, so it is already "1" whatever the
                    // user answers.
                    GlobalData.ClaimShowed = "1";

                    // Execution waits here for the popup's result; only the exact value "Yes"
                    // accepts the gift, and any other result goes to the unwanted endpoint.
                    var popup = await Navigation.ShowPopupAsync(new Claim());
                    if (popup == "Yes")
                    {
                        string uri2 = "https://portal.example/lucky/services/claimgift.ashx?code=" + Uri.EscapeDataString(code);

                        // The second request reuses the same HttpClient, because it is still
                        // inside the using block.
                        HttpResponseMessage response2 = await client.GetAsync(GlobalData.ServiceUrl(uri2));
                        // Call asynchronous network methods in a try/catch block to handle exceptions.
                        response2.EnsureSuccessStatusCode();
                        string responseBody2 = await response2.Content.ReadAsStringAsync();
                        // Success is judged by the text "OK" appearing anywhere in the body, not
                        // by a parsed field.
                        if (responseBody2.Contains("OK") == true)
                        {
                            await DisplayAlert("Success", "Η επιλογή σας καταχωρήθηκε", "OK");
                            // After a recorded choice the app moves to LoginPage, pushed on top of
                            // this page.
                            await Navigation.PushAsync(new LoginPage());
                        }
                        else
                        {
                            await DisplayAlert("Error", "Κάποιο λάθος δημιουργήθηκε", "OK");
                        }
                    }
                    else
                    {
                        // This branch mirrors the accept branch, so both report their result the
                        // same way.
                        string uri2 = "https://portal.example/lucky/services/unwanted.ashx?code=" + Uri.EscapeDataString(code);
                        HttpResponseMessage response2 = await client.GetAsync(GlobalData.ServiceUrl(uri2));
                        // Call asynchronous network methods in a try/catch block to handle exceptions.
                        response2.EnsureSuccessStatusCode();
                        string responseBody2 = await response2.Content.ReadAsStringAsync();
                        if (responseBody2.Contains("OK") == true)
                        {
                            await DisplayAlert("Success", "Η επιλογή σας καταχωρήθηκε", "OK");
                            await Navigation.PushAsync(new LoginPage());
                        }
                        else
                        {
                            await DisplayAlert("Error", "Κάποιο λάθος δημιουργήθηκε", "OK");
                        }
                    }

                    
                 
                }

            }
            catch (Exception exx)
            {
                // Errors from any request, status check or deserialization in this method end up
                // here as one alert.
                await DisplayAlert("Error", exx.Message, "OK");
            }
        }
    }

      
}
