/*
 * Signs in on the login screen, with the services started without news so the main page shows
 * straight away: a known code, a wrong one, a stopped server, a code remembered across restarts,
 * and the fingerprint button.
 */
using System;
using Xunit;

namespace MelnoVio.Tests
{
    public class SignInTests : PhoneTest
    {
        public SignInTests()
        {
            Start(data => data["News"] = null);
        }

        [Fact]
        public void SignInShowsTheCustomer()
        {
            string main = string.Join(Environment.NewLine, "Γιώργος Νικολάου", "Id:1002", "Λαχεία", "4", "Γεμίσματα", "3", "Κληρώσεις", "2");
            SignIn("1002", main);
            phone.Run("show");
            Assert.StartsWith("== MainPage", phone.Screen());
        }

        [Fact]
        public void AWrongCodeOrNoServerIsAnAlert()
        {
            SignIn("9999", "alert: Error: Λάθος κωδικός");
            StopServer();
            Do("tap Εισοδος", "alert: Error: Connection refused");
            Assert.StartsWith("== LoginPage", phone.Screen());
        }

        [Fact]
        public void TheLastCodeFillsTheFieldAfterANewStart()
        {
            SignIn("1002", "Id:1002");
            // A new Phone is a fresh app start; the preferences file kept from the sign-in lets
            // the field show the last code.
            phone = new Phone.Phone();
            Do("tap Ξεκινηστε", "== LoginPage");
            Do("tap show.png", "<κωδικός: 1002>");
        }

        [Fact]
        public void FingerprintSignsIn()
        {
            Do("tap Ξεκινηστε", "== LoginPage");
            Do("type κωδικός 1002", "<κωδικός: ••••>");
            Do("tap Είσοδος με δακτυλικό αποτύπωμα", "Id:1002");
        }
    }
}
