using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MelnoVio.Tests
{
    /// <summary>
    /// Drives the real App on the stand-in phone as a user would, one test at a time: the
    /// platform is process-wide.
    /// </summary>
    public abstract class PhoneTest
    {
        readonly StringWriter output = new StringWriter();
        protected Phone.Phone phone;

        protected void Start()
        {
            Console.SetOut(output);
            phone = new Phone.Phone();
        }

        protected PhoneTest()
        {
            File.Delete(Path.Combine(AppContext.BaseDirectory, "preferences.json"));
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

        string Printed(int start) => output.GetStringBuilder().ToString(start, output.GetStringBuilder().Length - start);
    }
}
