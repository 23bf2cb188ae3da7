/*
 * Drives a HID recorder device that has buttons, function keys and LEDs, turning incoming reports
 * into DNDeviceMessageID messages and LED requests into outgoing reports. HandleData first reads
 * an LFH number from report types 135 and 139, then decodes type 128 reports into button or
 * function-key messages by comparing each report with the previous one. Button pairing uses the
 * inherited OldState, and function keys use OldStateF_Tasten, so press and release messages depend
 * on the order of reports. LED calls build each report in SendingData through
 * Misc.GetLEDSendDataSpM2, with OLDLEDSendWORD carried across calls, and send it with
 * SendCommandToDevice.
 */
using System.Runtime.Remoting.Messaging;
using System;
using System.Linq;

using System.Drawing;

namespace ValreRia.Core.Device {
    // Interface specification of SpM5272 and SpM5282
    //
    // Reading from Pipe
    //   DeviceStatus
    //       byte[0] = 128
    //       byte[7] = function key code
    //       byte[8] = button-code
    //
    //   Data from Device to get LFH-Number
    //       byte[0] = 135
    //       byte[7] and [8] = LFHNr (16 bit)
    //       byte[1] and [2] = LFHNr, if byte[7] and [8] are zero
    //
    //   Data report packet to get LFH-Number
    //       byte[0]  = 139
    //       byte[4] and [5] = LFHNr (16 bit)
    //       byte[6] and [7] = LFHNr, if byte[4] and [5] are zero

    internal class SpM5272_5282 : HidRecorderDeviceBase, ILFHNumberedDevice {

        /// <summary>
        /// Holds the last function-key code plus 0x7A4 while a function key is held, or 0 once none
        /// is held. The offset lets the "&gt;= 0x7A4" test in HandleData tell "a key was held"
        /// apart from 0. For example, F2 (4) is stored as 0x7A8, and a later report with byte[7] =
        /// 0 gives 0x7A8 - 0x7A4 = 4, which becomes F2_Off.
        /// </summary>
        private int OldStateF_Tasten = 0;

        /// <summary>
        /// Passed by ref into every GetLEDSendDataSpM2 call, so the value one LED call leaves
        /// behind is the one the next LED call starts from.
        /// </summary>
        private uint OLDLEDSendWORD = 0;

        #region Constant Definitions

        /// <summary>
        /// Shares the value 2 with spm5272Function1Pressed without a clash, because button codes
        /// are read from byte[8] and function-key codes from byte[7].
        /// </summary>
        private const int spm5272KeyReleased = 2;

        /// <summary>
        /// Button codes are matched against byte[8] after HandleData has normalised it. Record is
        /// bit 1, the release code is bit 2 and play is bit 4.
        /// </summary>
        private const int spm5272RecordPressed = 1;
        /// <summary>
        /// Every folded button code carries the release bit 2: 0x42 = 0x40|2, 34 = 0x20|2, 0x82 =
        /// 0x80|2 and fast-forward 10 = 8|2.
        /// </summary>
        private const int spm5272InsertPressed = 0x42;
        private const int spm5272PlayPressed = 4;
        private const int spm5272FastRewindPressed = 16;
        private const int spm5272FastForwardPressed = 10;
        private const int spm5272EOLPressed = 34;
        private const int spm5272InstructionPressed = 0x82;

        /// <summary>
        /// Each function key is a single bit in byte[7], and 0 means no function key is held.
        /// </summary>
        private const int spm5272Function1Pressed = 2;
        private const int spm5272Function2Pressed = 4;
        private const int spm5272Function3Pressed = 8;
        private const int spm5272Function4Pressed = 16;
        private const int spm5272FunctionsReleased = 0;

        #endregion Constant Definitions

        // Name of the device thread
        protected override string DeviceThreadName => "SpM5272/82-DeviceThread";

        public SpM5272_5282(EnumDevices givenDevice) : base(givenDevice, false) { }
        public SpM5272_5282(THidDevice hidDevice, EnumDevices givenDevice) : base(hidDevice, givenDevice) { }

        /// <summary>
        /// Every call first sends the full cleanup from CleanupAllLED and then sets the requested
        /// LEDs. Record states drive LEDs 0 and 1 in red. Insert states drive LEDs 1 and 2, first
        /// in red and then in green.
        /// </summary>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral) {
            EnumLEDMode Mode = EnumLEDMode.LEDOff;
            EnumLEDColor Color = EnumLEDColor.LEDRed;
            byte LEDNr = 0;

            // Always clean up all LEDs before the new state is set
            CleanupAllLED();

            // A status not listed here sets nothing, so the call only clears all the LEDs.
            switch (LEDStatus) {
                case EnumLEDStatus.LEDRecordON:
                    LEDNr = 0x00;
                    Color = EnumLEDColor.LEDRed;
                    Mode = EnumLEDMode.LEDOn;
                    SetLEDStateEx(LEDNr, Color, Mode);

                    LEDNr = 0x01;
                    SetLEDStateEx(LEDNr, Color, Mode);
                    break;
                case EnumLEDStatus.LEDRecordOFF:
                    LEDNr = 0x00;
                    Color = EnumLEDColor.LEDRed;
                    Mode = EnumLEDMode.LEDOff;
                    SetLEDStateEx(LEDNr, Color, Mode);

                    LEDNr = 0x01;
                    SetLEDStateEx(LEDNr, Color, Mode);
                    break;
                case EnumLEDStatus.LEDRecordBLINK:
                    LEDNr = 0x00;
                    Color = EnumLEDColor.LEDRed;
                    Mode = EnumLEDMode.LEDblinkFast;
                    SetLEDStateEx(LEDNr, Color, Mode);

                    LEDNr = 0x01;
                    SetLEDStateEx(LEDNr, Color, Mode);
                    break;
                case EnumLEDStatus.LEDInsertON:
                    Mode = EnumLEDMode.LEDOn;

                    // switch the LED-Line to the Insert-LED and set ON 
                    LEDNr = 0x01;
                    Color = EnumLEDColor.LEDRed;

                    // Insert needs four single-colour reports, red then green on LEDs 1 and 2.
                    // Together with the ten cleanup reports, one LEDInsertON call sends fourteen
                    // reports.
                    SetLEDStateEx(LEDNr, Color, Mode);

                    LEDNr = 0x02;
                    SetLEDStateEx(LEDNr, Color, Mode);

                    LEDNr = 0x01;
                    Color = EnumLEDColor.LEDGreen;

                    SetLEDStateEx(LEDNr, Color, Mode);

                    LEDNr = 0x02;
                    SetLEDStateEx(LEDNr, Color, Mode);

                    break;
                case EnumLEDStatus.LEDInsertOFF:
                    Mode = EnumLEDMode.LEDOff;

                    // switch the LED-Line to the Insert-LED and set OFF
                    LEDNr = 0x01;
                    Color = EnumLEDColor.LEDRed;

                    SetLEDStateEx(LEDNr, Color, Mode);

                    LEDNr = 0x02;
                    SetLEDStateEx(LEDNr, Color, Mode);

                    LEDNr = 0x01;
                    Color = EnumLEDColor.LEDGreen;

                    SetLEDStateEx(LEDNr, Color, Mode);

                    LEDNr = 0x02;
                    SetLEDStateEx(LEDNr, Color, Mode);

                    break;
                case EnumLEDStatus.LEDInsertBLINK:
                    Mode = EnumLEDMode.LEDblinkFast;

                    // switch the LED-Line to the Insert-LED and set BLINK
                    LEDNr = 0x01;
                    Color = EnumLEDColor.LEDRed;

                    SetLEDStateEx(LEDNr, Color, Mode);

                    LEDNr = 0x02;
                    SetLEDStateEx(LEDNr, Color, Mode);

                    LEDNr = 0x01;
                    Color = EnumLEDColor.LEDGreen;

                    SetLEDStateEx(LEDNr, Color, Mode);

                    LEDNr = 0x02;
                    SetLEDStateEx(LEDNr, Color, Mode);
                    break;
            }
        }

        /// <summary>
        /// GetLEDSendDataSpM2 is given one plain colour per call, so mixed colours are split into
        /// single-colour reports. Orange sends red then green (2 reports), AllColors sends red,
        /// green and blue (3 reports), and any other colour sends 1 report. The SendCommandToDevice
        /// after the if-chain sends the last colour that was encoded.
        /// </summary>
        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral) {
            if (Color == EnumLEDColor.LEDOrange) {
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDRed, Mode, ref OLDLEDSendWORD, ref SendingData);
                SendCommandToDevice();
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDGreen, Mode, ref OLDLEDSendWORD, ref SendingData);
            } else if (Color == EnumLEDColor.LEDAllColors) {
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDRed, Mode, ref OLDLEDSendWORD, ref SendingData);
                SendCommandToDevice();
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDGreen, Mode, ref OLDLEDSendWORD, ref SendingData);
                SendCommandToDevice();
                Misc.GetLEDSendDataSpM2(LEDNr, EnumLEDColor.LEDBlue, Mode, ref OLDLEDSendWORD, ref SendingData);
            } else {
                Misc.GetLEDSendDataSpM2(LEDNr, Color, Mode, ref OLDLEDSendWORD, ref SendingData);
            }

            SendCommandToDevice();
        }

        /// <summary>
        /// This clears LED numbers 0 to 6. LEDs 0 to 2 are cleared in red
        /// and in green, and LEDs 3 to 6 in blue only. Each call sends at least one report of its
        /// own.
        /// </summary>
        public override void CleanupAllLED() {
            // Every call here passes one plain colour, so each call sends exactly one report, ten
            // in all. SetLEDState sends these ten before its own reports.
            SetLEDStateEx(0, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(0, EnumLEDColor.LEDGreen, 0);

            SetLEDStateEx(1, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(1, EnumLEDColor.LEDGreen, 0);

            SetLEDStateEx(2, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(2, EnumLEDColor.LEDGreen, 0);

            // state-LEDs do not have a GreenLED so we only clean the red or blue one
            SetLEDStateEx(3, EnumLEDColor.LEDBlue, 0);
            SetLEDStateEx(4, EnumLEDColor.LEDBlue, 0);
            SetLEDStateEx(5, EnumLEDColor.LEDBlue, 0);
            SetLEDStateEx(6, EnumLEDColor.LEDBlue, 0);
        }

        protected override bool Matches(THidDevice hidDevice) {
            // Matching is delegated to the static check in HidDeviceBase.
            return HidDeviceBase.MatchesP_SpM5272_5282(hidDevice);
        }

        /// <summary>
        /// The LFH number is parsed before the button decoding so that every report is checked for
        /// it. Only type 128 reports go on to produce a caller message.
        /// </summary>
        protected override void HandleData() {

            DNDeviceMessageID DevMsg = DNDeviceMessageID.None;

            // Any exception while reading the LFH number is swallowed, so button decoding still
            // runs for the same report.
            try {

                int iDeviceID = 0;

                if (ReceiveData.Bytes[0] == 135) // got LFH-Number response
                {
                    // Reads a big-endian 16-bit number, high byte first. For example, bytes[7] =
                    // 0x01 and bytes[8] = 0x2C give 256 + 44 = 300. Bytes 1 and 2 are read only
                    // when that result is 0.
                    iDeviceID = (int)((ulong)ReceiveData.Bytes[7] * 256 + ReceiveData.Bytes[8]);
                    if (iDeviceID == 0)
                        iDeviceID = (int)((ulong)ReceiveData.Bytes[1] * 256 + ReceiveData.Bytes[2]);
                }
                else if (ReceiveData.Bytes[0] == 139) //look for data report packet(in FirmwareVersion: 1.06 ) on transparent method
                {
                    // Uses the same high-byte-first layout at bytes 4 and 5, and falls back to
                    // bytes 6 and 7 when those give 0.
                    iDeviceID = (int)((ulong)ReceiveData.Bytes[4] * 256 + ReceiveData.Bytes[5]);
                    if (iDeviceID == 0)
                        iDeviceID = (int)((ulong)ReceiveData.Bytes[6] * 256 + ReceiveData.Bytes[7]);
                }

                // A result of 0 never overwrites LFHNumber, so a report without a number keeps the
                // value stored earlier.
                if (iDeviceID != 0)
                    LFHNumber = iDeviceID;
            }
            catch (Exception) {
            }

            // Reports of any other type produce no message at all. Not even None is sent for them.
            if (ReceiveData.Bytes[0] == 128) {
                // This branch runs when a function key is down now or was down in the previous
                // report. A report with byte[7] = 0 after a report that also had byte[7] = 0 falls
                // through to the button branch, because OldStateF_Tasten is then 0.
                if ((ReceiveData.Bytes[7] != 0) || (OldStateF_Tasten >= 0x7A4)) {
                    switch (ReceiveData.Bytes[7]) {
                        case spm5272Function1Pressed:
                            DevMsg = DNDeviceMessageID.F1_On;
                            break;
                        case spm5272Function2Pressed:
                            DevMsg = DNDeviceMessageID.F2_On;
                            break;
                        case spm5272Function3Pressed:
                            DevMsg = DNDeviceMessageID.F3_On;
                            break;
                        case spm5272Function4Pressed:
                            DevMsg = DNDeviceMessageID.F4_On;
                            break;
                        case spm5272FunctionsReleased:
                            // Removes the offset to recover which key was held. A value that
                            // matches no key leaves DevMsg as None.
                            switch (OldStateF_Tasten - 0x7A4) {
                                case spm5272Function1Pressed:
                                    DevMsg = DNDeviceMessageID.F1_Off;
                                    break;
                                case spm5272Function2Pressed:
                                    DevMsg = DNDeviceMessageID.F2_Off;
                                    break;
                                case spm5272Function3Pressed:
                                    DevMsg = DNDeviceMessageID.F3_Off;
                                    break;
                                case spm5272Function4Pressed:
                                    DevMsg = DNDeviceMessageID.F4_Off;
                                    break;
                            }
                            break;
                    }

                    // Storing plain 0 after a release makes the next report with byte[7] = 0 fail
                    // the test above, so it is decoded as a button report.
                    if (ReceiveData.Bytes[7] != spm5272FunctionsReleased)
                        OldStateF_Tasten = ReceiveData.Bytes[7] + 0x7A4; // +1956d is a constant filler
                    else
                        OldStateF_Tasten = ReceiveData.Bytes[7]; //special case: none function button is pressed (only wheel or spm5272Recordbutton)
                }
                else {
                    // These eight checks fold raw codes that combine a button bit with play (4) or
                    // record (1) into the same button with the release bit (2). For example, 0x0C
                    // = 8|4 and 0x09 = 8|1 both become 10 = 8|2, and 0x44 and 0x41 both become
                    // 0x42. After folding, these buttons are matched against the single codes
                    // below. The byte is changed in place inside ReceiveData.
                    if (ReceiveData.Bytes[8] == 0x0c)
                        ReceiveData.Bytes[8] = spm5272FastForwardPressed;

                    if (ReceiveData.Bytes[8] == 0x44)
                        ReceiveData.Bytes[8] = spm5272InsertPressed;

                    if (ReceiveData.Bytes[8] == 0x24)
                        ReceiveData.Bytes[8] = spm5272EOLPressed;

                    if (ReceiveData.Bytes[8] == 0x84)
                        ReceiveData.Bytes[8] = spm5272InstructionPressed;

                    if (ReceiveData.Bytes[8] == 0x09)
                        ReceiveData.Bytes[8] = spm5272FastForwardPressed;

                    if (ReceiveData.Bytes[8] == 0x41)
                        ReceiveData.Bytes[8] = spm5272InsertPressed;

                    if (ReceiveData.Bytes[8] == 0x21)
                        ReceiveData.Bytes[8] = spm5272EOLPressed;

                    if (ReceiveData.Bytes[8] == 0x81)
                        ReceiveData.Bytes[8] = spm5272InstructionPressed;

                    // A code not listed here leaves DevMsg as None, and None is still sent at the
                    // end and still stored in OldState.
                    switch (ReceiveData.Bytes[8]) {
                        case spm5272InsertPressed:
                            DevMsg = DNDeviceMessageID.InsOvwr_On;
                            break;
                        case spm5272FastForwardPressed:
                            DevMsg = DNDeviceMessageID.FF_On;
                            break;
                        case spm5272EOLPressed:
                            DevMsg = DNDeviceMessageID.EOL_On;
                            break;
                        case spm5272InstructionPressed:
                            DevMsg = DNDeviceMessageID.Instruction_On;
                            break;
                        case spm5272FastRewindPressed:
                            DevMsg = DNDeviceMessageID.Rew_On;
                            break;
                        case spm5272PlayPressed:
                            // The messages sent for play depend on the previous button. After
                            // rewind, play sends Rew_Off and Listen_On at once and leaves
                            // Listen_Off for the final send. After a release, play sends a
                            // Listen_On and Listen_Off pair. After play or record, play sends only
                            // None.
                            switch (OldState) {
                                case spm5272FastRewindPressed:
                                    DevMsg = DNDeviceMessageID.Rew_Off;
                                    SendMessageToCaller(DevMsg);

                                    DevMsg = DNDeviceMessageID.Listen_On;
                                    SendMessageToCaller(DevMsg);

                                    DevMsg = DNDeviceMessageID.Listen_Off;
                                    break;
                                case spm5272InsertPressed:
                                    DevMsg = DNDeviceMessageID.InsOvwr_Off;
                                    break;
                                case spm5272FastForwardPressed:
                                    DevMsg = DNDeviceMessageID.FF_Off;
                                    break;
                                case spm5272EOLPressed:
                                    DevMsg = DNDeviceMessageID.EOL_Off;
                                    break;
                                case spm5272InstructionPressed:
                                    DevMsg = DNDeviceMessageID.Instruction_Off;
                                    break;
                                case spm5272KeyReleased:
                                    DevMsg = DNDeviceMessageID.Listen_On;
                                    SendMessageToCaller(DevMsg);

                                    DevMsg = DNDeviceMessageID.Listen_Off;
                                    break;
                            }
                            break;
                        // A release ends whatever OldState holds. A release after play or record is
                        // reported as a Stop_On then Stop_Off pair.
                        case spm5272KeyReleased:
                            switch (OldState) {
                                case spm5272FastRewindPressed:
                                    DevMsg = DNDeviceMessageID.Rew_Off;
                                    break;
                                case spm5272InsertPressed:
                                    DevMsg = DNDeviceMessageID.InsOvwr_Off;
                                    break;
                                case spm5272FastForwardPressed:
                                    DevMsg = DNDeviceMessageID.FF_Off;
                                    break;
                                case spm5272EOLPressed:
                                    DevMsg = DNDeviceMessageID.EOL_Off;
                                    break;
                                case spm5272InstructionPressed:
                                    DevMsg = DNDeviceMessageID.Instruction_Off;
                                    break;
                                case spm5272PlayPressed:
                                    DevMsg = DNDeviceMessageID.Stop_On;
                                    SendMessageToCaller(DevMsg);

                                    DevMsg = DNDeviceMessageID.Stop_Off;
                                    break;
                                case spm5272RecordPressed:
                                    DevMsg = DNDeviceMessageID.Stop_On;
                                    SendMessageToCaller(DevMsg);

                                    DevMsg = DNDeviceMessageID.Stop_Off;
                                    break;
                            }
                            break;
                        // Record sends a Record_On/Record_Off pair only after a release. After
                        // insert, fast-forward, EOL or instruction it only ends that state.
                        case spm5272RecordPressed:
                            switch (OldState) {
                                case spm5272InsertPressed:
                                    DevMsg = DNDeviceMessageID.InsOvwr_Off;
                                    break;
                                case spm5272FastForwardPressed:
                                    DevMsg = DNDeviceMessageID.FF_Off;
                                    break;
                                case spm5272EOLPressed:
                                    DevMsg = DNDeviceMessageID.EOL_Off;
                                    break;
                                case spm5272InstructionPressed:
                                    DevMsg = DNDeviceMessageID.Instruction_Off;
                                    break;
                                case spm5272KeyReleased:
                                    DevMsg = DNDeviceMessageID.Record_On;
                                    SendMessageToCaller(DevMsg);

                                    DevMsg = DNDeviceMessageID.Record_Off;
                                    break;
                            }
                            break;
                    }

                    // Stores the normalised code, so the next report is paired against the folded
                    // value. OldState is not touched in the function-key branch, so function-key
                    // reports do not break button pairing.
                    OldState = ReceiveData.Bytes[8];
                }
                // Sends exactly one message per type 128 report. Where a case needs two or three
                // messages, the earlier ones are sent inside the switch and the last one is sent
                // here.
                SendMessageToCaller(DevMsg);
            }
        }
    }
}
