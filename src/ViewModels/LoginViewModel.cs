namespace MelnoVio.ViewModels
{
    /// <summary>
    /// Backs the login screen: the start screen's commands (the forgotten-code page among them)
    /// and the shared code entry.
    /// </summary>
    public class LoginViewModel : LandingViewModel
    {
    }
}
