/*
 * Signs customers in and checks the main screen: the contact buttons, the news popup, the four
 * tabs, and the offer of a pending prize, whether it is taken, declined or fails. Most tests blank
 * the News entry so that no popup covers the main page.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace MelnoVio.Tests
{
    public class MainScreenTests : PhoneTest
    {
        /// <summary>
        /// Expected claim text for customer 1001: a draw three days before today, dated dd/MM/yyyy,
        /// then the gift on its own line.
        /// </summary>
        static readonly string prize = "Στην κλήρωση της " + DateTime.Today.AddDays(-3).ToString("dd/MM/yyyy") + " κερδίσατε το δώρο " + Environment.NewLine + "Ποδήλατο";

        [Fact]
        public void ContactButtons()
        {
            Start(data => data["News"] = null);
            SignIn("1002", "Id:1002");
            Do("tap Phone", "dial: +302100000000");
            Do("tap Correo", "open: mailto:info@company.example");
            Do("tap News", "open: https://portal.example/lucky/news.aspx");
        }

        [Theory]
        [InlineData("Θα το πάρω", "0")]
        [InlineData("Δεν το θέλω", "3")]
        public void APrizeTakenOrDeclinedIsNotOfferedAgain(string answer, string ticketsLeft)
        {
            Start(data => data["News"] = null);
            // Taking the prize clears the customer's tickets on the server while declining keeps
            // them, hence 0 or 3 once signed in again.
            SignIn("1001", prize);
            Do("tap " + answer, "alert: Success: Η επιλογή σας καταχωρήθηκε");
            Do("show", "== LoginPage");
            string again = Do("tap Εισοδος", "Λαχεία" + Environment.NewLine + ticketsLeft);
            phone.Run("show");
            Assert.StartsWith("== MainPage", phone.Screen());
            Assert.DoesNotContain("== Claim", again);
        }

        [Fact]
        public void APrizeNoLongerPendingIsAnError()
        {
            Start();
            SignIn("1001", prize);
            // Declines the prize on the server behind the app's back, from a pool thread outside
            // the phone's synchronization context, whose queue nothing drains while this thread
            // waits.
            Task.Run(() => new HttpClient().GetStringAsync(Environment.GetEnvironmentVariable("MELNOVIO_SERVER") + "/unwanted.ashx?code=1001")).Wait();
            Do("tap Θα το πάρω", "alert: Error: Κάποιο λάθος δημιουργήθηκε");
        }

        [Fact]
        public void AnAnswerThatCannotBeSentIsAnError()
        {
            Start(data => data["News"] = null);
            SignIn("1001", prize);
            StopServer();
            // With the server stopped the answer cannot be sent, and the alert shows the
            // connection error's message.
            Do("tap Θα το πάρω", "alert: Error: Connection refused");
        }

        [Fact]
        public void NewsShowsAfterSigningIn()
        {
            Start();
            SignIn("1002", "== MyPopup" + Environment.NewLine + "Νέα κλήρωση" + Environment.NewLine + "Κάθε γέμισμα σας δίνει λαχνούς");
            Do("tap Το κατάλαβα", "== MainPage");
        }

        [Fact]
        public void TheFourTabs()
        {
            Start(data => data["News"] = null);
            SignIn("1002", "Id:1002");
            Do("tap Αναλυτικά", "[Τηλεόραση]");
            Do("tab Ιστορικό", "30456" + Environment.NewLine + DateTime.Today.AddDays(-33).ToString("dd/MM/yyyy") + Environment.NewLine + "Ελένη Γεωργίου" + Environment.NewLine + "[Κινητό]");
            Do("tab Γεμίσματα", "Σύνολο γεμισμάτων: 3");
            string tickets = Do("tab Λαχεία", "Σύνολο λαχείων: 4");
            Assert.Contains("1 λήγουν σύντομα" + Environment.NewLine + "2 λήγουν άμεσα" + Environment.NewLine + "20011", tickets);
        }
    }
}
