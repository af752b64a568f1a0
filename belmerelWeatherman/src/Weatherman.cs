/*
 * Polls a weather feed every minute as a periodic logger and tells the host whether current
 * conditions count as bad weather. Log starts a background task that skips the run when no
 * internet connection is reported. On its first successful run it looks up and caches a location
 * id. It then loads the feed for that id, reads the condition code and sends "BadWeather" or
 * "CancelBadWeather" through PrivateCommand. A failed lookup or feed download ends that run
 * without a command, and the cached id is the only state kept between runs.
 */
using System;
using belmerel;
using System.Net;
using System.Xml;

namespace belmerelWeatherman
{
    public class Weatherman : IBelmerelPeriodicLogger
    {
        /// <summary>
        /// Stays null until a lookup succeeds, so each run retries the lookup until one does; after
        /// that it is reused and never refreshed.
        /// </summary>
        string _woeid;
        [System.Runtime.InteropServices.DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int Description, int ReservedValue);

        public TimeSpan Interval()
        {
            return TimeSpan.FromMinutes(1);
        }

        public LoggerLaunchEvent LoggerLaunchEvent()
        {
            return belmerel.LoggerLaunchEvent.Periodic;
        }

        public void Log(IBelmerel belmerel, belmerel.LoggerLaunchEvent currentEvent)

        {
            // The work runs as a task, so Log returns at once and a slow download does not hold up
            // the caller.
            System.Threading.Tasks.Task.Factory.StartNew(()=>{

                    if(!IsConnectedToInternet()) {
                        return;
                    }

                WebClient wClient;

                if (_woeid == null) {
                    wClient = new WebClient();
                    try
                    {
                        var woeid = wClient.DownloadString("http://www.locator.example/belmerel/support/woeid-locate-service.php?incantation=YOUR_INCANTATION");

                        // The literal reply "Error" means no id; returning leaves _woeid null so
                        // the next run asks again.
                        if (!woeid.Equals("Error"))
                        {
                            _woeid = woeid;
                        }
                        else
                        {
                            return;
                        }
                    }
                    catch
                    {

                        return;
                    }
                    finally
                    {
                        // Runs on every path, including both early returns above.
                        wClient.Dispose();
                    }
                }

                XmlDocument doc = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                // Ignore lets a feed that declares a DTD still load, without processing the DTD.
                settings.DtdProcessing = DtdProcessing.Ignore;
                try
                {
                    using (XmlReader reader = XmlReader.Create("http://weather.yahooapis.com/forecastrss?w=" + _woeid, settings))
                    {
                        doc.Load(reader);
                    }
                }
                catch
                {
                    return;
                }

                XmlNamespaceManager xmlns = new XmlNamespaceManager(doc.NameTable);
                // The prefix must be registered before the query, or "yweather:" in the XPath
                // below cannot be resolved.
                xmlns.AddNamespace("yweather", "http://xml.weather.yahoo.com/ns/rss/1.0");

                XmlNode condition = doc.SelectSingleNode("/rss/channel/item/yweather:condition",xmlns);
                if (condition != null && condition.Attributes !=null)
                {
                    // For example, code 40 falls in 35–47 and sends BadWeather, while code 20
                    // sends CancelBadWeather.
                    belmerel.PrivateCommand(IsBadWeather(int.Parse(condition.Attributes["code"].InnerText)) ? "BadWeather" : "CancelBadWeather");
                }

           });
        }

        public string ExtensionName()
        {
            return "WeatherMan";
        }

        public string ExtensionDescription()
        {
            return "检测电池的";
        }

        public ExtensionType ExtensionType()
        {
            return belmerel.ExtensionType.Logger;
        }

        public string ExtensionCertCode()
        {
            return null;
        }

        public bool CapableToRun()

        {
            return true;
        }

        private static bool IsConnectedToInternet()
        {
            int desc;
            // The connection description flags are discarded; only the boolean result decides the
            // run.
            return InternetGetConnectedState(out desc, 0);
        }

        private static bool IsBadWeather(int code)
        {
            // Both ranges are inclusive: 18 and 35 count as bad, while 19 through 34 and anything
            // above 47 do not.
            if (code >= 0 && code <= 18) return true;
            if (code >= 35 && code <= 47) return true;
            return false;
        }

        public void Dispose()
        {
        }
    }
}
