using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using belmerel.objects;

namespace belmerel.extensions.loggers
{
    class RunningCounterLogger: IBelmerelLogger
    {
        const String StartupTimesProperty = "StartupTimes";
        const String ShutdownTimesProperty = "ShutdownTimes";
        const String ReportedProperty = "Reported";
        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        #region IBelmerelLogger Members

        public void Log(IBelmerel belmerel, LoggerLaunchEvent currentEvent)
        {
            Task.Factory.StartNew(() =>
            {
                if (currentEvent == global::belmerel.LoggerLaunchEvent.OnStartup)
                {
                    var value = (int?) belmerel.ReadProperty(this, StartupTimesProperty);
                    if ((bool?) belmerel.ReadProperty(this, ReportedProperty) != true)
                    {
                        if (IsConnectedToInternet())
                        {
                            try
                            {
                                var client = new WebClient();
                                client.DownloadDataAsync(
                                    new Uri("http://www.feedback.example/belmerel/feedback/ec.php"));
                                belmerel.WriteProperty(this, ReportedProperty, true);
                            }
                            catch (Exception)
                            {
                                //在请求时出现错误
                            }
                        }
                    }
                    belmerel.WriteProperty(this, StartupTimesProperty, value == null ? 1 : value + 1);
                }
                else if (currentEvent == global::belmerel.LoggerLaunchEvent.OnExit)
                {
                    var value = (int?) belmerel.ReadProperty(this, ShutdownTimesProperty);
                    belmerel.WriteProperty(this, ShutdownTimesProperty, value == null ? 1 : value + 1);
                }
            });
        }

        public LoggerLaunchEvent LoggerLaunchEvent()
        {
            return belmerel.LoggerLaunchEvent.OnStartupAndExit;
        }

        #endregion

        #region IBelmerelExtensionBase Members

        public string ExtensionName()
        {
            return "belmerelRunningTimeCounter";
        }

        public string ExtensionDescription()
        {
            return "范例插件，用于记录 Belmerel 总计启动次数。";
        }

        public ExtensionType ExtensionType()
        {
            return belmerel.ExtensionType.Logger;
        }

        public string ExtensionCertCode()
        {
            throw new System.NotSupportedException();
        }

        public bool CapableToRun()
        {
            return true;
        }
        #endregion
        [DllImport("wininet.dll")]
        static extern bool InternetGetConnectedState(
            out int Description,
            int ReservedValue);

// Returns true if connected to the internet
        static bool IsConnectedToInternet()
        {
            int Desc;
            return InternetGetConnectedState(out Desc, 0);
        }
    }
}
