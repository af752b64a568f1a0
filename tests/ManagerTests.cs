/*
 * Tests how LoggerManager and ExtenderManager route events, with fakes that record each event or
 * situation they are handed. Loggers are checked for single and combined launch events, periodic
 * timing in ticks, skipping when incapable and refusal of an undefined event. Extenders are
 * checked for which situations reach trashing and publishing ones.
 */
using System;
using System.Collections.Generic;
using belmerel.app;
using Xunit;

namespace belmerel.tests
{
    public class ManagerTests
    {
        /// <summary>
        /// One fake serves every launch event; it also implements the periodic interface, whose
        /// 3-second interval the periodic test relies on.
        /// </summary>
        class Logger : IBelmerelPeriodicLogger
        {
            internal readonly List<LoggerLaunchEvent> Logged = new List<LoggerLaunchEvent>();
            readonly LoggerLaunchEvent _event;
            readonly bool _capable;

            internal Logger(LoggerLaunchEvent launchEvent, bool capable = true)
            {
                _event = launchEvent;
                _capable = capable;
            }

            public void Log(IBelmerel belmerel, LoggerLaunchEvent currentEvent) { Logged.Add(currentEvent); }
            public LoggerLaunchEvent LoggerLaunchEvent() { return _event; }
            public TimeSpan Interval() { return TimeSpan.FromSeconds(3); }
            /// <summary>
            /// The name carries the event, e.g. LoggerOnStartup, so each fake in a test has its own
            /// name.
            /// </summary>
            public string ExtensionName() { return "Logger" + _event; }
            public string ExtensionDescription() { return ""; }
            public ExtensionType ExtensionType() { return belmerel.ExtensionType.Logger; }
            public string ExtensionCertCode() { return ""; }
            public bool CapableToRun() { return _capable; }
            public void Dispose() { }
        }

        class Extender : IBelmerelExtender
        {
            internal readonly List<ExtenderLaunchSituation> Worked = new List<ExtenderLaunchSituation>();
            readonly ExtenderLaunchEvent _event;

            internal Extender(ExtenderLaunchEvent launchEvent) { _event = launchEvent; }

            public ExtenderLaunchEvent ExtenderLaunchEvent() { return _event; }
            public void DoWork(IBelmerel belmerel, ExtenderLaunchSituation e) { Worked.Add(e); }
            public bool hasSettingDialog() { return false; }
            public void ShowSettingDialog(IBelmerel belmerel) { }
            public string ExtensionName() { return "Extender" + _event; }
            public string ExtensionDescription() { return ""; }
            public ExtensionType ExtensionType() { return belmerel.ExtensionType.Extender; }
            public string ExtensionCertCode() { return ""; }
            public bool CapableToRun() { return true; }
        }

        [Fact]
        public void EachLaunchEventReachesItsLoggers()
        {
            var manager = new LoggerManager(new Host());
            var single = new Dictionary<LoggerLaunchEvent, Logger>();
            foreach (var e in new[] { LoggerLaunchEvent.OnStartup, LoggerLaunchEvent.OnExit, LoggerLaunchEvent.OnStartWriting, LoggerLaunchEvent.OnStopWriting })
            {
                single[e] = new Logger(e);
                manager.AddLogger(single[e]);
            }
            var startupAndExit = new Logger(LoggerLaunchEvent.OnStartupAndExit);
            var startAndStop = new Logger(LoggerLaunchEvent.OnStartAndStopWriting);
            manager.AddLogger(startupAndExit);
            manager.AddLogger(startAndStop);

            foreach (var e in single.Keys) manager.StartLogging(e);

            // Each single-event logger must have received exactly its own event, and each combined
            // one both of its events in firing order, e.g. startupAndExit gets OnStartup then
            // OnExit.
            foreach (var pair in single) Assert.Equal(pair.Key.ToString(), string.Join(",", pair.Value.Logged));
            Assert.Equal("OnStartup,OnExit", string.Join(",", startupAndExit.Logged));
            Assert.Equal("OnStartWriting,OnStopWriting", string.Join(",", startAndStop.Logged));
        }

        [Fact]
        public void PeriodicLoggerLogsWhenTicksReachItsInterval()
        {
            var manager = new LoggerManager(new Host());
            var periodic = new Logger(LoggerLaunchEvent.Periodic);
            manager.AddLogger(periodic);

            // The test expects one Ticks call per second: with the 3-second interval, ticks 1 and
            // 2 log nothing, tick 3 logs once, and ticks 4 and 5 add nothing.
            manager.Ticks();
            manager.Ticks();
            Assert.Empty(periodic.Logged);
            manager.Ticks();
            Assert.Single(periodic.Logged);
            manager.Ticks();
            manager.Ticks();
            Assert.Single(periodic.Logged);
        }

        [Fact]
        public void IncapableLoggerIsNeverCalledAndUndefinedEventThrows()
        {
            var manager = new LoggerManager(new Host());
            // CapableToRun false must keep this logger from receiving OnStartup.
            var incapable = new Logger(LoggerLaunchEvent.OnStartup, false);
            manager.AddLogger(incapable);
            manager.StartLogging(LoggerLaunchEvent.OnStartup);
            Assert.Empty(incapable.Logged);

            // Casting 99 yields a launch event the enum doesn't define, which AddLogger must
            // reject with BelmerelExtensionNoPermission.
            Assert.Throws<BelmerelExtensionNoPermission>(() => manager.AddLogger(new Logger((LoggerLaunchEvent)99)));
        }

        [Fact]
        public void TrashReachesTrashingExtendersAndExportPublishingOnes()
        {
            var manager = new ExtenderManager(new Host());
            var trashing = new Extender(ExtenderLaunchEvent.OnTrashing);
            var publishing = new Extender(ExtenderLaunchEvent.OnPublishing);
            manager.AddExtender(trashing);
            manager.AddExtender(publishing);

            manager.DoWork(ExtenderLaunchSituation.OnTrashUnfinished);
            manager.DoWork(ExtenderLaunchSituation.OnTrashExported);
            manager.DoWork(ExtenderLaunchSituation.OnExport);

            // OnTrashing extenders get both trash situations and OnPublishing ones only OnExport.
            Assert.Equal("OnTrashUnfinished,OnTrashExported", string.Join(",", trashing.Worked));
            Assert.Equal("OnExport", string.Join(",", publishing.Worked));
        }
    }
}
