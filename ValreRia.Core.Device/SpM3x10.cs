/*
 * Drives one recorder device over HID: it turns key reports into press and release messages for
 * the caller, keeps the LFH number the device reports, and sets its LEDs. HandleData first reads
 * an LFH number from 0x87 or 0x8B reports. It then handles only 0x80 reports, mapping byte 8 onto
 * the key constants and comparing it with OldState to choose a message. Play, Stop and Record
 * codes end a held insert, fast forward, EOL, instruction or rewind key, and otherwise emit their
 * own On/Off pair. All LED calls go through SetLEDStateEx, which fills SendingData through
 * Misc.GetLEDSendDataSpM2 with the shared OLDLEDSendWORD and sends after each fill.
 */
using System;

namespace ValreRia.Core.Device
{
    internal class SpM3x10 : HidRecorderDeviceBase, ILFHNumberedDevice
    {

        /// <summary>
        /// Passed by ref to Misc.GetLEDSendDataSpM2 on every LED update, so it persists across
        /// calls on this instance and each call can read and replace what the previous one left
        /// there.
        /// </summary>
        private uint OLDLEDSendWORD;

        /// <summary>
        /// Key codes as they appear in byte 8 of a 0x80 report once HandleData has mapped the raw
        /// values; 0 means no key, and OldState only ever stores the nonzero ones.
        /// </summary>
        const int spm3x10KeyReleased = 0;
        const int spm3x10RecordPressed = 1;
        const int spm3x10StopPressed = 2;
        const int spm3x10PlayPressed = 4;
        const int spm3x10FastForwardPressed = 10;
        const int spm3x10FastRewindPressed = 16;
        const int spm3x10EOLPressed = 34;
        const int spm3x10InsertPressed = 66;
        const int spm3x10InstructionPressed = 130;

        protected override string DeviceThreadName
        {
            get
            {
                return "SpM3x10-DeviceThread";
            }
        }

        public SpM3x10(EnumDevices givenDevice) : base(givenDevice, false)
        {
        }


        /// <summary>
        /// Uses bus SetLEDStateEx to change LED states :
        /// Caution: Do not send a LED-Message to quick after the other - device will not have time to process it
        /// </summary>
        /// <param name="LEDStatus"></param>
        /// <param name="mode"></param>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {

            var EnumLM = EnumLEDMode.LEDOff;
            var LEDColor = EnumLEDColor.LEDRed;
            Byte LEDNr = 0;

            // Switches LEDs 0 to 2 off in red and green first, six sends in all, so each status
            // starts from a dark panel; a status with no case below leaves every LED off.
            CleanupAllLED();

            switch (LEDStatus)
            {
                // Record states drive LEDs 0 and 1 in red only, each with its own send.
                case EnumLEDStatus.LEDRecordON:
                    LEDNr = 0;
                    LEDColor = EnumLEDColor.LEDRed;
                    EnumLM = EnumLEDMode.LEDOn;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);
                    LEDNr = 1;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);
                    break;
                case EnumLEDStatus.LEDRecordOFF:
                    LEDNr = 0;
                    LEDColor = EnumLEDColor.LEDRed;
                    EnumLM = EnumLEDMode.LEDOff;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);
                    LEDNr = 1;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);
                    break;
                case EnumLEDStatus.LEDRecordBLINK:
                    LEDNr = 0;
                    LEDColor = EnumLEDColor.LEDRed;
                    EnumLM = EnumLEDMode.LEDblinkFast;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);
                    LEDNr = 1;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);
                    break;

                // Insert states set LEDs 1 and 2 in red and then in green with the same mode, four
                // sends; LED 1 is shared with the record states, but the cleanup above means only
                // one status shows at a time.
                case EnumLEDStatus.LEDInsertON:
                    EnumLM = EnumLEDMode.LEDOn;
                    LEDNr = 1; LEDColor = EnumLEDColor.LEDRed;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);
                    LEDNr = 2;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);

                    LEDNr = 1; LEDColor = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);
                    LEDNr = 2;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);
                    break;
                case EnumLEDStatus.LEDInsertOFF:
                    EnumLM = EnumLEDMode.LEDOff;
                    LEDNr = 1; LEDColor = EnumLEDColor.LEDRed;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);
                    LEDNr = 2;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);

                    LEDNr = 1; LEDColor = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);
                    LEDNr = 2;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);
                    break;
                case EnumLEDStatus.LEDInsertBLINK:
                    EnumLM = EnumLEDMode.LEDblinkFast;
                    LEDNr = 1;
                    LEDColor = EnumLEDColor.LEDRed;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);
                    LEDNr = 2;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);

                    LEDNr = 1;
                    LEDColor = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);
                    LEDNr = 2;
                    SetLEDStateEx(LEDNr, LEDColor, EnumLM);
                    break;
            }
        }


        /// <summary>
        /// Sends one report per color: Orange becomes a red then a green update, LEDAllColors red,
        /// green then blue, and any other color a single update. SendCommandToDevice follows each
        /// fill because the next GetLEDSendDataSpM2 call reuses SendingData, so Orange costs two
        /// sends and LEDAllColors three.
        /// </summary>
        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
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

            // Sends the last fill of whichever branch ran.
            SendCommandToDevice();
        }

        public override void CleanupAllLED()
        {
            // Setzt die LEDs 0 bis 2 in Rot und Grün auf gelöscht
            SetLEDStateEx(0, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(0, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff);
            SetLEDStateEx(1, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(1, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff);
            SetLEDStateEx(2, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(2, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff);
        }


        /// <summary>
        /// Device matching is handed to MatchesP_SpM32x0_38x0 unchanged.
        /// </summary>
        protected override bool Matches(THidDevice hidDevice)
        {
            return MatchesP_SpM32x0_38x0(hidDevice);
        }

        protected override void HandleData()
        {
            // Stays None unless a case below assigns it, and is then sent as None at the end, for
            // example for a byte 8 of 0.
            var message = DNDeviceMessageID.None;

            // 1.8.22 Die LFH Nummer wird nur gebraucht, wenn sie auch verändert wurde. Es darf keinen Ton als Feedback
            // geben , wenn nu die LFH Nr verändert wurde und es ansonsten (EOL etc.) nichts verändert wurde. Sollte die Rmt das trotzdem machen
            // wegen des Nummerierungstons, kommt noch einmal eine Nachricht.

            try
            {
                // Any exception in this block, such as a report too short for the indices read, is
                // swallowed, so the key handling below still runs.
                int LFHNr = 0;
                // 0x87 reports carry the number big-endian in bytes 7 and 8, with bytes 1 and 2 as
                // fallback when that pair is 0; e.g. byte 7 = 0x01 and byte 8 = 0x2C give 1 * 256
                // + 44 = 300.
                if (ReceiveData.Bytes[0] == 0x87)
                {
                    LFHNr = ReceiveData.Bytes[7] * 256 + ReceiveData.Bytes[8];
                    if (LFHNr == 0)
                        LFHNr = ReceiveData.Bytes[1] * 256 + ReceiveData.Bytes[2];
                }
                else if (ReceiveData.Bytes[0] == 0x8B)
                {
                    // 0x8B reports use bytes 4 and 5 first and bytes 6 and 7 when that pair is 0.
                    LFHNr = ReceiveData.Bytes[4] * 256 + ReceiveData.Bytes[5];
                    if (LFHNr == 0)
                        LFHNr = ReceiveData.Bytes[6] * 256 + ReceiveData.Bytes[7];
                }

                // A result of 0 leaves LFHNumber at its previous value, so only a nonzero number
                // from the device changes it.
                if (LFHNr != 0)
                    LFHNumber = LFHNr;
            }
            catch
            {
            }

            // Only 0x80 reports carry key state; LFH reports and all others end here without a
            // message.
            if (ReceiveData.Bytes[0] != 0x80) return;

            //Entprelln: 
            if (ReceiveData.Bytes[8] == 0x0c)
                ReceiveData.Bytes[8] = spm3x10FastForwardPressed;
            // Each raw code is rewritten to the key constant it belongs to, e.g. 0x0c (12) and
            // 0x09 (9) both become 10 for fast forward, and 0x44 and 0x41 both become 66 for
            // insert; codes already equal to a constant pass through unchanged.
            if (ReceiveData.Bytes[8] == 0x44)
                ReceiveData.Bytes[8] = spm3x10InsertPressed;
            if (ReceiveData.Bytes[8] == 0x24)
                ReceiveData.Bytes[8] = spm3x10EOLPressed;
            if (ReceiveData.Bytes[8] == 0x84)
                ReceiveData.Bytes[8] = spm3x10InstructionPressed;

            //Lassen:
            if (ReceiveData.Bytes[8] == 0x09)
                ReceiveData.Bytes[8] = spm3x10FastForwardPressed;
            // These checks run one after another on the same byte, and no mapped result equals a
            // later raw code, so each value is rewritten at most once.
            if (ReceiveData.Bytes[8] == 0x41)
                ReceiveData.Bytes[8] = spm3x10InsertPressed;
            if (ReceiveData.Bytes[8] == 0x21)
                ReceiveData.Bytes[8] = spm3x10EOLPressed;
            if (ReceiveData.Bytes[8] == 0x81)
                ReceiveData.Bytes[8] = spm3x10InstructionPressed;

            // A report repeating the last stored key produces no message. OldState only takes
            // nonzero values, so a release report (0) does not clear it, and a second press of the
            // same key after a release is skipped here as well.
            if (OldState == ReceiveData.Bytes[8]) return;

            switch (ReceiveData.Bytes[8])
            {
                // Insert, fast forward, EOL, instruction and rewind send only a press here; their
                // _Off comes when a later Play, Stop or Record report finds them in OldState.
                case spm3x10InsertPressed:
                    message = DNDeviceMessageID.InsOvwr_On;
                    break;
                case spm3x10FastForwardPressed:
                    message = DNDeviceMessageID.FF_On;
                    break;
                case spm3x10EOLPressed:
                    message = DNDeviceMessageID.EOL_On;
                    break;
                case spm3x10InstructionPressed:
                    message = DNDeviceMessageID.Instruction_On;
                    break;
                case spm3x10FastRewindPressed:
                    message = DNDeviceMessageID.Rew_On;
                    break;
                case spm3x10PlayPressed:
                    // Play ends a held key with its _Off; otherwise it sends Listen_On now and
                    // Listen_Off at the end.
                    switch (OldState)
                    {
                        case spm3x10FastRewindPressed:
                            // After rewind, Play yields three messages: Rew_Off, Listen_On, then
                            // Listen_Off from the final send.
                            message = DNDeviceMessageID.Rew_Off; //Rewind release
                            SendMessageToCaller(message);
                            message = DNDeviceMessageID.Listen_On; //Listen
                            SendMessageToCaller(message);
                            message = DNDeviceMessageID.Listen_Off;
                            break;
                        case spm3x10InsertPressed:
                            message = DNDeviceMessageID.InsOvwr_Off;
                            break;
                        case spm3x10FastForwardPressed:
                            message = DNDeviceMessageID.FF_Off;
                            break;
                        case spm3x10EOLPressed:
                            message = DNDeviceMessageID.EOL_Off;
                            break;
                        case spm3x10InstructionPressed:
                            message = DNDeviceMessageID.Instruction_Off;
                            break;
                        default:
                            message = DNDeviceMessageID.Listen_On; //Listen
                            SendMessageToCaller(message);
                            message = DNDeviceMessageID.Listen_Off;
                            break;
                    }
                    break;
                // Stop closes a held key the same way, but after rewind it sends only Rew_Off;
                // from any other state it emits Stop_On now and Stop_Off at the end.
                case spm3x10StopPressed:
                    switch (OldState)
                    {
                        case spm3x10FastRewindPressed:
                            message = DNDeviceMessageID.Rew_Off;
                            break;
                        case spm3x10InsertPressed:
                            message = DNDeviceMessageID.InsOvwr_Off;
                            break;
                        case spm3x10FastForwardPressed:
                            message = DNDeviceMessageID.FF_Off;
                            break;
                        case spm3x10EOLPressed:
                            message = DNDeviceMessageID.EOL_Off;
                            break;
                        case spm3x10InstructionPressed:
                            message = DNDeviceMessageID.Instruction_Off;
                            break;
                        default:
                            message = DNDeviceMessageID.Stop_On;
                            SendMessageToCaller(message);
                            message = DNDeviceMessageID.Stop_Off;
                            break;
                    }
                    break;
                // Record follows the same pattern as Stop, with Record_On and Record_Off as its
                // own pair.
                case spm3x10RecordPressed:
                    switch (OldState)
                    {
                        case spm3x10FastRewindPressed:
                            message = DNDeviceMessageID.Rew_Off;
                            break;
                        case spm3x10InsertPressed:
                            message = DNDeviceMessageID.InsOvwr_Off;
                            break;
                        case spm3x10FastForwardPressed:
                            message = DNDeviceMessageID.FF_Off;
                            break;
                        case spm3x10EOLPressed:
                            message = DNDeviceMessageID.EOL_Off;
                            break;
                        case spm3x10InstructionPressed:
                            message = DNDeviceMessageID.Instruction_Off;
                            break;
                        default:
                            message = DNDeviceMessageID.Record_On;
                            SendMessageToCaller(message);
                            message = DNDeviceMessageID.Record_Off;
                            break;
                    }
                    break;
            }

            // Trace: a fast forward press (0x0c to 10) with OldState 2 sends FF_On and stores 10;
            // a Play report (4) then sends FF_Off and stores 4; a Stop report (2) then sends
            // Stop_On and Stop_Off and stores 2.
            if (ReceiveData.Bytes[8] != 0)
                OldState = ReceiveData.Bytes[8];

            // Sends the last assigned message, including None when no case matched.
            SendMessageToCaller(message);
        }

    }

}
