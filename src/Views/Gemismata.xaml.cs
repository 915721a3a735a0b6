/*
 * Shows the current user's records fetched from a web service. The constructor starts getGemismata
 * without awaiting it, so the page appears first. The list and the count label fill in only after
 * the JSON reply has been parsed into Example objects and bound to lstView.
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
    public partial class Gemismata : ContentPage
    {
        /// <summary>
        /// Shape of one JSON array element; by default Json.NET matches JSON keys to these property
        /// names regardless of case.
        /// </summary>
        public class Example
        {
            public double Liters { get; set; }
            public string Created { get; set; }
            public string Reciept { get; set; }
            public string Tickets { get; set; }
        }

        /// <summary>
        /// Holds the last parsed list; stays null until a successful reply arrives.
        /// </summary>
        public List<Example> items;
        public Gemismata()
        {
            InitializeComponent();
            getGemismata(GlobalData.UserCode);
        }

        private async void getGemismata(string code)
        {
            var url = "";
            url = "https://api.example/loyalty/services/gemismata.ashx?code=" + Uri.EscapeDataString(code);
            try
            {
                using (var httpClient = new HttpClient())
                {
                    try
                    {
                        HttpResponseMessage response = await httpClient.GetAsync(GlobalData.ServiceUrl(url));
                        // On a non-success status neither the list nor the label is changed.
                        if(response.IsSuccessStatusCode)
                        {
                            items = JsonConvert.DeserializeObject<List<Example>>(await response.Content.ReadAsStringAsync());
                            lstView.ItemsSource = items;
                            // The total comes from GlobalData.CountGemismata, not from
                            // items.Count.
                            lblCountGemismata.Text = "Σύνολο γεμισμάτων: " + GlobalData.CountGemismata;
                        }
                    }catch(Exception)
                    {
                        // A failure in the request, in reading the reply or in parsing it shows a
                        // total of zero instead of an alert.
                        lblCountGemismata.Text = "Σύνολο γεμισμάτων: 0";
                    }
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "OK");
            }
            
        }
    }
}
