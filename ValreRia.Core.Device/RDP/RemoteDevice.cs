/*
 * Stands in for a device that is physically attached on the far side of a remote desktop link,
 * reached through a shared RemoteDeviceServer. The constructor calls Open, which gets the server
 * instance, starts its heartbeat, subscribes four handlers and the Disconnected event, then sends
 * the open request. Open then waits with no timeout on a ManualResetEvent until one of the
 * handlers, a disconnect or Close releases it. The open-response handler fills UsedDevice,
 * OpenResult and the capability flags. Afterwards, LED and close commands go to the server for
 * UsedDevice, and incoming messages and state become events; DetachFromServer undoes everything
 * Open set up.
 */
using System;
using System.Linq;
using System.Threading;
using static ValreRia.Core.Device.Logging;
using static ValreRia.Core.Device.RDP.RemoteDeviceServer;

namespace ValreRia.Core.Device.RDP
{
    internal class RemoteDevice : ICoreDevice, ILEDDevice, IStatefulDevice, ISpMWirelessDevice, ISpMDockableDevice, ICapsAwareDevice
    {
        /// <summary>
        /// Gates only the tracing-level log lines; Basic-level logs are written regardless of this
        /// flag.
        /// </summary>
        public bool TracingEnabled;

        /// <summary>
        /// Obtained in Open and set to null by DetachFromServer; every command method checks it for
        /// null, so after a detach they silently do nothing.
        /// </summary>
        private RemoteDeviceServer Server;
        /// <summary>
        /// Lets DetachFromServer call StopHeartbeat only when StartHeartbeat was actually called;
        /// it is reset to false on every detach.
        /// </summary>
        private bool HeartbeatStarted;

        /// <summary>
        /// USB_DEVICE_NONE here means no device is open; the command methods and handlers compare
        /// against it before acting.
        /// </summary>
        public EnumDevices UsedDevice { get; set; }

        /// <summary>
        /// Ends as ERROR_CANT_OPEN after a failed open, otherwise BypassedSDK or ERROR_NOERROR
        /// depending on the open response's flags.
        /// </summary>
        public DNDevice.EnumErrors OpenResult { get; private set; }

        /// <summary>
        /// This flag and the three below are copied from the open response and are not changed
        /// afterwards.
        /// </summary>
        public bool IsLEDDevice { get; private set; }

        public bool IsStatefulDevice { get; private set; }

        public bool IsSpMWirelessDevice { get; private set; }

        public bool IsSpMDockableDevice { get; private set; }

        /// <summary>
        /// Exists only while Open is waiting; it is null outside that window, which is how
        /// ProcessOpenDeviceResponse detects an unexpected response.
        /// </summary>
        private ManualResetEvent Opening;
        /// <summary>
        /// The device requested by Open, used to match incoming messages to the pending open;
        /// ProcessOpenDeviceResponse always clears it back to USB_DEVICE_NONE.
        /// </summary>
        private EnumDevices OpeningDevice;

        public event DNDevice.DeviceMessageDelegate ThreadMessageEvent;
        public event Action StateUpdated;


        /// <summary>
        /// The constructor overloads all chain to the four-argument one, passing null for COMPort
        /// and false for tracing and useSdk where they are omitted.
        /// </summary>
        public RemoteDevice(EnumDevices useDevice) : this(useDevice, null)
        {
        }

        public RemoteDevice(EnumDevices useDevice, string COMPort) : this(useDevice, COMPort, false)
        {
        }

        public RemoteDevice(EnumDevices useDevice, bool enableTracing, bool useSdk = false) : this(useDevice, null, enableTracing, useSdk)
        {
        }

        /// <summary>
        /// Blocks until the remote side answers or the connection drops, because Open waits for the
        /// response before returning.
        /// </summary>
        public RemoteDevice(EnumDevices useDevice, string COMPort, bool enableTracing, bool useSdk = false)
        {
            this.TracingEnabled = enableTracing;

            if (TracingEnabled && Log(Level.Tracing, Topic.RDPDevice))
                Log("RemoteDevice constructor: Connecting to RDP Client for device " + useDevice.ToString());

            if (Open(useDevice, COMPort, useSdk))
            {
                Log(Level.Basic, Topic.RDPDevice, "RemoteDevice constructor: Connection established to device " + this.UsedDevice.ToString() + " on RDP Client");
            }
            else
            {
                // A failed open overrides whatever a response handler may have set, so callers can
                // test OpenResult or UsedDevice for failure.
                this.UsedDevice = EnumDevices.USB_DEVICE_NONE;
                this.OpenResult = DNDevice.EnumErrors.ERROR_CANT_OPEN;
            }

        }


        /// <summary>
        /// Returns true only when the response handler has set UsedDevice to a real device; every
        /// failure path detaches from the server before returning false.
        /// </summary>
        private bool Open(EnumDevices useDevice, string COMPort, bool useSdk = false)
        {
            // Paired with ReleaseInstance in DetachFromServer.
            this.Server = RemoteDeviceServer.GetInstanceReference();

            //BEGIN Subscription to server messages and heartbeat startup
            Server.StartHeartbeat();
            HeartbeatStarted = true;

            // Handlers are subscribed before the open request is sent, so the response already has
            // a listener when it arrives.
            Server.Subscribe(ProcessOpenDeviceResponse, ProcessDeviceMessageNotification, ProcessDeviceErrorNotification, ProcessDeviceStateNotification);

            //Disconnecting only occurs when RDP Client drops dead out of the blue
            //OR when the same remote desktop connects twice quickly so 2nd connection displaces the 1st.
            Server.Disconnected += Server_Disconnected;

            // Created before the request so that a handler running before WaitOne can still Set
            // it; a ManualResetEvent stays signaled, so WaitOne then returns at once.
            Opening = new ManualResetEvent(false);

            //BEGIN Actual Open
            try
            {
                // Set before the request so ProcessOpenDeviceResponse and SetOpeningEventFor can
                // match replies to it.
                OpeningDevice = useDevice;
                if (!Server.ConnectAndOpenDevice(useDevice, COMPort, useSdk))
                {
                    // The request could not be sent, so nothing will release the wait; the method
                    // returns without waiting.
                    OpeningDevice = EnumDevices.USB_DEVICE_NONE;
                    DetachFromServer();
                    return false;
                }

                // No timeout: only SetOpeningEvent, called from the handlers, Server_Disconnected
                // or Close, ends this wait.
                Opening.WaitOne();

                // ProcessOpenDeviceResponse always clears OpeningDevice, so it is still set only
                // when the wait was ended by something other than an open response; a CantOpen
                // response has already logged its own reason.
                if (UsedDevice == EnumDevices.USB_DEVICE_NONE)
                {
                    //RDP Client was contacted but actual device open did not succeed - RDP Client displayed a MessageBox explaining why
                    if (OpeningDevice != EnumDevices.USB_DEVICE_NONE)
                        Log(Logging.Level.Basic, Topic.RDPDeviceWarning, "RemoteDevice.Open: Failed to establish connection to device " + useDevice.ToString() + " on RDP Client");
                    DetachFromServer();
                    return false;

                }
                else
                    Server.SetHeartbeatDevice(UsedDevice);

                return true;
            }
            finally
            {
                // Opening is set to null before disposal, so later SetOpeningEvent calls skip it
                // and ProcessOpenDeviceResponse treats any further response as unexpected.
                ManualResetEvent openingEvent = Opening;
                Opening = null;
                if (openingEvent != null)
                {
                    try
                    {
                        openingEvent.Dispose();
                    }
                    catch
                    {
                        //Ignore
                    }
                }
            }

        }

        #region LED support

        /// <summary>
        /// UsedDevice is read once into a local so the check and the send use the same value; send
        /// failures are swallowed and nothing is reported back.
        /// </summary>
        public void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            EnumDevices useDevice = this.UsedDevice;
            if (useDevice != EnumDevices.USB_DEVICE_NONE && Server != null && Server.IsConnected)
            {
                try
                {
                    Server.SendSetLEDStateCommand(useDevice, LEDStatus);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Same pattern as SetLEDState: a single read of UsedDevice, a connection check, and
        /// swallowed exceptions.
        /// </summary>
        public void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            EnumDevices d = this.UsedDevice;
            if (d != EnumDevices.USB_DEVICE_NONE && Server != null && Server.IsConnected)
            {
                try
                {
                    Server.SendSetLEDStateExCommand(d, LEDNr, Color, Mode);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Targets LED number 0.
        /// </summary>
        public void SetLEDStateEx(EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            this.SetLEDStateEx(0, Color, Mode, OperationMode.Neutral);
        }

        /// <summary>
        /// Sends EnumLEDColor.LEDRed as the color.
        /// </summary>
        public void SetLEDStateEx(byte LEDNr, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            this.SetLEDStateEx(LEDNr, EnumLEDColor.LEDRed, Mode, OperationMode.Neutral);
        }

        /// <summary>
        /// Sent only while a device is open and the server is connected; any failure is swallowed.
        /// </summary>
        public void CleanupAllLED()
        {
            EnumDevices useDevice = this.UsedDevice;
            if( useDevice != EnumDevices.USB_DEVICE_NONE && Server != null && Server.IsConnected)
            {
                try
                {
                    Server.SendCleanupAllLEDCommand(useDevice);
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// Can be called during an open: the finally block releases Open's wait, and because the
        /// server has already been detached, Open sees no device and fails.
        /// </summary>
        public void Close()
        {
            try
            {
                EnumDevices useDevice = this.UsedDevice;
                if (useDevice != EnumDevices.USB_DEVICE_NONE && Server != null && Server.IsConnected)
                {
                    Server.SendCloseDeviceCommand(useDevice);
                }

                //Proceed to disconnect regardless
                DetachFromServer();
            }
            catch
            {
                //Ignore execeptions if it fails!
            }
            finally
            {
                // Runs even if sending or detaching threw, so a pending Open never stays blocked.
                SetOpeningEvent();
            }
        }

        #endregion LED support

        #region SpM support

        /// <summary>
        /// Written only by ProcessDeviceStateNotification; the getters below return the latest
        /// values received.
        /// </summary>
        private ValreRia.Core.Device.spmBatteryStatus SpMBatteryStatus;
        private ValreRia.Core.Device.spmWirelessStatus SpMWirelessStatus;
        private ValreRia.Core.Device.spmDockingStatus SpMDockingStatus;

        public ValreRia.Core.Device.spmBatteryStatus GetBatteryStatus() => SpMBatteryStatus;
        public ValreRia.Core.Device.spmWirelessStatus GetWirelessStatus() => SpMWirelessStatus;
        public ValreRia.Core.Device.spmDockingStatus GetDockingStatus() => SpMDockingStatus;

        #endregion SpM support

        #region Event Handlers

        /// <summary>
        /// Every path, including the early returns, ends in the finally block, which releases
        /// Open's wait.
        /// </summary>
        private void ProcessOpenDeviceResponse(Object sender, MessageReceivedEventArgs<OpenDeviceResponse> e)
        {
            try
            {
                // Timings are logged before any validation, so even unexpected or mismatched
                // responses are measured.
                LogConnectionTimings(e.Message.ServerToClient, e.Received - e.Message.Sent);

                if (this.Opening == null)
                {
                    Log(Logging.Level.Basic, Topic.RDPDeviceError, "RemoteDevice.ProcessOpenDeviceResponse: Received unexpected OpenDeviceResponse as a Remote Device is not currently being opened: " + e.Message?.ToString());
                    return;
                }

                // A response for another device leaves UsedDevice unchanged; the finally block
                // still clears OpeningDevice and releases Open, which then counts the open as
                // failed.
                if (e.Message.RegardingDevice != OpeningDevice)
                {
                    Log(Logging.Level.Basic, Topic.RDPDeviceError, "RemoteDevice.ProcessOpenDeviceResponse: Expected OpenDeviceResponse for " + OpeningDevice.ToString() + " but received " + e.Message?.ToString());
                    return; //Don't wait on Opening
                }

                // CantOpen carries an error text only when the ErrorMessage flag is also set;
                // otherwise it is logged as "not found".
                if (e.Message.ResponseCode.HasFlag(OpenDeviceResponseCode.CantOpen))
                {
                    if (e.Message.ResponseCode.HasFlag(OpenDeviceResponseCode.ErrorMessage))
                        Log(Logging.Level.Basic, Topic.RDPDeviceError, "RemoteDevice.ProcessOpenDeviceResponse: Received error message opening " + OpeningDevice.ToString() + ": " + e.Message.ErrorMessage);
                    else
                        Log(Logging.Level.Basic, Topic.RDPDeviceWarning, "RemoteDevice.ProcessOpenDeviceResponse: Remote Device " + OpeningDevice.ToString() + " not found.");
                    return;
                }

                // A code of exactly ErrorMessage, with no other flag, is treated as unrecognised.
                if (e.Message.ResponseCode == OpenDeviceResponseCode.ErrorMessage)
                {
                    Log(Logging.Level.Basic, Topic.RDPDeviceError, "RemoteDevice.ProcessOpenDeviceResponse: Received unknown or unexpected OpenDeviceResponseCode: " + e.Message?.ToString());
                    return; //Don't wait on Opening
                }

                // The remote side may open a different device than requested; that device is
                // accepted and becomes UsedDevice.
                this.UsedDevice = e.Message.DeviceOpened;
                this.OpenResult = e.Message.ResponseCode.HasFlag(OpenDeviceResponseCode.BypassedSDK) ? DNDevice.EnumErrors.BypassedSDK : DNDevice.EnumErrors.ERROR_NOERROR;
                this.IsLEDDevice = e.Message.IsLEDDevice;
                this.IsStatefulDevice = e.Message.IsStatefulDevice;
                this.IsSpMWirelessDevice = e.Message.IsSpMWirelessDevice;
                this.IsSpMDockableDevice = e.Message.IsSpMDockableDevice;

                if (this.UsedDevice != OpeningDevice)
                {
                    Log(Logging.Level.Basic, Topic.RDPDeviceWarning, "RemoteDevice.ProcessOpenDeviceResponse: Remote Device " + this.UsedDevice.ToString() + " was opened instead of expected " + OpeningDevice.ToString());
                }

                if (e.Message.ErrorMessage != null)
                {
                    Log(Logging.Level.Basic, Topic.RDPDeviceWarning, "RemoteDevice.ProcessOpenDeviceResponse: Remote Device " + this.UsedDevice.ToString() + " was opened with error message \"" + e.Message.ErrorMessage + "\"");
                }
            }
            finally
            {
                // Clearing OpeningDevice here is what lets Open tell an open response apart from
                // other releases.
                OpeningDevice = EnumDevices.USB_DEVICE_NONE;
                SetOpeningEvent();
            }
        }

        /// <summary>
        /// serverToClient comes from the message and clientToServer is the receipt time minus the
        /// sent time. The offset is half their difference; for example, 30 ms and 10 ms give (30 -
        /// 10) / 2 = +10 ms. Only when both values are negative are they reported as erroneous.
        /// </summary>
        private void LogConnectionTimings(TimeSpan serverToClient, TimeSpan clientToServer)
        {
            if (serverToClient.Ticks < 0 && clientToServer.Ticks < 0)
            {
                Log(Level.Basic, Topic.RDPDeviceError, "RemoteDevice.LogConnectionTimings: Erroneous timings: server-to-client: " + serverToClient.ToString() + ", client-to-server: " + clientToServer.ToString());
                return;
            }

            if (Log(Level.Basic, Topic.RDPDevice))
            {
                TimeSpan offsetFromServerTime = TimeSpan.FromTicks((serverToClient - clientToServer).Ticks / 2);
                Log("RemoteDevice.LogConnectionTimings: Average client's time offset from server's time: " + (offsetFromServerTime.Ticks > 0 ? "+" : "") + offsetFromServerTime.ToString() + "; server-to-client: " + serverToClient.ToString() + ", client-to-server: " + clientToServer.ToString());
            }
        }

        /// <summary>
        /// Forwards message ids only for UsedDevice; during an open UsedDevice is not set yet, so
        /// the message is dropped but can still release the wait.
        /// </summary>
        private void ProcessDeviceMessageNotification(Object sender, MessageReceivedEventArgs<DeviceMessageNotification> e)
        {
            try
            {
                if (TracingEnabled && Log(Level.DetailedTracing, Topic.RDPDevice))
                    Log("RemoteDevice.ProcessDeviceMessageNotification: Received " + e.Message?.ToString() + " from " + e.Message.Time.ToString());

                if (e.Message.Device == this.UsedDevice)
                {
                    OnThreadMessageEvent(e.Message.DeviceMessage);
                }
            }
            finally
            {
                SetOpeningEventFor(e.Message?.Device);
            }
        }

        /// <summary>
        /// The log topic depends on the device: messages about other devices use the plain
        /// RDPDevice topic, and messages about our own device use the warning or error topic
        /// according to IsJustAWarning.
        /// </summary>
        private void ProcessDeviceErrorNotification(Object sender, MessageReceivedEventArgs<DeviceErrorNotification> e)
        {
            try
            {
                Log(Level.Basic, e.Message.Device != this.UsedDevice ? Topic.RDPDevice : e.Message.IsJustAWarning ? Topic.RDPDeviceWarning : Topic.RDPDeviceError, nameof(RemoteDevice) + "." + nameof(ProcessDeviceErrorNotification) + ": Received " + e.Message.ToString());

                //If error came from Device DLL (not SDK) and device not even open yet, the UserDevice = EnumDevices.USB_DEVICE_NONE so just ignore.
                if (e.Message.DeviceClosed && e.Message.Device == this.UsedDevice && this.UsedDevice != EnumDevices.USB_DEVICE_NONE)
                {
                    Log(Level.Basic, Topic.RDPDeviceWarning, nameof(RemoteDevice) + "." + nameof(ProcessDeviceErrorNotification) + ": Closing device session with client because " + this.UsedDevice.ToString() + " is closed");
                    DetachFromServer();
                }
            }
            finally
            {
                SetOpeningEventFor(e.Message?.Device);
            }
        }

        /// <summary>
        /// Only the members flagged in MembersPresent are overwritten; the others keep their
        /// previous values. StateUpdated fires even if no member is flagged.
        /// </summary>
        private void ProcessDeviceStateNotification(Object sender, MessageReceivedEventArgs<DeviceStateNotification> e)
        {
            try
            {
                if (TracingEnabled && Log(Level.DetailedTracing, Topic.RDPDevice))
                    Log("RemoteDevice.ProcessDeviceStateNotification: Received " + e.Message?.ToString());

                if (e.Message.Device != this.UsedDevice)
                    return;

                if (e.Message.MembersPresent.HasFlag(DeviceStates.SpMBattery))
                    SpMBatteryStatus = e.Message.SpMBatteryStatus;

                if (e.Message.MembersPresent.HasFlag(DeviceStates.SpMWireless))
                    SpMWirelessStatus = e.Message.SpMWirelessStatus;

                if (e.Message.MembersPresent.HasFlag(DeviceStates.SpMDocking))
                    SpMDockingStatus = e.Message.SpMDockingStatus;

                OnStateUpdated();

            }
            finally
            {
                SetOpeningEventFor(e.Message?.Device);
            }
        }

        /// <summary>
        /// Every disconnection reason detaches and releases the wait. The three listed reasons are
        /// logged only when tracing is enabled, and all other reasons are logged as errors.
        /// </summary>
        private void Server_Disconnected(object sender, DisconnectedEventArgs e)
        {
            try
            {
                switch (e.Context)
                {
                    case DisconnectionReason.CommunicationError:
                    case DisconnectionReason.ChannelClosed:
                    case DisconnectionReason.Dispose:
                        if (TracingEnabled && Log(Level.DetailedTracing, Topic.RDPDevice))
                            Log("RemoteDevice.Server_Disconnected: Context=" + e.Context.ToString() + (e.Exception == null ? "" : " " + e.Exception?.ToString()));
                        //Opening may be set
                        break;

                    default:
                        //Opening may be set
                        if (Log(Level.Basic, Topic.RDPDeviceError))
                            Log("RemoteDevice.Server_Disconnected: Context=" + e.Context.ToString() + (e.Exception == null ? "" : " " + e.Exception?.ToString()));
                        break;
                }

                DetachFromServer();

            }
            finally
            {
                SetOpeningEvent();
            }
        }

        #endregion Event Handlers

        /// <summary>
        /// Any message from the server about the device being opened releases Open during the open
        /// wait. If the device was not opened yet, UsedDevice is still USB_DEVICE_NONE and the open
        /// counts as failed.
        /// </summary>
        private void SetOpeningEventFor(EnumDevices? device)
        {
            // A null device releases unconditionally. For example, while opening X, a notification
            // about Y leaves Open waiting, but one about X releases it.
            if (device == null || device == OpeningDevice || device == this.UsedDevice)
                SetOpeningEvent();
        }

        private void SetOpeningEvent()
        {
            // The field is copied once so that the null check and Set use the same reference;
            // outside an open this does nothing.
            ManualResetEvent openingEvent = Opening;
            if (openingEvent != null)
            {
                openingEvent.Set();
            }
        }

        /// <summary>
        /// Safe to call repeatedly: Server is set to null at the end, so a second call only resets
        /// HeartbeatStarted.
        /// </summary>
        private void DetachFromServer()
        {
            if (this.Server != null)
            {
                // The event and the handlers are removed before the instance is released, so this
                // object receives no more callbacks after the release.
                this.Server.Disconnected -= Server_Disconnected;
                this.Server.Unsubscribe(ProcessOpenDeviceResponse, ProcessDeviceMessageNotification, ProcessDeviceErrorNotification, ProcessDeviceStateNotification);
                this.Server.ReleaseInstance();
                if (HeartbeatStarted)
                    this.Server.StopHeartbeat(true);
                this.Server = null;
            }
            this.HeartbeatStarted = false;
        }

        #region Event Dispatch

        protected void OnThreadMessageEvent(DNDeviceMessageID message)
        {
            if (TracingEnabled && Log(Level.DetailedTracing, Topic.RDPDevice))
                Log("RemoteDevice.OnThreadMessageEvent: Sending message " + message.ToString());

            // The delegate is copied to a local so the null check and the invoke use the same
            // subscriber list.
            DNDevice.DeviceMessageDelegate handler = ThreadMessageEvent;
            handler?.Invoke(message);
        }

        protected void OnStateUpdated()
        {
            if (TracingEnabled && Log(Level.DetailedTracing, Topic.RDPDevice))
                Log("RemoteDevice.OnStateUpdated: Sending StateUpdated event");

            // Same copy-then-invoke pattern as OnThreadMessageEvent.
            Action handler = StateUpdated;
            handler?.Invoke();

        }

        #endregion Event Dispatch

    }
}
