/*
 * Drives one wireless dictation microphone model over HID: it turns LED requests into output
 * reports, and turns input reports into button messages, an LFH number, or battery and wireless
 * status. SetLEDState clears the LEDs through CleanupAllLED and then sets one colour through
 * SetLEDStateEx, which builds each colour into SendingData and sends it. HandleData sorts each
 * report by its byte 0. It keeps the last button byte in the inherited OldState, so that a release
 * can be named after the button that was down. Battery and wireless status are kept in fields and
 * read back through the two getters.
 */
namespace ValreRia.Core.Device
{
    internal class SpM3000 : HidStatefulRecorderDeviceBase, ISpMWirelessDevice, ILFHNumberedDevice
    {
        /// <summary>
        /// Passed by reference to every Misc.GetLEDSendDataAir call, so whatever that helper leaves
        /// in it carries into the next colour and the next command.
        /// </summary>
        byte OLDLEDSendByte;
        /// <summary>
        /// Both status fields are set only by status reports in HandleData and hold their default
        /// value until the first such report arrives.
        /// </summary>
        spmBatteryStatus BatteryStatus;
        spmWirelessStatus WirelessStatus;

        /// <summary>
        /// Both constructors pass this model's device ID to the base; this one also passes false,
        /// while the other hands over a given THidDevice instead.
        /// </summary>
        public SpM3000() : base(EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3000, false)
        {
        }

        public SpM3000(THidDevice hidDevice) : base(hidDevice, EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3000)
        {
        }

        protected override string DeviceThreadName => "SpM3000-DeviceThread";

        public spmBatteryStatus GetBatteryStatus()
        {
            return BatteryStatus;
        }

        public spmWirelessStatus GetWirelessStatus()
        {
            return WirelessStatus;
        }

        /// <summary>
        /// Byte 2 values of a 0x80 button report; each is matched as a whole value, so only a
        /// single button maps to a message.
        /// </summary>
        const int spm3000KeyRelease = 0x00;

        const int spm3000Record = 0x01;
        const int spm3000Listen = 0x04;
        const int spm3000FF = 0x08;
        const int spm3000Rew = 0x10;

        const int spm3000EOL = 0x20;
        const int spm3000InsOvwr = 0x40;


        /// <summary>
        /// Every call starts with all LEDs off, so a status outside the six cases leaves them dark,
        /// and the two Off cases only repeat what the cleanup already did.
        /// </summary>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            CleanupAllLED();
            switch (LEDStatus)
            {
                default: return;
                case EnumLEDStatus.LEDRecordON:
                    SetLEDStateEx(0, EnumLEDColor.LEDRed, EnumLEDMode.LEDOn);
                    break;

                case EnumLEDStatus.LEDRecordOFF:
                    SetLEDStateEx(0, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
                    break;

                case EnumLEDStatus.LEDRecordBLINK:
                    SetLEDStateEx(0, EnumLEDColor.LEDRed, EnumLEDMode.LEDblinkFast);
                    break;

                case EnumLEDStatus.LEDInsertON:
                    SetLEDStateEx(0, EnumLEDColor.LEDOrange, EnumLEDMode.LEDOn);
                    break;

                case EnumLEDStatus.LEDInsertOFF:
                    SetLEDStateEx(0, EnumLEDColor.LEDOrange, EnumLEDMode.LEDOff);
                    break;

                case EnumLEDStatus.LEDInsertBLINK:
                    SetLEDStateEx(0, EnumLEDColor.LEDOrange, EnumLEDMode.LEDblinkFast);
                    break;

            }
        }
        /// <summary>
        /// Orange is sent as red and then green, two commands; all colours take three commands
        /// (red, green, blue); any other colour takes one. LEDNr and mode are not read.
        /// </summary>
        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            if (Color == EnumLEDColor.LEDOrange)
            {
                Misc.GetLEDSendDataAir(EnumLEDColor.LEDRed, Mode, ref OLDLEDSendByte, ref SendingData);
                SendCommandToDevice();
                Misc.GetLEDSendDataAir(EnumLEDColor.LEDGreen, Mode, ref OLDLEDSendByte, ref SendingData);
            }
            else if (Color == EnumLEDColor.LEDAllColors)
            {
                Misc.GetLEDSendDataAir(EnumLEDColor.LEDRed, Mode, ref OLDLEDSendByte, ref SendingData);
                SendCommandToDevice();
                Misc.GetLEDSendDataAir(EnumLEDColor.LEDGreen, Mode, ref OLDLEDSendByte, ref SendingData);
                SendCommandToDevice();
                Misc.GetLEDSendDataAir(EnumLEDColor.LEDBlue, Mode, ref OLDLEDSendByte, ref SendingData);
            }
            else
            {
                Misc.GetLEDSendDataAir(Color, Mode, ref OLDLEDSendByte, ref SendingData);
            }
            SendCommandToDevice();
        }
        public override void CleanupAllLED()
        {
            // Three commands in all, one for red and two for orange, leaving red and green off.
            SetLEDStateEx(0, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(0, EnumLEDColor.LEDOrange, EnumLEDMode.LEDOff);
        }
        protected override bool Matches(THidDevice hidDevice)
        {
            return MatchesP_SpM30x0(hidDevice);
        }

        protected override void HandleData()
        {
            DNDeviceMessageID ResultMessage = DNDeviceMessageID.None;
            // A button report repeating the last button byte is dropped before anything else is
            // read. Other reports are always handled, whatever their byte 2.
            if (ReceiveData.Bytes[0] == 0x80 && OldState == ReceiveData.Bytes[2])
            {
                return;
            }

            // Any exception while reading these bytes, such as an index past the end of a short
            // report, is dropped and handling goes on below.
            try
            {
                int tmpLFH = 0;
                // 0x87 and 0x8b reports carry the LFH number as a big-endian 16-bit value, with a
                // second position tried when the first reads zero. Example: bytes 7 and 8 of 0x01
                // and 0x2C give 1*256+44 = 300.
                if (ReceiveData.Bytes[0] == 0x87)
                {
                    tmpLFH = (ReceiveData.Bytes[7] * 256 + ReceiveData.Bytes[8]);
                    if (tmpLFH == 0)
                    {
                        tmpLFH = (ReceiveData.Bytes[1] * 256 + ReceiveData.Bytes[2]);
                    }
                }
                else if (ReceiveData.Bytes[0] == 0x8b)
                {
                    tmpLFH = (ReceiveData.Bytes[4] * 256 + ReceiveData.Bytes[5]);
                    if (tmpLFH == 0)
                    {
                        tmpLFH = (ReceiveData.Bytes[6] * 256 + ReceiveData.Bytes[7]);
                    }
                }

                // Zero means neither position held a number, and the last known LFHNumber is kept.
                if (tmpLFH != 0)
                {
                    LFHNumber = tmpLFH;
                }
            }
            catch { }

            if (ReceiveData.Bytes[0] == 0x80)
            {
                // A byte 2 value that matches no case, such as two buttons at once (0x05), leaves
                // ResultMessage at None, which is still passed to SendMessageToCaller.
                switch (ReceiveData.Bytes[2])
                {
                    case spm3000Rew: ResultMessage = DNDeviceMessageID.Rew_On; break;
                    case spm3000FF: ResultMessage = DNDeviceMessageID.FF_On; break;
                    case spm3000Listen: ResultMessage = DNDeviceMessageID.Listen_On; break;
                    case spm3000EOL: ResultMessage = DNDeviceMessageID.EOL_On; break;
                    case spm3000Record: ResultMessage = DNDeviceMessageID.Record_On; break;
                    case spm3000InsOvwr: ResultMessage = DNDeviceMessageID.InsOvwr_On; break;

                    // A release byte names no button, so the Off message is picked from the byte
                    // stored by the previous report. A release after an unmatched value sends
                    // None.
                    case spm3000KeyRelease:
                        {
                            switch (OldState)
                            {
                                case spm3000Rew: ResultMessage = DNDeviceMessageID.Rew_Off; break;
                                case spm3000FF: ResultMessage = DNDeviceMessageID.FF_Off; break;
                                case spm3000Listen: ResultMessage = DNDeviceMessageID.Listen_Off; break;
                                case spm3000EOL: ResultMessage = DNDeviceMessageID.EOL_Off; break;
                                case spm3000Record: ResultMessage = DNDeviceMessageID.Record_Off; break;
                                case spm3000InsOvwr: ResultMessage = DNDeviceMessageID.InsOvwr_Off; break;
                            }
                            break;

                        }
                }
                // Stored before the message goes out, so the next report's duplicate test and
                // release lookup both see this byte.
                OldState = ReceiveData.Bytes[2];
                SendMessageToCaller(ResultMessage);
            }
            else if (ReceiveData.Bytes[0] != 0x87 && ReceiveData.Bytes[0] != 0x8b)
            {
                BatteryStatus = (spmBatteryStatus)ReceiveData.Bytes[1];
                WirelessStatus = (spmWirelessStatus)ReceiveData.Bytes[3];
                OnStateUpdated();
                return;
            }
        }
    }
}
