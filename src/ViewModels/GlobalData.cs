namespace MelnoVio.ViewModels
{
    /// <summary>
    /// Process-wide static state; each field stays null until something assigns it.
    /// </summary>
    class GlobalData
    {
        public static string UserCode;
        public static string CountLaxeia;
        public static string CountGemismata;
        public static string CountKliroseis;
        public static string ClaimShowed;
    }
}
