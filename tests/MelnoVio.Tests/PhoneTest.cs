using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelnoVio.Tests
{
    /// <summary>
    /// Drives the real App on the stand-in phone as a user would, against the stand-in services on
    /// a free loopback port, one test at a time: the platform is process-wide.
    /// </summary>
    public abstract class PhoneTest : IDisposable
    {
        readonly StringWriter output = new StringWriter();
        protected WebApplication server;
        protected Phone.Phone phone;

        protected PhoneTest()
        {
            File.Delete(Path.Combine(AppContext.BaseDirectory, "preferences.json"));
        }

        /// <summary>
        /// Starts the services with stubs/Server/data.json, changed as the test says, then the app.
        /// </summary>
        protected void Start(Action<JsonNode> change = null)
        {
            var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
            change?.Invoke(data);
            string file = Path.GetTempFileName();
            File.WriteAllText(file, data.ToJsonString());
            server = Server.Server.Start("http://127.0.0.1:0", file);
            File.Delete(file);
            Environment.SetEnvironmentVariable("MELNOVIO_SERVER", server.Urls.First());
            Console.SetOut(output);
            phone = new Phone.Phone();
        }

        /// <summary>
        /// Runs the command, then shows the screen again until what it prints holds the expected
        /// text, for ten seconds at most; returns what it printed.
        /// </summary>
        protected string Do(string command, string expected)
        {
            int start = output.GetStringBuilder().Length;
            var watch = Stopwatch.StartNew();
            phone.Run(command);
            while (!Printed(start).Contains(expected) && watch.Elapsed < TimeSpan.FromSeconds(10))
                phone.Run("show");
            Assert.Contains(expected, Printed(start));
            return Printed(start);
        }

        protected string SignIn(string code, string expected)
        {
            Do("tap Ξεκινηστε", "== LoginPage");
            Do("type κωδικός " + code, "<κωδικός: " + new string('•', code.Length) + ">");
            return Do("tap Εισοδος", expected);
        }

        string Printed(int start) => output.GetStringBuilder().ToString(start, output.GetStringBuilder().Length - start);

        /// <summary>
        /// Off the phone's main loop, which nothing pumps while a test waits.
        /// </summary>
        protected void StopServer() => Task.Run(() => server.StopAsync()).Wait();

        public void Dispose() => StopServer();
    }
}
