/*
 * Logs a member in by sending the typed code to a user-data service and opening the main page when
 * the reply carries a user code. Two entry points share this path: a button handler, and a
 * fingerprint command that needs a successful device check before it runs the same request. A code
 * that works is stored under the "pass" key. It goes to secure storage when possible and to
 * preferences otherwise, and it is read back into the field when the page is built.
 */
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using System;
using System.Net.Http;
using System.Threading;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MelnoVio.ViewModels;
using System.Windows.Input;

namespace MelnoVio.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public const string BASE_URL = "https://members.example/draws";

        /// <summary>
        /// Each read of this property builds a new Command bound to FingerprintAuth.
        /// </summary>
        public ICommand FingerprintCommand => new Command(FingerprintAuth);

        public LoginPage()
        {
            InitializeComponent();
            // Not awaited, so the saved code can arrive after the page is already shown.
            LoadSavedCode();
        }

        /// <summary>
        /// Prefers secure storage and treats any failure there as "no code". A code found only in
        /// preferences is copied into secure storage by SaveCode.
        /// </summary>
        private async void LoadSavedCode()
        {
            string code = null;
            try
            {
                code = await SecureStorage.GetAsync("pass");
            }
            catch (Exception)
            {
            }
            if (string.IsNullOrEmpty(code))
            {
                code = Preferences.Get("pass", "");
                if (!string.IsNullOrEmpty(code))
                {
                    SaveCode("pass", code);
                }
            }
            // The field is filled only if it is still empty, so text the user typed while the read
            // was pending is kept.
            if (string.IsNullOrEmpty(PasswordTxt.Text))
            {
                PasswordTxt.Text = code ?? "";
            }
        }

        /// <summary>
        /// Keeps one copy of each value. A successful secure write deletes the preferences copy,
        /// and a failed one falls back to preferences. The method is async void, so callers
        /// continue before it finishes.
        /// </summary>
        private async void SaveCode(string key, string value)
        {
            try
            {
                await SecureStorage.SetAsync(key, value);
                Preferences.Remove(key);
            }
            catch (Exception)
            {
                Preferences.Set(key, value);
            }
        }

        public User User { get; private set; }

        /// <summary>
        /// Does nothing if the device check is unavailable or fails. A successful scan does not
        /// replace the code; the typed code still has to pass the server check.
        /// </summary>
        public async void FingerprintAuth()
        {
            var isAvailable = await CrossFingerprint.Current.IsAvailableAsync(true);
            if (isAvailable)
            {
                // The token cancels the prompt after 10 seconds.
                var authResult = await CrossFingerprint.Current.AuthenticateAsync(new AuthenticationRequestConfiguration("Fingerprint Authentication", "Use your fingerprint for authentication"), new CancellationTokenSource(TimeSpan.FromSeconds(10)).Token);

                if (authResult.Authenticated)
                {
                    if (string.IsNullOrEmpty(PasswordTxt.Text))
                    {
                        await this.DisplayAlert("Error", "Συμπληρώστε τον κωδικό σας", "OK");
                        return;
                    }

                    try
                    {
                        using (HttpClient client = new HttpClient())
                        {
                            // The code is URL-escaped so characters such as '&' or '=' stay inside
                            // the single query value.
                            HttpResponseMessage response = await client.GetAsync(GlobalData.ServiceUrl($"{BASE_URL}/services/userdata.ashx?code={Uri.EscapeDataString(PasswordTxt.Text)}"));
                            // A non-success status throws HttpRequestException, which the handler
                            // below reports together with the wrong-code text.
                            response.EnsureSuccessStatusCode();
                            string res = await response.Content.ReadAsStringAsync();
                            Console.WriteLine(res);
                            User = PipeConvert.Deserialize<User>(res);
                        }

                        // The service signals a rejected code by a reply whose User has a null
                        // Code, not by an HTTP error.
                        if (User.Code != null)
                        {
                            SaveCode("pass", PasswordTxt.Text);
                            // The code is saved and published in GlobalData before navigation so
                            // the next page can read it.
                            GlobalData.UserCode = PasswordTxt.Text;
                            await Navigation.PushAsync(new MainPage());
                        }
                        else
                        {
                            await this.DisplayAlert("Error", "Λάθος κωδικός ", "OK");
                        }
                    }
                    catch (HttpRequestException httpEx)
                    {
                        await this.DisplayAlert("Error", "Λάθος κωδικός " + httpEx.Message, "OK");
                    }
                    catch (Exception ex)
                    {
                        await this.DisplayAlert("Error", "Κάτι πήγε στραβά! " + ex.Message, "OK");
                    }
                }
            }
        }

        /// <summary>
        /// Does the same request as the fingerprint path, but shows the activity indicator while
        /// the call runs.
        /// </summary>
        public async void LoginToNornenix(object s, EventArgs e)
        {
            if (string.IsNullOrEmpty(PasswordTxt.Text))
            {
                await this.DisplayAlert("Error", "Συμπληρώστε τον κωδικό σας", "OK");
                return;
            }
            try
            {
                activity.IsEnabled = true;
                activity.IsRunning = true;
                activity.IsVisible = true;

                using (HttpClient client = new HttpClient())
                {
                    HttpResponseMessage response = await client.GetAsync(GlobalData.ServiceUrl($"{BASE_URL}/services/userdata.ashx?code={Uri.EscapeDataString(PasswordTxt.Text)}"));
                    response.EnsureSuccessStatusCode();
                    string res = await response.Content.ReadAsStringAsync();
                    Console.WriteLine(res);
                    User = PipeConvert.Deserialize<User>(res);
                }
                if (User.Code != null)
                {
                    SaveCode("pass", PasswordTxt.Text);
                    GlobalData.UserCode = PasswordTxt.Text;
                    // The indicator is hidden in every branch before an await, so it never stays
                    // visible behind the alert or the new page.
                    activity.IsEnabled = false;
                    activity.IsRunning = false;
                    activity.IsVisible = false;
                    await Navigation.PushAsync(new MainPage());
                }
                else
                {
                    activity.IsEnabled = false;
                    activity.IsRunning = false;
                    activity.IsVisible = false;
                    await this.DisplayAlert("Error", "Λάθος κωδικός ", "OK");
                }
            }
            catch (HttpRequestException httpEx)
            {
                activity.IsEnabled = false;
                activity.IsRunning = false;
                activity.IsVisible = false;
                await this.DisplayAlert("Error", httpEx.Message, "OK");
            }
            catch (Exception ex)
            {
                activity.IsEnabled = false;
                activity.IsRunning = false;
                activity.IsVisible = false;
                await this.DisplayAlert("Error", ex.Message, "OK");
            }
        }
    }
}
