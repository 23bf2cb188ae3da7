/*
 * Drives a HID recorder through HidRecorderDeviceBase. Commands are written as report 1 into the
 * inherited SendingData buffer and sent with SendCommandToDevice. The LED methods map statuses and
 * colour/mode pairs onto the device's two LEDs, and InitDevice and DeInitDevice send fixed command
 * sequences. HandleData, overridden from the base class, decodes three bytes of each input report
 * into a state code. It then turns changes from OldState into DNDeviceMessageID messages.
 */
using System.Windows;

namespace ValreRia.Core.Device
{
    internal class Digta7 : HidRecorderDeviceBase
    {
        /// <summary>
        /// Button codes produced by HandleData's decoding; for example, bytes 1, 0, 2 at positions
        /// 5 to 7 give 102, GD7EOLPressed.
        /// </summary>
        private const int GD7FastForwardPressed = 1;

        private const int GD7StopPressed = 2;

        private const int GD7PlayPressed = 3;

        private const int GD7FastRewindPressed = 4;

        private const int GD7RecordPressed = 12;

        private const int GD7EOLPressed = 102;

        private const int GD7InsertPressed = 322;

        /// <summary>
        /// Used as the third report byte: 1 off, 2 on, 3 blinking; the LED numbers are 1 for orange
        /// and 2 for red.
        /// </summary>
        private const int GD7_LED_STATUS_OFF = 1;

        private const int GD7_LED_STATUS_ON = 2;

        private const int GD7_LED_STATUS_BLINK = 3;

        private const int GD7_LED_ORANGE = 1;

        private const int GD7_LED_RED = 2;

        /// <summary>
        /// Remembers whether the last report ended in 2 (0) or 3 (1); other values of byte 7 keep
        /// the previous setting, which is subtracted from codes of 10 and above.
        /// </summary>
        private byte SwitchSetting;

        protected override string DeviceThreadName => "Digta7-DeviceThread";

        public Digta7() : base(EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_7, enableTracing: false) { }

        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode= OperationMode.Neutral)
        {
            // An unmatched status leaves both values at 0, and that pair is still sent.
            int aLED = 0;
            int aStatus = 0;
            switch (LEDStatus)
            {
                case EnumLEDStatus.LEDRecordON:
                    aLED = 2;
                    aStatus = 2;
                    break;
                case EnumLEDStatus.LEDRecordOFF:
                    aLED = 2;
                    aStatus = 1;
                    break;
                case EnumLEDStatus.LEDRecordBLINK:
                    aLED = 2;
                    aStatus = 3;
                    break;
                case EnumLEDStatus.LEDInsertON:
                    aLED = 1;
                    aStatus = 2;
                    break;
                case EnumLEDStatus.LEDInsertOFF:
                    aLED = 1;
                    aStatus = 1;
                    break;
                case EnumLEDStatus.LEDInsertBLINK:
                    aLED = 1;
                    aStatus = 3;
                    break;
            }
            SetLED(aLED, aStatus);
        }

        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            // Only red, orange and AllColors are handled; other colours send nothing, and LEDNr is
            // not read. Either blink speed maps to status 3.
            if (Color == EnumLEDColor.LEDRed && (byte)Mode == 0)
            {
                SetLED(2, 1);
            }
            else if (Color == EnumLEDColor.LEDRed && Mode == EnumLEDMode.LEDOn)
            {
                SetLED(2, 2);
            }
            else
            {
                if (Color != EnumLEDColor.LEDRed || (Mode != EnumLEDMode.LEDblinkFast && Mode != EnumLEDMode.LEDblinkSlow))
                {
                    if (Color == EnumLEDColor.LEDOrange && (byte)Mode == 0)
                    {
                        SetLED(1, 1);
                    }
                    else if (Color == EnumLEDColor.LEDOrange && Mode == EnumLEDMode.LEDOn)
                    {
                        SetLED(1, 2);
                    }
                    else
                    {
                        if (Color != EnumLEDColor.LEDOrange || (Mode != EnumLEDMode.LEDblinkFast && Mode != EnumLEDMode.LEDblinkSlow))
                        {
                            if (Color == EnumLEDColor.LEDAllColors && (byte)Mode == 0) CleanupAllLED();
                            else if (Color == EnumLEDColor.LEDAllColors && Mode == EnumLEDMode.LEDOn)
                            {
                                SetLED(2, 2);
                                SetLED(1, 2);
                            }
                            else if (Color == EnumLEDColor.LEDAllColors && (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow))
                            {
                                SetLED(2, 3);
                                SetLED(1, 3);
                            }
                        }
                        else SetLED(1, 3);
                    }
                }
                else SetLED(2, 3);
            }
        }

        /// <summary>
        /// Sends status 1 (off) to orange, then to red.
        /// </summary>
        public override void CleanupAllLED()
        {
            SetLED(1, 1);
            SetLED(2, 1);
        }

        /// <summary>
        /// Builds one report: command 4, LED number, status. For example, SetLED(2, 3) makes red
        /// blink with bytes {4, 2, 3}.
        /// </summary>
        protected void SetLED(int Which, int How)
        {

            // The 64 bytes are cleared first so no byte left over from an earlier command goes out
            // with this one.
            for (int i = 0; i < 64; i++)
            {
                SendingData.Bytes[i] = 0;
            }
            SendingData.ReportID = 1;
            SendingData.Bytes[0] = 4;
            SendingData.Bytes[1] = (byte)Which;
            SendingData.Bytes[2] = (byte)How;
            SendCommandToDevice();
        }

        /// <summary>
        /// Sends command 1 with argument 1, then command 2, and then turns both LEDs off, each as a
        /// freshly cleared report.
        /// </summary>
        protected override void InitDevice()
        {
            for (int i = 0; i < 64; i++)
            {
                SendingData.Bytes[i] = 0;
            }
            SendingData.ReportID = 1;
            SendingData.Bytes[0] = 1;
            SendingData.Bytes[1] = 1;
            SendCommandToDevice();

            for (int i = 0; i < 64; i++)
            {
                SendingData.Bytes[i] = 0;
            }
            SendingData.ReportID = 1;
            SendingData.Bytes[0] = 2;
            SendCommandToDevice();

            for (int i = 0; i < 64; i++)
            {
                SendingData.Bytes[i] = 0;
            }
            SendingData.ReportID = 1;
            SendingData.Bytes[0] = 4;
            SendingData.Bytes[1] = 1;
            SendingData.Bytes[2] = 1;
            SendCommandToDevice();

            for (int i = 0; i < 64; i++)
            {
                SendingData.Bytes[i] = 0;
            }
            SendingData.ReportID = 1;
            SendingData.Bytes[0] = 4;
            SendingData.Bytes[1] = 2;
            SendingData.Bytes[2] = 1;
            SendCommandToDevice();
        }

        /// <summary>
        /// Turns both LEDs off first, then sends command 1 with argument 2.
        /// </summary>
        protected override void DeInitDevice()
        {
            for (int i = 0; i < 64; i++)
            {
                SendingData.Bytes[i] = 0;
            }
            SendingData.ReportID = 1;
            SendingData.Bytes[0] = 4;
            SendingData.Bytes[1] = 1;
            SendingData.Bytes[2] = 1;
            SendCommandToDevice();

            for (int i = 0; i < 64; i++)
            {
                SendingData.Bytes[i] = 0;
            }
            SendingData.ReportID = 1;
            SendingData.Bytes[0] = 4;
            SendingData.Bytes[1] = 2;
            SendingData.Bytes[2] = 1;
            SendCommandToDevice();

            for (int i = 0; i < 64; i++)
            {
                SendingData.Bytes[i] = 0;
            }
            SendingData.ReportID = 1;
            SendingData.Bytes[0] = 1;
            SendingData.Bytes[1] = 2;
            SendCommandToDevice();
        }

        protected override bool Matches(THidDevice hidDevice)
        {
            return HidDeviceBase.MatchesG_Digta7(hidDevice);
        }

        protected override void HandleData()
        {
            int iTemp = 0;
            DNDeviceMessageID aDNMessage = DNDeviceMessageID.None;
            // A report is dropped only when both Bytes[0] and ReportID differ from 1; either one
            // being 1 lets it through.
            if (ReceiveData.Bytes[0] != 1 && ReceiveData.ReportID != 1)
            {
                return;
            }
            if (ReceiveData.Bytes[7] == 2)
            {
                SwitchSetting = 0;
            }
            else if (ReceiveData.Bytes[7] == 3)
            {
                SwitchSetting = 1;
            }
            // Bytes 5, 6 and 7 form a decimal code. For example, 0, 1, 3 gives 13, and with
            // SwitchSetting 1 that becomes 12, GD7RecordPressed. 3, 2, 3 gives 323 - 1 = 322,
            // GD7InsertPressed. Codes below 10, such as 2 for stop, are left unchanged.
            iTemp = ((ReceiveData.Bytes[5] * 100) + (ReceiveData.Bytes[6] * 10)) + ReceiveData.Bytes[7];
            if (iTemp >= 10)
            {
                iTemp -= SwitchSetting;
            }
            if (iTemp != OldState)
            {
                switch (iTemp)
                {
                    case GD7EOLPressed:
                        aDNMessage = DNDeviceMessageID.EOL_On;
                        break;
                    case GD7FastForwardPressed:
                        aDNMessage = DNDeviceMessageID.FF_On;
                        break;
                    case GD7FastRewindPressed:
                        aDNMessage = DNDeviceMessageID.Rew_On;
                        break;
                    case GD7RecordPressed:
                        aDNMessage = DNDeviceMessageID.Record_On;
                        break;
                    case GD7InsertPressed:
                        aDNMessage = DNDeviceMessageID.InsOvwr_On;
                        break;
                    // Play closes a preceding EOL, record or insert press. After rewind it raises
                    // Rew_Off and Listen_On; in every case not listed it raises Listen_On, and
                    // Listen_Off follows at the end.
                    case GD7PlayPressed:
                        switch (OldState)
                        {
                            case GD7EOLPressed:
                                aDNMessage = DNDeviceMessageID.EOL_Off;
                                break;
                            case GD7FastRewindPressed:
                                aDNMessage = DNDeviceMessageID.Rew_Off;
                                SendMessageToCaller(aDNMessage);
                                aDNMessage = DNDeviceMessageID.Listen_On;
                                SendMessageToCaller(aDNMessage);
                                aDNMessage = DNDeviceMessageID.Listen_Off;
                                break;
                            case GD7RecordPressed:
                                aDNMessage = DNDeviceMessageID.Record_Off;
                                break;
                            case GD7InsertPressed:
                                aDNMessage = DNDeviceMessageID.InsOvwr_Off;
                                break;
                            default:
                                aDNMessage = DNDeviceMessageID.Listen_On;
                                SendMessageToCaller(aDNMessage);
                                aDNMessage = DNDeviceMessageID.Listen_Off;
                                break;
                        }
                        break;
                    // Stop closes a preceding EOL, record or insert press. After fast-forward it
                    // raises FF_Off and Stop_On; in every case not listed it raises Stop_On, and
                    // Stop_Off follows at the end.
                    case GD7StopPressed:
                        switch (OldState)
                        {
                            case GD7EOLPressed:
                                aDNMessage = DNDeviceMessageID.EOL_Off;
                                break;
                            case GD7FastForwardPressed:
                                aDNMessage = DNDeviceMessageID.FF_Off;
                                SendMessageToCaller(aDNMessage);
                                aDNMessage = DNDeviceMessageID.Stop_On;
                                SendMessageToCaller(aDNMessage);
                                aDNMessage = DNDeviceMessageID.Stop_Off;
                                break;
                            case GD7RecordPressed:
                                aDNMessage = DNDeviceMessageID.Record_Off;
                                break;
                            case GD7InsertPressed:
                                aDNMessage = DNDeviceMessageID.InsOvwr_Off;
                                break;
                            default:
                                aDNMessage = DNDeviceMessageID.Stop_On;
                                SendMessageToCaller(aDNMessage);
                                aDNMessage = DNDeviceMessageID.Stop_Off;
                                break;
                        }
                        break;
                }
                // OldState moves only when a message was produced, so an unknown code does not
                // hide the press it follows.
                if (aDNMessage != DNDeviceMessageID.None)
                {
                    OldState = iTemp;
                }
                SendMessageToCaller(aDNMessage);
            }
        }
    }
}
