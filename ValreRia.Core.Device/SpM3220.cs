/*
 * Drives a HID recorder device registered as USB_DEVICE_SPEECHMIKE_3220: it turns incoming reports
 * into DNDeviceMessageID events and sets its LEDs by building and sending output reports.
 * HandleData reads ReceiveData, updates LFHNumber from reports led by 0x87 or 0x8B, and for
 * reports led by 0x80 folds byte 8 into one of the button constants, compares it with the
 * inherited OldState and passes the chosen message to SendMessageToCaller. LED calls go from
 * SetLEDState through CleanupAllLED to SetLEDStateEx, which fills SendingData through
 * Misc.GetLEDSendDataSpM2, carries OLDLEDSendWORD from call to call, and sends after each fill.
 */
using ValreRia.Core.Device;

namespace ValreRia.Core.Device{
    class SpM3220:HidRecorderDeviceBase, ILFHNumberedDevice
    {
        /// <summary>
        /// Passed by ref to every Misc.GetLEDSendDataSpM2 call, so that call can read and change
        /// it; its value lives on between LED calls.
        /// </summary>
        uint OLDLEDSendWORD;

        /// <summary>
        /// Button codes as found in byte 8 of a 0x80 report after HandleData has folded the raw
        /// variants 5, 0x44, 0x24 and 0x84 onto them.
        /// </summary>
        const int spm3220KeyReleased = 0;
        const int spm3220StopPressed = 2;
        const int spm3220RecordPressed = 0x03;
        const int spm3220PlayPressed = 0x04;
        const int spm3220FastForwardPressed = 0x08;
        const int spm3220FastRewindPressed = 0x10;
        const int spm3220InsertPressed = 0x42;
        const int spm3220EOLPressed = 0x22;
        const int spm3220InstructionPressed = 0x82;

       

        protected override string DeviceThreadName
        {
            get
            {
                return "SpM3220-DeviceThread";
            }
        }


        public SpM3220()
            : base(EnumDevices.USB_DEVICE_SPEECHMIKE_3220, false)
        {

        }

        public SpM3220(THidDevice hidDevice)
            : base(hidDevice,EnumDevices.USB_DEVICE_SPEECHMIKE_3220)
        {
        }

        /// <summary>
        /// A status not listed in the switch still runs CleanupAllLED, so every LED ends up off.
        /// The mode argument is not read here.
        /// </summary>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            EnumLEDMode led_mode = EnumLEDMode.LEDOff;
            EnumLEDColor led_color = EnumLEDColor.LEDRed;
            byte led_nr = 0;

            // Turns red and green off on LEDs 0 to 2 with six sends before the new state is
            // applied. A Record case therefore costs eight sends and an Insert case ten.
            CleanupAllLED();

            switch (LEDStatus)
            {
                // The Record states drive LEDs 0 and 1 in red only.
                case EnumLEDStatus.LEDRecordON:
                    led_nr = 0x00;
                    led_color = EnumLEDColor.LEDRed;
                    led_mode = EnumLEDMode.LEDOn;
                    SetLEDStateEx(led_nr, led_color, led_mode);

                    led_nr = 0x01;
                    SetLEDStateEx(led_nr, led_color, led_mode);

                    break;
                case EnumLEDStatus.LEDRecordOFF:
                    led_nr = 0x00;
                    led_color = EnumLEDColor.LEDRed;
                    led_mode = EnumLEDMode.LEDOff;
                    SetLEDStateEx(led_nr, led_color, led_mode);

                    led_nr = 0x01;
                    SetLEDStateEx(led_nr, led_color, led_mode);

                    break;
                case EnumLEDStatus.LEDRecordBLINK:
                    led_nr = 0x00;
                    led_color = EnumLEDColor.LEDRed;
                    led_mode = EnumLEDMode.LEDblinkFast;
                    SetLEDStateEx(led_nr, led_color, led_mode);

                    led_nr = 0x01;
                    SetLEDStateEx(led_nr, led_color, led_mode);

                    break;

                // The Insert states drive LEDs 1 and 2 in both red and green, four calls in each
                // case.
                case EnumLEDStatus.LEDInsertON:
                    led_mode = EnumLEDMode.LEDOn;
                    //insert and overwrite leds
                    led_nr = 0x01;
                    led_color = EnumLEDColor.LEDRed;
                    SetLEDStateEx(led_nr, led_color, led_mode);
                    led_nr = 0x02;
                    SetLEDStateEx(led_nr, led_color, led_mode);
                    led_nr = 0x01;
                    led_color = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(led_nr, led_color, led_mode);
                    led_nr = 0x02;
                    SetLEDStateEx(led_nr, led_color, led_mode);
                    break;
                case EnumLEDStatus.LEDInsertOFF:
                    led_mode = EnumLEDMode.LEDOff;
                    //insert and overwrite leds
                    led_nr = 0x01;
                    led_color = EnumLEDColor.LEDRed;
                    SetLEDStateEx(led_nr, led_color, led_mode);
                    led_nr = 0x02;
                    SetLEDStateEx(led_nr, led_color, led_mode);
                    led_nr = 0x01;
                    led_color = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(led_nr, led_color, led_mode);
                    led_nr = 0x02;
                    SetLEDStateEx(led_nr, led_color, led_mode);
                    break;

                case EnumLEDStatus.LEDInsertBLINK:
                    led_mode = EnumLEDMode.LEDblinkFast;
                    //insert and overwrite leds
                    led_nr = 0x01;
                    led_color = EnumLEDColor.LEDRed;
                    SetLEDStateEx(led_nr, led_color, led_mode);
                    led_nr = 0x02;
                    SetLEDStateEx(led_nr, led_color, led_mode);
                    led_nr = 0x01;
                    led_color = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(led_nr, led_color, led_mode);
                    led_nr = 0x02;
                    SetLEDStateEx(led_nr, led_color, led_mode);
                    break;
            }

        }

        /// <summary>
        /// Each color's data is built and then sent before the next color is built. Plain colors
        /// give one send, Orange two (red, then green) and LEDAllColors three (red, green, blue).
        /// The mode argument is not passed on.
        /// </summary>
        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            switch (Color)
            {
                default:
                    Misc.GetLEDSendDataSpM2(LEDNr, Color, Mode, ref OLDLEDSendWORD, ref this.SendingData);
                    break;
                case EnumLEDColor.LEDOrange:
                    Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDRed, Mode, ref OLDLEDSendWORD, ref this.SendingData);
                    SendCommandToDevice();
                    Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDGreen, Mode, ref OLDLEDSendWORD, ref this.SendingData);
                    break;
                case EnumLEDColor.LEDAllColors :
                    Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDRed, Mode, ref OLDLEDSendWORD, ref this.SendingData);
                    SendCommandToDevice();
                    Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDGreen, Mode, ref OLDLEDSendWORD, ref this.SendingData);
                    SendCommandToDevice();
                    Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDBlue, Mode, ref OLDLEDSendWORD, ref this.SendingData);
                    break;
            }
            // This final send covers the last color built in every branch, including the default
            // one.
            SendCommandToDevice();
        }

        public override void CleanupAllLED()
        {
            SetLEDStateEx(0, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(0, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff);
            SetLEDStateEx(1, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(1, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff);
            SetLEDStateEx(2, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(2, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff);
        }

        /// <summary>
        /// The check is shared with the other SpM32x0/38x0 models.
        /// </summary>
        protected override bool Matches(THidDevice hidDevice)
        {
            return HidDeviceBase.MatchesP_SpM32x0_38x0(hidDevice);
        }

        /// <summary>
        /// Runs on each received report. The LFHNumber step comes first and works for any report
        /// type; only 0x80 reports go on to button handling.
        /// </summary>
        protected override void HandleData()
        {
            DNDeviceMessageID ToSend = DNDeviceMessageID.None;
            int number = 0;
            try
            {
                number = 0;
                // The number is read big-endian from two bytes. For example, bytes 7 and 8 of 0x01
                // and 0x2C give 1*256+44 = 300. If that pair is zero, bytes 1 and 2 are used.
                if (ReceiveData.Bytes[0] == 0x87)
                {
                    number = ReceiveData.Bytes[7] * 256 + ReceiveData.Bytes[8];
                    if (number == 0)
                    {
                        number = ReceiveData.Bytes[1] * 256 + ReceiveData.Bytes[2];
                    }
                }

                // 0x8B reports use bytes 4 and 5 first and fall back to bytes 6 and 7.
                if (ReceiveData.Bytes[0] == 0x8B)
                {
                    number = ReceiveData.Bytes[4] * 256 + ReceiveData.Bytes[5];
                    if (number == 0)
                    {
                        number = ReceiveData.Bytes[6] * 256 + ReceiveData.Bytes[7];
                    }
                }

                // A zero result leaves the earlier LFHNumber in place.
                if (number != 0)
                {
                    LFHNumber = number;
                }

            }
            catch
            {

            }

            // Byte 8 is rewritten in place, so any later reader of ReceiveData sees the folded
            // code. Each fold drops 2 from the raw value, for example 0x44 becomes 0x42.
            if (ReceiveData.Bytes[0] != 0x80) return;
            if (ReceiveData.Bytes[8] == 5)
            {
                ReceiveData.Bytes[8] = spm3220RecordPressed;
            }
            if (ReceiveData.Bytes[8] == 0x44)
            {
                ReceiveData.Bytes[8] = spm3220InsertPressed;
            }
            if (ReceiveData.Bytes[8] == 0x24)
            {
                ReceiveData.Bytes[8] = spm3220EOLPressed;
            }
            if (ReceiveData.Bytes[8] == 0x84)
            {
                ReceiveData.Bytes[8] = spm3220InstructionPressed;
            }

            // A repeated report with the same button byte sends nothing, so a held button raises
            // only one _On.
            if (this.OldState == ReceiveData.Bytes[8]) return;

           
            // Record, Insert, EOL, Instruction, FF and Rew send only their _On here. The matching
            // _Off is chosen later, when Play or Stop arrives, from OldState. For example, Record
            // (3) followed by Stop (2) gives Record_Off.
            switch (ReceiveData.Bytes[8])
            {
                case spm3220InsertPressed:
                    ToSend = DNDeviceMessageID.InsOvwr_On; break;
                case spm3220FastForwardPressed:
                    ToSend = DNDeviceMessageID.FF_On; break;
                case spm3220EOLPressed:
                    ToSend = DNDeviceMessageID.EOL_On; break;
                case spm3220InstructionPressed:
                    ToSend = DNDeviceMessageID.Instruction_On; break;
                case spm3220FastRewindPressed:
                    ToSend = DNDeviceMessageID.Rew_On; break;
                case spm3220RecordPressed:
                    ToSend = DNDeviceMessageID.Record_On; break;
                // After FF, Play sends FF_Off, Listen_On and then Listen_Off through the final
                // send. After Stop or 0 it gives Listen_On and Listen_Off. After any other key it
                // sends only that key's _Off, so there is no Listen.
                case spm3220PlayPressed:
                    switch (this.OldState)
                    {
                        case spm3220InsertPressed:
                            ToSend = DNDeviceMessageID.InsOvwr_Off;
                            break;

                        case spm3220RecordPressed:
                            ToSend = DNDeviceMessageID.Record_Off;
                            break;

                        case spm3220EOLPressed:
                            ToSend = DNDeviceMessageID.EOL_Off;
                            break;

                        case spm3220InstructionPressed:
                            ToSend = DNDeviceMessageID.Instruction_Off;
                            break;

                        case spm3220FastForwardPressed:
                            ToSend = DNDeviceMessageID.FF_Off;
                            this.SendMessageToCaller(ToSend);
                            ToSend = DNDeviceMessageID.Listen_On;
                            this.SendMessageToCaller(ToSend);
                            ToSend = DNDeviceMessageID.Listen_Off;
                            break;

                        case spm3220FastRewindPressed:
                            ToSend = DNDeviceMessageID.Rew_Off;
                            break;

                        case spm3220StopPressed:
                        case spm3220KeyReleased:
                            ToSend = DNDeviceMessageID.Listen_On;
                            this.SendMessageToCaller(ToSend);
                            ToSend = DNDeviceMessageID.Listen_Off;
                            break;
                    }
                    break;

                // Stop after Play or 0 gives Stop_On and Stop_Off. After a held key it gives only
                // that key's _Off.
                case spm3220StopPressed:
                    switch (this.OldState)
                    {
                        case spm3220InsertPressed:
                            ToSend = DNDeviceMessageID.InsOvwr_Off; break;

                        case spm3220RecordPressed:
                            ToSend = DNDeviceMessageID.Record_Off; break;

                        case spm3220EOLPressed:
                            ToSend = DNDeviceMessageID.EOL_Off; break;

                        case spm3220InstructionPressed:
                            ToSend = DNDeviceMessageID.Instruction_Off; break;

                        case spm3220FastRewindPressed:
                            ToSend = DNDeviceMessageID.Rew_Off; break;

                        case spm3220FastForwardPressed:
                            ToSend = DNDeviceMessageID.FF_Off; break;

                        case spm3220KeyReleased:
                        case spm3220PlayPressed:
                            ToSend = DNDeviceMessageID.Stop_On;
                            this.SendMessageToCaller(ToSend);
                            ToSend = DNDeviceMessageID.Stop_Off;
                            break;
                    }
                    break;
            }

            // A release (0) is never stored, so OldState keeps the last key pressed. A 0 that
            // differs from OldState matches no case, and None is passed on.
            if (ReceiveData.Bytes[8] != 0)
            {
                this.OldState = ReceiveData.Bytes[8];
            }

            // Every path that reaches this line sends exactly one more message here, which may be
            // None.
            this.SendMessageToCaller(ToSend);
        }
    }
}
