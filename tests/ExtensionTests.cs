/*
 * Tests real extensions end to end through the managers, PluginLoader and the recording Host,
 * against the audio, Word and OneNote stubs. Extensions that work on their own tasks are awaited
 * with Host.Until. Files they write to the output folder are checked against what was there
 * before. The stubbed audio level is shared by the whole process, so Volume() reads what the
 * extensions set, and each test starts from the level the previous one left.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using belmerel.app;
using belmerel.extensions.extenders;
using belmerel.extensions.loggers;
using belmerel.objects;
using belmerelMasterFormat;
using belmerelWeatherman;
using CoreAudioApi;
using Xunit;

namespace belmerel.tests
{
    /// <summary>
    /// An extension whose registration throws: the plug-in loader must skip it.
    /// </summary>
    public class FaultyExtender : IBelmerelExtender
    {
        /// <summary>
        /// CapableToRun throws; the loader test expects no extender named Faulty to end up
        /// registered.
        /// </summary>
        public bool CapableToRun() { throw new InvalidOperationException(); }
        public ExtenderLaunchEvent ExtenderLaunchEvent() { return belmerel.ExtenderLaunchEvent.OnPublishing; }
        public void DoWork(IBelmerel belmerel, ExtenderLaunchSituation e) { }
        public bool hasSettingDialog() { return false; }
        public void ShowSettingDialog(IBelmerel belmerel) { }
        public string ExtensionName() { return "Faulty"; }
        public string ExtensionDescription() { return ""; }
        public ExtensionType ExtensionType() { return belmerel.ExtensionType.Extender; }
        public string ExtensionCertCode() { return ""; }
    }

    public class ExtensionTests
    {
        /// <summary>
        /// Ends with a separator, so file names are appended directly.
        /// </summary>
        static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;

        static AudioEndpointVolume Volume()
        {
            return new MMDeviceEnumerator().GetDefaultAudioEndpoint(EDataFlow.eRender, ERole.eMultimedia).AudioEndpointVolume;
        }

        [Fact]
        public void SoundmanLowersTheVolumeWhileWritingAndRaisesItAfter()
        {
            var manager = new LoggerManager(new Host());
            var start = Volume().MasterVolumeLevelScalar;
            manager.AddLogger(new belmerelSoundman.belmerelSoundman());

            manager.StartLogging(LoggerLaunchEvent.OnStartWriting);
            // The level must settle at 40% of its start: from 1.0 it must drop below 0.42 within
            // 10 s and then read at least 0.399.
            Host.Until(() => Volume().MasterVolumeLevelScalar < start * 0.4f + 0.02f);
            Assert.True(Volume().MasterVolumeLevelScalar >= start * 0.4f - 0.001f);

            // Writing starts again before the fade-up has begun: the volume still comes back.
            manager.StartLogging(LoggerLaunchEvent.OnStopWriting);
            manager.StartLogging(LoggerLaunchEvent.OnStartWriting);
            manager.StartLogging(LoggerLaunchEvent.OnStopWriting);
            // UnloadLoggers runs on a task so a hang fails after 30 s instead of blocking;
            // afterwards the level must be back within 0.02 of start.
            Assert.True(Task.Run(() => manager.UnloadLoggers()).Wait(TimeSpan.FromSeconds(30)));
            Assert.True(Volume().MasterVolumeLevelScalar > start - 0.02f);
        }

        [Fact]
        public void PluginLoaderLoadsTheExtensionsAndSkipsAFaultyOne()
        {
            // A fresh temp folder gets copies of the built extensions plus faulty.dll, so the real
            // extensions folder is left untouched.
            var folder = Path.Combine(Path.GetTempPath(), "belmerel-extensions-" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            foreach (var file in Directory.GetFiles(Bin + "extensions"))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            // faulty.dll is this test assembly, so the loader meets FaultyExtender alongside the
            // test classes.
            File.Copy(typeof(FaultyExtender).Assembly.Location, Path.Combine(folder, "faulty.dll"));
            var loggerManager = new LoggerManager(new Host());
            var extenderManager = new ExtenderManager(new Host());

            PluginLoader.Load(folder, loggerManager, extenderManager);

            Assert.Contains(extenderManager.getPublishingExtenders(), e => e.ExtensionName() == new ExportToWord().ExtensionName());
            Assert.DoesNotContain(extenderManager.getPublishingExtenders(), e => e.ExtensionName() == "Faulty");
            var start = Volume().MasterVolumeLevelScalar;
            loggerManager.StartLogging(LoggerLaunchEvent.OnStartWriting);
            // A loaded logger must bring the level below half of start, showing loggers from the
            // folder were registered too.
            Host.Until(() => Volume().MasterVolumeLevelScalar < start * 0.5f);
            loggerManager.StartLogging(LoggerLaunchEvent.OnStopWriting);
            loggerManager.UnloadLoggers();
        }

        [Fact]
        public void TrashArchivesTheWork()
        {
            var host = new Host { Document = "被丢弃的稿子" };
            var manager = new ExtenderManager(host);
            manager.AddExtender(new Achiver());
            var archive = Bin + "archive";
            // Files present beforehand are set aside, so exactly one new archive file must appear.
            var before = Directory.Exists(archive) ? Directory.GetFiles(archive) : new string[0];

            manager.DoWork(ExtenderLaunchSituation.OnTrashUnfinished);

            var written = Directory.GetFiles(archive).Except(before).Single();
            // The archive is gzip around a BinaryFormatter-serialized Masterpiece holding the
            // host's document.
            using (var stream = new GZipStream(File.OpenRead(written), CompressionMode.Decompress))
            {
                Assert.Equal("被丢弃的稿子", ((Masterpiece)new BinaryFormatter().Deserialize(stream)).GetMasterpiece());
            }
        }

        [Fact]
        public void ExportToWordShowsTheWorkInWord()
        {
            var host = new Host { Document = "送往 Word 的稿子" };
            var manager = new ExtenderManager(host);
            manager.AddExtender(new ExportToWord());
            var output = new StringWriter();
            var console = Console.Out;
            // Output goes to a StringWriter so the Word stub's text can be awaited, and it is
            // restored in finally even if the wait fails.
            Console.SetOut(output);
            try
            {
                manager.DoWork(ExtenderLaunchSituation.OnExport);
                Host.Until(() => output.ToString().Contains("送往 Word 的稿子"));
            }
            finally
            {
                Console.SetOut(console);
            }
            // The busy indicator must be shown and then hidden exactly once, and the window
            // minimized once.
            Assert.True(host.Said("ModalBusyIndicator", "UnmodalBusyIndicator"));
            Assert.Equal(1, host.Minimized);
        }

        [Fact]
        public void ExportToOneNoteClearsItsBusyIndicator()
        {
            var host = new Host();
            // Called without a manager; only the busy pair is awaited.
            new ExportToOneNote().DoWork(host, ExtenderLaunchSituation.OnExport);
            Host.Until(() => host.Said("ModalBusyIndicator", "UnmodalBusyIndicator"));
        }

        static void Weather(string code)
        {
            // Rewrites places.txt in the output folder with the given code each time.
            File.WriteAllText(Bin + "places.txt", "here 2151330\n2151330 " + code + "\n");
        }

        [Fact]
        public void WeathermanTellsBadWeatherAndFairWeather()
        {
            var host = new Host();
            var manager = new LoggerManager(host);
            manager.AddLogger(new Weatherman());
            Weather("11");
            // Sixty ticks are fed before waiting for the command the logger sends from its task.
            for (var i = 0; i < 60; i++) manager.Ticks();
            Host.Until(() => host.Said("BadWeather"));

            Weather("32");
            for (var i = 0; i < 60; i++) manager.Ticks();
            // Said matches the whole history, so fair weather must add CancelBadWeather and
            // nothing else.
            Host.Until(() => host.Said("BadWeather", "CancelBadWeather"));
        }

        [Fact]
        public void RunningCounterCountsStartsAndExitsAndReportsOnce()
        {
            var host = new Host();
            var manager = new LoggerManager(host);
            var counter = new RunningCounterLogger();
            manager.AddLogger(counter);
            var hits = Bin + "hits.log";
            var hitsBefore = File.Exists(hits) ? File.ReadAllLines(hits).Length : 0;

            manager.StartLogging(LoggerLaunchEvent.OnStartup);
            // 1.Equals and true.Equals are false for null or another boxed type, so this waits
            // until the counter has stored exactly the int 1 and the bool true.
            Host.Until(() => 1.Equals(host.ReadProperty(counter, "StartupTimes")) && true.Equals(host.ReadProperty(counter, "Reported")));
            // hits.log must gain exactly one line.
            Host.Until(() => File.Exists(hits) && File.ReadAllLines(hits).Length == hitsBefore + 1);

            manager.StartLogging(LoggerLaunchEvent.OnExit);
            Host.Until(() => 1.Equals(host.ReadProperty(counter, "ShutdownTimes")));
        }
    }
}
