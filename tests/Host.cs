/*
 * Answers extensions as the window would, for tests: each command and minimize call is recorded,
 * properties sit in a dictionary keyed as the window keys them, and the document figures are zero
 * with a settable text. Commands and properties are locked because extensions reach them from
 * their own tasks, and Until polls for such work. The assembly attribute runs the tests one at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace belmerel.tests
{
    /// <summary>
    /// Records what extensions ask of the host, as the program's window would answer it.
    /// </summary>
    class Host : IBelmerel
    {
        internal readonly List<string> Commands = new List<string>();
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>();
        internal string Document = "";
        internal int Minimized;

        public void PrivateCommand(string Command)
        {
            lock (Commands) Commands.Add(Command);
        }

        internal bool Said(params string[] commands)
        {
            // True only for an exact ordered match of all commands so far, e.g. BadWeather then
            // CancelBadWeather with nothing extra.
            lock (Commands) return string.Join(",", Commands) == string.Join(",", commands);
        }

        public void WriteProperty(IBelmerelExtensionBase caller, string propertyName, object value)
        {
            lock (Properties) Properties[caller.ExtensionName() + "." + propertyName] = value;
        }

        public object ReadProperty(IBelmerelExtensionBase caller, string propertyName)
        {
            object value;
            lock (Properties) Properties.TryGetValue(caller.ExtensionName() + "." + propertyName, out value);
            return value;
        }

        public void Minimize() { Minimized++; }
        public int DocumentWordCounter() { return 0; }
        public TimeSpan DocumentTotalWritingTime() { return TimeSpan.Zero; }
        public TimeSpan DocumentSingleWritingTime() { return TimeSpan.Zero; }
        public string GetDocument(IBelmerelExtensionBase caller) { return Document; }

        /// <summary>Waits for work that extensions do on their own tasks.</summary>
        internal static void Until(Func<bool> condition, int seconds = 10)
        {
            var clock = Stopwatch.StartNew();
            while (!condition() && clock.Elapsed.TotalSeconds < seconds) Thread.Sleep(50);
            Assert.True(condition());
        }
    }
}
