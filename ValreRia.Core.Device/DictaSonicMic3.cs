/*
 * Drives one HID dictation microphone model. LED changes become short output reports, and input
 * reports become button messages for the caller. HandleData packs input bytes 5, 6 and 7 into one
 * 24-bit number and maps exact values to _On messages. A value of 0 is turned into the _Off of the
 * key stored in the inherited OldState by the previous report. All LED requests pass through
 * SetLED, which refills the shared SendingData buffer and sends it.
 */
namespace ValreRia.Core.Device
{
    internal class DictaSonicMic3 : HidRecorderDeviceBase
    {
        //HIDReport Status Bytes
        //Byte 0: 4 = Command
        //Byte 1: 1 = LED_ORANGE, 2 = LED_RED, 3 = LED_BLUE
        //Byte 2: 1 = LED_OFF, 2 = LED_ON, 3 = LED_BLINKING

        private const int dsm3Record = 0x100;
        private const int dsm3EOL = 0x10000;
        private const int dsm3InsOvwr = 0x20000;        
        private const int dsm3KeyRelease = 0;        
        private const int dsm3Rew = 0x1;        
        private const int dsm3FF = 0x3;        
        private const int dsm3Listen = 0x4;
        /// <summary>
        /// The LED selector goes in byte 1 of the output report and the mode in byte 2.
        /// </summary>
        private const byte LED_ORANGE = 1;
        private const byte LED_RED = 2;
        private const byte LED_BLUE = 3;
        private const byte LED_OFF = 1;
        private const byte LED_ON = 2;
        private const byte LED_BLINKING = 3;

        protected override string DeviceThreadName => "DictaSonicMic3-DeviceThread";

        public DictaSonicMic3() : base(EnumDevices.USB_DEVICE_GRUNDIG_SONICMIC_III, false)
        {

        }

        /// <summary>
        /// Record states drive the red LED and insert states the orange LED. An unlisted status
        /// sends LED 0 with mode 0.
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
        /// One report goes out per matching colour and mode pair, and three for LEDAllColors. Fast
        /// and slow blink share LED_BLINKING. Pairs not listed send nothing.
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
                    // Separate reports go out, one per LED, in the order red, blue, orange.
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
        /// Three reports go out, in the order blue, red, orange.
        /// </summary>
        public override void CleanupAllLED()
        {
            SetLED(LED_BLUE, LED_OFF);
            SetLED(LED_RED, LED_OFF);
            SetLED(LED_ORANGE, LED_OFF);
        }

        /// <summary>
        /// The buffer is zeroed before filling because SendingData is shared between calls.
        /// </summary>
        protected void SetLED(byte LED, byte Mode)
        {
            //cleanup the buffer
            for (int i = 0; i < 64; i++)
            {
                SendingData.Bytes[i] = 0;
            }

            // Example: SetLED(LED_BLUE, LED_OFF) sends report ID 1 with Bytes 4, 3, 1, followed by
            // zeros.
            SendingData.ReportID = 0x01;
            SendingData.Bytes[0] = 4;
            SendingData.Bytes[1] = LED;
            SendingData.Bytes[2] = Mode;

            //send the command to the device
            SendCommandToDevice();
        }

        /// <summary>
        /// Device identity is decided by the inherited MatchesG_SonicMic3 helper.
        /// </summary>
        protected override bool Matches(THidDevice hidDevice)
        {
            return MatchesG_SonicMic3(hidDevice);
        }

        //////////////////////////////////////////////////////////////
        //  function    :   HandleData()
        //  arguments   :   
        //  returns     :   void
        //  description :   decodes and handles data coming from the device
        //////////////////////////////////////////////////////////////
        protected override void HandleData()
        {
            int HardwareKey;
            // The value stays None when no case matches, and None is still passed to
            // SendMessageToCaller.
            DNDeviceMessageID devMassageID = DNDeviceMessageID.None;

            // Example: bytes 5, 6, 7 = 1, 0, 0 give 0x10000 (dsm3EOL). 0, 1, 0 give 0x100
            // (dsm3Record). 0, 0, 3 give 3 (dsm3FF). Two keys at once, such as 0x10100, match no
            // case.
            HardwareKey = ReceiveData.Bytes[5] * 0x100 * 0x100 + ReceiveData.Bytes[6] * 0x100 + ReceiveData.Bytes[7];

            // Only exact values match. A key held across several reports sends its _On message
            // again for each report, because nothing compares it with OldState first.
            switch (HardwareKey)
            {
                //Handle start/forward/rewind
                case dsm3Rew:
                    devMassageID = DNDeviceMessageID.Rew_On;
                    break;
                case dsm3FF:
                    devMassageID = DNDeviceMessageID.FF_On;
                    break;
                case dsm3Listen:
                    devMassageID = DNDeviceMessageID.Listen_On;
                    break;

                //Handle record/move into end/insert buttons
                case dsm3EOL:
                    devMassageID = DNDeviceMessageID.EOL_On;
                    break;
                case dsm3Record:
                    devMassageID = DNDeviceMessageID.Record_On;
                    break;
                case dsm3InsOvwr:
                    devMassageID = DNDeviceMessageID.InsOvwr_On;
                    break;
                // A zero value means release. The _Off is chosen from the value stored by the
                // previous report, so a release after an unmatched combination, or a second zero
                // report in a row, sends None.
                case dsm3KeyRelease:
                    switch (OldState)
                    {
                        case dsm3Rew:
                            devMassageID = DNDeviceMessageID.Rew_Off;
                            break;
                        case dsm3FF:
                            devMassageID = DNDeviceMessageID.FF_Off;
                            break;
                        case dsm3Listen:
                            devMassageID = DNDeviceMessageID.Listen_Off;
                            break;
                        case dsm3EOL:
                            devMassageID = DNDeviceMessageID.EOL_Off;
                            break;
                        case dsm3Record:
                            devMassageID = DNDeviceMessageID.Record_Off;
                            break;
                        case dsm3InsOvwr:
                            devMassageID = DNDeviceMessageID.InsOvwr_Off;
                            break;
                    }
                    break;
            }

            // OldState is updated for every report, matched or not, so a release always refers to
            // the report just before it.
            OldState = HardwareKey;

            //send the result back to the Service
            SendMessageToCaller(devMassageID);
        }
    }
}
