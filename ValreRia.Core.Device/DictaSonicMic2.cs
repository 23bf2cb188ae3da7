/*
 * Drives one HID dictation microphone model in two directions: LED requests become short output
 * reports, and each input report is decoded into button and jog messages for the caller.
 * SetLEDState and SetLEDStateEx turn their enum arguments into an LED code and a mode code. Every
 * LED change then goes through SetLED, which refills the shared SendingData buffer before each
 * send. HandleData reads ReceiveData and keeps the last button or jog position in the inherited
 * OldState. When byte 6 later drops to zero, that stored value selects the matching _Off message.
 */
namespace ValreRia.Core.Device
{
    internal class DictaSonicMic2 : HidRecorderDeviceBase
    {
        //HIDReport Status Bytes
        //Byte 0: 4 = Command
        //Byte 1: 1 = LED_ORANGE, 2 = LED_RED, 3 = LED_BLUE
        //Byte 2: 1 = LED_OFF, 2 = LED_ON, 3 = LED_BLINKING

        private const byte ceF1 = 4;
        private const byte ceF2 = 8;
        private const byte ceF3 = 16;                
        private const byte ceEOL = 32;        
        private const byte ceRecord = 64;        
        private const byte ceInsOvwr = 128;
        /// <summary>
        /// From ceKeyRelease to ceRew these are values of input byte 7 (jog position), and the same
        /// values are also stored in OldState. ceRew has the value 4, the same as ceF1, so it
        /// serves as the lowest button code in the release test of HandleData.
        /// </summary>
        private const byte ceKeyRelease = 0;        
        private const byte ceFF = 1;        
        private const byte ceSTOP = 2;        
        private const byte ceSTART = 3;        
        private const byte ceRew = 4;
        /// <summary>
        /// These LED selectors go in byte 1 of the output report, and the mode codes below go in
        /// byte 2. Both sets use the numbers 1 to 3.
        /// </summary>
        private const byte LED_ORANGE = 1;
        private const byte LED_RED = 2;
        private const byte LED_BLUE = 3;
        private const byte LED_OFF = 1;
        private const byte LED_ON = 2;
        private const byte LED_BLINKING = 3;

        protected override string DeviceThreadName => "DictaSonicMic2-DeviceThread";

        public DictaSonicMic2() : base(EnumDevices.USB_DEVICE_GRUNDIG_SONICMIC_II, false)
        {

        }

        /// <summary>
        /// Record states drive the red LED and insert states drive the orange LED. A status with no
        /// case leaves led and status at 0, and SetLED still sends a report carrying 0 and 0.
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
        /// Colour and mode are tested in order, and a matching pair sends one report, or three for
        /// LEDAllColors. Fast and slow blink both map to the one LED_BLINKING code. Pairs not
        /// listed send nothing.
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
                    // Three separate reports go out, in the order red, blue, orange, because each
                    // SetLED call carries only one LED selector.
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
        /// Turning every LED off takes one report per LED, sent in the order blue, red, orange.
        /// </summary>
        public override void CleanupAllLED()
        {
            SetLED(LED_BLUE, LED_OFF);
            SetLED(LED_RED, LED_OFF);
            SetLED(LED_ORANGE, LED_OFF);
        }

        /// <summary>
        /// Builds and sends one output report. All 64 bytes are zeroed first because SendingData is
        /// shared, so nothing past index 2 carries over from an earlier use of the buffer.
        /// </summary>
        protected void SetLED(byte LED, byte Mode)
        {
            //cleanup the buffer
            for (int i = 0; i < 64; i++)
            {
                SendingData.Bytes[i] = 0;
            }

            // Example: SetLED(LED_RED, LED_BLINKING) sends report ID 1 with Bytes 4, 2, 3,
            // followed by zeros.
            SendingData.ReportID = 0x01;
            SendingData.Bytes[0] = 4;
            SendingData.Bytes[1] = LED;
            SendingData.Bytes[2] = Mode;

            //send the command to the device
            SendCommandToDevice();
        }

        protected override bool Matches(THidDevice hidDevice)
        {
            return MatchesG_SonicMic2(hidDevice);
        }

        //////////////////////////////////////////////////////////////
        //  function    :   HandleData()
        //  arguments   :   
        //  returns     :   void
        //  description :   decodes and handles data coming from the device
        //////////////////////////////////////////////////////////////
        protected override void HandleData()
        {
            // The value stays None unless a case below sets it, and the closing
            // SendMessageToCaller sends whatever it holds, None included.
            DNDeviceMessageID devMassageID = DNDeviceMessageID.None;
            // Reports whose byte 0 is 2 are dropped before decoding. They send nothing and leave
            // OldState unchanged.
            if (ReceiveData.Bytes[0] == 2)
            {
                return;
            }

            // A nonzero byte 6 means a button is down, and byte 7 is not read in that report.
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
                    case ceRecord:
                        devMassageID = DNDeviceMessageID.Record_On;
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
                // The raw byte is stored so the release branch can name the button that went up.
                // An unmatched value such as 12 is stored too, and its later release sends None.
                OldState = ReceiveData.Bytes[6];
            }
            else if (OldState >= ceRew)
            {
                // no hardware key pressed anymore => key released!
                switch (OldState)
                {
                    // This branch is reached only when byte 6 is 0 and OldState is at least 4,
                    // meaning the previous report held a button. Jog states stored in OldState are
                    // 0, 1 or 2, so they fall through to the jog branch.
                    case ceEOL:
                        devMassageID = DNDeviceMessageID.EOL_Off;
                        break;
                    case ceRecord:
                        devMassageID = DNDeviceMessageID.Record_Off;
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
                // Byte 6 is 0 here, so OldState returns to rest and the next all-zero byte 6 is
                // decoded as a jog position.
                OldState = ReceiveData.Bytes[6];
            }
            else
            {
                /**********
                 * 2. This is when a jog position is reached
                 ***********/
                switch (ReceiveData.Bytes[7])
                {
                    // Rewind stores ceSTOP (2). Storing ceRew (4) would route the next report into
                    // the release branch instead. The START case reads 2 as a rewind still
                    // running.
                    case ceRew:
                        devMassageID = DNDeviceMessageID.Rew_On;
                        OldState = ceSTOP;
                        break;
                    case ceFF:
                        devMassageID = DNDeviceMessageID.FF_On;
                        OldState = ceFF;
                        break;
                    // STOP emits several messages from one report. From rest it sends Stop_On,
                    // then Stop_Off. After fast forward it sends FF_Off, Stop_On, Stop_Off. After
                    // rewind (OldState 2) no inner case matches, so None is sent.
                    case ceSTOP:
                        switch (OldState)
                        {
                            case ceKeyRelease:
                                devMassageID = DNDeviceMessageID.Stop_On;
                                SendMessageToCaller(devMassageID);
                                devMassageID = DNDeviceMessageID.Stop_Off;
                                break;
                            case ceFF:
                                devMassageID = DNDeviceMessageID.FF_Off;
                                SendMessageToCaller(devMassageID);
                                devMassageID = DNDeviceMessageID.Stop_On;
                                SendMessageToCaller(devMassageID);
                                devMassageID = DNDeviceMessageID.Stop_Off;
                                break;
                        }
                        OldState = ceKeyRelease;
                        break;
                    // From rest, START gives Listen_On, then Listen_Off. After rewind it sends
                    // Rew_Off first. After fast forward (OldState 1) no inner case matches, so
                    // None is sent.
                    case ceSTART:
                        switch (OldState)
                        {
                            case ceKeyRelease:
                                devMassageID = DNDeviceMessageID.Listen_On;
                                SendMessageToCaller(devMassageID);
                                devMassageID = DNDeviceMessageID.Listen_Off;
                                break;
                            case ceSTOP:
                                devMassageID = DNDeviceMessageID.Rew_Off;
                                SendMessageToCaller(devMassageID);
                                devMassageID = DNDeviceMessageID.Listen_On;
                                SendMessageToCaller(devMassageID);
                                devMassageID = DNDeviceMessageID.Listen_Off;
                                break;
                        }
                        OldState = ceKeyRelease;
                        break;
                }
            }
            //send the result back to the Service
            SendMessageToCaller(devMassageID);
        }
    }
}
