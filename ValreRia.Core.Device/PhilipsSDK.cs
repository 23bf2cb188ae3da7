/*
 * Connects one configured device model to the SpMikeCtrl SDK. Matching devices report button
 * presses, motion, and wireless, battery and dock status through this program's device interfaces,
 * and accept LED commands. The constructor resolves the model to a DeviceInterfaceDescription and
 * finds the SDK files or extracts them. It then starts a dedicated STA dispatcher thread; on that
 * thread it creates the SDK control, subscribes to its events and adopts matching devices into
 * InstanceStates. Button events become DNDeviceMessageID messages on ThreadMessageEvent, status
 * events update shared properties and raise StateUpdated, and LED requests are queued to the
 * dispatcher thread. Until Close runs, that foreground dispatcher thread keeps running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using PIA.SpMikeCtrl;

namespace ValreRia.Core.Device
{
    /// <summary>
    /// Several physical devices of the same model can be adopted at once, and they share the status
    /// properties below. When the model is unsupported the object stays inert: UsedDevice remains
    /// USB_DEVICE_NONE, no dispatcher exists, and both the LED methods and Close return at once.
    /// </summary>
    internal class PhilipsSDK: ICoreDevice, ILEDDevice, IStatefulDevice, ISpMWirelessDevice, ISpMDockableDevice, ICapsAwareDevice
    {
        /// <summary>
        /// Becomes the requested model only when at least one connected device matched it during
        /// construction. Devices adopted later by the connect handler leave it unchanged.
        /// </summary>
        public EnumDevices UsedDevice { get; set; }

        /// <summary>
        /// Interface is tested first because Leds reads through it, and Interface is null for
        /// unsupported models.
        /// </summary>
        public bool IsLEDDevice => Interface != null && Leds != LedsType.None;
        /// <summary>
        /// True when either capability flag is set; ReadStatuses consults the same two flags to
        /// decide which statuses it queries.
        /// </summary>
        public bool IsStatefulDevice => IsSpMWirelessDevice || IsSpMDockableDevice;
        /// <summary>
        /// ReadStatuses clears this when reading wireless or battery status throws and its
        /// resetCapsOnError argument is true.
        /// </summary>
        public bool IsSpMWirelessDevice { get; private set; }
        /// <summary>
        /// ReadStatuses clears this when reading dock status throws and its resetCapsOnError
        /// argument is true.
        /// </summary>
        public bool IsSpMDockableDevice { get; private set; }

        /// <summary>
        /// Shared by all adopted devices, so the last value read or reported by any of them wins;
        /// SDK values with no mapping leave it unchanged.
        /// </summary>
        public spmWirelessStatus WirelessStatus { get; private set; }

        /// <summary>
        /// Same sharing rule as WirelessStatus: one value for all adopted devices, last writer
        /// wins.
        /// </summary>
        public spmBatteryStatus BatteryStatus { get; private set; }

        /// <summary>
        /// Same sharing rule as WirelessStatus; only the docked and undocked SDK values change it.
        /// </summary>
        public spmDockingStatus DockingStatus { get; private set; }

        /// <summary>
        /// Raised with the translated message only; the SDK event that caused it goes into the log
        /// text and nowhere else.
        /// </summary>
        public event DNDevice.DeviceMessageDelegate ThreadMessageEvent;
        /// <summary>
        /// Raised after a wireless, battery or dock change of an adopted device, once the matching
        /// property has been updated.
        /// </summary>
        public event Action StateUpdated;

        /// <summary>
        /// Set once in the constructor; null when the requested model has no description, which
        /// keeps every device operation from starting.
        /// </summary>
        private readonly DeviceInterfaceDescription Interface;
        /// <summary>
        /// Keys are SDK ids of adopted devices, and membership is what every event handler checks
        /// to drop foreign devices. The value is a DeviceState only for SlideSwitchRSP models and
        /// null otherwise, so code must check Buttons before touching it.
        /// </summary>
        private Dictionary<int, DeviceState> InstanceStates = new Dictionary<int, DeviceState>();

        /// <summary>
        /// Created on the dispatcher thread; the teardown queued by Close deinitializes it and sets
        /// it back to null.
        /// </summary>
        private PIA.SpMikeCtrl.SpeechMikeControl SpMControl;
        /// <summary>
        /// Dispatcher of the dedicated STA thread. Close swaps it to null, after which Dispatch
        /// drops work silently.
        /// </summary>
        private Dispatcher PhilipsDispatch;

        public PhilipsSDK(EnumDevices useDevice)
        {
            // Set before anything else, so an early return or a construction in which no device
            // matches leaves the object reporting no device.
            UsedDevice = EnumDevices.USB_DEVICE_NONE;

            // Unsupported models stop here, before any files are touched or threads are started.
            if ((Interface = GetDeviceInterface(useDevice)) == null)
                return;

            // Reassigned in both loops below, so afterwards it holds the path of the last SDK
            // file. Only its directory is passed to Initialize.
            string manifestPath = null;
            // The three files must be either all present or all absent beside this assembly; a
            // partial set is rejected below.
            string[] sdkFiles = new[] { "SpMikeCtrl.dll", "XPSPLOG.dll", "Philips.SpeechMike.manifest" };

            string dependencyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            var existingFiles = new List<string>(sdkFiles.Length);
            var missingFiles  = new List<string>(sdkFiles.Length);
            {
                // Each quoted name goes into exactly one of the two lists. After the loop,
                // manifestPath is dependencyPath joined with the last name.
                foreach (var fileName in sdkFiles)
                    (File.Exists(manifestPath = Path.Combine(dependencyPath, fileName)) ? existingFiles : missingFiles).Add($"\"{fileName}\"");
            }

            // Example: if only SpMikeCtrl.dll is present, the message says that file exists while
            // the other two do not. The singular or plural wording follows the two counts.
            if (existingFiles.Count > 0 && missingFiles.Count > 0)
                throw new Exception($"Incomplete Philips SDK encountered in {dependencyPath}: " +
                                    $"{(existingFiles.Count == 1 ? $"{existingFiles[0]} exists" : $"{string.Join(", ", existingFiles)} exist")} " +
                                    $"while {(missingFiles.Count == 1 ? $"{missingFiles[0]} does" : $"{string.Join(", ", missingFiles)} do")} not.");
            // With no SDK files beside the assembly, the copies embedded for the current process
            // bitness are extracted into a "NorroRa" subfolder. manifestPath then ends up
            // pointing into that subfolder.
            if (existingFiles.Count == 0)
            {
                var epPath = Path.Combine(dependencyPath, "NorroRa");
                // CreateDirectory does nothing when the folder already exists, so repeated starts
                // reuse it.
                Directory.CreateDirectory(epPath);

                // The choice follows process bitness rather than OS bitness, so a 32-bit process
                // on a 64-bit system extracts the x86 copies.
                string archSegment = Environment.Is64BitProcess ? "x64" : "x86";
                foreach (var fileName in sdkFiles)
                {
                    // Example: a 64-bit process looks up NorroRa.PhilipsSDK.x64.SpMikeCtrl.dll.
                    var manifestResourceName = $"NorroRa.PhilipsSDK.{archSegment}.{fileName}";
                    // A missing resource makes ExtractEmbeddedFile return false and aborts
                    // construction. A locked target whose length differs makes it throw instead.
                    if (!ExtractEmbeddedFile(manifestResourceName, manifestPath = Path.Combine(epPath, fileName)))
                        throw new Exception($"Failed to extract embedded file {manifestResourceName}");
                }
            }

            {
                // The event hands the new thread's dispatcher back to this thread. Wait blocks
                // until PhilipsDispatch is assigned, so the Invoke below never finds it null.
                using var dispatchReady = new ManualResetEventSlim();
                void thread()
                {
                    // CurrentDispatcher creates a dispatcher bound to this new thread on first
                    // access.
                    PhilipsDispatch = Dispatcher.CurrentDispatcher;
                    dispatchReady.Set();
                    // Blocks here, running queued work until a shutdown is requested, either by
                    // Close or by the failure path at the end of the constructor.
                    Dispatcher.Run();
                }
                var thr = new Thread(thread) { Name = "PhilipsDispatch" };
                // SetApartmentState has to precede Start. The SDK control is created and used only
                // through this STA thread.
                thr.SetApartmentState(ApartmentState.STA);
                thr.Start();
                dispatchReady.Wait();
            }

            try
            {
                // Invoke runs the body synchronously on the dispatcher thread and rethrows its
                // exceptions here. A failure while creating or initializing the SDK control
                // therefore reaches the catch below.
                PhilipsDispatch.Invoke(() =>
                {
                    var spmControl = new SpeechMikeControl();
                    SpMControl = spmControl;

                    // Collected only for the trace listing at the end; this enumeration does not
                    // decide which devices are adopted.
                    var others = new List<DeviceInfo>();
                    // EnumerateDevices is called once, and its return value bounds the indexes
                    // read from DeviceInfo.
                    for (int enumeratorIndex = spmControl.EnumerateDevices(), devIndex = 0; devIndex < enumeratorIndex; devIndex++)
                    {
                        var di = spmControl.DeviceInfo[devIndex];
                        // Devices reporting LFH number 7700 are left out of the logged list.
                        if (di.LFHNumber != 7700)
                            others.Add(new DeviceInfo(
                                    di.DeviceId, di.LFHNumber, di.LFHSerialNumber,
                                    di.FirmwareVersion.ToString()));
                    }

                    // Every handler attached here first checks InstanceStates, so events of
                    // devices this model did not adopt are dropped.
                    SpMControl.SPMEventDeviceConnected += SpMControl_SPMEventDeviceConnected;
                    SpMControl.SPMEventDeviceDisconnected += SpMControl_SPMEventDeviceDisconnected;

                    SpMControl.SPMEventButton += SpMControl_SPMEventButton;
                    SpMControl.SPMEventWirelessStatusChanged += SpMControl_SPMEventWirelessStatusChanged;
                    SpMControl.SPMEventBatteryStatusChanged += SpMControl_SPMEventBatteryStatusChanged;
                    SpMControl.SPMEventDockStatusChanged += SpMControl_SPMEventDockStatusChanged;
                    SpMControl.SPMEventMotionControl += SpMControl_SPMEventMotionControl;

                    // Points the SDK at the folder that holds the three files: either the assembly
                    // folder or the extracted subfolder.
                    SpMControl.Initialize(Path.GetDirectoryName(manifestPath));

                    // Adoption walks SpMDevicesIds after Initialize, not the earlier enumeration.
                    // Each id has its own try, so a failing query skips only that device.
                    foreach (var deviceId in SpMControl.SpMDevicesIds)
                    {
                        try
                        {
                            var dev = SpMControl.get_DeviceInfoFromId(deviceId);
                            // Only devices with the interface's fixed DeviceId, or else an LFH
                            // number in its filter, are adopted. UsedDevice stays USB_DEVICE_NONE
                            // until at least one matches.
                            if (!IsInterfaceDevice(deviceId, dev.LFHNumber))
                                continue;
                            UsedDevice = useDevice;
                            // Add throws on a duplicate id; the catch below logs that and skips
                            // the device.
                            InstanceStates.Add(deviceId, Interface.Buttons == ButtonEventsStyle.SlideSwitchRSP ? new DeviceState() : null);
                            // Reads the shared statuses from this device. With several adopted
                            // devices, the one read last determines the values.
                            ReadStatuses(dev);

                            if (IsLEDDevice)
                            {
                                try
                                {
                                    // Starts the adopted device with all LEDs off. A failure is
                                    // logged, but the device stays adopted.
                                    ClearLeds();
                                }
                                catch (Exception ex)
                                {
                                    Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.init: Error setting blue light blink: {ex}");
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.init: Error querying SpM device {deviceId}: {ex}");
                        }
                    }
                    // The listing is built only when tracing is on for this topic. It shows the
                    // enumerated devices, then each adopted id with its LFH number and serial, or
                    // null if the SDK no longer knows that id.
                    if (Logging.Log(Logging.Level.Tracing, Logging.Topic.SDKDevice))
                        Logging.Log($"PhilipsSDK.init: Available SpM devices and what to make of them{Logging.Separator}" +
                            $"{Logging.Detailed.List(lines => { foreach (var o in others) lines.Add($"{o.DeviceId}: LFH{o.LFHNumber}, {o.Firmware}{(string.IsNullOrWhiteSpace(o.Serial) ? "" : $" ({o.Serial})")}"); })}{Logging.Separator}" +
                            $"{Logging.Simple.List(devices => { foreach (var kvp in InstanceStates) devices.Add($"{kvp.Key}: {(SpMControl.get_DeviceInfoFromId(kvp.Key) is CSpmDeviceInfo di ? $"LFH{di.LFHNumber}{(string.IsNullOrEmpty(di.LFHSerialNumber) ? "" : $", {di.LFHSerialNumber}")}" : "null")}"); })}");
                });
            }
            catch
            {
                // Stops the dispatcher thread and clears the field before rethrowing, so a later
                // Close or Dispatch on this object does nothing.
                PhilipsDispatch.BeginInvokeShutdown(DispatcherPriority.Normal);
                PhilipsDispatch = null;
                throw;
            }
        }

        /// <summary>
        /// Only the first call does work: Interlocked.Exchange hands the dispatcher to exactly one
        /// caller and leaves null for the rest. This includes objects of unsupported models, where
        /// the dispatcher was never set.
        /// </summary>
        public void Close()
        {
            var dispatch = Interlocked.Exchange(ref PhilipsDispatch, null);
            if (dispatch == null)
                return;
            if (Logging.Log(Logging.Level.DetailedTracing, Logging.Topic.SDKDevice))
                Logging.Log($"PhilipsSDK.Close: PhilipsDispatch{(dispatch == null ? "=" : "!")}=null SpMControl{(SpMControl == null ? "=" : "!")}=null");
            // SpMControl is only read here on the calling thread; the LED and SDK teardown itself
            // is queued to the thread that owns the control.
            if (SpMControl != null)
            {
                try
                {
                    // BeginInvoke queues at Normal priority, the same priority as the shutdown
                    // request below. The teardown is therefore queued first and runs before the
                    // dispatcher stops.
                    dispatch.BeginInvoke(new Action(() =>
                    {
                        // LEDs are cleared before Deinitialize because they are set through
                        // SpMControl.
                        if (IsLEDDevice)
                        {
                            try
                            {
                                ClearLeds();
                            }
                            catch (Exception e2)
                            {
                                Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.Close: Error clearing LEDs: {e2}");
                            }
                        }

                        try
                        {
                            // Kept in its own try so that a failure while clearing LEDs does not
                            // prevent deinitialization.
                            SpMControl.Deinitialize();
                        }
                        catch (Exception e2)
                        {
                            Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.Close: Error deinitializing SDK: {e2}");
                        }
                        // Cleared on the dispatcher thread, after the teardown has run.
                        SpMControl = null;
                    }));
                }
                catch (Exception e1)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.Close: Error invoking Philips dispatch: {e1}");
                }
            }
            try
            {
                // Requested whether or not a teardown was queued; the thread then leaves
                // Dispatcher.Run and ends.
                dispatch.BeginInvokeShutdown(DispatcherPriority.Normal);
            }
            catch (Exception e1)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.Close: Error shutting down Philips dispatch: {e1}");
            }
        }

        /// <summary>
        /// Returns at once for models without LEDs. Otherwise the change is queued on the
        /// dispatcher thread, so it runs later and its errors are only logged. Because SetLedState
        /// clears all LEDs first, Record and Insert indications replace each other instead of
        /// combining; statuses not listed below do nothing.
        /// </summary>
        public void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            if (!IsLEDDevice)
                return;
            Dispatch(() =>
            {
                try
                {
                    switch (LEDStatus)
                    {
                        case EnumLEDStatus.LEDRecordON:
                            // Example on a SpeechMike LED type: LEDRecordON clears all LEDs, then
                            // turns red on for LED 1 and also for LED 0.
                            SetLedState(1, EnumLEDColor.LEDRed, EnumLEDMode.LEDOn);
                            break;
                        case EnumLEDStatus.LEDRecordOFF:
                            SetLedState(1, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
                            break;
                        case EnumLEDStatus.LEDRecordBLINK:
                            SetLedState(1, EnumLEDColor.LEDRed, EnumLEDMode.LEDblinkFast);
                            break;
                        case EnumLEDStatus.LEDInsertON:
                            // Orange on LED 2; on SpeechMike LED types LED 1 gets the same orange,
                            // while DPM picks both indexes by color regardless of the number.
                            SetLedState(2, EnumLEDColor.LEDOrange, EnumLEDMode.LEDOn);
                            break;
                        case EnumLEDStatus.LEDInsertOFF:
                            SetLedState(2, EnumLEDColor.LEDOrange, EnumLEDMode.LEDOff);
                            break;
                        case EnumLEDStatus.LEDInsertBLINK:
                            SetLedState(2, EnumLEDColor.LEDOrange, EnumLEDMode.LEDblinkFast);
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception e)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.SetLEDState({LEDStatus}: {e}");
                }
            });
        }

        /// <summary>
        /// Applies one LED setting without clearing the others first. LEDNr is honored for
        /// SpeechMike and SpeechMike1 LED types; DPM chooses its indexes by color.
        /// </summary>
        public void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            if (!IsLEDDevice)
                return;
            Dispatch(() =>
            {
                try
                {
                    SetLeds(LEDNr, Color, Mode);
                }
                catch (Exception e)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.SetLEDStateEx({LEDNr}, {Color}, {Mode}): {e}");
                }
            });
        }

        /// <summary>
        /// Targets LED 0 with the given color.
        /// </summary>
        public void SetLEDStateEx(EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral) => SetLEDStateEx(0, Color, Mode);
        /// <summary>
        /// Applies the mode to every color of one LED. On DPM that sets both indexes; on
        /// SpeechMike1 it sets the red LED.
        /// </summary>
        public void SetLEDStateEx(byte LEDNr, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral) => SetLEDStateEx(LEDNr, EnumLEDColor.LEDAllColors, Mode);

        /// <summary>
        /// Queues ClearLeds, which sends one all-off command to each target device.
        /// </summary>
        public void CleanupAllLED()
        {
            if (!IsLEDDevice)
                return;
            Dispatch(() =>
            {
                try
                {
                    ClearLeds();
                }
                catch (Exception e)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.CleanupAllLED: {e}");
                }
            });
        }

        /// <summary>
        /// These return cached values kept current by ReadStatuses and the status events; they do
        /// not query the SDK.
        /// </summary>
        public spmBatteryStatus GetBatteryStatus() => BatteryStatus;
        public spmWirelessStatus GetWirelessStatus() => WirelessStatus;
        public spmDockingStatus GetDockingStatus() => DockingStatus;

        /// <summary>
        /// True exactly when GetDeviceInterface knows the model. Probing an unknown model also
        /// writes the warning logged there.
        /// </summary>
        public static bool Supports(EnumDevices device) => GetDeviceInterface(device) != null;

        /// <summary>
        /// Produces one of two kinds of description. Models with a fixed spmDeviceID are matched
        /// against, and addressed by, that SDK device id. Models built from LFH numbers have no
        /// DeviceId and are matched by LFH number. Several EnumDevices values may share one
        /// description; for example, both the LFH210 and LFH2210 values resolve to the LFH6220 id.
        /// </summary>
        private static DeviceInterfaceDescription GetDeviceInterface(EnumDevices device)
        {
            switch (device)
            {
                case EnumDevices.USB_DEVICE_PHILIPS_LFH210_FS_A:
                case EnumDevices.USB_DEVICE_PHILIPS_LFH2210_FS_A:
                    return MakeDeviceInterface(spmDeviceID.spmFootControlLFH6220, LedsType.None, ButtonEventsStyle.FootControl);

                case EnumDevices.USB_DEVICE_PHILIPS_LFH2310_FS:
                case EnumDevices.USB_DEVICE_PHILIPS_ACC2310_FS:
                case EnumDevices.USB_DEVICE_PHILIPS_LFH6212_FS:
                    return MakeDeviceInterface(spmDeviceID.spmFootControlLFH6212, LedsType.None, ButtonEventsStyle.FootControl);
                case EnumDevices.USB_DEVICE_PHILIPS_ACC2320_FS:
                    // Same SDK id as the entries above, but with FfRewSwapped, so the button
                    // handler exchanges its fast-forward and rewind events.
                    return MakeDeviceInterface(spmDeviceID.spmFootControlLFH6212, LedsType.None, ButtonEventsStyle.FootControl, quirks: Quirk.FfRewSwapped);

                case EnumDevices.USB_DEVICE_PHILIPS_LFH2330_FS:
                case EnumDevices.USB_DEVICE_PHILIPS_ACC2330_FS:
                    return MakeDeviceInterface(spmDeviceID.spmFootControlLFH2330, LedsType.None, ButtonEventsStyle.FootControl, quirks: Quirk.FfRewSwapped);

                case EnumDevices.USB_DEVICE_PHILIPS_DPM6000:
                    // LFH-number filter only: defaults to DPM LED mapping and Plain buttons.
                    return MakeDeviceInterface(6000);
                case EnumDevices.USB_DEVICE_PHILIPS_DPM7000:
                    return MakeDeviceInterface(ButtonEventsStyle.SlideSwitchRSP, 7000);
                case EnumDevices.USB_DEVICE_PHILIPS_DPM7200:
                    return MakeDeviceInterface(ButtonEventsStyle.SlideSwitchPS, 7200);
                case EnumDevices.USB_DEVICE_PHILIPS_DPM8000:
                    return MakeDeviceInterface(ButtonEventsStyle.SlideSwitchRSP, 8000);
                case EnumDevices.USB_DEVICE_PHILIPS_DPM8200:
                case EnumDevices.USB_DEVICE_PHILIPS_DPM8300:
                    // A description can list several LFH numbers; a device reporting any of them
                    // is adopted.
                    return MakeDeviceInterface(ButtonEventsStyle.SlideSwitchPS, 8200, 8300);
                case EnumDevices.USB_DEVICE_PHILIPS_DPM8500:
                    return MakeDeviceInterface(ButtonEventsStyle.SlideSwitchRSP, 8500);
                case EnumDevices.USB_DEVICE_PHILIPS_DPM9400:
                    return MakeDeviceInterface(ButtonEventsStyle.SlideSwitchPS, 9400);
                case EnumDevices.USB_DEVICE_PHILIPS_DPM9450:
                    return MakeDeviceInterface(ButtonEventsStyle.SlideSwitchPS, 9450);
                case EnumDevices.USB_DEVICE_PHILIPS_DPM9450_52:
                    // This value is matched by LFH number 9451, not 9450.
                    return MakeDeviceInterface(ButtonEventsStyle.SlideSwitchRSP, 9451);
                case EnumDevices.USB_DEVICE_PHILIPS_DPM9500:
                    return MakeDeviceInterface(ButtonEventsStyle.SlideSwitchRSP, 9500);
                case EnumDevices.USB_DEVICE_PHILIPS_DPM9520:
                    return MakeDeviceInterface(ButtonEventsStyle.SlideSwitchPS, 9520);
                case EnumDevices.USB_DEVICE_PHILIPS_DPM9600:
                    return MakeDeviceInterface(ButtonEventsStyle.SlideSwitchRSP, 9600);
                case EnumDevices.USB_DEVICE_PHILIPS_DPM9620:
                    return MakeDeviceInterface(ButtonEventsStyle.SlideSwitchPS, 9620);

                case EnumDevices.USB_DEVICE_PHILIPS_SPEECH_ONE:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechOne6000);

                case EnumDevices.USB_DEVICE_SPEECHMIKE_3200:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikeIII3200);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_3210:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikeIII3210, ButtonEventsStyle.SlideSwitchRSP);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_3220:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikeIII3220, ButtonEventsStyle.SlideSwitchPS);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_3300:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikeIII3300);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_3310:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikeIII3310, ButtonEventsStyle.SlideSwitchRSP);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_3500:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikePremium3500);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_3510:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikePremium3510, ButtonEventsStyle.SlideSwitchRSP);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_3520:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikePremium3520, ButtonEventsStyle.SlideSwitchPS);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_3610:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikePremium3610, ButtonEventsStyle.SlideSwitchRSP);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_3700:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikePremiumTouch3700);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_3710:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikePremiumTouch3710, ButtonEventsStyle.SlideSwitchRSP);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_3800:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikePremiumTouch3800);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_3810:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikePremiumTouch3810, ButtonEventsStyle.SlideSwitchRSP);

                case EnumDevices.USB_DEVICE_SPEECHMIKE_5260:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMike2LFH5260, ButtonEventsStyle.SlideSwitchPS);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_5262:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMike2LFH5262, ButtonEventsStyle.SlideSwitchRSP);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_5272:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMike2LFH5272, ButtonEventsStyle.SlideSwitchRSP);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_5274:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMike2LFH5274);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_5276:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMike2LFH5276);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_5282:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMike2LFH5282, ButtonEventsStyle.SlideSwitchRSP);

                case EnumDevices.USB_DEVICE_SPEECHMIKE_6264:
                    // LedsType.SpeechMike1 sends every LED request as red only.
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikeClassicLFH6264, LedsType.SpeechMike1, ButtonEventsStyle.SlideSwitchPS);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_6274:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikeLFH6274, LedsType.SpeechMike1);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_6284:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikeLFH6284, LedsType.SpeechMike1);

                case EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3000:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikeAir3000);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3010:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikeAir3010, ButtonEventsStyle.SlideSwitchRSP);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3020:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikeAir3020, ButtonEventsStyle.SlideSwitchPS);

                case EnumDevices.USB_DEVICE_SPEECHMIKE_SMP4000:
                    return MakeDeviceInterface(spmDeviceID.spmSpeechMikePremiumAir4000);
                case EnumDevices.USB_DEVICE_SPEECHMIKE_SMP4010:
                    // Matched by LFH number but mapped with SpeechMike LEDs instead of the DPM
                    // default.
                    return MakeDeviceInterface(LedsType.SpeechMike, ButtonEventsStyle.SlideSwitchRSP, 4010);

                default:
                    // Returning null here makes Supports false and makes the constructor stop at
                    // its first check.
                    Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceWarning, $"PhilipsSDK.GetDeviceInterface called for not supported or non-Philips device {device}");
                    return null;
            }
        }

        /// <summary>
        /// The spmDeviceID overloads default to SpeechMike LEDs and set an empty LFH filter, so
        /// LfhNumberFilter is never null.
        /// </summary>
        private static DeviceInterfaceDescription MakeDeviceInterface(spmDeviceID deviceId,
            ButtonEventsStyle buttons = ButtonEventsStyle.Plain, Quirk quirks = Quirk.None) => MakeDeviceInterface(deviceId, LedsType.SpeechMike, buttons, quirks);
        private static DeviceInterfaceDescription MakeDeviceInterface(spmDeviceID deviceId,
            LedsType leds, ButtonEventsStyle buttons = ButtonEventsStyle.Plain, Quirk quirks = Quirk.None)
            => new DeviceInterfaceDescription { Leds = leds, Buttons = buttons, Quirks = quirks, DeviceId = deviceId, LfhNumberFilter = new HashSet<int>() };
        /// <summary>
        /// The LFH-number overloads default to DPM LEDs, Plain buttons and no quirks. They leave
        /// DeviceId null, which sends IsInterfaceDevice and SetLeds down their LFH paths.
        /// </summary>
        private static DeviceInterfaceDescription MakeDeviceInterface(params int[] lfhNumbers) => MakeDeviceInterface(LedsType.DPM, ButtonEventsStyle.Plain, Quirk.None, lfhNumbers);
        private static DeviceInterfaceDescription MakeDeviceInterface(LedsType leds, params int[] lfhNumbers) => MakeDeviceInterface(leds, ButtonEventsStyle.Plain, Quirk.None, lfhNumbers);
        private static DeviceInterfaceDescription MakeDeviceInterface(ButtonEventsStyle buttons, params int[] lfhNumbers) => MakeDeviceInterface(LedsType.DPM, buttons, Quirk.None, lfhNumbers);
        private static DeviceInterfaceDescription MakeDeviceInterface(Quirk quirks, params int[] lfhNumbers) => MakeDeviceInterface(LedsType.DPM, ButtonEventsStyle.Plain, quirks, lfhNumbers);
        private static DeviceInterfaceDescription MakeDeviceInterface(LedsType leds, ButtonEventsStyle buttons, params int[] lfhNumbers)
            => MakeDeviceInterface(leds, buttons, Quirk.None, lfhNumbers);
        private static DeviceInterfaceDescription MakeDeviceInterface(LedsType leds, Quirk quirks, params int[] lfhNumbers)
            => MakeDeviceInterface(leds, ButtonEventsStyle.Plain, quirks, lfhNumbers);
        private static DeviceInterfaceDescription MakeDeviceInterface(ButtonEventsStyle buttons, Quirk quirks, params int[] lfhNumbers)
            => MakeDeviceInterface(LedsType.DPM, buttons, quirks, lfhNumbers);
        private static DeviceInterfaceDescription MakeDeviceInterface(LedsType leds, ButtonEventsStyle buttons, Quirk quirks, params int[] lfhNumbers)
            => new DeviceInterfaceDescription { Leds = leds, Buttons = buttons, Quirks = quirks, LfhNumberFilter = new HashSet<int>(lfhNumbers) };

        /// <summary>
        /// Returns false only when the resource is missing. An existing target is deleted and
        /// written again. If the delete is refused with UnauthorizedAccessException, the file is
        /// kept when its length equals the resource's, and the exception is rethrown otherwise.
        /// Other I/O errors propagate to the constructor.
        /// </summary>
        private bool ExtractEmbeddedFile(string resourceName, string targetFilePath)
        {
            using (var resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                if (resourceStream == null)
                    return false;

                var fi = new FileInfo(targetFilePath);
                if (fi.Exists)
                    try
                    {
                        fi.Delete();
                    }
                    catch (UnauthorizedAccessException) // in case this is the process that's reading the file
                    {
                        // Ok, do NOT overwrite because we're trying to read while that supposed process is running. Thus, it is probably ourselves executing.

                        // Fail if file differs in size anyway as then even a restart wouldn't help
                        if (fi.Length != resourceStream.Length)
                            throw;

                        return true;
                    }

                // FileMode.Create truncates any file that is still present; FileShare.Read lets
                // other readers open it during the copy.
                using (var targetStream = new FileStream(targetFilePath, FileMode.Create, FileAccess.Write, FileShare.Read))
                    resourceStream.CopyTo(targetStream);

                // Reached only after a fresh copy; a kept locked file returns earlier without this
                // log line.
                Logging.Log(Logging.Level.Tracing, Logging.Topic.SDKDevice, $"PhilipsSDK.ExtractEmbeddedFile: extracted to {targetFilePath}");
                return true;
            }
        }

        /// <summary>
        /// Queries only the statuses that the capability flags allow. With resetCapsOnError, a
        /// failed read clears that capability so later calls skip it; without it, the error is
        /// logged and the flag stays set. The constructor and the connect handler both call it with
        /// the default false.
        /// </summary>
        private void ReadStatuses(ISpmDeviceInfo deviceInfo, bool resetCapsOnError = false)
        {
            if (IsSpMWirelessDevice)
            {
                try
                {
                    // Wireless and battery share one try, so if the wireless read throws, battery
                    // is not read either.
                    SetWirelessStatus(deviceInfo.WirelessStatus);
                    SetBatteryStatus(deviceInfo.BatteryStatus);
                }
                catch (Exception ex)
                {
                    if (resetCapsOnError)
                    {
                        if (Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError))
                            Logging.Log($"PhilipsSDK.ReadStatuses: Marking device as not Wireless because of error: {(Logging.LogLevel == Logging.Level.DetailedTracing ? ex.ToString() : ToOneLine(ex))}");
                        IsSpMWirelessDevice = false;
                    }
                    else
                         Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.ReadStatuses: Error querying status of Wireless device: {ex}");
                }
            }
            // Checked independently, so a failed wireless read does not stop the dock read.
            if (IsSpMDockableDevice)
            {
                try
                {
                    SetDockStatus(deviceInfo.DockStatus);
                }
                catch (Exception ex)
                {
                    if (resetCapsOnError)
                    {
                        if (Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError))
                            Logging.Log($"PhilipsSDK.ReadStatuses: Marking device as not Dockable because of error: {(Logging.LogLevel == Logging.Level.DetailedTracing ? ex.ToString() : ToOneLine(ex))}");
                        IsSpMDockableDevice = false;
                    }
                    else
                        Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.ReadStatuses: Error querying status of Dockable device: {ex}");
                }
            }
        }

        /// <summary>
        /// Formats an exception chain on one line as type name, HResult in hex when nonzero, and
        /// message, nesting each inner exception in angle brackets. Shape: OuterType (0xHRESULT):
        /// outer message &lt;InnerType: inner message&gt;.
        /// </summary>
        private string ToOneLine(Exception ex) => ToOneLine(ex, new StringBuilder()).ToString();
        private StringBuilder ToOneLine(Exception ex, StringBuilder sb)
        {
            if (ex == null)
                return sb;

            sb.Append(ex.GetType().Name);
            // Formatted as unsigned hex, so a negative HResult prints as eight digits.
            if (ex.HResult != 0)
                sb.Append(" (0x").Append(ex.HResult.ToString("X")).Append(")");

            // Blank messages are left out, together with their colon.
            if (!string.IsNullOrWhiteSpace(ex.Message))
                sb.Append(": ").Append(ex.Message);

            if (ex.InnerException != null)
                ToOneLine(ex.InnerException, sb.Append(" <")).Append(">");

            return sb;
        }

        /// <summary>
        /// Maps the SDK enum to this program's enum of the same name; values not listed leave
        /// WirelessStatus as it was.
        /// </summary>
        private void SetWirelessStatus(PIA.SpMikeCtrl.spmWirelessStatus status)
        {
            switch (status)
            {
                case PIA.SpMikeCtrl.spmWirelessStatus.spmWirelessStatusInRange:
                    WirelessStatus = spmWirelessStatus.InRange;
                    break;
                case PIA.SpMikeCtrl.spmWirelessStatus.spmWirelessStatusOutOfRange:
                    WirelessStatus = spmWirelessStatus.OutOfRange;
                    break;
            }
        }

        /// <summary>
        /// Four SDK values are mapped; any other leaves BatteryStatus unchanged.
        /// </summary>
        private void SetBatteryStatus(PIA.SpMikeCtrl.spmBatteryStatus status)
        {
            switch (status)
            {
                case PIA.SpMikeCtrl.spmBatteryStatus.spmBatteryStatusHigh:
                    BatteryStatus = spmBatteryStatus.High;
                    break;
                case PIA.SpMikeCtrl.spmBatteryStatus.spmBatteryStatusMedium:
                    BatteryStatus = spmBatteryStatus.Medium;
                    break;
                case PIA.SpMikeCtrl.spmBatteryStatus.spmBatteryStatusLow:
                    BatteryStatus = spmBatteryStatus.Low;
                    break;
                case PIA.SpMikeCtrl.spmBatteryStatus.spmBatteryStatusOff:
                    BatteryStatus = spmBatteryStatus.Off;
                    break;
            }
        }

        /// <summary>
        /// Only undocked and docked are mapped; any other value leaves DockingStatus unchanged.
        /// </summary>
        private void SetDockStatus(spmDockStatus status)
        {
            switch (status)
            {
                case spmDockStatus.spmDockStatusUndocked:
                    DockingStatus = spmDockingStatus.Undocked;
                    break;
                case spmDockStatus.spmDockStatusDocked:
                    DockingStatus = spmDockingStatus.Docked;
                    break;
            }
        }

        /// <summary>
        /// Queues work on the SDK thread without waiting. After Close, or for an unsupported model,
        /// PhilipsDispatch is null and the action is dropped silently.
        /// </summary>
        private void Dispatch(Action action)
        {
            PhilipsDispatch?.BeginInvoke(action);
        }

        #region Device and device state accessors

        /// <summary>
        /// These shorthands dereference Interface without a check. They are reached only when
        /// construction found a description, since IsLEDDevice guards the LED paths and handlers
        /// exist only after that point.
        /// </summary>
        private LedsType Leds => Interface.Leds;
        private ButtonEventsStyle Buttons => Interface.Buttons;
        private Quirk Quirks => Interface.Quirks;
        private spmDeviceID? DeviceId => Interface.DeviceId;
        private HashSet<int> LfhNumberFilter => Interface.LfhNumberFilter;

        /// <summary>
        /// A fixed DeviceId is the SDK id of its device (SetLeds addresses it so); other kinds
        /// match by LFH number.
        /// </summary>
        private bool IsInterfaceDevice(int deviceId, int lfhNumber) => DeviceId is spmDeviceID devId ? deviceId == (int)devId : LfhNumberFilter.Contains(lfhNumber);

        /// <summary>
        /// Per-device state, created only for SlideSwitchRSP models. It holds the last slide
        /// position seen and a one-shot set of pressed events to swallow; the set is armed when
        /// fast-forward is released and consumed by the next button event.
        /// </summary>
        private class DeviceState
        {
            /// <summary>
            /// Starts Unknown and is updated by Stop, Play, Record and Rewind presses; fast-forward
            /// presses do not change it.
            /// </summary>
            public SlideSwitchPosition Position;
            public ButtonFlags SuppressPressedEvents;
        }

        /// <summary>
        /// One device the SDK enumerated at start, kept only for the log listing.
        /// </summary>
        private class DeviceInfo
        {
            /// <summary>
            /// Filled from the SDK enumeration. Firmware is the version as text; an empty or blank
            /// Serial is left out of the log line.
            /// </summary>
            public readonly int DeviceId, LFHNumber;
            public readonly string Serial, Firmware;

            public DeviceInfo(int deviceId, int lfhNumber, string serial, string firmware)
            {
                DeviceId = deviceId;
                LFHNumber = lfhNumber;
                Serial = serial;
                Firmware = firmware;
            }
        }

        /// <summary>
        /// Selects how SetLeds maps requests. None does nothing; DPM picks indexes by color;
        /// SpeechMike1 uses red only; SpeechMike honors the LED number and mixes colors.
        /// </summary>
        private enum LedsType: byte
        {
            None = 0,
            DPM,
            SpeechMike1,
            SpeechMike
        }

        /// <summary>
        /// Decides how the button handler pairs On and Off messages. The slide switch styles emit
        /// both on a press and skip the matching releases; FootControl drops Stop entirely.
        /// </summary>
        private enum ButtonEventsStyle: byte
        {
            Plain = 0,
            FootControl,
            SlideSwitchRSP,
            SlideSwitchPS
        }

        /// <summary>
        /// Unknown is the starting position; a fast-forward release while still Unknown arms
        /// suppression for every flagged button.
        /// </summary>
        private enum SlideSwitchPosition: byte
        {
            Unknown,
            Stop, Play, Rew, Rec, FF
        }

        /// <summary>
        /// A flags enum so that one value can arm suppression for Stop, Play and Rew together.
        /// </summary>
        [Flags]
        private enum ButtonFlags
        {
            None=0,
            Stop=1,
            Play=2,
            Rew=4,
            /// <summary>
            /// Every bit is set, so HasFlag is true for each member.
            /// </summary>
            All=~0
        }

        /// <summary>
        /// FfRewSwapped makes the button handler swap fast-forward and rewind events before
        /// translating them.
        /// </summary>
        [Flags]
        private enum Quirk
        {
            None = 0,
            FfRewSwapped = 1
        }

        /// <summary>
        /// A set DeviceId means one SDK id is matched and addressed; a null DeviceId means matching
        /// by LfhNumberFilter and addressing every adopted device.
        /// </summary>
        private class DeviceInterfaceDescription
        {
            public LedsType Leds;
            public ButtonEventsStyle Buttons;
            public Quirk Quirks;
            public spmDeviceID? DeviceId;
            public HashSet<int> LfhNumberFilter;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Adopts a newly connected device if it matches the model. The indexer replaces an
        /// existing entry, so a reconnect resets its slide state instead of throwing.
        /// </summary>
        private void SpMControl_SPMEventDeviceConnected(int lDeviceID)
        {
            try
            {
                var di = SpMControl.get_DeviceInfoFromId(lDeviceID);
                
                var lfhNumber = di.LFHNumber;
                if (!IsInterfaceDevice(lDeviceID, lfhNumber))
                    return;

                // Same rule as in the constructor: a DeviceState only for SlideSwitchRSP, null
                // otherwise.
                InstanceStates[lDeviceID] = Buttons == ButtonEventsStyle.SlideSwitchRSP ? new DeviceState() : null;
                ReadStatuses(di);

                Logging.Log(Logging.Level.Tracing, Logging.Topic.SDKDevice,
                    $"PhilipsSDK.SpMControl_SPMEventDeviceConnected: Additional {UsedDevice} connected – now {InstanceStates.Count} in total.");
            }
            catch (Exception ex) { Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.SpMControl_SPMEventDeviceConnected({lDeviceID}): {ex}"); }
        }

        /// <summary>
        /// Remove returns false for devices that were never adopted; those are ignored without
        /// logging.
        /// </summary>
        private void SpMControl_SPMEventDeviceDisconnected(int lDeviceID)
        {
            try
            {
                if (InstanceStates.Remove(lDeviceID))
                    Logging.Log(Logging.Level.Tracing, Logging.Topic.SDKDevice,
                        $"PhilipsSDK.SpMControl_SPMEventDeviceDisconnected: One {UsedDevice} disconnected – now {InstanceStates.Count} in total.");
            }
            catch (Exception ex) { Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.SpMControl_SPMEventDeviceDisconnected({lDeviceID}): {ex}"); }
        }

        /// <summary>
        /// Translates one button event of an adopted device into DNDeviceMessageID messages. It
        /// first consumes any one-shot suppression, then applies the FF/Rew quirk, then switches on
        /// the event.
        /// </summary>
        private void SpMControl_SPMEventButton(int lDeviceID, spmControlDeviceEvent EventId)
        {
            try
            {
                if (!InstanceStates.TryGetValue(lDeviceID, out var devState))
                    return;

                // True when detailed tracing is on and the trace Log call returned true; the
                // default branch uses it so the same event is not logged twice.
                var verboseLogging = Logging.Log(Logging.Level.DetailedTracing, Logging.Topic.SDKDevice) && Logging.Log($"PhilipsSDK.SpMControl_SPMEventButton: {EventId}");

                var suppressPressedEvents = ButtonFlags.None;
                if (Buttons == ButtonEventsStyle.SlideSwitchRSP)
                {
                    // Read and cleared in one step, so the suppression applies only to this event,
                    // whatever button it is. Example: if Play is armed, a following Insert press
                    // clears it without effect, and a later Play press is passed on.
                    if ((suppressPressedEvents = devState.SuppressPressedEvents) != ButtonFlags.None)
                        devState.SuppressPressedEvents = ButtonFlags.None;
                }

                // Swapped before the main switch so that every branch, including the RSP position
                // tracking, sees the corrected event.
                if (Quirks.HasFlag(Quirk.FfRewSwapped))
                    switch (EventId)
                    {
                        case spmControlDeviceEvent.spmFastRewindPressed:
                            EventId = spmControlDeviceEvent.spmFastForwardPressed;
                            break;
                        case spmControlDeviceEvent.spmFastRewindReleased:
                            EventId = spmControlDeviceEvent.spmFastForwardReleased;
                            break;
                        case spmControlDeviceEvent.spmFastForwardPressed:
                            EventId = spmControlDeviceEvent.spmFastRewindPressed;
                            break;
                        case spmControlDeviceEvent.spmFastForwardReleased:
                            EventId = spmControlDeviceEvent.spmFastRewindReleased;
                            break;
                    }

                switch (EventId)
                {
                    case spmControlDeviceEvent.spmStopPressed:
                        // Foot controls send neither Stop_On nor Stop_Off.
                        if (Buttons == ButtonEventsStyle.FootControl)
                            break;
                        // The position is recorded even when the message is then suppressed.
                        if (Buttons == ButtonEventsStyle.SlideSwitchRSP)
                        {
                            devState.Position = SlideSwitchPosition.Stop;
                            if (suppressPressedEvents.HasFlag(ButtonFlags.Stop))
                                break;
                        }
                        OnThreadMessageEvent(DNDeviceMessageID.Stop_On, EventId);
                        // Slide switch styles send Stop_Off right after Stop_On, and the release
                        // case below skips them.
                        if (Buttons == ButtonEventsStyle.SlideSwitchRSP || Buttons == ButtonEventsStyle.SlideSwitchPS)
                        {
                            OnThreadMessageEvent(DNDeviceMessageID.Stop_Off, EventId);
                        }
                        break;
                    case spmControlDeviceEvent.spmStopReleased:
                        if (Buttons == ButtonEventsStyle.FootControl || Buttons == ButtonEventsStyle.SlideSwitchRSP || Buttons == ButtonEventsStyle.SlideSwitchPS)
                            break;
                        OnThreadMessageEvent(DNDeviceMessageID.Stop_Off, EventId);
                        break;

                    case spmControlDeviceEvent.spmPlayPressed:
                    // Both play events map to Listen. On slide switch styles, a press gives
                    // Listen_On and Listen_Off together.
                    case spmControlDeviceEvent.spmPlayStopTogglePressed:
                        if (Buttons == ButtonEventsStyle.SlideSwitchRSP)
                        {
                            devState.Position = SlideSwitchPosition.Play;
                            if (suppressPressedEvents.HasFlag(ButtonFlags.Play))
                                break;
                        }
                        OnThreadMessageEvent(DNDeviceMessageID.Listen_On, EventId);
                        if (Buttons == ButtonEventsStyle.SlideSwitchRSP || Buttons == ButtonEventsStyle.SlideSwitchPS)
                        {
                            OnThreadMessageEvent(DNDeviceMessageID.Listen_Off, EventId);
                        }
                        break;
                    case spmControlDeviceEvent.spmPlayReleased:
                    case spmControlDeviceEvent.spmPlayStopToggleReleased:
                        if (Buttons == ButtonEventsStyle.SlideSwitchRSP || Buttons == ButtonEventsStyle.SlideSwitchPS)
                            break;
                        OnThreadMessageEvent(DNDeviceMessageID.Listen_Off, EventId);
                        break;

                    case spmControlDeviceEvent.spmRecordPressed:
                        // Record presses are never suppressed. Only SlideSwitchRSP pairs
                        // Record_Off with the press; SlideSwitchPS sends it on the release.
                        if (Buttons == ButtonEventsStyle.SlideSwitchRSP)
                        {
                            devState.Position = SlideSwitchPosition.Rec;
                        }
                        OnThreadMessageEvent(DNDeviceMessageID.Record_On, EventId);
                        if (Buttons == ButtonEventsStyle.SlideSwitchRSP)
                        {
                            OnThreadMessageEvent(DNDeviceMessageID.Record_Off, EventId);
                        }
                        break;
                    case spmControlDeviceEvent.spmRecordReleased:
                        if (Buttons == ButtonEventsStyle.SlideSwitchRSP)
                            break;
                        OnThreadMessageEvent(DNDeviceMessageID.Record_Off, EventId);
                        break;

                    case spmControlDeviceEvent.spmInsertPressed:
                        OnThreadMessageEvent(DNDeviceMessageID.InsOvwr_On, EventId);
                        break;
                    case spmControlDeviceEvent.spmInsertReleased:
                        OnThreadMessageEvent(DNDeviceMessageID.InsOvwr_Off, EventId);
                        break;

                    case spmControlDeviceEvent.spmSmart2Pressed:
                        // Smart2 acts as EOL only for the DPM8000 and DPM8500 models; for any
                        // other model it falls through to default and is logged as ignored.
                        if (UsedDevice != EnumDevices.USB_DEVICE_PHILIPS_DPM8000
                            && UsedDevice != EnumDevices.USB_DEVICE_PHILIPS_DPM8500)
                            goto default;
                        OnThreadMessageEvent(DNDeviceMessageID.EOL_On, EventId);
                        break;
                    case spmControlDeviceEvent.spmEOLPressed:
                        OnThreadMessageEvent(DNDeviceMessageID.EOL_On, EventId);
                        break;
                    case spmControlDeviceEvent.spmSmart2Released:
                        if (UsedDevice != EnumDevices.USB_DEVICE_PHILIPS_DPM8000
                            && UsedDevice != EnumDevices.USB_DEVICE_PHILIPS_DPM8500)
                            goto default;
                        OnThreadMessageEvent(DNDeviceMessageID.EOL_Off, EventId);
                        break;
                    case spmControlDeviceEvent.spmEOLReleased:
                        OnThreadMessageEvent(DNDeviceMessageID.EOL_Off, EventId);
                        break;

                    case spmControlDeviceEvent.spmFastRewindPressed:
                        // Rewind updates the position and may be suppressed, but its release
                        // always sends Rew_Off. Fast-forward presses are neither tracked nor
                        // suppressed.
                        if (Buttons == ButtonEventsStyle.SlideSwitchRSP)
                        {
                            devState.Position = SlideSwitchPosition.Rew;
                            if (suppressPressedEvents.HasFlag(ButtonFlags.Rew))
                                break;
                        }
                        OnThreadMessageEvent(DNDeviceMessageID.Rew_On, EventId);
                        break;
                    case spmControlDeviceEvent.spmFastRewindReleased:
                        OnThreadMessageEvent(DNDeviceMessageID.Rew_Off, EventId);
                        break;
                    case spmControlDeviceEvent.spmFastForwardPressed:
                        OnThreadMessageEvent(DNDeviceMessageID.FF_On, EventId);
                        break;
                    case spmControlDeviceEvent.spmFastForwardReleased:
                        OnThreadMessageEvent(DNDeviceMessageID.FF_Off, EventId);
                        // After FF_Off on SlideSwitchRSP models, the next pressed event for the
                        // last known position is swallowed. Example: with Position Play, a
                        // fast-forward release arms Play; if Play pressed follows, Position stays
                        // Play and no Listen messages are sent. Stop and Rec both arm Stop, and
                        // Unknown arms all.
                        if (Buttons == ButtonEventsStyle.SlideSwitchRSP)
                            switch (devState.Position)
                            {
                                case SlideSwitchPosition.Unknown:
                                    devState.SuppressPressedEvents = ButtonFlags.All;
                                    break;
                                case SlideSwitchPosition.Stop:
                                case SlideSwitchPosition.Rec:
                                    devState.SuppressPressedEvents = ButtonFlags.Stop;
                                    break;
                                case SlideSwitchPosition.Play:
                                    devState.SuppressPressedEvents = ButtonFlags.Play;
                                    break;
                                case SlideSwitchPosition.Rew:
                                    devState.SuppressPressedEvents = ButtonFlags.Rew;
                                    break;
                            }
                        break;

                    case spmControlDeviceEvent.spmInstructionPressed:
                        OnThreadMessageEvent(DNDeviceMessageID.Instruction_On, EventId);
                        break;
                    case spmControlDeviceEvent.spmInstructionReleased:
                        OnThreadMessageEvent(DNDeviceMessageID.Instruction_Off, EventId);
                        break;
                    case spmControlDeviceEvent.spmFunction1Pressed:
                        OnThreadMessageEvent(DNDeviceMessageID.F1_On, EventId);
                        break;
                    case spmControlDeviceEvent.spmFunction1Released:
                        OnThreadMessageEvent(DNDeviceMessageID.F1_Off, EventId);
                        break;
                    case spmControlDeviceEvent.spmFunction2Pressed:
                        OnThreadMessageEvent(DNDeviceMessageID.F2_On, EventId);
                        break;
                    case spmControlDeviceEvent.spmFunction2Released:
                        OnThreadMessageEvent(DNDeviceMessageID.F2_Off, EventId);
                        break;
                    case spmControlDeviceEvent.spmFunction3Pressed:
                        OnThreadMessageEvent(DNDeviceMessageID.F3_On, EventId);
                        break;
                    case spmControlDeviceEvent.spmFunction3Released:
                        OnThreadMessageEvent(DNDeviceMessageID.F3_Off, EventId);
                        break;
                    case spmControlDeviceEvent.spmFunction4Pressed:
                        OnThreadMessageEvent(DNDeviceMessageID.F4_On, EventId);
                        break;
                    case spmControlDeviceEvent.spmFunction4Released:
                        OnThreadMessageEvent(DNDeviceMessageID.F4_Off, EventId);
                        break;

                    case spmControlDeviceEvent.spmNoEvent:
                        // spmNoEvent is forwarded as DNDeviceMessageID.None instead of being
                        // ignored.
                        OnThreadMessageEvent(DNDeviceMessageID.None, EventId);
                        break;
                    default:
                        // Events with no mapping are logged at Basic level, unless the detailed
                        // trace above already logged them.
                        if (!verboseLogging && Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDevice))
                            Logging.Log($"PhilipsSDK.SpMControl_SPMEventButton: Ignoring {EventId}");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged here rather than thrown back into the SDK callback.
                Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.SpMControl_SPMEventButton({lDeviceID}, {EventId}): {ex}");
            }
        }

        /// <summary>
        /// Ignores devices that were not adopted. Otherwise it updates the shared status and raises
        /// StateUpdated, even when the value was unmapped or unchanged.
        /// </summary>
        private void SpMControl_SPMEventWirelessStatusChanged(int lDeviceID, PIA.SpMikeCtrl.spmWirelessStatus enWirelessStatus)
        {
            try
            {
                if (!InstanceStates.ContainsKey(lDeviceID))
                    return;
                SetWirelessStatus(enWirelessStatus);
                OnStateUpdated();
            }
            catch (Exception ex) { Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.SpMControl_SPMEventWirelessStatusChanged({lDeviceID}, {enWirelessStatus}): {ex}"); }
        }

        /// <summary>
        /// Same pattern as the wireless handler, for the shared BatteryStatus.
        /// </summary>
        private void SpMControl_SPMEventBatteryStatusChanged(int lDeviceID, PIA.SpMikeCtrl.spmBatteryStatus enBatteryStatus)
        {
            try
            {
                if (!InstanceStates.ContainsKey(lDeviceID))
                    return;
                SetBatteryStatus(enBatteryStatus);
                OnStateUpdated();
            }
            catch (Exception ex) { Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.SpMControl_SPMEventBatteryStatusChanged({lDeviceID}, {enBatteryStatus}): {ex}"); }
        }

        /// <summary>
        /// Same pattern as the wireless handler, for the shared DockingStatus.
        /// </summary>
        private void SpMControl_SPMEventDockStatusChanged(int lDeviceID, spmDockStatus enDockStatus)
        {
            try
            {
                if (!InstanceStates.ContainsKey(lDeviceID))
                    return;
                SetDockStatus(enDockStatus);
                OnStateUpdated();
            }
            catch (Exception ex) { Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.SpMControl_SPMEventDockStatusChanged({lDeviceID}, {enDockStatus}): {ex}"); }
        }

        /// <summary>
        /// Only pick-up and lay-down are forwarded; other motion events of adopted devices are
        /// dropped without logging.
        /// </summary>
        private void SpMControl_SPMEventMotionControl(int lDeviceID, spmMotionControlEvent enMotionControl)
        {
            try
            {
                if (InstanceStates.ContainsKey(lDeviceID))
                    switch (enMotionControl)
                    {
                        case spmMotionControlEvent.spmMotionControlPickedUp:
                            OnThreadMessageEvent(DNDeviceMessageID.PickedUp, enMotionControl);
                            break;
                        case spmMotionControlEvent.spmMotionControlLaidDown:
                            OnThreadMessageEvent(DNDeviceMessageID.LaidDown, enMotionControl);
                            break;
                    }
            }
            catch (Exception ex) { Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDeviceError, $"PhilipsSDK.SpMControl_SPMEventMotionControl({lDeviceID}, {enMotionControl}): {ex}"); }
        }

        #endregion

        #region LED control

        /// <summary>
        /// Clears every LED, then sets mainLed. For SpeechMike LED types the LED numbered one lower
        /// gets the same color and mode: Record (1) also sets 0, and Insert (2) also sets 1. Other
        /// types rely on the mapping inside SetLeds.
        /// </summary>
        private void SetLedState(byte mainLed, EnumLEDColor color, EnumLEDMode mode)
        {
            ClearLeds();
            SetLeds(mainLed, color, mode);

            if (Leds == LedsType.SpeechMike)
                SetLeds(--mainLed, color, mode);
        }

        /// <summary>
        /// Calls the SDK-level overload directly with index 0 and the all-off state, skipping the
        /// LedsType mapping.
        /// </summary>
        private void ClearLeds()
        {
            SetLeds(0, spmLEDColor.spmLEDGreen, spmLEDState.spmAllLEDsOff);
        }

        /// <summary>
        /// Maps a program-level LED request to SDK calls according to LedsType. The mode is cast to
        /// spmLEDState, which assumes the two enums share numeric values.
        /// </summary>
        private void SetLeds(byte ledNr, EnumLEDColor color, EnumLEDMode mode)
        {
            switch (Leds)
            {
                default: // case LedsType.None:
                    return;
                case LedsType.SpeechMike:
                    switch (color)
                    {
                        // Colors outside the listed ones are ignored for SpeechMike LED types.
                        default:
                            return;
                        case EnumLEDColor.LEDGreen:
                            SetLeds(ledNr, spmLEDColor.spmLEDGreen, (spmLEDState)mode);
                            break;
                        case EnumLEDColor.LEDRed:
                            SetLeds(ledNr, spmLEDColor.spmLEDRed, (spmLEDState)mode);
                            break;
                        case EnumLEDColor.LEDBlue:
                            SetLeds(ledNr, spmLEDColor.spmLEDBlue, (spmLEDState)mode);
                            break;
                        // Orange is produced by turning on green and red at the same LED number.
                        case EnumLEDColor.LEDOrange:
                            SetLeds(ledNr, spmLEDColor.spmLEDGreen, (spmLEDState)mode);
                            SetLeds(ledNr, spmLEDColor.spmLEDRed, (spmLEDState)mode);
                            break;
                        case EnumLEDColor.LEDAllColors:
                            SetLeds(ledNr, spmLEDColor.spmLEDGreen, (spmLEDState)mode);
                            SetLeds(ledNr, spmLEDColor.spmLEDRed, (spmLEDState)mode);
                            SetLeds(ledNr, spmLEDColor.spmLEDBlue, (spmLEDState)mode);
                            break;
                    }
                    break;
                case LedsType.DPM:
                    // DPM ignores ledNr: green is index 1 and red is index 0, so orange or all
                    // colors set both. Example: LEDOrange with fast blink sets index 1 green and
                    // index 0 red, both blinking.
                    switch (color)
                    {
                        case EnumLEDColor.LEDGreen:
                            SetLeds(1, spmLEDColor.spmLEDGreen, (spmLEDState)mode);
                            break;
                        case EnumLEDColor.LEDRed:
                            SetLeds(0, spmLEDColor.spmLEDRed, (spmLEDState)mode);
                            break;
                        case EnumLEDColor.LEDOrange:
                        case EnumLEDColor.LEDAllColors:
                            SetLeds(1, spmLEDColor.spmLEDGreen, (spmLEDState)mode);
                            SetLeds(0, spmLEDColor.spmLEDRed, (spmLEDState)mode);
                            break;
                        // Blue has no DPM mapping and is ignored.
                        default: // case EnumLEDColor.LEDBlue:
                            return;
                    }
                    break;
                case LedsType.SpeechMike1:
                    // Any color request becomes the red LED at ledNr.
                    SetLeds(ledNr, spmLEDColor.spmLEDRed, (spmLEDState)mode);
                    break;
            }
        }

        /// <summary>
        /// Sends one SDK LED command. Models with a fixed DeviceId address that SDK id even when
        /// nothing was adopted; others address each adopted device in turn, so nothing is sent when
        /// there are none. Each call's exception is swallowed, so one failing device does not stop
        /// the rest.
        /// </summary>
        private void SetLeds(int lIndex, spmLEDColor LEDColor, spmLEDState LEDState)
        {
            if (DeviceId is spmDeviceID devId)
            {
                try
                {
                    SpMControl.SetLED((int)devId, lIndex, LEDColor, LEDState);
                }
                catch { }
            }
            else
            {
                foreach (var deviceId in InstanceStates.Keys)
                {
                    try
                    {
                        SpMControl.SetLED(deviceId, lIndex, LEDColor, LEDState);
                    }
                    catch { }
                }
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Logs the message with its cause, then raises ThreadMessageEvent if anyone subscribed;
        /// causingEvent affects only the log text.
        /// </summary>
        protected void OnThreadMessageEvent(DNDeviceMessageID message, object causingEvent)
        {
            if (Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDevice))
                Logging.Log($"PhilipsSDK.OnThreadMessageEvent: Sending message {message}{(causingEvent == null ? "" : $" because of {causingEvent}")}");

            ThreadMessageEvent?.Invoke(message);
        }

        /// <summary>
        /// Raised without arguments; subscribers read the status properties or the getters
        /// themselves.
        /// </summary>
        protected void OnStateUpdated()
        {
            if (Logging.Log(Logging.Level.Basic, Logging.Topic.SDKDevice))
                Logging.Log($"PhilipsSDK.OnStateUpdated: Sending StateUpdated event");

            StateUpdated?.Invoke();
        }

        #endregion
    }
}
