/*
 * Checks the landing, login and register screens before any sign-in: what the start screen shows,
 * where its links and buttons lead, the eye icon that shows or hides the typed code, and the
 * refusal of an empty code. Each test starts the services with their data unchanged and a new app.
 */
using Xunit;

namespace MelnoVio.Tests
{
    public class StartScreenTests : PhoneTest
    {
        public StartScreenTests()
        {
            Start();
        }

        [Fact]
        public void OpensOnTheStartScreen()
        {
            string screen = Do("show", "== LandingPage");
            Assert.Contains("[Ξεκινηστε]", screen);
            Assert.Contains("Διαβάστε εδώ τους  Όρους και Προϋποθέσεις", screen);
            Assert.Contains("VELREDOR και Σια Ε.Ε", screen);
        }

        [Fact]
        public void StartOpensTheLoginScreen()
        {
            Do("tap Ξεκινηστε", "== LoginPage");
        }

        [Fact]
        public void TermsOpenThePolicyPage()
        {
            Do("tap Όρους και Προϋποθέσεις", "open: https://portal.example/prize-app/policy.aspx");
        }

        [Fact]
        public void TheEyeShowsAndHidesTheCode()
        {
            Do("tap Ξεκινηστε", "== LoginPage");
            Do("type κωδικός 1234", "<κωδικός: ••••>");
            // The eye is an image button named by its picture file, which switches between
            // show.png and hide.png as the code is shown or hidden.
            Do("tap show.png", "<κωδικός: 1234>");
            Do("tap hide.png", "<κωδικός: ••••>");
        }

        [Fact]
        public void ForgottenCodeOpensThePortal()
        {
            Do("tap Ξεκινηστε", "== LoginPage");
            Do("tap ξεχάσατε τον κωδικο σας;", "open: https://portal.example/prize-app/forgot.aspx");
        }

        [Fact]
        public void AnEmptyCodeIsRefused()
        {
            Do("tap Ξεκινηστε", "== LoginPage");
            Do("tap Εισοδος", "alert: Error: Συμπληρώστε τον κωδικό σας");
            Assert.StartsWith("== LoginPage", phone.Screen());
        }

        [Fact]
        public void RegisterScreen()
        {
            Do("tap Εγγραφή", "== RegisterPage");
            // The register screen's field has the placeholder Password, which the type command
            // matches before the text it enters.
            Do("type Password abc", "<Password: •••>");
            Do("tap show.png", "<Password: abc>");
            Do("tap hide.png", "<Password: •••>");
            Do("tap Register", "open: https://portal.example/prize-app/register.aspx");
            Do("tap Sign In", "== LoginPage");
        }
    }
}
