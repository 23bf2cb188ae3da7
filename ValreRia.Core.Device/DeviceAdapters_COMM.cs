using System;

namespace ValreRia.Core.Device
{
    #region ComBase

    public class BaseTerm : ComBase
    {
        /// <summary>
        /// Delegate for notification of a message
        /// </summary>
        /// <param name="v">Message status</param>
        public delegate void COMMessageDelegate(ModemStatus v);
        /// <summary>
        /// For notification from the backgroundworker about a message
        /// </summary>
        public event COMMessageDelegate ThreadMessageEvent;

        protected override void OnStatusChange(ModemStatus c, ModemStatus v)
        {
            OnThreadMessageEvent(v);
        }

        /// <summary>
        /// Set signal value
        /// </summary>
        /// <param name="chk">0: RTS, 1: DTR, 2: Break</param>
        /// <param name="value">Signal value</param>
        public void SetSignal(int chk, bool value)
        {
            // Failures setting a line are swallowed, so a closed or failed port does not throw to
            // the caller.
            try
            {
                // RTS signal
                if (chk == 0)
                    RTS = value;

                // DTR signal
                if (chk == 1)
                    DTR = value;

                // Break signal
                if (chk == 2)
                    Break = value;
            }
            catch
            {
                // ignored
            }
        }

        protected virtual void OnThreadMessageEvent(ModemStatus v)
        {
            // Raise custom event
            var handler = ThreadMessageEvent;
            // Copying the delegate first avoids a null call if the last handler is removed between
            // the check and the invoke.
            handler?.Invoke(v);
        }
    }
    #endregion ComBase

    // ValreRiaCOMFS checked
    #region ValreRiaCOMFS
    /// <summary>
    /// Device adapter class for ValreRiaCOMFS footswitch
    /// </summary>
    internal class ValreRiaCOMFS : PlayerDeviceBaseClass, ICoreDevice
    {
        /// <summary>
        /// Initialize member attribute FCOMPort with parameter comport
        /// </summary>
        /// <param name="ComPort"></param>
        public ValreRiaCOMFS (string ComPort)
        {
            COMPort = ComPort;
            oSerial = new BaseTerm();
            oSerial.ThreadMessageEvent += SerialMessageEvent;

            // Open reports failure by return value, while other failures throw; both paths leave
            // UsedDevice as USB_DEVICE_NONE and oSerial null.
            try // Have error handling since USBSerial uses a return for errors
            {
                if (Logging.Log(Logging.Level.Tracing, Logging.Topic.COMMDevice))
                    Logging.Log("ValreRiaCOMFS constructor: Opening device at \"" + ComPort + "\"");
                if (oSerial.Open(COMPort))
                {
                    if (Logging.Log(Logging.Level.Tracing, Logging.Topic.COMMDevice))
                        Logging.Log("ValreRiaCOMFS constructor: Device opened successfully");
                    // DTR is raised after opening the port; the code sets it before any status is
                    // read.
                    oSerial.SetSignal(1, true);
                    if (Logging.Log(Logging.Level.Tracing, Logging.Topic.COMMDevice))
                        Logging.Log("ValreRiaCOMFS constructor: Signal 1 (DTR) set to true");
                    UsedDevice = EnumDevices.COM_DEVICE_VALRERIA_FS;
                    // This footswitch reverses the base defaults: left gives FF, center Listen,
                    // right Rew.
                    SubstKeyLeftMessage = DNDeviceMessageID.FF_On;
                    SubstKeyCenterMessage = DNDeviceMessageID.Listen_On;
                    SubstKeyRightMessage = DNDeviceMessageID.Rew_On;
                }
                else
                {
                    if (Logging.Log(Logging.Level.Basic, Logging.Topic.COMMDeviceWarning))
                        Logging.Log("ValreRiaCOMFS constructor: Device not found, maybe not connected");
                    UsedDevice = EnumDevices.USB_DEVICE_NONE;
                    oSerial = null;
                }
            }
            catch (Exception e)
            {
                if (Logging.Log(Logging.Level.Basic, Logging.Topic.COMMDeviceWarning))
                    Logging.Log("ValreRiaCOMFS constructor: " + e);
                UsedDevice = EnumDevices.USB_DEVICE_NONE;
                oSerial = null;
            }
        }

        /// <summary>
        /// Handles the event that a message gets received from USB Serial
        /// </summary>
        /// <param name="v">Message status</param>
        // ReSharper disable once InconsistentNaming
        private void SerialMessageEvent(ModemStatus v)
        {
            Message = DNDeviceMessageID.None;
            // CTS, DSR and RLSD are checked in that order, so if several lines are high only the
            // first one counts.
            if (v.cts)
                // Right
                Message = SubstKeyRightMessage;
            else if (v.dsr)
                // Middle
                Message = SubstKeyCenterMessage;
            else if (v.rlsd)
                // Left
                Message = SubstKeyLeftMessage;

            // With no line high the release is matched from the last pressed key, and adding one
            // gives its "Off" message; repeated idle events send nothing because OldMessage is
            // then no longer a press.
            if (Message == DNDeviceMessageID.None)
            {
                if (OldMessage == SubstKeyRightMessage)
                    Message = SubstKeyRightMessage + 1;
                if (OldMessage == SubstKeyLeftMessage)
                    Message = SubstKeyLeftMessage + 1;
                if (OldMessage == SubstKeyCenterMessage)
                    Message = SubstKeyCenterMessage + 1;
            }

            OldMessage = Message;
            SendMessageToCaller(Message);
        }

        /// <summary>
        /// Send message to DeviceThread
        /// </summary>
        /// <param name="message"></param>
        protected virtual void SendMessageToCaller(DNDeviceMessageID message)
        {
            if (message != DNDeviceMessageID.None)
                OnThreadMessageEvent(message);
        }

        /// <summary>For notification from the DeviceThread about a new message </summary>
        public event DNDevice.DeviceMessageDelegate ThreadMessageEvent;

        /// <summary>Raise event for notification from the DeviceThread about a new message </summary>
        /// <param name="message">Message data that is raised</param>
        protected virtual void OnThreadMessageEvent(DNDeviceMessageID message)
        {
            // Raise custom event
            ThreadMessageEvent?.Invoke(message);
        }

        /// <summary>
        /// Backup variable for COMPort
        /// </summary>
        private string FCOMPort = "COM1:";

        /// <summary>
        /// Set/Get the used COMM port  
        /// </summary>
        public string COMPort
        {
            get => FCOMPort;
            set => FCOMPort = value;
        }      

        /// <summary>
        /// Close the communication to device 
        /// </summary>
        public void Close()
        {
            try
            {
                // Close can be called more than once or after a failed open, since oSerial is null
                // in those cases.
                if (oSerial == null) return;
                oSerial.Close();
                oSerial = null;
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Represent specific BaseTerm
        /// </summary>
        private BaseTerm oSerial;

        DNDeviceMessageID Message;
        DNDeviceMessageID OldMessage;
    }
    #endregion ValreRiaCOMFS
}
