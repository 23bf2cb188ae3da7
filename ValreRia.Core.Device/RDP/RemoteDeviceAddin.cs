/*
 * Client-side add-in for a remote-desktop virtual channel that lets a server open, drive and
 * monitor a local device and push client updates. Initialize wires up the channel and UI events.
 * Incoming data is queued in arrival order onto thread-pool tasks, parsed into server messages and
 * dispatched to one handler per message type. The handlers share the open DNDevice, the last open
 * command and the heartbeat fields, and every write to the channel goes through Send onto a
 * dedicated dispatcher thread that Close shuts down. UI changes such as the open device and the
 * update state are posted to the tab control's dispatcher, and logging is set up lazily before the
 * first work that logs.
 */
using ValreRia.Core.Device.RDP;
using RDPAddins.Common;
using System;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Windows.Forms;

namespace ValreRia.Core.Device.RDP
{
    /// <summary>
    /// Client add-in entry type. The client calls Initialize once with the channel; after that, all
    /// work is driven by the channel, UI and timer callbacks registered there.
    /// </summary>
    [AddinMetadata("ValreRia Remote Device", "DNRDev", (ChannelOptions)0x08600000)]
    public class RemoteDeviceAddin : IAddin
    {
        /// <summary>
        /// Called when the add-in is loaded by the client. 
        /// </summary>
        /// <param name="Channel">IChannel that should be used to send and receive data.</param>
        public void Initialize(IChannel Channel)
        {
            // Hooked before anything else, so that code running later that needs the embedded WPF
            // assembly or its English resources can resolve them from this assembly's manifest
            // resources.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            // Starts the update readiness check on the thread pool right away. CreateTabControl
            // applies the result if the check finished first; otherwise DetermineUpdateReadiness
            // posts the result to the tab's dispatcher itself.
            UpdateReadinessCheck = Task.Run(DetermineUpdateReadiness);

            // Stored before subscribing, so handlers that read Channel (ProcessReceivedData, Send,
            // balloon tips) never see it unset.
            this.Channel = Channel;
            Channel.DataArrived += Channel_DataArrived;
            Channel.Disconnected += Channel_Disconnected;

            //Both menus get the same entries.
            Channel.UI.TrayMenuCreating += CreateMenus;
            Channel.UI.MenuCreating += CreateMenus;

            Channel.UI.ControlCreating += CreateTabControl;
            Channel.UI.IconCreating += CreateTabIcon;
            Channel.UI.TrayIconCreating += CreateTrayIcon;
        }

        /// <summary>Provides ValreRia.Core.Device.WPF.dll.</summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Parses the full display name so that the simple name and the culture can be compared
            // separately.
            AssemblyName askedFor = new AssemblyName(args.Name);
            var name = askedFor.Name;

            if (name == "ValreRia.Core.Device.WPF")
            {
                // The lock object is created lazily and is static, like the cached assemblies, so
                // all instances in the app domain reuse one loaded assembly instead of loading the
                // bytes again.
                object lockObject = LoadWPFLock ?? (LoadWPFLock = new object());
                lock (lockObject)
                {
                    // Loads from the embedded resource only on the first request; later requests
                    // get the cached Assembly. A null result from a missing resource is not
                    // cached, so the next request tries again.
                    return LoadedWPF ?? (LoadedWPF = LoadEmbeddedAssembly("NorroRa.RDP.ValreRia.Core.Device.WPF.dll"));
                }
            }

            //ResourceAssembly asked for by that assembly
            else if (name == "ValreRia.Core.Device.WPF.resources")
            {
                // Only the English satellite assembly is embedded. Any other culture falls through
                // to return null.
                var culture = askedFor.CultureName;
                switch (culture)
                {
                    case "en":
                        object lockObject = LoadWPFLock ?? (LoadWPFLock = new object());
                        lock (lockObject)
                        {
                            return LoadedWPFEn ?? (LoadedWPFEn = LoadEmbeddedAssembly("NorroRa.RDP.en.ValreRia.Core.Device.WPF.resources.dll"));
                        }
                }
            }

            // Returning null tells the runtime that this handler cannot supply the assembly, which
            // leaves the request to other resolvers or to normal failure.
            return null; //give up.
        }

        /// <summary>Called by the client to create a menu, or menu entries.</summary>
        private Menu CreateMenus(IUI ui)
        {
            // Returns one unnamed parent item whose two children are the log file entries. The
            // same factory serves both the tray menu and the main menu, so both show identical
            // entries.
            return new MenuItem(string.Empty, new[]
            {
                new MenuItem(Localization.RemoteDeviceAddin.MenuOpenLogFile, (sender, e) => OpenLogFile()),
                new MenuItem(Localization.RemoteDeviceAddin.MenuShowLogFile, (sender, e) => ShowLogFile())
            });
        }

        /// <summary>Called by the client to create the user interface for the tabber, always accessible.</summary>
        private Control CreateTabControl(IUI ui)
        {
            // Any exception while building the tab is swallowed, and null is returned to the
            // client instead of a control.
            try
            {
            return CreateTabControl();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>Called by the client to create the user interface for the tabber, always accessible.</summary>
        private Control CreateTabControl()
        {
            // The tab is created with the running version string. This field is what SetOpenDevice
            // and SetUpdateState check for null before they post to its dispatcher.
            TabUI = new RemoteDeviceAddinTabControl(ClientUpdate.GetNorroRaVersionString(), null);
            // If the background check has already finished, its result is applied here.
            // DetermineUpdateReadiness only posts to the dispatcher when TabUI already existed at
            // that moment.
            if (UpdateReadinessCheck.IsCompleted)
                SetUpdateReadiness(UpdateReadinessCheck.Result);

            TabUI.ShowLogFile += TabUI_ShowLogFile;
            TabUI.StartUpdate += TabUI_StartUpdate;

            // Hosts the WPF control inside a Windows Forms ElementHost, because the client expects
            // a Windows Forms Control.
            return new System.Windows.Forms.Integration.ElementHost
            {
                BackColor = Color.White,
                Child = TabUI
            };
        }

        /// <summary>
        /// Applies the startup readiness result once, on the UI thread. It then drops the task and
        /// the version string so the result is not applied a second time.
        /// </summary>
        private void SetUpdateReadiness(UpdateState readiness)
        {
            //Keep only the completed and ready flags
            readiness = (UpdateState)((int)readiness & (int)UpdateState.FlagsMask);

            // After masking, only CompletedFlag, ReadyFlag or both can remain, and Undefined shows
            // nothing. For example, ReadyFlag (0x10) passes through unchanged.
            // SetUpdateStateInternal then finds no base state in the low bits and shows the ready
            // info with a balloon, because showBallonTip defaults to null.
            if (readiness != UpdateState.Undefined)
            {
                try
                {
                    SetUpdateStateInternal(readiness, ReadyUpdateVersionString);
                }
                catch (Exception ex)
                {
                    // A failure to update the UI is only logged; the fields below are still
                    // cleared.
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                        "RemoteDeviceAddin.SetUpdateFinishedOrReadyStatus: Error showing update status (" +
                        (readiness == UpdateState.CompletedFlag ? "Finished" :
                            ("Ready for manual start, to " + ReadyUpdateVersionString)) + "): " + ex);
                }
            }

            // Cleared on every path, even when nothing was shown, so the task is released after
            // its single use.
            UpdateReadinessCheck = null;
            ReadyUpdateVersionString = null;
        }

        /// <summary>
        /// Can be called from any thread. It does nothing before the tab exists; otherwise it posts
        /// the change asynchronously to the tab's UI thread.
        /// </summary>
        private void SetOpenDevice(EnumDevices deviceId)
        {
            if (TabUI == null)
                return;
            TabUI.Dispatcher.BeginInvoke(new Action<EnumDevices>(SetOpenDeviceInternal), deviceId);
        }

        private void SetOpenDeviceInternal(EnumDevices deviceId)
        {
            // USB_DEVICE_NONE, which Close passes, clears the open-device display.
            if (deviceId == EnumDevices.USB_DEVICE_NONE)
            {
                TabUI.SetOpenDevice(null, null);
            }
            else
            {
                var deviceInfo = DNDevice.GetDeviceInformation(deviceId);
                // The picture stream is disposed when this block ends, on every path including the
                // early return.
                using (Stream image = DNDevice.GetDevicePictureStream(deviceInfo.SmallPicture))
                {
                    // A device without a picture is shown by name only.
                    if (image == null)
                    {
                        TabUI.SetOpenDevice(deviceInfo.ShortDeviceName, null);
                        return;
                    }
                    try
                    {
                        var imageSource = new System.Windows.Media.Imaging.BitmapImage();
                        imageSource.BeginInit();
                        imageSource.StreamSource = image;
                        // OnLoad makes EndInit decode the whole image at once. This is required
                        // because the stream is disposed at the end of the using block.
                        imageSource.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                        imageSource.EndInit();
                        TabUI.SetOpenDevice(deviceInfo.ShortDeviceName, imageSource);
                    }
                    catch (Exception ex)
                    {
                        // A broken image still shows the device name, just without a picture.
                        Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "RemoteDeviceAddin.SetOpenDevice: " + ex);
                        TabUI.SetOpenDevice(deviceInfo.ShortDeviceName, null);
                    }
                }
            }
        }

        /// <summary>
        /// Thread-safe entry point that posts to the tab's dispatcher. Calls made while no tab
        /// exists are silently dropped, so update states reached before the tab is created are not
        /// shown.
        /// </summary>
        private void SetUpdateState(UpdateState state, string newVersionString, bool? showBallonTip = null)
        {
            if (TabUI == null)
                return;
            TabUI.Dispatcher.BeginInvoke(new Action<UpdateState, string, bool?>(SetUpdateStateInternal), state, newVersionString, showBallonTip);
        }

        /// <summary>
        /// Must run on the tab's UI thread. The low bits select one base state, and the two flag
        /// bits add completion or readiness info. When showBallonTip is true, balloons are allowed
        /// for error and restart states and for the flags; null allows them only for the flags;
        /// false suppresses all. Each balloon shown sets the value to false, so a single call shows
        /// at most one balloon.
        /// </summary>
        private void SetUpdateStateInternal(UpdateState state, string newVersionString, bool? showBallonTip = null)
        {
            // Strips the flag bits so the switch sees only the base state. For example,
            // ErrorOccured | ReadyFlag (0x12) becomes ErrorOccured (0x02). ReadyFlag alone leaves
            // 0, which matches no case and changes nothing here.
            switch (state & ~UpdateState.FlagsMask)
            {
                case UpdateState.InProgress:
                    TabUI.SetUpdateInProgress(newVersionString);
                    break;

                case UpdateState.NeedsRestart:
                    TabUI.SetUpdateNeedsRestart(newVersionString);
                    if (showBallonTip == true)
                    {
                        Channel.UI.ShowBalloonTip(BalloonTipDurationMs,
                            Localization.RemoteDeviceAddin.BalloonTipTitle,
                            Localization.RemoteDeviceAddin.BalloonTipUpdateNeedsRestart,
                            ToolTipIcon.Info, null);
                        showBallonTip = false;
                    }
                    break;

                case UpdateState.ErrorOccured:
                    TabUI.SetUpdateErrorOccured(newVersionString);
                    if (showBallonTip == true)
                    {
                        Channel.UI.ShowBalloonTip(BalloonTipDurationMs,
                            Localization.RemoteDeviceAddin.BalloonTipTitle,
                            Localization.RemoteDeviceAddin.BalloonTipUpdateErrorOccured,
                            ToolTipIcon.Info, null);
                        showBallonTip = false;
                    }
                    break;

                case UpdateState.None:
                    TabUI.HideOngoingUpdateInfo();
                    break;
            }

            // A balloon is shown here unless one was already shown in this call or the caller
            // passed false.
            if (state.HasFlag(UpdateState.CompletedFlag))
            {
                TabUI.ShowUpdateCompleted();
                if (showBallonTip != false)
                {
                    Channel.UI.ShowBalloonTip(BalloonTipDurationMs,
                        Localization.RemoteDeviceAddin.BalloonTipTitle,
                        Localization.RemoteDeviceAddin.BalloonTipUpdateCompleted,
                        ToolTipIcon.Info, null);
                    showBallonTip = false;
                }
            }

            // Example: ErrorOccured | ReadyFlag with showBallonTip true shows the error state and
            // its balloon, which sets the value to false. The ready info below then appears
            // without a second balloon.
            if (state.HasFlag(UpdateState.ReadyFlag))
            {
                TabUI.ShowUpdateReady(newVersionString);
                if (showBallonTip != false)
                {
                    Channel.UI.ShowBalloonTip(BalloonTipDurationMs,
                        Localization.RemoteDeviceAddin.BalloonTipTitle,
                        Localization.RemoteDeviceAddin.BalloonTipUpdateReady,
                        ToolTipIcon.Info, null);
                }
            }
        }

        /// <summary>
        /// The tab raises one event for both log actions. The bool selects opening the file (true)
        /// or revealing it in its folder (false).
        /// </summary>
        private void TabUI_ShowLogFile(object sender, bool openLogFile)
        {
            if (openLogFile)
                OpenLogFile();
            else
                ShowLogFile();
        }

        /// <summary>
        /// The update runs on the thread pool so the UI thread stays responsive.
        /// PerformManualUpdate reports its progress back through SetUpdateState.
        /// </summary>
        private void TabUI_StartUpdate(object sender, EventArgs e)
        {
            Task.Run(PerformManualUpdate);
        }

        /// <summary>
        /// Reads a manifest resource of this assembly into memory and loads the assembly from the
        /// byte array, so no file on disk is needed. Returns null when no resource of that name
        /// exists.
        /// </summary>
        private static Assembly LoadEmbeddedAssembly(string resourceName)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    return null;
                byte[] bytes = new byte[stream.Length];
                stream.Read(bytes, 0, bytes.Length);
                return Assembly.Load(bytes);
            }
        }

        /// <summary>Called by the client to create the tab icon.</summary>
        private Image CreateTabIcon(IUI ui)
        {
            // The icon is disposed once converted. ToBitmap returns a separate Bitmap, and that
            // Bitmap is what the client receives.
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("NorroRa.RDP.Valreria-Icon-whitebg-16x16.ico"))
            using (var icon = new Icon(stream))
                return icon.ToBitmap();
        }

        /// <summary>Called by the client to create the tray icon.</summary>
        private TrayIconDefinition CreateTrayIcon(IUI ui)
        {
            // The Icon is handed to the client inside the definition and is not disposed here;
            // only the resource stream is.
            using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("NorroRa.RDP.Valreria-Icon-whitebg-multi_v3.ico"))
                return new TrayIconDefinition
                { Icon = new Icon(stream), ToolTipText = Localization.RemoteDeviceAddin.TrayIconToolTip };
        }

        /// <summary>
        /// Opens the log file with the application associated with its type. When GetLogFilePath
        /// returns null it has already shown an error box, so nothing more is done.
        /// </summary>
        private void OpenLogFile()
        {
            var logFilePath = GetLogFilePath();
            if (logFilePath == null)
                return;
            if (File.Exists(logFilePath))
            {
                System.Diagnostics.Process.Start(logFilePath);
            }
            else
            {
                MessageBox.Show(Localization.RemoteDeviceAddin.MessageLogFileMissing,
                    Localization.RemoteDeviceAddin.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Reveals the log file in Explorer. If the file is missing it falls back to offering the
        /// folder, and if the folder is missing too it shows a warning.
        /// </summary>
        private void ShowLogFile()
        {
            var logFilePath = GetLogFilePath();
            if (logFilePath == null)
                return;
            if (File.Exists(logFilePath))
            {   //Open containing folder with file selected
                // Explorer's /select switch opens the folder with the file highlighted. The path
                // is quoted so that spaces in it survive.
                System.Diagnostics.Process.Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "explorer.exe"), "/select,\"" + logFilePath + "\"");
                return;
            }

            //Log file missing
            string logDir = Path.GetDirectoryName(logFilePath);
            // An empty or null directory means the path had no folder part, so there is nothing to
            // open.
            if (string.IsNullOrEmpty(logDir) || !Directory.Exists(logDir))
            {   //No folder for the log file either.
                MessageBox.Show(Localization.RemoteDeviceAddin.MessageLogFileMissing,
                    Localization.RemoteDeviceAddin.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //Open folder
            if (DialogResult.OK == MessageBox.Show(
                Localization.RemoteDeviceAddin.MessageLogFileMissingOpeningFolder,
                Localization.RemoteDeviceAddin.MessageBoxTitle,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk))
                System.Diagnostics.Process.Start(logDir); //Open containing folder
        }

        /// <summary>
        /// Returns the current log file path, or null after showing an error box. It switches
        /// logging on if nothing has initialized it yet, so the file can be opened even before any
        /// server command arrived.
        /// </summary>
        private string GetLogFilePath()
        {
            try
            {   //Allow logging, but not post off log files.
                // passOnExceptions is true here, so a failure to set up logging reaches the catch
                // below and is shown to the user. The background callers instead ignore such
                // failures.
                if (LoggingInitialized == Logging.Level.Off)
                    SetLogging(Logging.Level.StartAndEnd, Logging.Level.Basic, Logging.Level.Basic, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Localization.RemoteDeviceAddin.ErrorDeterminingLogFilePath + ex,
                    Localization.RemoteDeviceAddin.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            // Checked separately because SetLogging can return without initializing logging when
            // it found no writable folder.
            var logFilePath = Logging.LogFilePath;
            if (string.IsNullOrEmpty(logFilePath))
            {
                MessageBox.Show(Localization.RemoteDeviceAddin.ErrorDeterminingLogFilePath2,
                    Localization.RemoteDeviceAddin.MessageBoxTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            return logFilePath;
        }

        /// <summary>
        /// Sets the three log levels and chooses the log file location on first use. Exceptions are
        /// swallowed unless passOnExceptions is true. When any level actually changes, it archives
        /// the previous log file once, logs the new state, toggles device tracing, and adds or
        /// removes the unhandled and first-chance exception hooks.
        /// </summary>
        private void SetLogging(Logging.Level logLevel, Logging.Level warningsLogLevel, Logging.Level errorsLogLevel, bool passOnExceptions = false)
        {
            try
            {
                // The previous levels are captured before anything changes, so the change check
                // and the hook toggling below compare old values against new ones.
                var prevLogLevel = Logging.LogLevel;
                var prevWarningsLogLevel = Logging.WarningsLogLevel;
                var prevErrorsLogLevel = Logging.ErrorsLogLevel;

                // LoggingInitialized moves from Off to StartAndEnd after the first successful
                // setup, and to Basic once the old log has been archived. It stays Off after a
                // failed attempt, so the next call tries again.
                if (LoggingInitialized == Logging.Level.Off)
                {   //First time logging was requested: Prepare logging directory first.
                    // An empty Location skips straight to the fallback folder under local
                    // application data.
                    var logDir = Assembly.GetExecutingAssembly().Location;
                    if (!string.IsNullOrEmpty(logDir))
                    {
                        logDir = Path.Combine(Path.GetDirectoryName(logDir), "NorroRa Logs");
                        try
                        {   //Create the folder and test write access with a temporary file
                            Directory.CreateDirectory(logDir);
                            // Creating and then deleting a probe file proves both write and delete
                            // access. Opening it with FileShare.Delete is what lets File.Delete
                            // succeed while the stream is still open.
                            using (FileStream stream = new FileStream(Path.Combine(logDir, "NorroRa.FileAccessTest"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Read | FileShare.Delete))
                                File.Delete(stream.Name);
                        }
                        catch //No file write access or creating the directory... 
                        {   //...fall back to Local AppData, which is almost always writable for the local user
                            logDir = null;
                        }
                    }

                    if (string.IsNullOrEmpty(logDir))
                    {
                        // Unlike the first location, a failure to create this folder is not caught
                        // here. It throws to the outer catch, which leaves LoggingInitialized at
                        // Off.
                        logDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NorroRa Logs");
                        Directory.CreateDirectory(logDir);
                        try
                        {   //Test write access
                            using (FileStream stream = new FileStream(Path.Combine(logDir, "NorroRa.FileAccessTest"), FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.Delete))
                                File.Delete(stream.Name);
                        }
                        catch    //If that fails: Give up.
                        {
                            // Logging stays uninitialized and LoggingInitialized stays Off, so the
                            // next caller tries the setup again.
                            return;
                        }
                    }

                    //Initialize logging:
                    Logging.SetLogging(logDir, "NorroRa.log",
                        logLevel, Logging.Topic.AllAndWarnings, warningsLogLevel, errorsLogLevel);

                    //Everything from the beginning is logged
                    LoggingInitialized = Logging.Level.StartAndEnd;
                }
                else
                {   //Adjust log levels to the levels now requested
                    Logging.SetLogging(null, null,
                        logLevel, Logging.Topic.AllAndWarnings, warningsLogLevel, errorsLogLevel);
                }

                //Only if relevant log levels changed...
                if (Logging.LogLevel != prevLogLevel || Logging.WarningsLogLevel != prevWarningsLogLevel || Logging.ErrorsLogLevel != prevErrorsLogLevel)
                {
                    //Add or remove hooks.
                    if (Logging.ErrorsLogLevel == Logging.Level.Off && prevErrorsLogLevel > Logging.Level.Off)
                        AppDomain.CurrentDomain.UnhandledException -= AppDomain_UnhandledException;
                    // Hooks whose level is being turned off are removed before LogLoggingState
                    // writes, and newly needed hooks are added only after it. Each addition
                    // requires the previous level to have been below its threshold, so a hook is
                    // attached only while its level is active and never twice.
                    if (Logging.WarningsLogLevel < Logging.Level.DetailedTracing && prevWarningsLogLevel >= Logging.Level.DetailedTracing)
                        AppDomain.CurrentDomain.FirstChanceException -= AppDomain_FirstChanceException;

                    // The first level change after initialization renames the earlier log file to
                    // an archive. Later changes skip this because the state has become Basic.
                    if (LoggingInitialized == Logging.Level.StartAndEnd)
                    {
                        var archived = Logging.RenameLogFileToArchive();
                        if (!string.IsNullOrEmpty(archived))
                            Logging.Log(Logging.Level.Off, "Renamed old log file to " + archived);
                        LoggingInitialized = Logging.Level.Basic;
                    }

                    // Logs the active levels with a version prefix and a process-bitness suffix,
                    // for example "; 64-bit" in a 64-bit process.
                    Logging.LogLoggingState("NorroRa " + ClientUpdate.GetNorroRaVersionString() + ": ",
                        ("; " + (Environment.Is64BitProcess ? "64" : "32")) + "-bit");

                    // Device-level tracing follows the errors level: it is on from Tracing upward
                    // and off below it.
                    DNDevice.EnableTracingGlobally = Logging.ErrorsLogLevel >= Logging.Level.Tracing;

                    if (Logging.ErrorsLogLevel != Logging.Level.Off && prevErrorsLogLevel == Logging.Level.Off)
                        AppDomain.CurrentDomain.UnhandledException += AppDomain_UnhandledException;
                    if (Logging.WarningsLogLevel >= Logging.Level.DetailedTracing && prevWarningsLogLevel < Logging.Level.DetailedTracing)
                        AppDomain.CurrentDomain.FirstChanceException += AppDomain_FirstChanceException;
                }
            }
            catch
            {
                if (passOnExceptions)
                    throw;
            }
        }

        /// <summary>
        /// Background startup check for a pending or finished update, run once from Initialize.
        /// GetFinishedOrReadyStatus false maps to ReadyFlag and keeps the target version. True maps
        /// to CompletedFlag and cleans the update folder in the background. Null, or any error
        /// while loading, gives Undefined.
        /// </summary>
        private UpdateState DetermineUpdateReadiness()
        {
            // Logging is set up with default levels here because this can run before any server
            // command has set the levels.
            if (LoggingInitialized == Logging.Level.Off)
                SetLogging(Logging.Level.StartAndEnd, Logging.Level.Basic, Logging.Level.Basic, passOnExceptions: false);

            ClientUpdate curUpdate;
            try
            {
                // No admin retry is allowed in this silent startup check. A null result is treated
                // like an error and yields Undefined.
                curUpdate = ClientUpdate.LoadFromXml(enableRetryAsAdmin: false, xmlPath: null);
                if (curUpdate == null)
                    return UpdateState.Undefined;
            }
            catch
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "RemoteDeviceAddin.DetermineUpdateFinishedOrReadyStatus: Unable to check update status because of error trying to load Update.xml");
                return UpdateState.Undefined;
            }

            bool? updateFinishedOrReady;
            try { updateFinishedOrReady = curUpdate.GetFinishedOrReadyStatus(); }
            catch (Exception ex)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                    "RemoteDeviceAddin.DetermineUpdateFinishedOrReadyStatus: Error checking update status: " + ex);
                return UpdateState.Undefined;
            }

            var readiness = UpdateState.Undefined;
            if (updateFinishedOrReady == false)
            {
                readiness = UpdateState.ReadyFlag;
                ReadyUpdateVersionString = curUpdate.ToVersionString;
            }
            else if (updateFinishedOrReady == true)
            {
                readiness = UpdateState.CompletedFlag;
                // Cleanup is started without waiting, so the readiness result is returned
                // immediately.
                Task.Run((Action)(curUpdate.CleanUpdateDirectory));
            }

            //Switch back to GUI thread to show result
            if (TabUI != null)
                TabUI.Dispatcher.BeginInvoke(new Action<UpdateState>(SetUpdateReadiness), readiness);

            // This return value is what CreateTabControl applies when the task completed before
            // the tab existed. When TabUI already existed, the result was posted above instead.
            return readiness;
        }

        /// <summary>
        /// Runs on the thread pool when the user starts an update from the tab. Unlike the startup
        /// check it allows retrying as admin. It reports InProgress and then either an error or
        /// NeedsRestart, each of the latter with a balloon.
        /// </summary>
        private void PerformManualUpdate()
        {
            if (LoggingInitialized == Logging.Level.Off)
                SetLogging(Logging.Level.StartAndEnd, Logging.Level.Basic, Logging.Level.Basic, passOnExceptions: false);

            ClientUpdate curUpdate = null;
            try { curUpdate = ClientUpdate.LoadFromXml(enableRetryAsAdmin: true, xmlPath: null); }
            catch { }
            if (curUpdate == null)
            {
                Logging.Log(Logging.Level.StartAndEnd, Logging.Topic.RDPDeviceWarning, "RemoteDeviceAddin.PerformManualUpdate: Unable to perform update because unable to load Update.xml");
                // Loading failed. This is shown as an error, but ReadyFlag is kept so the manual
                // start stays offered. The version is unknown, so null is passed.
                SetUpdateState(UpdateState.ErrorOccured | UpdateState.ReadyFlag, null, showBallonTip: true);
                return;
            }

            SetUpdateState(UpdateState.InProgress, curUpdate.ToVersionString);
            var result = curUpdate.Execute();

            // A non-null FilesToDownload after Execute means files are still missing. This is
            // logged here and reported as an error below, unless Execute already reported a
            // failure.
            if (curUpdate.FilesToDownload != null)
                Logging.Log(Logging.Level.StartAndEnd, Logging.Topic.RDPDeviceWarning,
                    "RemoteDeviceAddin.PerformManualUpdate: Update aborted because some files are still missing: " +
                    string.Join(", ", curUpdate.FilesToDownload.Select(file => "\"" + file + "\"")));

            if (result.HasFlag(ClientUpdate.Result.FailureFlag))
            {
                Logging.Log(Logging.Level.StartAndEnd, Logging.Topic.RDPDeviceError,
                    "RemoteDeviceAddin.PerformManualUpdate: Update failed with message: " + curUpdate.ErrorMessage);
                // GetManualUpdateStartPossibleState decides whether the ready indication stays
                // next to the error, that is, whether starting again is offered.
                SetUpdateState(UpdateState.ErrorOccured | GetManualUpdateStartPossibleState(result), curUpdate.ToVersionString, showBallonTip: true);
                return;
            }
            if (curUpdate.FilesToDownload != null)
            {
                SetUpdateState(UpdateState.ErrorOccured, curUpdate.ToVersionString, showBallonTip: true);
                return;
            }

            Logging.Log(Logging.Level.StartAndEnd, Logging.Topic.RDPDevice, "RemoteDeviceAddin.PerformManualUpdate: Update successful, restart pending.");
            SetUpdateState(UpdateState.NeedsRestart, curUpdate.ToVersionString, showBallonTip: true);
        }

        /// <summary>
        /// Returns the <see cref="UpdateState"/> of the start possible indication, to be used after 
        /// failed update attempts, from the state flags set in <paramref name="result"/> (empty state instead of ready if not).
        /// </summary>
        private UpdateState GetManualUpdateStartPossibleState(ClientUpdate.Result result)
        {
            // A failed save of the update file removes the offer to start again, whatever the
            // result code.
            if (result.HasFlag(ClientUpdate.Result.SaveXmlFailedFlag))
                return UpdateState.Undefined;

            // Examples: FailureFlag with UnzipFailed gives Undefined, so only the error shows. A
            // failure whose base code is not listed gives ReadyFlag, so the error shows together
            // with the offer to start again.
            switch (ClientUpdate.WithoutFlags(result))
            {
                case ClientUpdate.Result.Success:
                case ClientUpdate.Result.NeedDownload:
                case ClientUpdate.Result.UnzipFailed:
                case ClientUpdate.Result.ReplaceAndUndoFailed:
                case ClientUpdate.Result.FinishFailed:
                    return UpdateState.Undefined;

                default:
                    return UpdateState.ReadyFlag;
            }
        }


        /// <summary>
        /// Virtual channel content arrived from the server to the client.
        /// </summary>
        /// <param name="dataLength">Length of data just received.</param>
        /// <param name="totalLength">Total amount of data to be expected.</param>
        /// <param name="dataFlags">Data transmission control.</param>
        private void Channel_DataArrived(uint dataLength, uint totalLength, DataParts dataFlags)
        {
            // The timestamp is taken when each chunk arrives, not after parsing. Both the
            // heartbeat deadline and the server-to-client delay reported for OpenDevice therefore
            // use the arrival time.
            var received = DateTime.Now;
            // Any incoming data, not only heartbeat messages, pushes the deadline forward;
            // HeartbeatTimer_Tick closes once the deadline passes. For example, a 1000 ms
            // heartbeat gives a 3000 ms interval, so three silent seconds end the connection.
            HeartbeatTimeout = received + HeartbeatTimeoutInterval;

            // Only the final part schedules processing, and the whole message of totalLength bytes
            // is read from the channel inside that task. Chaining onto ReceiveQueue under the lock
            // runs messages one at a time, in arrival order, on the thread pool. ContinueWith runs
            // whatever the previous task's outcome, so one failed message does not stop later
            // ones.
            if (dataFlags.HasFlag(DataParts.Last))
                lock (ReceiveQueueLock)
                    ReceiveQueue = ReceiveQueue.ContinueWith(t => ProcessReceivedData((int)totalLength, received), TaskScheduler.Default);
        }

        /// <summary>
        /// Reads, parses and dispatches one complete server message. On a read or parse failure, up
        /// to MAX_EXCEPTION_DUMP bytes of the data are logged in Base64 and the message is dropped
        /// without a reply.
        /// </summary>
        private void ProcessReceivedData(int totalBytesReceived, DateTime received)
        {
            if (LoggingInitialized == Logging.Level.Off)
                SetLogging(Logging.Level.StartAndEnd, Logging.Level.Basic, Logging.Level.Basic, passOnExceptions: false);

            // read all data from virtual channel
            byte[] data = new byte[totalBytesReceived];
            int pos = 0;
            // count starts at 1 only so the loop is entered. A later zero-length read means the
            // channel returned no more data and ends the loop early.
            int count = 1;
            int remainingData = totalBytesReceived;
            // Example: for 1000 expected bytes, reads of 600 and 400 finish the loop with pos
            // 1000. Reads of 600 and then 0 stop it at pos 600, which is reported below as a short
            // read.
            while (remainingData > 0 && count != 0)
            {
                count = Channel.Read(data, pos, remainingData);
                remainingData -= count;
                pos += count;
            }
            if (pos < totalBytesReceived)
            {
                // The dump is limited to the bytes actually read, and to at most
                // MAX_EXCEPTION_DUMP of them.
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                    "RemoteDeviceAddin.ProcessReceivedData: Error reading " + totalBytesReceived + " bytes from Virtual Channel: Only " + pos + " bytes were read: " + Misc.FirstBytesToBase64String(data, Math.Min(RemoteDeviceAddin.MAX_EXCEPTION_DUMP, pos)));
                return;
            }

            ServerMessage message;
            try { message = ServerMessage.Parse(data); }
            catch (Exception ex)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                    "RemoteDeviceAddin.ProcessReceivedData: Error parsing ServerMessage (" + Misc.FirstBytesToBase64String(data, MAX_EXCEPTION_DUMP) + ")" + Environment.NewLine + ex);
                return;
            }

            // Each id maps to one handler, which receives the parsed message cast to its concrete
            // type. NIL and ids without a handler are only logged, and nothing is sent back.
            switch (message.MessageId)
            {
                case ServerMessageId.NIL:
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                        "RemoteDeviceAddin.ProcessReceivedData: Received ServerMessageId." + message + " in " + Misc.FirstBytesToBase64String(data, MAX_EXCEPTION_DUMP));
                    break;

                case ServerMessageId.OpenDevice:
                    ProcessOpenDeviceCommand((OpenDeviceCommand)message, received);
                    break;

                case ServerMessageId.CloseDevice:
                    ProcessCloseDeviceCommand((CloseDeviceCommand)message);
                    break;

                case ServerMessageId.Heartbeat:
                    ProcessServerHeartbeat((ServerHeartbeat)message);
                    break;

                case ServerMessageId.SetLEDState:
                    ProcessSetLEDStateCommand((SetLEDStateCommand)message);
                    break;

                case ServerMessageId.SetLEDStateEx:
                    ProcessSetLEDStateExCommand((SetLEDStateExCommand)message);
                    break;

                case ServerMessageId.CleanupAllLED:
                    ProcessCleanupAllLEDCommand((CleanupAllLEDCommand)message);
                    break;

                case ServerMessageId.UpdateClient:
                    ProcessUpdateClientCommand((UpdateClientCommand)message, received);
                    break;

                case ServerMessageId.UpdatedFiles:
                    ProcessUpdatedFilesPackage((UpdatedFilesPackage)message);
                    break;

                case ServerMessageId.InfoExchange:
                    ProcessInfoExchangeCommand((InfoExchangeCommand)message);
                    break;

                case ServerMessageId.AutoDetect:
                    ProcessAutoDetectCommand((AutoDetectCommand)message);
                    break;

                default:
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                        "RemoteDeviceAddin.ProcessReceivedData: Received unknown (or not implemented) ServerMessageId: " + message + " in " + Misc.FirstBytesToBase64String(data, MAX_EXCEPTION_DUMP));
                    break;
            }
        }

        /// <summary>
        /// Handles a server request to open a device. It closes whatever was open, applies the
        /// command's log levels, opens afresh, and always answers with an OpenDeviceResponse; on
        /// failure the device is closed again.
        /// </summary>
        private void ProcessOpenDeviceCommand(OpenDeviceCommand command, DateTime received)
        {
            // Remembered even if opening fails, so a later heartbeat that names a device can
            // reopen it with the same settings.
            LastOpenDeviceCommand = command;

            if (DNDevice != null)
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                    "RemoteDeviceAddin.ProcessOpenDeviceCommand: Closing previously open " + DNDevice.UsedDevice + " because of received OpenDevice command.");

            //Ensure closing any previously open devices and then start fresh:
            Close();
            // Log levels are applied after Close, so the rest of this command is logged at the
            // levels the server asked for.
            SetLogging(command.LogLevels.Normal, command.LogLevels.Warnings, command.LogLevels.Errors);

            if (Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice))
                Logging.Log("RemoteDeviceAddin.ProcessOpenDeviceCommand: Received " + command + ", sent at " + command.Sent + " (server time)");

            DNDevice.EnumErrors openErrors;
            try { openErrors = OpenDevice_internal(command); }
            catch (Exception ex)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                    "RemoteDeviceAddin.ProcessOpenDeviceCommand: Error opening " + command.Device +
                    (command.COMPort == null ? "" : " on " + command.COMPort) + ": " + ex);

                // serverToClient mixes the server's send time with the local arrival time, so it
                // only measures the delay when both clocks agree. Close comes after Send, and its
                // dispatcher shutdown is queued at a lower priority than the send, so the response
                // is still written.
                Send(new OpenDeviceResponse(command.Device, serverToClient: (received - command.Sent),
                    ex.GetType().Name + ": " + ex.Message, EnumDevices.USB_DEVICE_NONE, OpenDeviceResponseFlags.None));
                Close();
                return;
            }

            // ERROR_CANT_OPEN is one flag among several. Other flags in the result do not stop the
            // device from being used.
            if (openErrors.HasFlag(DNDevice.EnumErrors.ERROR_CANT_OPEN))
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                    "RemoteDeviceAddin.ProcessOpenDeviceCommand: Failed to open " + command.Device +
                    (command.COMPort == null ? "" : " with COM port \"" + command.COMPort + "\"") +
                    ": " + openErrors);

                Send(new OpenDeviceResponse(command.Device, serverToClient: (received - command.Sent),
                    OpenDeviceResponseCode.CantOpen));
                Close();
                return;
            }

            // Hooks the device's state events and shows the device in the tab before the reply is
            // sent.
            OnDeviceOpened(command.Device);

            // The flags report which optional interfaces the opened device exposes. For example, a
            // device with an LED controller and state support yields IsLEDDevice |
            // IsStatefulDevice. BypassedSDK is only reported to servers that send a MessageVersion
            // above 0; older servers get NoError.
            Send(new OpenDeviceResponse(command.Device,
                serverToClient: (received - command.Sent),
                flags: (DNDevice.LEDController == null ? 0 : OpenDeviceResponseFlags.IsLEDDevice)
                       | (DNDevice.StatefulDevice == null ? 0 : OpenDeviceResponseFlags.IsStatefulDevice)
                       | (DNDevice.SpMWirelessDevice == null ? 0 : OpenDeviceResponseFlags.IsSpMWirelessDevice)
                       | (DNDevice.SpMDockableDevice == null ? 0 : OpenDeviceResponseFlags.IsSpMDockableDevice),
                deviceOpened: DNDevice.UsedDevice,
                (command.MessageVersion > 0 && openErrors.HasFlag(DNDevice.EnumErrors.BypassedSDK)
                    ? OpenDeviceResponseCode.BypassedSDK : OpenDeviceResponseCode.NoError)));
        }

        /// <summary>
        /// Replaces DNDevice with a new instance, derives the heartbeat settings from the command,
        /// and starts the connection thread before opening. deviceToOpen overrides the command's
        /// device; the heartbeat reopen path uses it.
        /// </summary>
        private DNDevice.EnumErrors OpenDevice_internal(OpenDeviceCommand command, EnumDevices? deviceToOpen = null)
        {
            DNDevice = new DNDevice
            {
                EnableSDK = command.UseSdk,
            };

            // The timeout is three heartbeat periods. For example, HeartBeatMs 500 gives 1500 ms,
            // checked by a timer that ticks every 500 ms.
            HeartbeatTimeoutInterval = TimeSpan.FromMilliseconds(3 * command.HeartBeatMs);
            HeartbeatTimeout = DateTime.Now + HeartbeatTimeoutInterval;
            // The heartbeat timer is only created when this call creates the dispatcher. Both
            // callers call Close first, which clears ConnectionDispatch, so a fresh thread and
            // timer start here.
            EstablishConnectionDispatch(TimeSpan.FromMilliseconds(command.HeartBeatMs));

            // Subscribed before Open, and DNDevice is already assigned, so messages raised while
            // opening are forwarded too.
            DNDevice.DeviceMessageEvent += DNDeviceMessageEvent;

            var deviceIdToOpen = deviceToOpen ?? command.Device;
            if (Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice))
                Logging.Log(string.Format("{0}.{1}: Ready to transmit; opening {2}",
                    nameof(RemoteDeviceAddin), nameof(OpenDevice_internal), deviceIdToOpen));
            return DNDevice.Open(deviceIdToOpen, command.COMPort);
        }

        /// <summary>
        /// Shared by the OpenDevice and heartbeat paths after a successful open. It subscribes to
        /// state updates, shows the device actually used in the tab, and logs when that device
        /// differs from the one requested.
        /// </summary>
        private void OnDeviceOpened(EnumDevices device)
        {
            var statefulDevice = DNDevice.StatefulDevice;
            if (statefulDevice != null)
                statefulDevice.StateUpdated += DeviceStateUpdated;

            SetOpenDevice(DNDevice.UsedDevice);

            if (DNDevice.UsedDevice != device)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                    string.Format("{0}.{1}: {2} opened instead of {3}",
                        nameof(RemoteDeviceAddin), nameof(OnDeviceOpened), DNDevice.UsedDevice, device));
            }
            else if (Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice))
            {
                Logging.Log(string.Format("{0}.{1}: {2} opened",
                    nameof(RemoteDeviceAddin), nameof(OnDeviceOpened), device));
            }
        }

        /// <summary>
        /// Always closes, even when nothing or a different device is open. Only a mismatch is
        /// reported to the server, as a warning that the device was closed.
        /// </summary>
        private void ProcessCloseDeviceCommand(CloseDeviceCommand command)
        {
            if (DNDevice == null)
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                    "RemoteDeviceAddin.ProcessCloseDeviceCommand: Despite no open device: received " + command);
            else if (command.Device != DNDevice.UsedDevice)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                    "RemoteDeviceAddin.ProcessCloseDeviceCommand: " + DNDevice.UsedDevice + " is open; executing received " + command);
                Send(new DeviceErrorNotification(DNDevice.UsedDevice,
                    "Closed device " + DNDevice.UsedDevice + " differs from device in " + command,
                    DeviceErrorFlags.DeviceClosed | DeviceErrorFlags.IsJustAWarning));
            }
            else if (Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice))
                Logging.Log("RemoteDeviceAddin.ProcessCloseDeviceCommand: Received " + command);

            Close();
        }

        /// <summary>
        /// Common checks for LED commands. Returns the LED controller only when a device is open,
        /// matches the device the command names, and supports LEDs. A mismatch is reported to the
        /// server unless the open device is USB_DEVICE_NONE, missing LED support is always reported
        /// as a warning, and no open device is only logged.
        /// </summary>
        private ILEDDevice PreprocessLEDCommand(ServerMessage command, EnumDevices commandDevice)
        {
            if (DNDevice == null)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                    "RemoteDeviceAddin.PreprocessLEDCommand: No device is open: ignoring received " + command);
                return null;
            }
            if (commandDevice != DNDevice.UsedDevice)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                    "RemoteDeviceAddin.PreprocessLEDCommand: " + DNDevice.UsedDevice + " is open; ignoring received " + command);
                if (DNDevice.UsedDevice != EnumDevices.USB_DEVICE_NONE)
                    Send(new DeviceErrorNotification(DNDevice.UsedDevice,
                        "Open device " + DNDevice.UsedDevice + " differs from device in ignored " + command));
                return null;
            }

            var ledController = DNDevice.LEDController;
            if (ledController == null)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                    "RemoteDeviceAddin.PreprocessLEDCommand: Device does not support LED control; ignoring received " + command);
                Send(new DeviceErrorNotification(DNDevice.UsedDevice,
                    "Device does not support LED control; ignoring " + command, DeviceErrorFlags.IsJustAWarning));
                // ledController is null here, so callers skip the command.
                return ledController;
            }

            if (Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice))
                Logging.Log("RemoteDeviceAddin.PreprocessLEDCommand: Received " + command);
            return ledController;
        }

        private void ProcessSetLEDStateCommand(SetLEDStateCommand command)
        {
            var ledController = PreprocessLEDCommand(command, command.Device);
            if (ledController != null)
                ledController.SetLEDState(command.LEDStatus, OperationMode.Neutral);
        }

        private void ProcessSetLEDStateExCommand(SetLEDStateExCommand command)
        {
            var ledController = PreprocessLEDCommand(command, command.Device);
            if (ledController != null)
                ledController.SetLEDStateEx(command.LEDNr, command.Color, command.Mode, OperationMode.Neutral);
        }

        private void ProcessCleanupAllLEDCommand(CleanupAllLEDCommand command)
        {
            var ledController = PreprocessLEDCommand(command, command.Device);
            if (ledController != null)
                ledController.CleanupAllLED();
        }

        /// <summary>
        /// Heartbeats keep the connection alive through Channel_DataArrived, and here they also
        /// resynchronize. When the server reports an open device that differs from the local one,
        /// including when none is open locally, the device is reopened with the last
        /// OpenDeviceCommand's settings. The server is told the outcome through a
        /// DeviceErrorNotification.
        /// </summary>
        private void ProcessServerHeartbeat(ServerHeartbeat heartbeat)
        {
            if (heartbeat.Status == HeartbeatStatus.DeviceOpen
                && heartbeat.OpenDevice != EnumDevices.USB_DEVICE_NONE)
            {
                //Ensure that only one heartbeat at a time re-opens the device
                if (heartbeat.OpenDevice != DNDevice?.UsedDevice
                    && Interlocked.Exchange(ref ProcessingHeartbeatLock, 1) == 0)
                {
                        // Interlocked.Exchange returned 0, so this caller owns the flag. The
                        // finally below resets it on every exit, including the early returns. A
                        // heartbeat arriving in the meantime falls through to the trace log only.
                        try
                        {
                            // Captured before Close clears DNDevice, for use in the messages
                            // below.
                            var previousDevice = DNDevice?.UsedDevice ?? EnumDevices.USB_DEVICE_NONE;

                            if (LastOpenDeviceCommand == null)
                            {
                                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                                    string.Format("{0}.{1}: {2} is open, but received {3}; cannot open {4} because there is no previous OpenDeviceCommand",
                                        nameof(RemoteDeviceAddin), nameof(ProcessServerHeartbeat), previousDevice, heartbeat, heartbeat.OpenDevice));
                                Send(new DeviceErrorNotification(heartbeat.OpenDevice,
                                    $"Device named in {heartbeat} is not open because no {nameof(OpenDeviceCommand)} was received", DeviceErrorFlags.DeviceClosed));
                                return;
                            }

                            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                                string.Format("{0}.{1}: {2} is open, but received {3}; opening {4}",
                                    nameof(RemoteDeviceAddin), nameof(ProcessServerHeartbeat), previousDevice, heartbeat, heartbeat.OpenDevice));
                            // Close also clears ConnectionDispatch, so OpenDevice_internal starts
                            // a fresh connection thread and heartbeat timer.
                            Close();

                            // Reapplies the last open command's log levels, which later update
                            // commands or packages may have changed.
                            SetLogging(LastOpenDeviceCommand.LogLevels.Normal, LastOpenDeviceCommand.LogLevels.Warnings, LastOpenDeviceCommand.LogLevels.Errors);

                            if (LastOpenDeviceCommand.Device != heartbeat.OpenDevice)
                                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                                    string.Format("{0}.{1}: Device being opened, {2}, does not match device from last {3} {4}",
                                        nameof(RemoteDeviceAddin), nameof(ProcessServerHeartbeat), heartbeat.OpenDevice, nameof(OpenDeviceCommand), LastOpenDeviceCommand));

                            DNDevice.EnumErrors openErrors;
                            try { openErrors = OpenDevice_internal(LastOpenDeviceCommand, heartbeat.OpenDevice); }
                            catch (Exception ex)
                            {
                                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                                    string.Format("{0}.{1}: Error opening {2}{3}: {4}",
                                        nameof(RemoteDeviceAddin), nameof(ProcessServerHeartbeat), heartbeat.OpenDevice, LastOpenDeviceCommand.COMPort == null ? "" : " on " + LastOpenDeviceCommand.COMPort, ex));
                                Send(new DeviceErrorNotification(heartbeat.OpenDevice,
                                    (heartbeat.OpenDevice == LastOpenDeviceCommand.Device
                                        ? $"Error re-opening device named in {heartbeat}"
                                        : $"Error opening device named in {heartbeat} which differs from previously opened {LastOpenDeviceCommand.Device}") + ": " + ex.GetType().Name + ": " + ex.Message, DeviceErrorFlags.DeviceClosed));
                                Close();
                                return;
                            }
                            if (openErrors.HasFlag(DNDevice.EnumErrors.ERROR_CANT_OPEN))
                            {
                                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                                    string.Format("{0}.{1}: Failed to open {2}",
                                        nameof(RemoteDeviceAddin), nameof(ProcessServerHeartbeat), heartbeat.OpenDevice) +
                                    (LastOpenDeviceCommand.COMPort == null ? "" : " with COM port \"" + LastOpenDeviceCommand.COMPort + "\"") +
                                    ": " + openErrors);
                                Send(new DeviceErrorNotification(heartbeat.OpenDevice,
                                    heartbeat.OpenDevice == LastOpenDeviceCommand.Device
                                        ? $"Failed to re-open device named in {heartbeat}"
                                        : $"Failed to open device named in {heartbeat} which differs from previously opened {LastOpenDeviceCommand.Device}",
                                    DeviceErrorFlags.DeviceClosed));
                                Close();
                                return;
                            }

                            OnDeviceOpened(heartbeat.OpenDevice);
                            // Even a successful reopen is reported, flagged as only a warning, so
                            // the server learns that the client had diverged.
                            Send(new DeviceErrorNotification(heartbeat.OpenDevice,
                                heartbeat.OpenDevice == LastOpenDeviceCommand.Device
                                    ? $"Re-opened device named in {heartbeat} because it differs from previously open {previousDevice}"
                                    : $"Opened device named in {heartbeat} which differs from previously opened {LastOpenDeviceCommand.Device} as well as from previously open {previousDevice}",
                                DeviceErrorFlags.IsJustAWarning));
                        }
                        finally
                        {
                            Interlocked.Exchange(ref ProcessingHeartbeatLock, 0);
                        }
                    // Reached after the reopen attempt, whatever its outcome, so the trace log
                    // below is skipped.
                    return;
                }
            }

            // Reached for heartbeats that match the open device, that name no device, or that
            // arrive while another reopen is running.
            if (Logging.Log(Logging.Level.DetailedTracing, Logging.Topic.RDPDevice))
                Logging.Log(string.Format("{0}.{1}: Received {2}",
                    nameof(RemoteDeviceAddin), nameof(ProcessServerHeartbeat), heartbeat));
        }

        /// <summary>
        /// Forwards messages raised by the device to the server. The field is copied to a local
        /// first so that a concurrent Close cannot null it between the check and the use.
        /// </summary>
        private void DNDeviceMessageEvent(DNDeviceMessageID Message)
        {
            var dnDevice = DNDevice;
            if (dnDevice == null)
            {   //Should not happen unless events still arrive after the device was closed
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                    "RemoteDeviceAddin.DNDeviceMessageEvent: Ignoring raised event with " + Message + " because no device is open.");
                return;
            }

            if (Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice))
                Logging.Log("RemoteDeviceAddin.DNDeviceMessageEvent: Transmitting " + Message);
            Send(new DeviceMessageNotification(dnDevice.UsedDevice, Message));
        }

        private void DeviceStateUpdated()
        {
            DNDevice dnDevice = DNDevice;
            if (dnDevice == null)
            {   //Should not happen unless events still arrive after the device was closed
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                    "RemoteDeviceAddin.DeviceStateUpdated: Ignoring raised event because no device is open.");
                return;
            }

            // Starts with no members and adds bits per optional interface. For example, a wireless
            // device that is not dockable sends SpMBattery | SpMWireless with both of those
            // statuses filled and no docking status.
            var notification = new DeviceStateNotification(dnDevice.UsedDevice, DeviceStates.None);

            ISpMWirelessDevice spMWireless = dnDevice.SpMWirelessDevice;
            if (spMWireless != null)
            {
                notification.MembersPresent |= DeviceStates.SpMBattery | DeviceStates.SpMWireless;
                notification.SpMBatteryStatus = spMWireless.GetBatteryStatus();
                notification.SpMWirelessStatus = spMWireless.GetWirelessStatus();
            }

            ISpMDockableDevice spMDockable = dnDevice.SpMDockableDevice;
            if (spMDockable != null)
            {
                notification.MembersPresent |= DeviceStates.SpMDocking;
                notification.SpMDockingStatus = spMDockable.GetDockingStatus();
            }

            if (Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice))
                Logging.Log("RemoteDeviceAddin.DeviceStateUpdated: Transmitting " + notification);
            Send(notification);
        }

        /// <summary>
        /// The server asks whether the client is up to date. Any error while building the answer
        /// becomes a timestamped error response and an error state in the tab. A failure to send is
        /// only logged.
        /// </summary>
        private void ProcessUpdateClientCommand(UpdateClientCommand command, DateTime received)
        {
            SetLogging(command.LogLevels.Normal, command.LogLevels.Warnings, command.LogLevels.Errors);

            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice,
                "RemoteDeviceAddin.ProcessUpdateClientCommand: Received " + command);
            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice,
                "RemoteDeviceAddin.ProcessUpdateClientCommand: Own NorroRa version: " + ClientUpdate.GetNorroRaVersionString());

            UpdateClientResponse response;
            try { response = DetermineUpdateClientResponse(command, received); }
            catch (Exception ex)
            {
                DateTime now = DateTime.Now;
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                    "RemoteDeviceAddin.ProcessUpdateClientCommand: " + ex);
                SetUpdateState(UpdateState.ErrorOccured,
                    ClientUpdate.GetNorroRaVersionString(command.NorroRaVersion, command.NorroRaDisplayVersion, command.NorroRaVersionDate));
                response = new UpdateClientResponse(command.UpdateId, now.ToString(RemoteDeviceAddin.detailedLogFileTimestampFormat) + ": " + ex.GetType().Name + ": " + ex.Message);
            }

            try { Send(response); }
            catch (Exception ex)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                    "RemoteDeviceAddin.ProcessUpdateClientCommand: Error sending Response: " + ex);
            }
        }

        /// <summary>
        /// Possible answers are: restart still pending; up to date, which also hides the shown
        /// update info and cleans the update folder; a failure message; restart needed after the
        /// update was applied; or a deduplicated list of the files that are still missing.
        /// </summary>
        private UpdateClientResponse DetermineUpdateClientResponse(UpdateClientCommand command, DateTime received)
        {
            // While an earlier update is still waiting for a restart, nothing new is attempted,
            // and the server is told to restart first.
            if (ClientUpdate.RestartPending)
            {
                var restartRequired = new UpdateClientResponse(command.UpdateId, UpdateClientResponseCode.NeedMstscRestart);
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice,
                    "RemoteDeviceAddin.DetermineUpdateClientResponse: Restart is still pending from previous update, sending " + restartRequired);
                return restartRequired;
            }

            var curUpdate = ClientUpdate.CullUpToDateFiles(command, received);

            if (curUpdate.AllUpToDate)
            {
                var upToDate = new UpdateClientResponse(curUpdate.UpdateId, UpdateClientResponseCode.UpToDate);
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice,
                    "RemoteDeviceAddin.DetermineUpdateClientResponse: All up to date, sending " + upToDate);
                SetUpdateState(UpdateState.None, null);
                curUpdate.CleanUpdateDirectory();
                return upToDate;
            }

            SetUpdateState(UpdateState.InProgress, curUpdate.ToVersionString);

            //Prepare and maybe delete backups, then attempt to execute the update:
            curUpdate.RetryAsAdminEnabled = true;
            curUpdate.DeleteBackups();
            var result = curUpdate.Execute();
            UpdateClientResponse response;

            if (result.HasFlag(ClientUpdate.Result.FailureFlag))
            {
                // No balloon is requested on this server-driven path, unlike in
                // PerformManualUpdate.
                SetUpdateState(UpdateState.ErrorOccured | GetManualUpdateStartPossibleState(result), curUpdate.ToVersionString);
                response = new UpdateClientResponse(curUpdate.UpdateId, curUpdate.ErrorMessage);
            }
            else if (curUpdate.FilesToDownload == null)
            {
                SetUpdateState(UpdateState.NeedsRestart, curUpdate.ToVersionString);
                response = new UpdateClientResponse(curUpdate.UpdateId, UpdateClientResponseCode.NeedMstscRestart);
            }
            else
            {
                // Example: a list containing "a.dll" and "A.DLL" is sent as one entry, because
                // duplicates are removed ignoring case.
                response = new UpdateClientResponse(curUpdate.UpdateId,
                    curUpdate.FilesToDownload.Distinct(StringComparer.OrdinalIgnoreCase).ToArray());
            }

            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice,
                "RemoteDeviceAddin.DetermineUpdateClientResponse: Sending " + response);
            return response;
        }

        /// <summary>
        /// Handles the files the server sent for an update, turning errors into responses the same
        /// way as ProcessUpdateClientCommand. Errors raised after the update was loaded also set
        /// the tab's error state.
        /// </summary>
        private void ProcessUpdatedFilesPackage(UpdatedFilesPackage package)
        {
            SetLogging(package.LogLevels.Normal, package.LogLevels.Warnings, package.LogLevels.Errors);

            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice,
                "RemoteDeviceAddin.ProcessUpdatedFilesPackage: Received " + package);

            UpdateClientResponse response;
            try { response = DetermineUpdatedFilesPackageResponse(package); }
            catch (Exception ex)
            {
                DateTime now = DateTime.Now;
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                    "RemoteDeviceAddin.ProcessUpdatedFilesPackage: " + ex);
                response = new UpdateClientResponse(package.UpdateId, now.ToString(RemoteDeviceAddin.detailedLogFileTimestampFormat) + ": " + ex.GetType().Name + ": " + ex.Message);
            }

            try { Send(response); }
            catch (Exception ex)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                    "RemoteDeviceAddin.ProcessUpdatedFilesPackage: Error sending Response: " + ex);
            }
        }

        /// <summary>
        /// Applies a received zip of updated files. The update comes from memory when one was kept
        /// for this UpdateId; otherwise it is loaded from the saved update file, which must carry
        /// the same id. The zip is then saved as a backup and unpacked. When either step needs
        /// admin rights, the work passes to the updater run as admin, which ends in a restart
        /// request or an error. Otherwise the update is executed here and answered like
        /// DetermineUpdateClientResponse.
        /// </summary>
        private UpdateClientResponse DetermineUpdatedFilesPackageResponse(UpdatedFilesPackage package)
        {
            if (ClientUpdate.RestartPending)
            {
                var restartRequired = new UpdateClientResponse(package.UpdateId, UpdateClientResponseCode.NeedMstscRestart);
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice,
                    "RemoteDeviceAddin.DetermineUpdateClientResponse: Restart is still pending from previous update, sending " + restartRequired);
                return restartRequired;
            }

            var atNextRestart = ClientUpdate.RetrieveUnsavedUpdate(package.UpdateId);
            // True when the update came from memory rather than from the file. This decides below
            // whether the file must be written before handing over to the admin updater.
            bool loadedFromRestart = atNextRestart != null;

            ClientUpdate curUpdate;

            //from running the updater as admin
            if (loadedFromRestart)
                curUpdate = atNextRestart;
            else
            {   //Occurs with the initial UpdatedFiles response: Load from Update.xml
                try { curUpdate = ClientUpdate.LoadFromXml(enableRetryAsAdmin: true, xmlPath: null); }
                catch
                {
                    return new UpdateClientResponse(package.UpdateId, DateTime.Now.ToString(RemoteDeviceAddin.detailedLogFileTimestampFormat) + ": Error loading update progress from Update.xml.");
                }

                // A mismatched id means the package belongs to another update. It is answered with
                // an error showing both ids; for example, package id 42 appears as #2A.
                if (package.UpdateId != curUpdate.UpdateId)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                        "RemoteDeviceAddin.DetermineUpdatedFilesPackageResponse: Ignoring updated files because UpdateId is not #" + curUpdate.UpdateId_XmlValue + ": " + package);
                    return new UpdateClientResponse(package.UpdateId, string.Concat(
                        DateTime.Now.ToString(RemoteDeviceAddin.detailedLogFileTimestampFormat),
                        ": Update aborted because UpdateId #", package.UpdateId.ToString("X"),
                        " differs from Update.xml: #", curUpdate.UpdateId_XmlValue, "."));
                }
            }

            // From here on, any exception sets the tab's error state before it is rethrown to
            // ProcessUpdatedFilesPackage.
            try
            {
                SetUpdateState(UpdateState.InProgress, curUpdate.ToVersionString);

                //Save zip file as backup before unpacking
                string zipFilePath = curUpdate.UpdatedFilesZipFilePath;
                string saveZipWarning = null;
                string saveZipMessage = null;
                // A save error is not fatal: its text is kept in saveZipMessage and appended to
                // the final response. A non-null return value instead means admin rights are
                // needed, as the comment below states.
                try { saveZipWarning = curUpdate.SaveZip(package.ZippedFiles, zipFilePath); }
                catch
                {
                    saveZipMessage = DateTime.Now.ToString(RemoteDeviceAddin.detailedLogFileTimestampFormat) + ": Error saving received zipped files as UpdatedFiles.zip";
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                        "RemoteDeviceAddin.DetermineUpdatedFilesPackageResponse: Error, continuing without saving Zip file.");
                }

                //Saving the zip file requires admin privileges - continue in the updater as admin
                if (saveZipWarning != null)
                {   //Save unzipping operation, before submitting the current update data to the updater application
                    string saveXmlWarning = null;
                    if (loadedFromRestart) //Don't re-save if Update.xml is already the to-be-saved-to update data
                    {
                        try { saveXmlWarning = curUpdate.SaveToXml(); }
                        catch
                        {
                            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                                "RemoteDeviceAddin.DetermineUpdatedFilesPackageResponse: Update failed after failing to save to Update.xml because admin privileges are required to save the received zipped files as UpdatedFiles.zip");
                            SetUpdateState(UpdateState.ErrorOccured, curUpdate.ToVersionString);

                            // The temporary zip path returned by SaveZip is deleted, so no unused
                            // copy is left behind when aborting.
                            try { File.Delete(saveZipWarning); }
                            catch (Exception ex)
                            {
                                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                                    "ClientUpdate.RunUpdaterAsAdmin: Error deleting temporary UpdatedFiles.zip from " + saveZipWarning + ": " + ex);
                            }

                            return new UpdateClientResponse(package.UpdateId, DateTime.Now.ToString(RemoteDeviceAddin.detailedLogFileTimestampFormat) +
                                ": Continuing the update would require administrator privileges but is not supported without having saved the update progress as Update.xml");
                        }
                    }

                    // Both saved paths are handed to the updater. saveXmlWarning stays null when
                    // the file already holds this update.
                    ClientUpdate.Result result = curUpdate.RunUpdaterAsAdmin(ClientUpdate.UpdaterOperation.Unzip, saveXmlWarning, saveZipWarning);
                    UpdateClientResponse response = result.HasFlag(ClientUpdate.Result.FailureFlag)
                        ? new UpdateClientResponse(package.UpdateId, curUpdate.ErrorMessage)
                        : new UpdateClientResponse(package.UpdateId, UpdateClientResponseCode.NeedMstscRestart); //To stop the TabServer.exe since downloading and unzipping files will likely make it consume increasingly much memory

                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice,
                        "RemoteDeviceAddin.DetermineUpdatedFilesPackageResponse after unzipping temporary zip file as admin: Sending " + response);

                    SetUpdateState(result.HasFlag(ClientUpdate.Result.FailureFlag)
                        ? UpdateState.ErrorOccured | GetManualUpdateStartPossibleState(result) : UpdateState.NeedsRestart, curUpdate.ToVersionString);
                    return response;
                }

                //Unpack received files
                string unzipWarning = curUpdate.UnzipReceivedFiles(package.ZippedFiles);

                // unzipWarning has three outcomes. An empty string means admin rights are needed,
                // and null means everything was unpacked. Any other text is a warning that starts
                // the response if the update fails or files are still missing.
                if (unzipWarning == "")
                {   //Unpacking temp files required admin privileges (C:\Windows\, etc.) - restart updater as admin
                    // The admin updater needs the saved zip, so an earlier failed save makes this
                    // path impossible, and it is reported as an error.
                    if (saveZipMessage != null)
                    {
                        Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                            "RemoteDeviceAddin.DetermineUpdatedFilesPackageResponse: Update failed after failing to save Zip file because admin privileges are now required.");
                        SetUpdateState(UpdateState.ErrorOccured, curUpdate.ToVersionString);
                        return new UpdateClientResponse(package.UpdateId, saveZipMessage + Environment.NewLine +
                            DateTime.Now.ToString(RemoteDeviceAddin.detailedLogFileTimestampFormat) + ": Continuing the update would require administrator privileges but is not supported without having saved the received zipped files as UpdatedFiles.zip");
                    }

                    //Save before unzipping since the updater as admin starts only with the info from Update.xml
                    string saveXmlWarning = null;
                    if (loadedFromRestart) //Don't save if Update.xml is already the to-be-saved to update info
                    {
                        try { saveXmlWarning = curUpdate.SaveToXml(); }
                        catch
                        {
                            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                                "RemoteDeviceAddin.DetermineUpdatedFilesPackageResponse: Update failed after failing to save to Update.xml because admin privileges are required to unzip the received files.");
                            SetUpdateState(UpdateState.ErrorOccured, curUpdate.ToVersionString);
                            return new UpdateClientResponse(package.UpdateId, DateTime.Now.ToString(RemoteDeviceAddin.detailedLogFileTimestampFormat) + ": Continuing the update would require administrator privileges but is not supported without having saved the update progress as Update.xml");
                        }
                    }

                    // Unlike the save-zip path, no zip path is passed here, because SaveZip
                    // succeeded without needing admin rights.
                    ClientUpdate.Result result = curUpdate.RunUpdaterAsAdmin(ClientUpdate.UpdaterOperation.Unzip, saveXmlWarning, null);
                    UpdateClientResponse response = result.HasFlag(ClientUpdate.Result.FailureFlag)
                        ? new UpdateClientResponse(package.UpdateId, curUpdate.ErrorMessage)
                        : new UpdateClientResponse(package.UpdateId, UpdateClientResponseCode.NeedMstscRestart); //To stop the TabServer.exe since downloading and unzipping files will likely make it consume increasingly much memory

                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice,
                        "RemoteDeviceAddin.DetermineUpdatedFilesPackageResponse after unzipping as admin: Sending " + response);

                    SetUpdateState(result.HasFlag(ClientUpdate.Result.FailureFlag)
                        ? UpdateState.ErrorOccured | GetManualUpdateStartPossibleState(result) : UpdateState.NeedsRestart, curUpdate.ToVersionString);
                    return response;
                }

                // The backup zip is deleted only after a full unpack, and a failure to delete it
                // is ignored.
                if (unzipWarning == null && saveZipWarning == null)
                {   //All files unzipped: Clean up the zip file
                    if (Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice))
                        Logging.Log("RemoteDeviceAddin.DetermineUpdatedFilesPackageResponse: All files unzipped successfully; deleting \"" + zipFilePath + "\".");
                    try { File.Delete(zipFilePath); }
                    catch { }
                }

                //Complete the update
                ClientUpdate.Result execResult = curUpdate.Execute();
                // Missing files are logged first; they are reported as an error below unless
                // Execute already reported a failure.
                if (curUpdate.FilesToDownload != null)
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                        "RemoteDeviceAddin.DetermineUpdatedFilesPackageResponse: Update aborted because some files are still missing: " +
                        string.Join(", ", curUpdate.FilesToDownload.Select(file => "\"" + file + "\"")));

                UpdateClientResponse response2;
                if (execResult.HasFlag(ClientUpdate.Result.FailureFlag))
                {
                    SetUpdateState(UpdateState.ErrorOccured | GetManualUpdateStartPossibleState(execResult), curUpdate.ToVersionString);
                    response2 = new UpdateClientResponse(package.UpdateId, (unzipWarning == null ? "" : unzipWarning + Environment.NewLine) + curUpdate.ErrorMessage
                        + (saveZipMessage == null ? "" : Environment.NewLine + saveZipMessage));
                }
                else if (curUpdate.FilesToDownload != null)
                {
                    SetUpdateState(UpdateState.ErrorOccured, curUpdate.ToVersionString);
                    // Returns directly, skipping the send log below. Example: with 2 files missing
                    // and no unzip warning the text is "Update aborted because 2 files are still
                    // missing."; with 1 it reads "1 file is".
                    return new UpdateClientResponse(package.UpdateId,
                        (unzipWarning == null ? ("Update aborted because " + curUpdate.FilesToDownload.Count + " file" + (curUpdate.FilesToDownload.Count == 1 ? " is" : "s are") + " still missing.") : unzipWarning)
                        + (saveZipMessage == null ? "" : Environment.NewLine + saveZipMessage));
                }
                else
                {
                    SetUpdateState(UpdateState.NeedsRestart, curUpdate.ToVersionString);
                    response2 = new UpdateClientResponse(package.UpdateId, UpdateClientResponseCode.NeedMstscRestart);
                }

                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice,
                    "RemoteDeviceAddin.DetermineUpdatedFilesPackageResponse: Sending " + response2);
                return response2;
            }
            catch
            {
                // Marks the tab as failed, then rethrows so that the caller builds the error
                // response.
                SetUpdateState(UpdateState.ErrorOccured, curUpdate.ToVersionString);
                throw;
            }
        }

        private void ProcessInfoExchangeCommand(InfoExchangeCommand command)
        {
            if (Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice))
                Logging.Log("RemoteDeviceAddin.ProcessInfoExchangeCommand: Sending answer to received " + command);
            // Echoes the request id so the server can match this answer to its request.
            Send(new InfoExchangeResponse(command.RequestId));
        }

        private void ProcessAutoDetectCommand(AutoDetectCommand command)
        {
            // Detection runs synchronously on the message-processing task, so later messages wait
            // until it finishes. The reported duration is measured around the call.
            DateTime started = DateTime.Now;
            var detector = DNDevice.AutoDetectAll();
            var result = new AutoDetectionResult((DateTime.Now - started), detector.DetectedDevices, detector.DetectedButCantOpen, detector.LfhDetections);
            Logging.Log(Logging.Level.Off, Logging.Topic.RDPDevice, "RemoteDeviceAddin.ProcessAutoDetectCommand: Sending " + result);
            Send(result);
        }


        /// <summary>Sends a message to the server.</summary>
        private void Send(Message message)
        {
            // Serializing and writing run on the connection thread in the order Send was called.
            // If no connection thread exists, one is started without a heartbeat timer.
            EstablishConnectionDispatch().BeginInvoke((Action)delegate
            {
                byte[] bytes = message.PrepareToSend();
                Channel.Write(bytes, 0, bytes.Length);
            });
        }

        /// <summary>
        /// Returns the connection dispatcher, creating it on first use. The new thread's dispatcher
        /// loop runs until Close shuts it down. This call blocks on the event until the thread has
        /// published its dispatcher, so the value returned is never null.
        /// </summary>
        private Dispatcher EstablishConnectionDispatch(TimeSpan? establishHeartbeat = null)
        {
            var connectionDispatch = ConnectionDispatch;
            if (connectionDispatch == null)
            {
                using (ManualResetEventSlim dispatchReady = new ManualResetEventSlim())
                {
                    new Thread(delegate ()
                    {
                        // Dispatcher.CurrentDispatcher creates the dispatcher for the calling
                        // thread, so it must be read on the new thread. That is why the delegate
                        // publishes it.
                        ConnectionDispatch = connectionDispatch = Dispatcher.CurrentDispatcher;
                        dispatchReady.Set();
                        // Blocks the new thread while it processes queued work, until the
                        // dispatcher is shut down.
                        Dispatcher.Run();
                    })
                    { Name = "VirtualChannelSendThread" }.Start();
                    dispatchReady.Wait();
                }
                // The timer is bound to the connection dispatcher, so its ticks run on that thread
                // at Background priority, below queued sends.
                if (establishHeartbeat != null)
                {
                    HeartbeatTimer = new DispatcherTimer(DispatcherPriority.Background, connectionDispatch) { Interval = establishHeartbeat.Value };
                    HeartbeatTimer.Tick += HeartbeatTimer_Tick;
                    HeartbeatTimer.Start();
                }
            }
            return connectionDispatch;
        }

        /// <summary>
        /// Each tick only checks the deadline. Data arriving in time keeps pushing the deadline
        /// forward, so ticks return early until the server goes silent.
        /// </summary>
        private void HeartbeatTimer_Tick(object sender, EventArgs e)
        {
            if (DateTime.Now < HeartbeatTimeout)
                return;

            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
                "RemoteDeviceAddin.HeartbeatTimer_Tick: Heartbeat timeout: Considering server no longer connected.");
            Close();
        }

        /// <summary>'Server has disconnected'.</summary>
        private void Channel_Disconnected(object sender, EventArgs e)
        {
            // Channel disconnection is handled like a heartbeat timeout: log, then Close.
            if (DNDevice != null)
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                    "RemoteDeviceAddin.Channel_Disconnected: Closing " + DNDevice.UsedDevice);
            else
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                    "RemoteDeviceAddin.Channel_Disconnected: Closing.");
            Close();
        }

        /// <summary>
        /// Tears down the connection. Fields are cleared first so that handlers running
        /// concurrently see no device or dispatcher. Then the tab is reset, and the dispatcher is
        /// told to shut down at ApplicationIdle, after sends already queued at higher priority. The
        /// device is disposed last. A second call with nothing open only resets the tab again.
        /// </summary>
        private void Close()
        {
            var connectionDispatch = ConnectionDispatch;
            ConnectionDispatch = null;

            var dnDevice = this.DNDevice;
            this.DNDevice = null;

            SetOpenDevice(EnumDevices.USB_DEVICE_NONE);

            connectionDispatch?.BeginInvokeShutdown(DispatcherPriority.ApplicationIdle);
            dnDevice?.Dispose();
        }

        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        private void AppDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Logging errors are swallowed, so this handler itself never throws.
            try { Logging.Log(Logging.Level.StartAndEnd, Logging.Topic.Error, "<Unhandled>: " + e.ExceptionObject); } catch { }
        }

        [HandleProcessCorruptedStateExceptions, SecurityCritical]
        private void AppDomain_FirstChanceException(object sender, FirstChanceExceptionEventArgs e)
        {   //Ignore exceptions during exception logging.
            // Unsubscribing for the duration keeps exceptions raised inside Logging.Log from
            // re-entering this handler. It resubscribes afterwards.
            AppDomain.CurrentDomain.FirstChanceException -= AppDomain_FirstChanceException;

            try { Logging.Log(Logging.Level.Tracing, Logging.Topic.Warning, "<First Chance, informational>: " + e.Exception); }
            catch { }

            AppDomain.CurrentDomain.FirstChanceException += AppDomain_FirstChanceException;
        }


        // [ DATA ]
        private const int BalloonTipDurationMs = 10000;
        /// <summary>
        /// Upper bound on how many received bytes are written to the log as Base64 for a failed or
        /// unknown message.
        /// </summary>
        private const int MAX_EXCEPTION_DUMP = 768;
        /// <summary>
        /// The escaped separators make the output use literal characters regardless of culture. For
        /// example, a time of 14:05:09 plus 7 ms renders as 14:05:09.007.
        /// </summary>
        private const string detailedLogFileTimestampFormat = @"yyyy\-MM\-dd\ HH\:mm\:ss\.fff";

        /// <summary>
        /// Assigned once in Initialize and used for reads, writes and balloon tips.
        /// </summary>
        private IChannel Channel;

        /// <summary>
        /// Null until the client asks for the tab, and checked before every post to its dispatcher.
        /// </summary>
        private RemoteDeviceAddinTabControl   TabUI;

        private OpenDeviceCommand LastOpenDeviceCommand;

        /// <summary>
        /// Guards the replacement of ReceiveQueue, so two final-part notifications cannot chain
        /// onto the same task.
        /// </summary>
        private readonly object ReceiveQueueLock = new object();
        /// <summary>
        /// Tail of the processing chain. It starts as an already completed task, so the first
        /// message runs immediately.
        /// </summary>
        private Task ReceiveQueue = Task.FromResult(0);

        /// <summary>
        /// The open device, or null after Close. Every open replaces it with a new instance.
        /// </summary>
        private DNDevice DNDevice;

        #region Send and queing
        /// <summary>
        /// Dispatcher of the connection thread. It is null until first needed and again after
        /// Close.
        /// </summary>
        private Dispatcher ConnectionDispatch;
        #endregion Send and queing

        #region Comm. timeout handling
        // This is a substitute for explicit notification of proper disconnect sent from the server: 
        // Since the client may be shutdown or disconnected while the server remains connected, this is how connection links are being cleaned up.
        private DispatcherTimer HeartbeatTimer;
        /// <summary>
        /// Local time after which the server counts as gone. Every received chunk pushes it
        /// forward.
        /// </summary>
        private DateTime HeartbeatTimeout;
        private TimeSpan HeartbeatTimeoutInterval;
        /// <summary>
        /// 0 while no heartbeat-triggered reopen is running and 1 during one; it is only changed
        /// with Interlocked.Exchange.
        /// </summary>
        private int ProcessingHeartbeatLock;
        #endregion Comm. timeout handling
        
        /// <summary>
        /// Logging setup progress: Off until the first successful setup, StartAndEnd until the
        /// previous log is archived, then Basic.
        /// </summary>
        private Logging.Level LoggingInitialized;
        
        /// <summary>
        /// Static and shared by all instances, because the resolve handler that uses it is static.
        /// </summary>
        private static object LoadWPFLock;
        private static Assembly LoadedWPF;
        private static Assembly LoadedWPFEn;

        #region Update state
        /// <summary>Retrieves whether a manual update start is possible or whether the remote device control needs to be restarted first, asynchronously for UI display.</summary>
        private Task<UpdateState> UpdateReadinessCheck;
        /// <summary>The version string of the newest version of NorroRa that is known and being updated to already (if known to be ready to start or begin ready to start the update).</summary>
        private string ReadyUpdateVersionString;
        /// <summary>Separate from for ClientUpdate.UpdateState, because this supports the entire state of the remote device client: Differences intended.</summary>
        private enum UpdateState
        {
            /// <summary>Not yet determined.</summary>
            Undefined       = 0x00,
            /// <summary>Murky whether a manual update start is possible, an update is already in progress, or the device control needs to be restarted first. </summary>
            InProgress      = 0x01,
            /// <summary>An error occured or is known - don't start a new manual update, restart remote device control.</summary>
            ErrorOccured    = 0x02,
            /// <summary>A manual update was started, looks completed, but a restart is pending before a new update can be performed. </summary>
            NeedsRestart    = 0x03,
            /// <summary>OK: Last update finished; or no update was ever started; or a manual update can be started.</summary>
            None            = 0x04,

            /// <summary>Update completed by manual update (bit can be masked from state, so state can both mean that an update was ready AND that it is completed or vice versa).</summary>
            CompletedFlag   = 0x08,
            /// <summary>Update ready for manual start (bit can be masked from state, so state can both mean that an update was ready AND that it is completed or vice versa).</summary>
            ReadyFlag       = 0x10,

            /// <summary>Mask of UpdateState flags to remove for DetermineUpdateFinishedOrReadyStatus(), since only Completed|Ready is valid there.</summary>
            FlagsMask       = CompletedFlag | ReadyFlag,
        }
        #endregion Update state
    }

}
