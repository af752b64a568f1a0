/*
 * Hosts the writing: on load it restores the quick state and the saved work, fills the logger and
 * extender managers with built-in extensions and those PluginLoader finds, and starts a one-second
 * timer. Edits flow into the shown Masterpiece and open a writing session. The session closes
 * after 20 seconds without change, on minimizing, or on closing. Trash pushes the work into the
 * quick state and shows a new one, restore pops one back, and trash and publish both fire
 * extenders. As IBelmerel it gives extensions the document figures, a property store inside the
 * quick state, and commands run on the UI thread.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using belmerel.app;
using belmerel.extensions.extenders;
using belmerel.extensions.loggers;
using belmerel.objects;

namespace belmerel
{
    /// <summary>
    /// The writing window, and the host surface handed to every extension.
    /// </summary>
    public partial class MainWindow : Window, IBelmerel
    {
        /// <summary>
        /// Checked once per tick, so a session ends between 20 and about 21 seconds after the last
        /// edit.
        /// </summary>
        static readonly TimeSpan StopWritingDelay = TimeSpan.FromSeconds(20);
        readonly DispatcherTimer _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        QuickState _quickState;
        /// <summary>
        /// Read by the IBelmerel document methods, which need not run on the UI thread; volatile
        /// lets them see the instance last set by showMasterpiece.
        /// </summary>
        volatile Masterpiece _masterpiece;
        LoggerManager _loggerManager;
        ExtenderManager _extenderManager;
        /// <summary>
        /// True only inside showMasterpiece, so the TextChanged raised by filling the text box is
        /// not taken as writing; at load this also keeps the handler away from _loggerManager,
        /// which is still null then.
        /// </summary>
        bool _showing;
        /// <summary>
        /// Guards the session so OnStartWriting and OnStopWriting each fire once per session and
        /// always alternate.
        /// </summary>
        bool _writing;
        /// <summary>
        /// Picks which trash situation extenders get; cleared whenever another work is shown.
        /// </summary>
        bool _published;
        DateTime _lastChange;

        public MainWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: applyAppearance and showInfo read _quickState, and the managers must hold
        /// all extensions before the startup event fires and before the timer starts, since Tick
        /// uses _loggerManager.
        /// </summary>
        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _quickState = QuickState.loadQuickState();
            showMasterpiece(Masterpiece.LoadMasterpiece());
            applyAppearance();
            _loggerManager = new LoggerManager(this);
            _extenderManager = new ExtenderManager(this);
            _loggerManager.AddLogger(new BatteryLogger());
            _loggerManager.AddLogger(new RunningCounterLogger());
            _extenderManager.AddExtender(new Achiver());
            _extenderManager.AddExtender(new PlaintextExporter());
            _extenderManager.AddExtender(new ClipboardExporter());
            PluginLoader.Load(AppDomain.CurrentDomain.BaseDirectory + "extensions", _loggerManager, _extenderManager);
            // Remoting calls the handler on one of its own threads.
            SILocalAgent.SIRemoteAgentCalledHandler = () => Dispatcher.BeginInvoke(new Action(() =>
            {
                WindowState = WindowState.Maximized;
                Activate();
            }));
            _loggerManager.StartLogging(LoggerLaunchEvent.OnStartup);
            _loggerManager.forceStartPeriodicLoggersOnce();
            _timer.Tick += timer_Tick;
            _timer.Start();
            showInfo();
            txtMasterpiece.Focus();
        }

        /// <summary>
        /// The timer stops first so no tick runs during shutdown, an open session gets
        /// OnStopWriting before OnExit, and keepView copies selection and scroll into the work
        /// before it is saved.
        /// </summary>
        void Window_Closing(object sender, CancelEventArgs e)
        {
            _timer.Stop();
            stopWriting();
            _loggerManager.StartLogging(LoggerLaunchEvent.OnExit);
            _loggerManager.UnloadLoggers();
            keepView();
            Masterpiece.SaveMasterpiece(_masterpiece);
            // WriteProperty takes the same lock, so extensions can't change the storage while it
            // is being saved.
            lock (_quickState.PublicDomainStorage)
            {
                QuickState.saveQuickState(_quickState);
            }
        }

        void Window_StateChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Minimized) stopWriting();
        }

        /// <summary>
        /// DispatcherTimer raises Tick on the UI thread, so the controls are touched directly here;
        /// it also ends a session idle for StopWritingDelay.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            _masterpiece.TimerTicks();
            _loggerManager.Ticks();
            if (_writing && DateTime.Now - _lastChange >= StopWritingDelay) stopWriting();
            showInfo();
        }

        #region 写作
        /// <summary>
        /// Every edit copies the whole text into the work and restamps _lastChange; only the first
        /// edit after a stop fires OnStartWriting.
        /// </summary>
        void txtMasterpiece_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (_showing) return;
            _masterpiece.SetMasterpiece(txtMasterpiece.Text);
            _lastChange = DateTime.Now;
            if (_writing) return;
            _writing = true;
            _loggerManager.StartLogging(LoggerLaunchEvent.OnStartWriting);
        }

        void stopWriting()
        {
            if (!_writing) return;
            _writing = false;
            _loggerManager.StartLogging(LoggerLaunchEvent.OnStopWriting);
        }

        void showMasterpiece(Masterpiece masterpiece)
        {
            _showing = true;
            _masterpiece = masterpiece;
            _published = false;
            txtMasterpiece.Text = masterpiece.GetMasterpiece();
            // The selection length is right minus left, e.g. left 3 and right 7 selects 4
            // characters from offset 3; equal values leave a bare caret.
            txtMasterpiece.Select(masterpiece.getCaretPositionLeft(), masterpiece.getCaretPositionRight() - masterpiece.getCaretPositionLeft());
            txtMasterpiece.ScrollToVerticalOffset(masterpiece.getVerticalScrollbarPosition());
            _showing = false;
        }

        /// <summary>
        /// Stores the selection as start and end offsets, the inverse of showMasterpiece's restore,
        /// plus the scroll offset, so the view goes with the work when it is pushed or saved.
        /// </summary>
        void keepView()
        {
            _masterpiece.setCaretPositionLeft(txtMasterpiece.SelectionStart);
            _masterpiece.setCaretPositionRight(txtMasterpiece.SelectionStart + txtMasterpiece.SelectionLength);
            _masterpiece.setVerticalScrollbarPosition(txtMasterpiece.VerticalOffset);
        }

        void showInfo()
        {
            lblInfo.Text = _quickState.getCurrentInfo() == QuickState.belmerelInfoSlide.Counter
                ? _masterpiece.GetWordCount() + " 字"
                : _masterpiece.GetTotalWritingTime().ToString();
            lblIme.Text = Util.GetCurrentIME();
        }

        void lblInfo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _quickState.setCurrentInfo(_quickState.getCurrentInfo() == QuickState.belmerelInfoSlide.Counter
                ? QuickState.belmerelInfoSlide.Timer
                : QuickState.belmerelInfoSlide.Counter);
            showInfo();
        }
        #endregion

        #region 丢弃、恢复与发布
        /// <summary>
        /// Extenders run while _masterpiece is still the trashed work, and keepView runs before the
        /// push so the pushed work keeps its view; showing the new Masterpiece then clears
        /// _published.
        /// </summary>
        void cmdTrash_Click(object sender, RoutedEventArgs e)
        {
            _extenderManager.DoWork(_published ? ExtenderLaunchSituation.OnTrashExported : ExtenderLaunchSituation.OnTrashUnfinished);
            keepView();
            _quickState.pushMasterpiece(_masterpiece);
            showMasterpiece(new Masterpiece());
        }

        void cmdRestore_Click(object sender, RoutedEventArgs e)
        {
            showMasterpiece(_quickState.popMasterpiece());
        }

        void cmdPublish_Click(object sender, RoutedEventArgs e)
        {
            _extenderManager.DoWork(ExtenderLaunchSituation.OnExport);
            // Set even if no extender ran, so a later trash of this work reports OnTrashExported.
            _published = true;
        }
        #endregion

        #region 外观
        void applyAppearance()
        {
            Background = new ImageBrush(new BitmapImage(new Uri("pack://application:,,," + _quickState.themeFile("background"))));
            txtMasterpiece.FontSize = _quickState.getFontSize();
            txtMasterpiece.Foreground = new SolidColorBrush(_quickState.getFontColor());
            txtMasterpiece.CaretBrush = txtMasterpiece.Foreground;
        }

        void cmdTheme_Click(object sender, RoutedEventArgs e)
        {
            _quickState.setCurrentTheme(_quickState.getCurrentTheme() == QuickState.belmerelTheme.Night
                ? QuickState.belmerelTheme.Day
                : QuickState.belmerelTheme.Night);
            applyAppearance();
        }

        void cmdFontUp_Click(object sender, RoutedEventArgs e)
        {
            _quickState.setFontSize(_quickState.getFontSize() + 2);
            applyAppearance();
        }

        void cmdFontDown_Click(object sender, RoutedEventArgs e)
        {
            // Each step is 2 and the size never drops below 2, e.g. 3 gives Math.Max(1, 2) = 2.
            _quickState.setFontSize(Math.Max(_quickState.getFontSize() - 2, 2));
            applyAppearance();
        }

        void cmdFontColor_Click(object sender, RoutedEventArgs e)
        {
            var color = _quickState.getFontColor();
            // The WinForms dialog works in System.Drawing.Color, so the colour crosses over as R,
            // G and B only and alpha is not carried; cancelling returns before anything changes.
            using (var dialog = new System.Windows.Forms.ColorDialog { Color = System.Drawing.Color.FromArgb(color.R, color.G, color.B) })
            {
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
                _quickState.setFontColor(Color.FromRgb(dialog.Color.R, dialog.Color.G, dialog.Color.B));
            }
            applyAppearance();
        }
        #endregion

        #region IBelmerel Members

        /// <summary>
        /// BeginInvoke queues the work on the UI thread and returns at once; an unlisted command is
        /// ignored. The busy pair disables the workspace and shows the overlay, then undoes both.
        /// </summary>
        public void PrivateCommand(string Command)
        {
            // Extensions call this from their own tasks.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                switch (Command)
                {
                    case "BatteryWarning":
                        lblBattery.Text = "电量不足，请接通电源";
                        break;
                    case "CancelBatteryWarning":
                        lblBattery.Text = "";
                        break;
                    case "BadWeather":
                        lblWeather.Text = "天气不佳，出门请注意";
                        break;
                    case "CancelBadWeather":
                        lblWeather.Text = "";
                        break;
                    case "ModalBusyIndicator":
                        workspace.IsEnabled = false;
                        busyOverlay.Visibility = Visibility.Visible;
                        break;
                    case "UnmodalBusyIndicator":
                        workspace.IsEnabled = true;
                        busyOverlay.Visibility = Visibility.Collapsed;
                        break;
                }
            }));
        }

        public void WriteProperty(IBelmerelExtensionBase caller, string propertyName, object value)
        {
            lock (_quickState.PublicDomainStorage)
            {
                // Keys are the caller's name, a dot and the property, e.g. caller A writing X uses
                // "A.X", so extensions reporting the same name share keys.
                _quickState.PublicDomainStorage[caller.ExtensionName() + "." + propertyName] = value;
            }
        }

        public object ReadProperty(IBelmerelExtensionBase caller, string propertyName)
        {
            object value;
            lock (_quickState.PublicDomainStorage)
            {
                // A key never written leaves value null, so the caller gets null.
                _quickState.PublicDomainStorage.TryGetValue(caller.ExtensionName() + "." + propertyName, out value);
            }
            return value;
        }

        public void Minimize()
        {
            Dispatcher.BeginInvoke(new Action(() => WindowState = WindowState.Minimized));
        }

        /// <summary>
        /// These read _masterpiece on the caller's thread, without the dispatcher.
        /// </summary>
        public int DocumentWordCounter()
        {
            return _masterpiece.GetWordCount();
        }

        public TimeSpan DocumentTotalWritingTime()
        {
            return _masterpiece.GetTotalWritingTime();
        }

        public TimeSpan DocumentSingleWritingTime()
        {
            return _masterpiece.GetSingleWritingTime();
        }

        public string GetDocument(IBelmerelExtensionBase caller)
        {
            return _masterpiece.GetMasterpiece();
        }

        #endregion
    }
}
