/*
 * Drives one HID recorder device: it turns incoming reports into device messages and builds
 * outgoing reports for the LEDs and for start-up. Report parsing, status caching and LED output
 * follow the same pattern as SpM4000, but the key model differs. Byte 8 of a 128 report is first
 * normalised. Play, Stop and Record then close whichever of Insert, fast forward, EOL or
 * Instruction OldState last held, or else emit an On/Off pair, so one report can lead to up to
 * three messages. Pick-up and lay-down are reported but never stored in OldState. All output
 * passes through the one SendingData buffer and SendCommandToDevice.
 */
namespace ValreRia.Core.Device
{
    /// <summary>
    /// SpeechMike Air 4010
    /// </summary>
    internal class SpM4010 : HidStatefulRecorderDeviceBase, ISpMWirelessDevice, ISpMDockableDevice, ILFHNumberedDevice
    {
        /// <summary>
        /// Running LED word passed by reference, together with SendingData, to
        /// Misc.GetLEDSendDataSpM2 on every LED call, so the helper can read and replace it between
        /// calls.
        /// </summary>
        private uint OLDLEDSendWORD = 0;

        /// <summary>
        /// Holds byte 1 of the last 0x88 or 0x94 report, like the two fields below hold bytes 3 and
        /// 5; they stay at the enum default of zero until such a report arrives.
        /// </summary>
        private spmBatteryStatus BatteryStatus;

        private spmWirelessStatus WirelessStatus;

        private spmDockingStatus DockingStatus;

        /// <summary>
        /// Values of byte 8 in a 128 report after normalisation. Several are sums: fast forward 10
        /// = 8 + 2, EOL 34 = 32 + 2, Insert 66 = 64 + 2 and Instruction 130 = 128 + 2, i.e. their
        /// own bit plus the Stop bit 2. The switch matches exact values only.
        /// </summary>
        private const int spmAir4010RecordPressed = 1;
        private const int spmAir4010StopPressed = 2;
        private const int spmAir4010PlayPressed = 4;
        private const int spmAir4010FastForwardPressed = 10;
        private const int spmAir4010FastRewindPressed = 16;
        private const int spmAir4010EOLPressed = 34;
        private const int spmAir4010InsertPressed = 66;
        private const int spmAir4010InstructionPressed = 130;

        /// <summary>
        /// Built by HandleData from a 158 report by adding 158 to byte 8: 0 gives 158 and 1 gives
        /// 159.
        /// </summary>
        private const int spmAir4010PickedUp = 158;
        private const int spmAir4010LaidDown = 159;

        protected override string DeviceThreadName
        {
            get { return "SpM4010-DeviceThread"; }
        }

        /// <summary>
        /// The only constructor; the base receives the device id and false, with no HID handle.
        /// </summary>
        public SpM4010() : base(EnumDevices.USB_DEVICE_SPEECHMIKE_SMP4010, false)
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
            // Orange is sent as red then green, and AllColors as red, green and blue. Each colour
            // is sent before the helper rebuilds SendingData for the next one.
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
            // command.
            this.SendCommandToDevice();
        }


        /// <summary>
        /// Cleansup all Device LED's
        /// </summary>
        public override void CleanupAllLED()
        {
            // Ten commands: red and green off on LEDs 0 to 2, blue off on LEDs 3 to 6; every
            // SetLEDState call sends these first.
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
            // it first leaves zero in every byte a command does not set.
            for (byte i = 0; i < 64; i++)
            {
                this.SendingData.Bytes[i] = 0x00;
            }
            // Seventeen 0x81 commands with byte 1 counting 0 to 16.
            for (byte i = 0x00; i < 17; i++)
            {
                this.SendingData.Bytes[0] = 0x81;
                this.SendingData.Bytes[1] = i;
                SendCommandToDevice();
            }
            // Byte 1 is reset to 0 and left there, so 0x87, 0x86 and 0x91 go out with only their
            // type byte. 0x87 and 0x88 are also the report types HandleData parses.
            SendingData.Bytes[0] = 0x88;
            SendingData.Bytes[1] = 0;
            SendCommandToDevice();
            SendingData.Bytes[0] = 0x87;
            SendCommandToDevice();
            SendingData.Bytes[0] = 0x86;
            SendCommandToDevice();
            SendingData.Bytes[0] = 0x91;
            SendCommandToDevice();
            // Cleared again so later commands do not inherit the last init bytes.
            for (byte i = 0; i < 64; i++)
            {
                SendingData.Bytes[i] = 0x00;
            }
        }

        protected override bool Matches(THidDevice hidDevice)
        {
            // SpM4000 calls the same matcher, so this method alone does not tell the two classes
            // apart.
            return HidDeviceBase.MatchesP_SpM40x0(hidDevice);
        }

        /// <summary>
        /// Device data handling
        /// </summary>
        protected override void HandleData()
        {
            DNDeviceMessageID MsgID = DNDeviceMessageID.None;
            int DeviceNumber;

            try
            {
                DeviceNumber = 0;

                // Big-endian pairs, high byte times 256 plus low byte; e.g. 0x12 and 0x34 give
                // 4660. A 0x87 report tries bytes 7-8 and then 1-2; a 0x8B report tries 2-3, 4-5
                // and then 6-7, keeping the first non-zero pair.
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
                // discarded so the status and key checks still run.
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
                // The status bytes are cast straight to their enums with no range check, and
                // OnStateUpdated is raised once all three are stored.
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
                if (ReceiveData.Bytes[0] == spmAir4010PickedUp)
                {
                    // convert Keytest Command
                    ReceiveData.Bytes[0] = 128;
                    // The 158 report is rewritten in place as a 128 report. The byte sum wraps at
                    // 256, e.g. 100 + 158 gives 2.
                    ReceiveData.Bytes[8] = (byte)(ReceiveData.Bytes[8] + spmAir4010PickedUp);
                }

                if (ReceiveData.Bytes[0] == 128)
                {
                    // A function bit reported together with Play (4) or Record (1) is folded to
                    // the value it has with Stop (2). 0x0C = 8 + 4 and 0x09 = 8 + 1 both become
                    // 10; 0x44 and 0x41 become 66; 0x24 and 0x21 become 34; 0x84 and 0x81 become
                    // 130. Each check is a separate if, but no rewritten value equals a later test
                    // value, so at most one rewrite applies. This runs before the duplicate check,
                    // so switching between forms of the same function sends nothing.
                    if (ReceiveData.Bytes[8] == 0x0C)
                    {
                        ReceiveData.Bytes[8] = spmAir4010FastForwardPressed;
                    }
                    if (ReceiveData.Bytes[8] == 0x44)
                    {
                        ReceiveData.Bytes[8] = spmAir4010InsertPressed;
                    }
                    if (ReceiveData.Bytes[8] == 0x24)
                    {
                        ReceiveData.Bytes[8] = spmAir4010EOLPressed;
                    }
                    if (ReceiveData.Bytes[8] == 0x84)
                    {
                        ReceiveData.Bytes[8] = spmAir4010InstructionPressed;
                    }

                    if (ReceiveData.Bytes[8] == 0x09)
                    {
                        ReceiveData.Bytes[8] = spmAir4010FastForwardPressed;
                    }
                    if (ReceiveData.Bytes[8] == 0x41)
                    {
                        ReceiveData.Bytes[8] = spmAir4010InsertPressed;
                    }
                    if (ReceiveData.Bytes[8] == 0x21)
                    {
                        ReceiveData.Bytes[8] = spmAir4010EOLPressed;
                    }
                    if (ReceiveData.Bytes[8] == 0x81)
                    {
                        ReceiveData.Bytes[8] = spmAir4010InstructionPressed;
                    }

                    // Because OldState never holds 158 or 159, repeated pick-up or lay-down
                    // reports are not filtered here and each one is reported.
                    if (this.OldState == ReceiveData.Bytes[8])
                    {
                        return;
                    }

                    // Any value not listed, including 0 and other bit combinations, leaves MsgID
                    // as None; OldState still takes that value below.
                    switch (ReceiveData.Bytes[8])
                    {
                        case spmAir4010LaidDown:
                            MsgID = DNDeviceMessageID.LaidDown;
                            break;
                        case spmAir4010PickedUp:
                            MsgID = DNDeviceMessageID.PickedUp;
                            break;

                        case spmAir4010InsertPressed:
                            MsgID = DNDeviceMessageID.InsOvwr_On;
                            break;
                        case spmAir4010FastForwardPressed:
                            MsgID = DNDeviceMessageID.FF_On;
                            break;
                        case spmAir4010EOLPressed:
                            MsgID = DNDeviceMessageID.EOL_On;
                            break;
                        case spmAir4010InstructionPressed:
                            MsgID = DNDeviceMessageID.Instruction_On;
                            break;
                        case spmAir4010FastRewindPressed:
                            MsgID = DNDeviceMessageID.Rew_On;
                            break;
                        // After rewind (16), three messages go out: Rew_Off and Listen_On here,
                        // then Listen_Off from the final send. After Insert, fast forward, EOL or
                        // Instruction, only that function's Off is sent. From any other state Play
                        // is reported as Listen_On followed by Listen_Off.
                        case spmAir4010PlayPressed:

                            if (this.OldState == spmAir4010FastRewindPressed)
                            {
                                MsgID = DNDeviceMessageID.Rew_Off;
                                this.SendMessageToCaller(MsgID);
                                MsgID = DNDeviceMessageID.Listen_On;
                                this.SendMessageToCaller(MsgID);
                                MsgID = DNDeviceMessageID.Listen_Off;
                            }
                            else if (this.OldState == spmAir4010InsertPressed)
                            {
                                MsgID = DNDeviceMessageID.InsOvwr_Off;
                            }
                            else if (this.OldState == spmAir4010FastForwardPressed)
                            {
                                MsgID = DNDeviceMessageID.FF_Off;
                            }
                            else if (this.OldState == spmAir4010EOLPressed)
                            {
                                MsgID = DNDeviceMessageID.EOL_Off;
                            }
                            else if (this.OldState == spmAir4010InstructionPressed)
                            {
                                MsgID = DNDeviceMessageID.Instruction_Off;
                            }
                            else
                            {
                                MsgID = DNDeviceMessageID.Listen_On;
                                this.SendMessageToCaller(MsgID);
                                MsgID = DNDeviceMessageID.Listen_Off;
                            }
                            break;
                        // After Insert, fast forward, EOL or Instruction only that function's Off
                        // is sent; any other previous value, rewind (16) included, gives Stop_On
                        // then Stop_Off from the final send.
                        case spmAir4010StopPressed:
                            if (this.OldState == spmAir4010InsertPressed)
                            {
                                MsgID = DNDeviceMessageID.InsOvwr_Off;
                            }
                            else if (this.OldState == spmAir4010FastForwardPressed)
                            {
                                MsgID = DNDeviceMessageID.FF_Off;
                            }
                            else if (this.OldState == spmAir4010EOLPressed)
                            {
                                MsgID = DNDeviceMessageID.EOL_Off;
                            }
                            else if (this.OldState == spmAir4010InstructionPressed)
                            {
                                MsgID = DNDeviceMessageID.Instruction_Off;
                            }
                            else
                            {
                                MsgID = DNDeviceMessageID.Stop_On;
                                this.SendMessageToCaller(MsgID);
                                MsgID = DNDeviceMessageID.Stop_Off;
                            }
                            break;
                        // Same pattern as Stop: a held function gets its Off; otherwise Record_On
                        // is sent here and Record_Off by the final send, with rewind (16) also
                        // taking the else branch.
                        case spmAir4010RecordPressed:
                            if (this.OldState == spmAir4010InsertPressed)
                            {
                                MsgID = DNDeviceMessageID.InsOvwr_Off;
                            }
                            else if (this.OldState == spmAir4010FastForwardPressed)
                            {
                                MsgID = DNDeviceMessageID.FF_Off;
                            }
                            else if (this.OldState == spmAir4010EOLPressed)
                            {
                                MsgID = DNDeviceMessageID.EOL_Off;
                            }
                            else if (this.OldState == spmAir4010InstructionPressed)
                            {
                                MsgID = DNDeviceMessageID.Instruction_Off;
                            }
                            else
                            {
                                MsgID = DNDeviceMessageID.Record_On;
                                this.SendMessageToCaller(MsgID);
                                MsgID = DNDeviceMessageID.Record_Off;
                            }
                            break;
                    }
                    // Pick-up and lay-down leave OldState at the last key value, so the next key
                    // report is compared with the value held before that report.
                    if ((ReceiveData.Bytes[8] != spmAir4010LaidDown) && (ReceiveData.Bytes[8] != spmAir4010PickedUp))
                    {
                        this.OldState = ReceiveData.Bytes[8];
                    }
                    // Sends the last message chosen above, even when it is still None, after any
                    // extra messages sent inside the switch.
                    SendMessageToCaller(MsgID);
                }
            }
        }
    }
}
