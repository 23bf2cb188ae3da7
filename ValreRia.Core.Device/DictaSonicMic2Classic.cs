/*
 * Drives one HID dictation microphone model. LED requests from callers become short output
 * reports, and each input report becomes button and jog messages for the caller. Every LED change
 * goes through SetLED, which refills the shared SendingData buffer with report ID 1 and three
 * meaningful bytes. HandleData decodes byte 6 as button bits and byte 7 as jog position. It keeps
 * the last button or jog state in the inherited OldState so that a later zero byte 6 produces the
 * matching _Off. Record and Stop arrive through the jog byte and are reported as an _On and _Off
 * pair within one report.
 */
namespace ValreRia.Core.Device
{
    internal class DictaSonicMic2Classic : HidRecorderDeviceBase
    {
        //HIDReport Status Bytes
        //Byte 0: 4 = Command
        //Byte 1: 1 = LED_ORANGE, 2 = LED_RED, 3 = LED_BLUE
        //Byte 2: 1 = LED_OFF, 2 = LED_ON, 3 = LED_BLINKING

        private const int ceF1 = 4;
        private const int ceF2 = 8;
        private const int ceF3 = 16;
        private const int ceEOL = 32;        
        private const int ceFF = 64;
        private const int ceInsOvwr = 128;
        private const int ceKeyRelease = 0;
        private const int ceRecord = 1;
        private const int ceSTOP = 2;
        private const int ceSTART = 3;
        private const int ceRew = 4;
        /// <summary>
        /// The LED selector goes in byte 1 of the output report and the mode in byte 2. Both sets
        /// use the numbers 1 to 3.
        /// </summary>
        private const byte LED_ORANGE = 1;
        private const byte LED_RED = 2;
        private const byte LED_BLUE = 3;
        private const byte LED_OFF = 1;
        private const byte LED_ON = 2;
        private const byte LED_BLINKING = 3;

        protected override string DeviceThreadName => "DictaSonicMic2Classic-DeviceThread";

        public DictaSonicMic2Classic() : base(EnumDevices.USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC, false)
        {

        }

        /// <summary>
        /// Record states drive red and insert states drive orange. Any other status reaches SetLED
        /// as LED 0 with mode 0.
        /// </summary>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            byte led = 0;
            byte status = 0;
            switch (LEDStatus)
            {
                case EnumLEDStatus.LEDRecordON:
                {
                    status = LED_ON;
                    led = LED_RED;
                    break;
                }

                case EnumLEDStatus.LEDRecordOFF:
                {
                    status = LED_OFF;
                    led = LED_RED;
                    break;
                }

                case EnumLEDStatus.LEDRecordBLINK:
                {
                    status = LED_BLINKING;
                    led = LED_RED;
                    break;
                }

                case EnumLEDStatus.LEDInsertON:
                {
                    status = LED_ON;
                    led = LED_ORANGE;
                    break;
                }

                case EnumLEDStatus.LEDInsertOFF:
                {
                    status = LED_OFF;
                    led = LED_ORANGE;
                    break;
                }

                case EnumLEDStatus.LEDInsertBLINK:
                {
                    status = LED_BLINKING;
                    led = LED_ORANGE;
                    break;
                }
            }

            SetLED(led, status);
        }

        /// <summary>
        /// Each matching colour and mode pair sends one report, and LEDAllColors sends three. Both
        /// blink speeds map to LED_BLINKING. Pairs not listed send nothing.
        /// </summary>
        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {

            if (Color == EnumLEDColor.LEDRed && Mode == EnumLEDMode.LEDOff)
            {
                //red off
                SetLED(LED_RED, LED_OFF);
            }
            else if (Color == EnumLEDColor.LEDRed && Mode == EnumLEDMode.LEDOn)
            {
                //red on
                SetLED(LED_RED, LED_ON);
            }
            else if (Color == EnumLEDColor.LEDRed && (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow))
            {
                //red blink
                SetLED(LED_RED, LED_BLINKING);
            }

            else if (Color == EnumLEDColor.LEDOrange && Mode == EnumLEDMode.LEDOff)
            {
                //orange off
                SetLED(LED_ORANGE, LED_OFF);
            }
            else if (Color == EnumLEDColor.LEDOrange && Mode == EnumLEDMode.LEDOn)
            {
                //orange on
                SetLED(LED_ORANGE, LED_ON);
            }
            else if (Color == EnumLEDColor.LEDOrange && (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow))
            {
                //orange blink
                SetLED(LED_ORANGE, LED_BLINKING);
            }            

            else if (Color == EnumLEDColor.LEDBlue && Mode == EnumLEDMode.LEDOff)
            {
                //blue off
                SetLED(LED_BLUE, LED_OFF);
            }
            else if (Color == EnumLEDColor.LEDBlue && Mode == EnumLEDMode.LEDOn)
            {
                //blue on
                SetLED(LED_BLUE, LED_ON);
            }
            else if (Color == EnumLEDColor.LEDBlue && (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow))
            {
                //blue blink
                SetLED(LED_BLUE, LED_BLINKING);
            }             

            else if (Color == EnumLEDColor.LEDAllColors)
            {
                //all off/on
                if (Mode == EnumLEDMode.LEDOff)
                    CleanupAllLED();
                else if (Mode == EnumLEDMode.LEDOn)
                {
                    // Each SetLED call carries one LED, so all three go out as separate reports:
                    // red, then blue, then orange.
                    SetLED(LED_RED, LED_ON);
                    SetLED(LED_BLUE, LED_ON);
                    SetLED(LED_ORANGE, LED_ON);
                }
                else if (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow)
                {
                    SetLED(LED_RED, LED_BLINKING);
                    SetLED(LED_BLUE, LED_BLINKING);
                    SetLED(LED_ORANGE, LED_BLINKING);
                }
            }
        }

        /// <summary>
        /// Three reports, one per LED, in the order blue, red, orange.
        /// </summary>
        public override void CleanupAllLED()
        {
            SetLED(LED_BLUE, LED_OFF);
            SetLED(LED_RED, LED_OFF);
            SetLED(LED_ORANGE, LED_OFF);
        }

        /// <summary>
        /// The buffer is zeroed first because SendingData is shared, so bytes past index 2 never
        /// keep data from an earlier use.
        /// </summary>
        protected void SetLED(byte LED, byte Mode)
        {
            //cleanup the buffer
            for (int i = 0; i < 64; i++)
            {
                SendingData.Bytes[i] = 0;
            }

            // Example: SetLED(LED_ORANGE, LED_ON) sends report ID 1 with Bytes 4, 1, 2, followed
            // by zeros.
            SendingData.ReportID = 0x01;
            SendingData.Bytes[0] = 4;
            SendingData.Bytes[1] = LED;
            SendingData.Bytes[2] = Mode;

            //send the command to the device
            SendCommandToDevice();
        }

        /// <summary>
        /// Device identity is decided by the inherited MatchesG_SonicMic2Classic helper.
        /// </summary>
        protected override bool Matches(THidDevice hidDevice)
        {
            return MatchesG_SonicMic2Classic(hidDevice);
        }

        //////////////////////////////////////////////////////////////
        //  function    :   HandleData()
        //  arguments   :   
        //  returns     :   void
        //  description :   decodes and handles data coming from the device
        //////////////////////////////////////////////////////////////
        protected override void HandleData()
        {
            // The value stays None unless a case sets it, and the final send always happens, even
            // when it is None.
            DNDeviceMessageID devMassageID = DNDeviceMessageID.None;
            // Reports with byte 0 equal to 2 are ignored entirely, and OldState is left as it was.
            if (ReceiveData.Bytes[0] == 2)
            {
                return;
            }

            // Byte 7 is not read while byte 6 shows a button.
            if (ReceiveData.Bytes[6] != ceKeyRelease)
            {
                /**********
                 * 1. This is when a hardware button is clicked
                 ***********/
                switch (ReceiveData.Bytes[6])
                {
                    case ceEOL:
                        devMassageID = DNDeviceMessageID.EOL_On;
                        break;
                    case ceFF:
                        devMassageID = DNDeviceMessageID.FF_On;
                        break;
                    case ceInsOvwr:
                        devMassageID = DNDeviceMessageID.InsOvwr_On;
                        break;
                    case ceF1:
                        devMassageID = DNDeviceMessageID.F1_On;
                        break;
                    case ceF2:
                        devMassageID = DNDeviceMessageID.F2_On;
                        break;
                    case ceF3:
                        devMassageID = DNDeviceMessageID.F3_On;
                        break;
                }
                // The raw value is kept for the release branch, so a combination such as 12 is
                // stored too and its later release sends None.
                OldState = ReceiveData.Bytes[6];
            }
            else if (OldState >= ceRew)
            {
                // no hardware key pressed anymore => key released!
                switch (OldState)
                {
                    // This branch runs only when byte 6 is 0 and OldState is 4 or more, meaning a
                    // button was down in the previous report. Jog states (0 or 2) are decoded in
                    // the branch below.
                    case ceEOL:
                        devMassageID = DNDeviceMessageID.EOL_Off;
                        break;
                    case ceFF:
                        devMassageID = DNDeviceMessageID.FF_Off;
                        break;
                    case ceInsOvwr:
                        devMassageID = DNDeviceMessageID.InsOvwr_Off;
                        break;
                    case ceF1:
                        devMassageID = DNDeviceMessageID.F1_Off;
                        break;
                    case ceF2:
                        devMassageID = DNDeviceMessageID.F2_Off;
                        break;
                    case ceF3:
                        devMassageID = DNDeviceMessageID.F3_Off;
                        break;
                }
                // Byte 6 is 0 here, so OldState goes back to rest.
                OldState = ReceiveData.Bytes[6];
            }
            else
            {
                /**********
                 * 2. This is when a jog position is reached
                 ***********/
                switch (ReceiveData.Bytes[7])
                {
                    // Rewind stores ceSTOP (2), not ceRew, because a stored 4 would pass the
                    // OldState >= ceRew test and send the next report to the release branch.
                    case ceRew:
                        devMassageID = DNDeviceMessageID.Rew_On;
                        OldState = ceSTOP;
                        break;
                    // Record is reported as a press and release in one report: Record_On here, and
                    // Record_Off through the final send.
                    case ceRecord:
                        devMassageID = DNDeviceMessageID.Record_On;
                        SendMessageToCaller(devMassageID);
                        devMassageID = DNDeviceMessageID.Record_Off;
                        OldState = ceKeyRelease;
                        break;
                    // Stop_On, then Stop_Off, are sent whatever OldState held, and the jog state
                    // returns to rest.
                    case ceSTOP:
                        devMassageID = DNDeviceMessageID.Stop_On;
                        SendMessageToCaller(devMassageID);
                        devMassageID = DNDeviceMessageID.Stop_Off;
                        OldState = ceKeyRelease;
                        break;
                    case ceSTART:
                        // A rewind still running (OldState 2) is closed with Rew_Off before
                        // Listen_On. Listen_Off then goes out through the final send.
                        if (OldState == ceSTOP)
                        {
                            devMassageID = DNDeviceMessageID.Rew_Off;
                            SendMessageToCaller(devMassageID);
                        }
                        devMassageID = DNDeviceMessageID.Listen_On;
                        SendMessageToCaller(devMassageID);
                        devMassageID = DNDeviceMessageID.Listen_Off;
                        OldState = ceKeyRelease;
                        break;
                }
            }

            //send the result back to the Service
            SendMessageToCaller(devMassageID);
        }
    }
}
