using System;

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

        /// <summary>
        /// Where a service request goes: while MELNOVIO_SERVER holds a base address (such as
        /// http://127.0.0.1:5080), to that server with the request's own path and query.
        /// </summary>
        public static string ServiceUrl(string url)
        {
            string server = Environment.GetEnvironmentVariable("MELNOVIO_SERVER");
            return string.IsNullOrEmpty(server) ? url : server.TrimEnd('/') + new Uri(url).PathAndQuery;
        }
    }
}
