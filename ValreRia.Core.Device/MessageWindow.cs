/*
 * Turns private window messages, numbered from WM_USER upward, into DNDeviceMessageID values and
 * hands them to a device object's SendMessageToCaller. The constructor picks and casts the device
 * object once according to UsedDevice, and WndProc switches on the same value, so each instance
 * serves a single device kind. The DS4000 and DS3300 paths keep OldState and OldParam on the
 * device object between messages, both to swallow exact repeats and to recognise a PLAY that
 * follows REV. Every message that is not swallowed is still passed on to base.WndProc.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace ValreRia.Core.Device
{
    /// <summary>
    /// The messaging window is used from USB device drivers to interact with the RDP client.
    /// This is the place where all message handlers are been put, which in turn call
    /// member functions of the device driver class.
    /// </summary>
    class MessageWindow : Form
    {
        #region Fields, Constructors and "WndProc"

        const int WM_USER                = 0x0400; //1024, 0x0400

        /// <summary>
        /// Each released code equals its pressed code with bit 0x8000 added, for example 0x8004 =
        /// 0x0004 | 0x8000.
        /// </summary>
        const int RS24_PUSH_FF_ON        = 0x0008; //   8
        const int RS24_PUSH_REW_ON       = 0x0004; //   4
        const int RS24_PUSH_PLAY_ON      = 0x0002; //   2
        const int RS24_PUSH_FF_OFF       = 0x8008; //32776
        const int RS24_PUSH_REW_OFF      = 0x8004; //32772
        const int RS24_PUSH_PLAY_OFF     = 0x8002; //32770
        const int WM_RS24_PUSHCHANGE     = WM_USER + 501; //1525

        /// <summary>
        /// The WM_DVR_* codes are 1528 to 1546 in steps of one, while the MCI codes below start at
        /// 1624.
        /// </summary>
        const int WM_DVR_BUTTON_STOP     = WM_USER + 504; //1528
        const int WM_DVR_BUTTON_PLAY     = WM_USER + 505; //1529
        const int WM_DVR_BUTTON_REW      = WM_USER + 506; //1530
        const int WM_DVR_BUTTON_FF       = WM_USER + 507; //1531
        const int WM_DVR_BUTTON_REC      = WM_USER + 508; //1532
        const int WM_DVR_BUTTON_ERASE    = WM_USER + 509; //1533
        const int WM_DVR_BUTTON_INDEX    = WM_USER + 510; //1534
        const int WM_DVR_BUTTON_MENU     = WM_USER + 511; //1535
        const int WM_DVR_BUTTON_FOLDER   = WM_USER + 512; //1536
        const int WM_DVR_BUTTON_DISP     = WM_USER + 513; //1537
        const int WM_DVR_BUTTON_NEW      = WM_USER + 514; //1538
        const int WM_DVR_BUTTON_REV      = WM_USER + 515; //1539
        const int WM_DVR_BUTTON_VOL_DN   = WM_USER + 516; //1540
        const int WM_DVR_BUTTON_VOL_UP   = WM_USER + 517; //1541
        const int WM_DVR_BUTTON_FUNC_A   = WM_USER + 518; //1542
        const int WM_DVR_BUTTON_FUNC_B   = WM_USER + 519; //1543
        const int WM_DVR_BUTTON_FS_REW   = WM_USER + 520; //1544
        const int WM_DVR_BUTTON_FS_LISTEN= WM_USER + 521; //1545
        const int WM_DVR_BUTTON_FS_FF    = WM_USER + 522; //1546

        const int WM_DVR_MCI_COMMANDEND    = WM_USER + 600; //1624
        const int WM_DVR_MCI_DEVICECHANGE1 = WM_USER + 601; //1625
        const int WM_DVR_MCI_DEVICECHANGE2 = WM_USER + 602; //1626
        /// <summary>
        /// These are the only WParam values the DVR button cases test; any other WParam leaves
        /// Message at None.
        /// </summary>
        const int DVR_PUSH_ON              = 1;
        const int DVR_PUSH_OFF             = 2;
        const int MM_MCINOTIFY = 0x3B9; //953


        /// <summary>
        /// Set anew for each message; a message that sets nothing leaves None, which reaches no
        /// caller.
        /// </summary>
        DNDeviceMessageID Message;



        /// <summary>
        /// Fixed at construction. For a value outside the four handled cases, all three device
        /// references stay null and WndProc only calls base.WndProc.
        /// </summary>
        EnumDevices UsedDevice;
        RS24FS pRS24FS;
        DS4000 pDS4000;
        DS3300 pDS3300;

        /// <summary>
        /// The casts throw InvalidCastException if aDevice's runtime type does not match what
        /// UsedDevice names, so the device object must report its own kind.
        /// </summary>
        public MessageWindow(ICoreDevice aDevice)
        {
            UsedDevice = aDevice.UsedDevice;

            switch (UsedDevice)
            {
                case EnumDevices.USB_DEVICE_OLYMPUS_RS24_FS:
                    pRS24FS = (RS24FS)aDevice;
                    break;
                // This case is cast to RS24FS as well, so both values share the RS24FS message
                // path in WndProc.
                case EnumDevices.USB_DEVICE_OLYMPUS_RS26_FS:
                    pRS24FS = (RS24FS)aDevice;
                    break;
                case EnumDevices.USB_DEVICE_OLYMPUS_DS4000:
                    pDS4000 = (DS4000)aDevice;
                    break;
                case EnumDevices.USB_DEVICE_OLYMPUS_DS3300:
                    pDS3300 = (DS3300)aDevice;
                    break;
                default:
                    break;
            }
        }

        protected override void WndProc(ref Message message)
        {
            switch (UsedDevice)
            {
                case EnumDevices.USB_DEVICE_OLYMPUS_RS24_FS:
                case EnumDevices.USB_DEVICE_OLYMPUS_RS26_FS:
                    // Only WM_RS24_PUSHCHANGE carries a key code. Every other message, including
                    // ordinary window messages, sets None and still reaches SendMessageToCaller
                    // below.
                    if (message.Msg == WM_RS24_PUSHCHANGE)
                    {
                        switch ((int)message.WParam)
                        {
                            // The device object supplies the ids through its SubstKey properties.
                            // REW maps to the left key, PLAY to the right key and FF to the centre
                            // key.
                            case RS24_PUSH_REW_ON:
                                Message = pRS24FS.SubstKeyLeftMessage;
                                break;
                            case RS24_PUSH_PLAY_ON:
                                Message = pRS24FS.SubstKeyRightMessage;
                                break;
                            case RS24_PUSH_FF_ON:
                                Message = pRS24FS.SubstKeyCenterMessage;
                                break;
                            // The released id is taken as the enum value one above the pressed id.
                            // For example, if SubstKeyLeftMessage held an X_On value, REW_OFF
                            // would report the value right after it.
                            case RS24_PUSH_REW_OFF:
                                Message = pRS24FS.SubstKeyLeftMessage + 1;
                                break;
                            case RS24_PUSH_PLAY_OFF:
                                Message = pRS24FS.SubstKeyRightMessage + 1;
                                break;
                            case RS24_PUSH_FF_OFF:
                                Message = pRS24FS.SubstKeyCenterMessage + 1;
                                break;
                            default:
                                Message = DNDeviceMessageID.None;
                                break;
                        }
                    }
                    else
                    {
                        Message = DNDeviceMessageID.None;
                    }
                    pRS24FS.SendMessageToCaller((DNDeviceMessageID)Message);
                    break;

                // Unlike the RS24 path, this path reads wParam as a plain on/off flag (1 or 2) and
                // picks the button from message.Msg.
                case EnumDevices.USB_DEVICE_OLYMPUS_DS4000:
                    // An exact repeat of the last private message and WParam is swallowed, so a held or
                    // duplicated button produces one event.
                    if (message.Msg >= WM_USER && pDS4000.OldState == message.Msg && pDS4000.OldParam == (int)message.WParam)
                    { 
                        // Returning here skips base.WndProc, so a swallowed repeat gets no default
                        // handling.
                        message.Result = IntPtr.Zero;
                        return;
                    }
                    // Reset before the switch so that mode changes, unmapped buttons and
                    // non-private messages all forward None.
                    Message = DNDeviceMessageID.None;

                        switch (message.Msg)
                    {
                        case WM_DVR_MCI_DEVICECHANGE1:
                            // Mode changes pass both WParam and LParam, cast to int, to the device
                            // object. No button id is produced for them.
                            pDS4000.ChangeMode1((int)message.WParam, (int)message.LParam);
                            break;
                        case WM_DVR_MCI_DEVICECHANGE2:
                            pDS4000.ChangeMode2((int)message.WParam, (int)message.LParam);
                            break;
                        case WM_DVR_BUTTON_FF:
                            if ((int)message.WParam == DVR_PUSH_ON)  Message = DNDeviceMessageID.FF_On;
                            if ((int)message.WParam == DVR_PUSH_OFF) Message = DNDeviceMessageID.FF_Off;
                            break;
                        case WM_DVR_BUTTON_STOP:
                            // Only the press is acted on. It sends Stop_On at once, and Stop_Off
                            // follows from the send after the switch, so one press yields an
                            // on/off pair and the release message yields nothing.
                            if ((int)message.WParam == DVR_PUSH_ON)
                            {
                                Message = DNDeviceMessageID.Stop_On;
                                pDS4000.SendMessageToCaller(Message);
                                Message = DNDeviceMessageID.Stop_Off;
                            }
                            break;
                        case WM_DVR_BUTTON_REC:
                            if ((int)message.WParam == DVR_PUSH_ON)
                            {
                                Message = DNDeviceMessageID.Record_On;
                                pDS4000.SendMessageToCaller(Message);
                                Message = DNDeviceMessageID.Record_Off;
                            }
                            break;
                        case WM_DVR_BUTTON_ERASE:
                            if ((int)message.WParam == DVR_PUSH_ON)  Message = DNDeviceMessageID.InsOvwr_On;
                            if ((int)message.WParam == DVR_PUSH_OFF) Message = DNDeviceMessageID.InsOvwr_Off;
                            break;
                        case WM_DVR_BUTTON_REW:
                            if ((int)message.WParam == DVR_PUSH_ON)  Message = DNDeviceMessageID.Rew_On;
                            if ((int)message.WParam == DVR_PUSH_OFF) Message = DNDeviceMessageID.Rew_Off;
                            break;
                        // REV sets only Rew_On and has no release mapping. The rewind it starts is
                        // ended by the PLAY case below.
                        case WM_DVR_BUTTON_REV:
                            if ((int)message.WParam == DVR_PUSH_ON) Message = DNDeviceMessageID.Rew_On;
                            break;
                        case WM_DVR_BUTTON_PLAY:
                            if ((int)message.WParam == DVR_PUSH_ON)
                            {
                                // OldState still holds the previous private message here. For
                                // example, REV (1539, wParam 1) sends Rew_On; a following PLAY
                                // (1529, wParam 1) then sends Rew_Off and Listen_On here, and
                                // Listen_Off after the switch.
                                if (pDS4000.OldState == WM_DVR_BUTTON_REV)
                                {
                                    Message = DNDeviceMessageID.Rew_Off;
                                    pDS4000.SendMessageToCaller(Message);
                                    Message = DNDeviceMessageID.Listen_On;
                                    pDS4000.SendMessageToCaller(Message);
                                    Message = DNDeviceMessageID.Listen_Off;
                                }
                                else
                                {
                                    Message = DNDeviceMessageID.Listen_On;
                                    pDS4000.SendMessageToCaller(Message);
                                    Message = DNDeviceMessageID.Listen_Off;
                                }
                            }
                            break;
                        case WM_DVR_BUTTON_NEW:
                            if ((int)message.WParam == DVR_PUSH_ON)  Message = DNDeviceMessageID.EOL_On;
                            if ((int)message.WParam == DVR_PUSH_OFF) Message = DNDeviceMessageID.EOL_Off;
                            break;
                        // ==========================================================================
                        case WM_DVR_BUTTON_INDEX:
                            break;
                        case WM_DVR_BUTTON_MENU:
                            break;
                        case WM_DVR_BUTTON_FOLDER:
                            break;
                        case WM_DVR_BUTTON_DISP:
                            break;
                        default:
                            break;
                    }
                    // Stored after the switch, so the REV check for PLAY above still sees the
                    // previous private message; other window messages leave it.
                    if (message.Msg >= WM_USER)
                    {
                        pDS4000.OldState = message.Msg;
                        pDS4000.OldParam = (int)message.WParam;
                    }
                    pDS4000.SendMessageToCaller(Message);
                    // Runs the queued window messages before this one goes to base.WndProc, which
                    // can call WndProc again while this call is still running.
                    Application.DoEvents ();
                    break;

                case EnumDevices.USB_DEVICE_OLYMPUS_DS3300:
                    // Same repeat check as the DS4000 path, against the DS3300 object's own
                    // OldState and OldParam.
                    if (message.Msg >= WM_USER && pDS3300.OldState == message.Msg && pDS3300.OldParam == (int)message.WParam)
                    {
                        message.Result = IntPtr.Zero;
                        return;
                    }
                    Message = DNDeviceMessageID.None;

                    switch (message.Msg)
                    {
                        case WM_DVR_MCI_DEVICECHANGE1:
                            pDS3300.ChangeMode1((int)message.WParam, (int)message.LParam);
                            break;
                        case WM_DVR_MCI_DEVICECHANGE2:
                            pDS3300.ChangeMode2((int)message.WParam, (int)message.LParam);
                            break;
                        case WM_DVR_BUTTON_FF:
                            if ((int)message.WParam == DVR_PUSH_ON) Message = DNDeviceMessageID.FF_On;
                            if ((int)message.WParam == DVR_PUSH_OFF) Message = DNDeviceMessageID.FF_Off;
                            break;
                        case WM_DVR_BUTTON_STOP:
                            if ((int)message.WParam == DVR_PUSH_ON)
                            {
                                Message = DNDeviceMessageID.Stop_On;
                                pDS3300.SendMessageToCaller(Message);
                                Message = DNDeviceMessageID.Stop_Off;
                            }
                            break;
                        case WM_DVR_BUTTON_REC:
                            if ((int)message.WParam == DVR_PUSH_ON)
                            {
                                Message = DNDeviceMessageID.Record_On;
                                pDS3300.SendMessageToCaller(Message);
                                Message = DNDeviceMessageID.Record_Off;
                            }
                            break;
                        case WM_DVR_BUTTON_ERASE:
                            if ((int)message.WParam == DVR_PUSH_ON) Message = DNDeviceMessageID.InsOvwr_On;
                            if ((int)message.WParam == DVR_PUSH_OFF) Message = DNDeviceMessageID.InsOvwr_Off;
                            break;
                        case WM_DVR_BUTTON_REW:
                            if ((int)message.WParam == DVR_PUSH_ON) Message = DNDeviceMessageID.Rew_On;
                            if ((int)message.WParam == DVR_PUSH_OFF) Message = DNDeviceMessageID.Rew_Off;
                            break;
                        case WM_DVR_BUTTON_REV:
                            if ((int)message.WParam == DVR_PUSH_ON) Message = DNDeviceMessageID.Rew_On;
                            break;
                        case WM_DVR_BUTTON_PLAY:
                            if ((int)message.WParam == DVR_PUSH_ON)
                            {
                                // The REV-to-PLAY sequence works as in the DS4000 path: Rew_Off,
                                // then Listen_On, then Listen_Off from the final send.
                                if (pDS3300.OldState == WM_DVR_BUTTON_REV)
                                {
                                    Message = DNDeviceMessageID.Rew_Off;
                                    pDS3300.SendMessageToCaller(Message);
                                    Message = DNDeviceMessageID.Listen_On;
                                    pDS3300.SendMessageToCaller(Message);
                                    Message = DNDeviceMessageID.Listen_Off;
                                }
                                else
                                {
                                    Message = DNDeviceMessageID.Listen_On;
                                    pDS3300.SendMessageToCaller(Message);
                                    Message = DNDeviceMessageID.Listen_Off;
                                }
                            }
                            break;
                        case WM_DVR_BUTTON_NEW:
                            if ((int)message.WParam == DVR_PUSH_ON) Message = DNDeviceMessageID.EOL_On;
                            if ((int)message.WParam == DVR_PUSH_OFF) Message = DNDeviceMessageID.EOL_Off;
                            break;
                        // ==========================================================================
                        case WM_DVR_BUTTON_INDEX:
                            break;
                        case WM_DVR_BUTTON_MENU:
                            break;
                        case WM_DVR_BUTTON_FOLDER:
                            break;
                        case WM_DVR_BUTTON_DISP:
                            break;
                        default:
                            break;
                    }
                    // Stored only for private messages, after the switch, so the PLAY check above
                    // compares against the message before this one.
                    if (message.Msg >= WM_USER)
                    {
                        pDS3300.OldState = message.Msg;
                        pDS3300.OldParam = (int)message.WParam;
                    }
                    pDS3300.SendMessageToCaller(Message);
                    Application.DoEvents();
                    break;

                default:
                    break;
            }

            // Every message that reaches this point gets default handling, including the ones
            // translated above.
            base.WndProc (ref message);
        }

        #endregion Fields, Constructors and "WndProc"

        #region Form-Events

        /// <summary>
        /// SuspendLayout and ResumeLayout(false) batch the size and name changes. Passing false
        /// leaves pending layout to run later instead of forcing it now.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.Name = "MessageWindow";
            this.Load += new System.EventHandler(this.MessageWindow_Load);
            this.ResumeLayout(false);
        }

        private void MessageWindow_Load(object sender, EventArgs e)
        {
        }

        #endregion Form-Events
    }
}
