/*
 * Works like SpM3200_3300 and adds blue LEDs 3 to 6, four function keys in byte 7 and a
 * pick-up/lay-down report. SetLEDState never lights LEDs 3 to 6; they only appear in
 * CleanupAllLED. LED commands are built through Misc.GetLEDSendDataSpM2 into SendingData and sent
 * at once. HandleData first takes an LFH number from 0x87 or 0x8B reports and answers 0x9E reports
 * with PickedUp or LaidDown. It then decodes 0x80 reports in one of two branches. Function keys
 * are tracked in OldStateF_Tasten with an offset, and transport keys in OldState.
 */
namespace ValreRia.Core.Device
{
    class SpM3500_3700_3800 : HidRecorderDeviceBase, ILFHNumberedDevice
    {
        /// <summary>
        /// Der Thread-Name für den Arbeitsthread der von HidDeviceBase abgeleiteten Klasse
        /// </summary>
        protected override string DeviceThreadName
        {
            get
            {
                return "SpM3500_3700-DeviceThread";
            }
        }

        /// <summary>
        /// Diktier- und Urlauberfernbedienung (SpM3500,3700,3800)
        /// </summary>
        /// <param name="givenDevice">Gewünschte Devicebezeichnung zB: DeviceStates.Empfangseinrichtung</param>
        public SpM3500_3700_3800(EnumDevices givenDevice) : base(givenDevice, false) 
        { 
        }

        /// <summary>
        /// Each instance keeps its own value, passed by reference to the helper on every LED
        /// command, so whatever the helper stores there carries into the next command.
        /// </summary>
        private uint OLDLEDSendWORD;

        /// <summary>
        /// LED setzen
        /// </summary>
        /// <param name="LEDStatus">GewünschterLEDStatus</param>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            EnumLEDMode LedMode = EnumLEDMode.LEDOff;
            EnumLEDColor LEDColor = EnumLEDColor.LEDRed;
            byte LEDNo = 0;

            //All Led´s ausschalten
            CleanupAllLED();

            // Everything is already off after CleanupAllLED, so a status not listed here leaves
            // all LEDs off, and record and insert, which share LED 1, never show together. Every
            // command goes out as OperationMode.Neutral whatever the mode argument is.
            switch (LEDStatus)
            {
                // Record lights red on LEDs 0 and 1 only; LEDs 2 to 6 and all green elements stay
                // off from the cleanup.
                case EnumLEDStatus.LEDRecordON:
                    LEDNo = 0;
                    LEDColor = EnumLEDColor.LEDRed;
                    LedMode = EnumLEDMode.LEDOn;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    LEDNo = 1;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    break;

                case EnumLEDStatus.LEDRecordOFF:
                    LEDNo = 0;
                    LEDColor = EnumLEDColor.LEDRed;
                    LedMode = EnumLEDMode.LEDOff;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    LEDNo = 1;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    break;

                case EnumLEDStatus.LEDRecordBLINK:
                    LEDNo = 0;
                    LEDColor = EnumLEDColor.LEDRed;
                    LedMode = EnumLEDMode.LEDblinkFast;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    LEDNo = 1;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    break;

                // Insert sends four commands, red then green, for LEDs 1 and 2 in the same mode,
                // leaving LED 0 and the blue LEDs off.
                case EnumLEDStatus.LEDInsertON:
                    LedMode = EnumLEDMode.LEDOn;
                    LEDNo = 1;
                    LEDColor = EnumLEDColor.LEDRed;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    LEDNo = 2;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    LEDNo = 1;
                    LEDColor = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    LEDNo = 2;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    break;

                case EnumLEDStatus.LEDInsertOFF:
                    LedMode = EnumLEDMode.LEDOff;
                    LEDNo = 1;
                    LEDColor = EnumLEDColor.LEDRed;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    LEDNo = 2;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    LEDNo = 1;
                    LEDColor = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    LEDNo = 2;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    break;

                // The red and green elements of each LED get separate blink commands, each through
                // its own SetLEDStateEx call and send.
                case EnumLEDStatus.LEDInsertBLINK:
                    LedMode = EnumLEDMode.LEDblinkFast;
                    LEDNo = 1;
                    LEDColor = EnumLEDColor.LEDRed;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    LEDNo = 2;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    LEDNo = 1;
                    LEDColor = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    LEDNo = 2;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    break;
            }//end of switch
        }

        /// <summary>
        /// LED auf SpM3700/38000 extended steuern
        /// </summary>
        /// <param name="LEDNr">Nummer der gewünschten LED</param>
        /// <param name="Color">zu aktivierende Farbe der LED</param>
        /// <param name="Mode">Blinkverhalten der LED</param>
        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            // Orange is split into red and green, and LEDAllColors into red, green and blue, with
            // a send after each partial build. That gives two or three device commands instead of
            // one.
            if (Color == EnumLEDColor.LEDOrange)
            {
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDRed, Mode, ref OLDLEDSendWORD, ref SendingData);
                SendCommandToDevice();
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDGreen, Mode, ref OLDLEDSendWORD, ref SendingData);
            }
            else if (Color == EnumLEDColor.LEDAllColors)
            {
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDRed, Mode, ref OLDLEDSendWORD, ref SendingData);
                SendCommandToDevice();
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDGreen, Mode, ref OLDLEDSendWORD, ref SendingData);
                SendCommandToDevice();
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDBlue, Mode, ref OLDLEDSendWORD, ref SendingData);
            }
            else
            {
                Misc.GetLEDSendDataSpM2(LEDNr, Color, Mode, ref OLDLEDSendWORD, ref SendingData);
            }
            // This send covers the last build in every branch, so no built report is left unsent.
            SendCommandToDevice();
        }

        /// <summary>
        /// Schaltet alle vorhandenen LED`s aus
        /// </summary>
        public override void CleanupAllLED()
        {
            // Ten off commands: red and green for LEDs 0 to 2 and blue for LEDs 3 to 6.
            // SetLEDState runs this first each time, so every status change costs at least ten
            // sends.
            SetLEDStateEx(0, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff, OperationMode.Neutral);
            SetLEDStateEx(0, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff, OperationMode.Neutral);
            SetLEDStateEx(1, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff, OperationMode.Neutral);
            SetLEDStateEx(1, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff, OperationMode.Neutral);
            SetLEDStateEx(2, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff, OperationMode.Neutral);
            SetLEDStateEx(2, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff, OperationMode.Neutral);
            SetLEDStateEx(3, EnumLEDColor.LEDBlue, EnumLEDMode.LEDOff, OperationMode.Neutral);
            SetLEDStateEx(4, EnumLEDColor.LEDBlue, EnumLEDMode.LEDOff, OperationMode.Neutral);
            SetLEDStateEx(5, EnumLEDColor.LEDBlue, EnumLEDMode.LEDOff, OperationMode.Neutral);
            SetLEDStateEx(6, EnumLEDColor.LEDBlue, EnumLEDMode.LEDOff, OperationMode.Neutral);
        }

        /// <summary>
        /// Last function-key byte. It holds 0 after a release, otherwise the raw byte plus 1956
        /// (0xA + 1946). A stored value of 1956 or more therefore means a press was seen last, and
        /// subtracting 1956 gives the key back: F3 (0x08) is stored as 1964. It starts at 0.
        /// </summary>
        private int OldStateF_Tasten;

        /// <summary>
        /// Transport codes in byte 8 of an 0x80 report. spmInstruction has the same value as the
        /// 0x80 report ID, but the two are read from different bytes.
        /// </summary>
        private const int spmRecord = 0x01;
        private const int spmListen = 0x04;
        private const int spmFF = 0x08;
        private const int spmRew = 0x10;
        private const int spmEOL = 0x20;
        private const int spmInsOvwr = 0x40;
        private const int spmInstruction = 0x80;
        private const int spmKeyRelease = 0x00;
        /// <summary>
        /// Function-key codes are read from byte 7, so sharing values with transport codes is
        /// harmless: 0x04 means Listen in byte 8 and F2 in byte 7.
        /// </summary>
        private const int spmFunction1Pressed = 0x02;
        private const int spmFunction2Pressed = 0x04;
        private const int spmFunction3Pressed = 0x08;
        private const int spmFunction4Pressed = 0x10;
        private const int spmFunctionsReleased = 0x00;
        private const int spmPickedUp = 0x0;
        private const int spmLaidDown = 0x1;


        /// <summary>
        /// Prüfen ob das jeweilige Device zum stackingdevice passt
        /// </summary>
        /// <param name="hidDevice">Instanz eines HID Geräts</param>
        /// <returns>True oder false</returns>
        protected override bool Matches(THidDevice hidDevice)
        {
            // The same matcher as in SpM3200_3300, so a match alone does not pick between the two
            // classes.
            return HidDeviceBase.MatchesP_SpM32x0_38x0(hidDevice);
        }

        /// <summary>
        /// Daten am Device bearbeiten
        /// </summary>
        protected override void HandleData()
        {
            // Remains None for any byte value no case handles, and None is still sent at the end.
            DNDeviceMessageID messageID = DNDeviceMessageID.None;

            try
            {
                int nIndex = 0;
                //LFH-Nummer
                if (this.ReceiveData.Bytes[0] == 0x87) //0x87=135 Fußplattenbefehl
                {
                    // Big-endian 16-bit read. If bytes 7 and 8 are both zero, bytes 1 and 2 are
                    // used instead, so 0x02 and 0x10 there give 2 * 256 + 16 = 528.
                    nIndex = this.ReceiveData.Bytes[7] * 256 + this.ReceiveData.Bytes[8];
                    if (nIndex == 0)
                        nIndex = this.ReceiveData.Bytes[1] * 256 + this.ReceiveData.Bytes[2];
                }
                else if (this.ReceiveData.Bytes[0] == 0x8B) //0x8B=139 Mikrobedienung
                {
                    // For 0x8B reports bytes 4 and 5 come first, with bytes 6 and 7 as fallback.
                    nIndex = this.ReceiveData.Bytes[4] * 256 + this.ReceiveData.Bytes[5];
                    if (nIndex == 0)
                        nIndex = this.ReceiveData.Bytes[6] * 256 + this.ReceiveData.Bytes[7];
                }
                // A result of zero leaves the previous LFHNumber in place.
                if (nIndex != 0)
                    LFHNumber = nIndex;
            }
            catch
            {
            }

            // 0x9E reports carry a pick-up state in byte 8. A value of 0 sends PickedUp, 1 sends
            // LaidDown, and any other value sends nothing. Neither OldState nor OldStateF_Tasten
            // changes, so key tracking carries on across these reports.
            if (ReceiveData.Bytes[0] == 0x9E)
            {
                if (ReceiveData.Bytes[8] == 0)
                {
                    SendMessageToCaller(DNDeviceMessageID.PickedUp);
                }

                if (ReceiveData.Bytes[8] == 0x1)
                {
                    SendMessageToCaller(DNDeviceMessageID.LaidDown);
                }


                return;
            }

            // Everything past this point handles 0x80 reports only.
            if (ReceiveData.Bytes[0] != spmInstruction) return;

            // Drops the report when neither byte changed, checking byte 8 against OldState and
            // byte 7 against OldStateF_Tasten with the offset removed. With F1 held, 1958 is
            // stored, and a report with byte 7 = 0x02 and an unchanged byte 8 matches because 1958
            // - 1956 = 2.
            if (OldState == ReceiveData.Bytes[8]
                && ReceiveData.Bytes[7] == (OldStateF_Tasten >= 0xA + 1946 ? OldStateF_Tasten - 0xA - 1946 : OldStateF_Tasten)) return;
            
            // The function-key branch runs when a function key is down now or was down last, so
            // the release report with byte 7 = 0 lands here too. In this branch byte 8 is not
            // decoded and OldState stays as it was.
            if (ReceiveData.Bytes[7] != 0 || OldStateF_Tasten >= 0xA + 1946)
            {
                switch (ReceiveData.Bytes[7])
                {
                    case spmFunction1Pressed:
                        messageID = DNDeviceMessageID.F1_On;
                        break;
                    case spmFunction2Pressed:
                        messageID = DNDeviceMessageID.F2_On;
                        break;
                    case spmFunction3Pressed:
                        messageID = DNDeviceMessageID.F3_On;
                        break;
                    case spmFunction4Pressed:
                        messageID = DNDeviceMessageID.F4_On;
                        break;

                    case spmFunctionsReleased:
                        // Removing the offset recovers the key that went up: stored 1960 gives 4,
                        // hence F2_Off. This case is only reached after a press, because a stored
                        // raw 0 sends a zero byte 7 to the transport branch.
                        switch (OldStateF_Tasten - 0xA - 1946)
                        {
                            case spmFunction1Pressed:
                                messageID = DNDeviceMessageID.F1_Off;
                                break;
                            case spmFunction2Pressed:
                                messageID = DNDeviceMessageID.F2_Off;
                                break;
                            case spmFunction3Pressed:
                                messageID = DNDeviceMessageID.F3_Off;
                                break;
                            case spmFunction4Pressed:
                                messageID = DNDeviceMessageID.F4_Off;
                                break;
                        }
                        break;
                }

                // Every press is stored with the offset, including repeated reports while a key
                // is held; a release stores the raw 0.
                if (ReceiveData.Bytes[7] != spmFunctionsReleased)
                {
                    OldStateF_Tasten = ReceiveData.Bytes[7] + 0xA + 1946;
                }
                else
                {
                    OldStateF_Tasten = ReceiveData.Bytes[7];
                }
            }
            else
            {
                // Byte 8 is decoded as on the smaller model, with the Instruction key (0x80)
                // added.
                switch (ReceiveData.Bytes[8])
                {
                    case spmRew:
                        messageID = DNDeviceMessageID.Rew_On;
                        break;
                    case spmFF:
                        messageID = DNDeviceMessageID.FF_On;
                        break;
                    case spmListen:
                        messageID = DNDeviceMessageID.Listen_On;
                        break;
                    case spmEOL:
                        messageID = DNDeviceMessageID.EOL_On;
                        break;
                    case spmRecord:
                        messageID = DNDeviceMessageID.Record_On;
                        break;
                    case spmInsOvwr:
                        messageID = DNDeviceMessageID.InsOvwr_On;
                        break;
                    case spmInstruction:
                        messageID = DNDeviceMessageID.Instruction_On;
                        break;
                    // The release byte names no key, so OldState identifies it: OldState 0x80
                    // followed by 0x00 gives Instruction_Off.
                    case spmKeyRelease:
                        switch (OldState)
                        {
                            case spmRew:
                                messageID = DNDeviceMessageID.Rew_Off;
                                break;
                            case spmFF:
                                messageID = DNDeviceMessageID.FF_Off;
                                break;
                            case spmListen:
                                messageID = DNDeviceMessageID.Listen_Off;
                                break;
                            case spmEOL:
                                messageID = DNDeviceMessageID.EOL_Off;
                                break;
                            case spmRecord:
                                messageID = DNDeviceMessageID.Record_Off;
                                break;
                            case spmInsOvwr:
                                messageID = DNDeviceMessageID.InsOvwr_Off;
                                break;
                            case spmInstruction:
                                messageID = DNDeviceMessageID.Instruction_Off;
                                break;
                        }
                        break;
                }
                // OldState is written only in this branch, so it keeps the last transport byte
                // through any number of function-key reports.
                OldState = ReceiveData.Bytes[8];
            }
            // Both 0x80 branches end here. A byte value no case handled still sends None.
            SendMessageToCaller(messageID);
        }
    }
}
