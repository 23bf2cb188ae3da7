/*
 * Drives one HID recorder device: it turns incoming reports into device messages and builds
 * outgoing reports for the LEDs and for start-up. HandleData reads byte 0 of ReceiveData as the
 * report type. It takes a device number from 0x87 and 0x8B reports and caches battery, wireless
 * and docking bytes from 0x88 and 0x94 reports. It also maps the button byte of 128 reports to
 * press and release messages by comparing it with OldState. The LED and init methods all write
 * into the one SendingData buffer and push it with SendCommandToDevice, so each command is sent
 * before the next one overwrites the buffer.
 */
namespace ValreRia.Core.Device
{
    /// <summary>
    /// SpeechMike Air 4000
    /// </summary>
    internal class SpM4000 : HidStatefulRecorderDeviceBase, ISpMWirelessDevice, ISpMDockableDevice, ILFHNumberedDevice
    {
        /// <summary>
        /// Running LED word passed by reference, together with SendingData, to
        /// Misc.GetLEDSendDataSpM2 on every LED call, so the helper can read and replace it; it
        /// lasts as long as this instance.
        /// </summary>
        private uint OLDLEDSendWORD = 0;

        /// <summary>
        /// Holds byte 1 of the last 0x88 or 0x94 report, like the two fields below hold bytes 3 and
        /// 5; until such a report arrives all three keep their enum default of zero.
        /// </summary>
        private spmBatteryStatus BatteryStatus;

        private spmWirelessStatus WirelessStatus;

        private spmDockingStatus DockingStatus;

        /// <summary>
        /// Button values as seen in byte 8 of a 128 report: each press constant is a single bit (1,
        /// 4, 8, 16, 32, 64) and 0 means every key is up. Only these exact values are matched, so a
        /// byte with two bits set (e.g. 1 + 8 = 9) yields no press message.
        /// </summary>
        private const int spmAir4000KeyReleased = 0;
        private const int spmAir4000RecordPressed = 1;
        private const int spmAir4000PlayPressed = 4;
        private const int spmAir4000FastForwardPressed = 8;
        private const int spmAir4000FastRewindPressed = 16;
        private const int spmAir4000EOLPressed = 32;
        private const int spmAir4000InsertPressed = 64;


        /// <summary>
        /// These two never arrive as-is in a 128 report; HandleData builds them from a 158 report
        /// by adding 158 to byte 8, so 0 gives 158 and 1 gives 159.
        /// </summary>
        private const int spmAir4000PickedUp = 158;
        private const int spmAir4000LaidDown = 159;


        protected override string DeviceThreadName
        {
            get { return "SpM4000-DeviceThread"; }
        }

        public SpM4000() : base(EnumDevices.USB_DEVICE_SPEECHMIKE_SMP4000, false)
        {
        }

        public SpM4000(ValreRia.Core.Device.THidDevice hidDevice) : base(hidDevice, EnumDevices.USB_DEVICE_SPEECHMIKE_SMP4000)
        {
        }

        /// <summary>
        /// The three getters return the values cached by the last status report without querying
        /// the device.
        /// </summary>
        public spmBatteryStatus GetBatteryStatus()
        {
            return this.BatteryStatus;
        }

        public spmWirelessStatus GetWirelessStatus()
        {
            return this.WirelessStatus;
        }

        public spmDockingStatus GetDockingStatus()
        {
            return this.DockingStatus;
        }

        /// <summary>
        /// Sets the Device's LED State
        /// </summary>
        /// <param name="LEDStatus"></param>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            EnumLEDMode Color = EnumLEDMode.LEDOff;
            EnumLEDColor LEDLAMP = EnumLEDColor.LEDRed;
            byte LEDNr = 0x00;

            // Every LED is switched off first, so only the LEDs set by the chosen case stay lit; a
            // status not listed in the switch leaves all LEDs off.
            CleanupAllLED();

            switch (LEDStatus)
            {
                case EnumLEDStatus.LEDRecordON:
                    LEDLAMP = EnumLEDColor.LEDRed;
                    Color = EnumLEDMode.LEDOn;
                    LEDNr = 0x01;
                    SetLEDStateEx(LEDNr, LEDLAMP, Color);
                    break;

                case EnumLEDStatus.LEDRecordOFF:
                    LEDLAMP = EnumLEDColor.LEDRed;
                    Color = EnumLEDMode.LEDOff;
                    LEDNr = 0x01;
                    SetLEDStateEx(LEDNr, LEDLAMP, Color);
                    break;
                case EnumLEDStatus.LEDRecordBLINK:
                    LEDLAMP = EnumLEDColor.LEDRed;
                    Color = EnumLEDMode.LEDblinkFast;
                    LEDNr = 0x01;
                    SetLEDStateEx(LEDNr, LEDLAMP, Color);
                    break;

                // Drives both the red and the green channel of LEDs 1 and 2 with the same mode,
                // four commands in all; the OFF and BLINK cases below repeat this with another
                // mode.
                case EnumLEDStatus.LEDInsertON:
                    Color = EnumLEDMode.LEDOn;
                    LEDNr = 0x01;
                    LEDLAMP = EnumLEDColor.LEDRed;
                    SetLEDStateEx(LEDNr, LEDLAMP, Color);
                    LEDNr = 0x02;
                    SetLEDStateEx(LEDNr, LEDLAMP, Color);

                    LEDNr = 0x01;
                    LEDLAMP = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(LEDNr, LEDLAMP, Color);
                    LEDNr = 0x02;
                    SetLEDStateEx(LEDNr, LEDLAMP, Color);
                    break;
                case EnumLEDStatus.LEDInsertOFF:
                    Color = EnumLEDMode.LEDOff;
                    LEDNr = 0x01;
                    LEDLAMP = EnumLEDColor.LEDRed;
                    SetLEDStateEx(LEDNr, LEDLAMP, Color);
                    LEDNr = 0x02;
                    SetLEDStateEx(LEDNr, LEDLAMP, Color);

                    LEDNr = 0x01;
                    LEDLAMP = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(LEDNr, LEDLAMP, Color);
                    LEDNr = 0x02;
                    SetLEDStateEx(LEDNr, LEDLAMP, Color);
                    break;
                case EnumLEDStatus.LEDInsertBLINK:
                    Color = EnumLEDMode.LEDblinkFast;
                    LEDNr = 0x01;
                    LEDLAMP = EnumLEDColor.LEDRed;
                    SetLEDStateEx(LEDNr, LEDLAMP, Color);
                    LEDNr = 0x02;
                    SetLEDStateEx(LEDNr, LEDLAMP, Color);

                    LEDNr = 0x01;
                    LEDLAMP = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(LEDNr, LEDLAMP, Color);
                    LEDNr = 0x02;
                    SetLEDStateEx(LEDNr, LEDLAMP, Color);
                    break;

            }
        }

        /// <summary>
        /// Sets the Lamp state on the Device
        /// </summary>
        /// <param name="LEDNr"></param>
        /// <param name="Color"></param>
        /// <param name="Mode"></param>
        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            // Orange is sent as two commands, red then green, and AllColors as three, red, green
            // and blue. Each colour is sent before the helper rebuilds SendingData for the next
            // one, because the buffer holds one command at a time.
            if (Color == EnumLEDColor.LEDOrange)
            {
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDRed, Mode, ref this.OLDLEDSendWORD, ref this.SendingData);
                this.SendCommandToDevice();
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDGreen, Mode, ref this.OLDLEDSendWORD, ref this.SendingData);
            }
            else if (Color == EnumLEDColor.LEDAllColors)
            {
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDRed, Mode, ref this.OLDLEDSendWORD, ref this.SendingData);
                this.SendCommandToDevice();
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDGreen, Mode, ref this.OLDLEDSendWORD, ref this.SendingData);
                this.SendCommandToDevice();
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDBlue, Mode, ref this.OLDLEDSendWORD, ref this.SendingData);
            }
            else
            {
                Misc.GetLEDSendDataSpM2(LEDNr, Color, Mode, ref this.OLDLEDSendWORD, ref this.SendingData);
            }
            // This final send carries the last colour of each branch, so a plain colour costs one
            // command and AllColors costs three.
            this.SendCommandToDevice();
        }


        /// <summary>
        /// Cleansup all Device LED's
        /// </summary>
        public override void CleanupAllLED()
        {
            // Ten commands: red and green off on LEDs 0 to 2, blue off on LEDs 3 to 6. Since
            // SetLEDState calls this first, every status change sends at least these ten reports.
            SetLEDStateEx(0x00, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(0x00, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff);
            SetLEDStateEx(0x01, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(0x01, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff);
            SetLEDStateEx(0x02, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(0x02, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff);
            SetLEDStateEx(0x03, EnumLEDColor.LEDBlue, EnumLEDMode.LEDOff);
            SetLEDStateEx(0x04, EnumLEDColor.LEDBlue, EnumLEDMode.LEDOff);
            SetLEDStateEx(0x05, EnumLEDColor.LEDBlue, EnumLEDMode.LEDOff);
            SetLEDStateEx(0x06, EnumLEDColor.LEDBlue, EnumLEDMode.LEDOff);
        }

        /// <summary>
        /// Implementation for Device Initialization
        /// </summary>
        protected override void InitDevice()
        {
            // The loops index Bytes up to 63, so the buffer must hold at least 64 bytes; clearing
            // it first means each command below carries zero in every byte it does not set.
            for (byte i = 0; i < 64; i++)
            {
                this.SendingData.Bytes[i] = 0x00;
            }
            // Seventeen 0x81 commands with byte 1 counting 0 to 16; only bytes 0 and 1 change
            // between them.
            for (byte i = 0x00; i < 17; i++)
            {
                this.SendingData.Bytes[0] = 0x81;
                this.SendingData.Bytes[1] = i;
                SendCommandToDevice();
            }

            // Byte 1 is reset to 0 here and not touched again, so the 0x87, 0x86 and 0x91 commands
            // that follow carry only their type byte. 0x87 and 0x88 are also the report types
            // HandleData reads for the device number and the status values.
            SendingData.Bytes[0] = 0x88;
            SendingData.Bytes[1] = 0;
            SendCommandToDevice();

            SendingData.Bytes[0] = 0x87;
            SendCommandToDevice();

            SendingData.Bytes[0] = 0x86;
            SendCommandToDevice();

            SendingData.Bytes[0] = 0x91;
            SendCommandToDevice();
            // Cleared again so the next command built in SendingData does not inherit the last
            // init bytes.
            for (byte i = 0; i < 64; i++)
            {
                SendingData.Bytes[i] = 0x00;
            }

        }

        protected override bool Matches(THidDevice hidDevice)
        {
            // SpM4010 calls the same matcher, so this method alone does not tell the two classes
            // apart.
            return HidDeviceBase.MatchesP_SpM40x0(hidDevice);
        }

        /// <summary>
        /// Device data handling
        /// </summary>
        protected override void HandleData()
        {
            DNDeviceMessageID MsgID = DNDeviceMessageID.None;

            try
            {
                int DeviceNumber = 0;

                // The device number is two bytes read big-endian, high byte times 256 plus low
                // byte; e.g. 0x12 and 0x34 give 4660. A 0x87 report tries bytes 7-8 and then 1-2;
                // a 0x8B report tries 2-3, 4-5 and then 6-7, keeping the first non-zero pair.
                if (ReceiveData.Bytes[0] == 0x87)
                {
                    DeviceNumber = ReceiveData.Bytes[7] * 256 + ReceiveData.Bytes[8];
                    if (DeviceNumber == 0)
                    {
                        DeviceNumber = ReceiveData.Bytes[1] * 256 + ReceiveData.Bytes[2];
                    }
                }
                else if (ReceiveData.Bytes[0] == 0x8B)
                {
                    DeviceNumber = ReceiveData.Bytes[2] * 256 + ReceiveData.Bytes[3];
                    if (DeviceNumber == 0)
                    {
                        DeviceNumber = ReceiveData.Bytes[4] * 256 + ReceiveData.Bytes[5];
                    }
                    if (DeviceNumber == 0)
                    {
                        DeviceNumber = ReceiveData.Bytes[6] * 256 + ReceiveData.Bytes[7];
                    }
                }
                // A zero result leaves LFHNumber unchanged, and any exception in this block is
                // discarded so the status and key checks below still run.
                if (DeviceNumber != 0)
                    LFHNumber = DeviceNumber;
            }
            catch { }
            //**********************************************************
            //******* battery message and wireless message   ***********
            //**********************************************************
            //*****   Battery Status / Wireless Status changed *********
            if ((ReceiveData.Bytes[0] == 0x88) || (ReceiveData.Bytes[0] == 0x94))
            {
                // The three status bytes are cast straight to their enums with no range check, and
                // OnStateUpdated is raised after all three are stored.
                this.BatteryStatus = (spmBatteryStatus)ReceiveData.Bytes[1];
                this.WirelessStatus = (spmWirelessStatus)ReceiveData.Bytes[3];
                this.DockingStatus = (spmDockingStatus)ReceiveData.Bytes[5];
                OnStateUpdated();
            }
            else
            {
                //********************************************
                //***** Keytest Command **********************
                //********************************************
                if (ReceiveData.Bytes[0] == spmAir4000PickedUp)
                {
                    // convert Keytest Command
                    ReceiveData.Bytes[0] = 128;
                    // The 158 report is rewritten in place as a 128 report so the key path below
                    // handles it. The byte sum wraps at 256, e.g. 100 + 158 gives 2.
                    ReceiveData.Bytes[8] = (byte)(ReceiveData.Bytes[8] + spmAir4000PickedUp);
                }

                if (ReceiveData.Bytes[0] == 128)
                {
                    // A report whose button byte equals the last one is dropped, so each change
                    // yields at most one message.
                    if (this.OldState == ReceiveData.Bytes[8])
                    {
                        return;
                    }

                    if (ReceiveData.Bytes[8] == spmAir4000FastRewindPressed)
                    {
                        MsgID = DNDeviceMessageID.Rew_On;
                    }
                    else if (ReceiveData.Bytes[8] == spmAir4000FastForwardPressed)
                    {
                        MsgID = DNDeviceMessageID.FF_On;
                    }
                    else if (ReceiveData.Bytes[8] == spmAir4000PlayPressed)
                    {
                        MsgID = DNDeviceMessageID.Listen_On;
                    }
                    else if (ReceiveData.Bytes[8] == spmAir4000EOLPressed)
                    {
                        MsgID = DNDeviceMessageID.EOL_On;
                    }
                    else if (ReceiveData.Bytes[8] == spmAir4000RecordPressed)
                    {
                        MsgID = DNDeviceMessageID.Record_On;
                    }
                    else if (ReceiveData.Bytes[8] == spmAir4000InsertPressed)
                    {
                        MsgID = DNDeviceMessageID.InsOvwr_On;
                    }
                    else if (ReceiveData.Bytes[8] == spmAir4000LaidDown)
                    {
                        MsgID = DNDeviceMessageID.LaidDown;
                    }
                    else if (ReceiveData.Bytes[8] == spmAir4000PickedUp)
                    {
                        MsgID = DNDeviceMessageID.PickedUp;
                    }
                    else if (ReceiveData.Bytes[8] == spmAir4000KeyReleased)
                    {
                        //******* Button released ********
                        if (OldState == spmAir4000FastRewindPressed)
                        {
                            MsgID = DNDeviceMessageID.Rew_Off;
                        }
                        else if (OldState == spmAir4000FastForwardPressed)
                        {
                            MsgID = DNDeviceMessageID.FF_Off;
                        }
                        else if (OldState == spmAir4000PlayPressed)
                        {
                            MsgID = DNDeviceMessageID.Listen_Off;
                        }
                        else if (OldState == spmAir4000EOLPressed)
                        {
                            MsgID = DNDeviceMessageID.EOL_Off;
                        }
                        else if (OldState == spmAir4000RecordPressed)
                        {
                            MsgID = DNDeviceMessageID.Record_Off;
                        }
                        else if (OldState == spmAir4000InsertPressed)
                        {
                            MsgID = DNDeviceMessageID.InsOvwr_Off;
                        }
                    }
                    // OldState takes every value here, pick-up and lay-down included, and
                    // SendMessageToCaller is called even when MsgID is still None.
                    this.OldState = ReceiveData.Bytes[8];
                    this.SendMessageToCaller(MsgID);
                }
            }
        }
    }
}
