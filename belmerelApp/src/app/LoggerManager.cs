using System;
using System.Collections.Generic;
using belmerel.objects;

namespace belmerel.app
{
    class LoggerManager
    {
        readonly IBelmerel _loggable;
        private readonly LinkedList<IBelmerelLogger> _onExitLoggers = new LinkedList<IBelmerelLogger>();

        private readonly LinkedList<IBelmerelLogger> _onStartWritingLoggers = new LinkedList<IBelmerelLogger>();

        private readonly LinkedList<IBelmerelLogger> _onStartupLoggers = new LinkedList<IBelmerelLogger>();

        private readonly LinkedList<IBelmerelLogger> _onStopWritingLoggers = new LinkedList<IBelmerelLogger>();
        private readonly LinkedList<IBelmerelPeriodicLogger> _onTickLoggers = new LinkedList<IBelmerelPeriodicLogger>();

        private readonly Dictionary<IBelmerelPeriodicLogger, TimeSpan> _periodicLoggerTimers =
            new Dictionary<IBelmerelPeriodicLogger, TimeSpan>();

        internal LoggerManager(IBelmerel loggable)
        {
            _loggable = loggable;
        }

        internal void UnloadLoggers()
        {
            foreach (var logger in _onStartupLoggers)
            {
                logger.Dispose();
            }
            foreach (var logger in _onStopWritingLoggers)
            {
                logger.Dispose();
            }
            foreach (var logger in _onExitLoggers)
            {
                logger.Dispose();
            }
            foreach (var logger in _onStartWritingLoggers)
            {
                logger.Dispose();
            }
            foreach (var logger in _onTickLoggers)
            {
                logger.Dispose();
            }
        }
        internal void AddLogger(IBelmerelLogger l)
        {
            if (!l.CapableToRun()) return;
            if (l.LoggerLaunchEvent() == LoggerLaunchEvent.OnStartup)
            {
                _onStartupLoggers.AddLast(l);
            }
            else if (l.LoggerLaunchEvent() == LoggerLaunchEvent.OnExit)
            {
                _onExitLoggers.AddLast(l);
            }
            else if (l.LoggerLaunchEvent() == LoggerLaunchEvent.OnStartupAndExit)
            {
                _onStartupLoggers.AddLast(l);
                _onExitLoggers.AddLast(l);
            }
            else if (l.LoggerLaunchEvent() == LoggerLaunchEvent.OnStartWriting)
            {
                _onStartWritingLoggers.AddLast(l);
            }
            else if (l.LoggerLaunchEvent() == LoggerLaunchEvent.OnStopWriting)
            {
                _onStopWritingLoggers.AddLast(l);
            }
            else if (l.LoggerLaunchEvent() == LoggerLaunchEvent.OnStartAndStopWriting)
            {
                _onStartWritingLoggers.AddLast(l);
                _onStopWritingLoggers.AddLast(l);
            }
            else if (l.LoggerLaunchEvent() == LoggerLaunchEvent.Periodic)
            {
                if (l is IBelmerelPeriodicLogger periodicLogger)
                {
                    _periodicLoggerTimers.Add(periodicLogger, new TimeSpan());
                    _onTickLoggers.AddLast(periodicLogger);
                }
            }
            else
            {
                throw new BelmerelExtensionNoPermission();
            }
        }

        internal void StartLogging(LoggerLaunchEvent situation)
        {
            switch (situation)
            {
                case LoggerLaunchEvent.OnStartup:
                    foreach (var logger in _onStartupLoggers)
                    {
                        logger.Log(_loggable, LoggerLaunchEvent.OnStartup);
                    }
                    break;
                case LoggerLaunchEvent.OnExit:
                    foreach (var logger in _onExitLoggers)
                    {
                        logger.Log(_loggable, LoggerLaunchEvent.OnExit);
                    }
                    break;
                case LoggerLaunchEvent.OnStartWriting:
                    foreach (var logger in _onStartWritingLoggers)
                    {
                        logger.Log(_loggable, LoggerLaunchEvent.OnStartWriting);
                    }
                    break;
                case LoggerLaunchEvent.OnStopWriting:
                    foreach (var logger in _onStopWritingLoggers)
                    {
                        logger.Log(_loggable, LoggerLaunchEvent.OnStopWriting);
                    }
                    break;
                case LoggerLaunchEvent.Periodic:
                    break;
            }
        }
        internal void forceStartPeriodicLoggersOnce()
        {
            foreach (var logger in _onTickLoggers)
            {
                _periodicLoggerTimers[logger] = new TimeSpan();
                logger.Log(_loggable, LoggerLaunchEvent.Periodic);
            }
        }
        internal void Ticks()
        {
            foreach (var logger in _onTickLoggers)
            {
                _periodicLoggerTimers[logger] = _periodicLoggerTimers[logger].Add(new TimeSpan(0, 0, 1));
                if (_periodicLoggerTimers[logger].CompareTo(logger.Interval()) >= 0)
                {
                    _periodicLoggerTimers[logger] = new TimeSpan();
                    logger.Log(_loggable, LoggerLaunchEvent.Periodic);
                }
            }
        }
    }
}
