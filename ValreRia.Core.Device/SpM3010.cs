/*
 * Drives a second wireless microphone model whose button reports hold a 16-bit mask, so several
 * buttons can be down at once. SetLEDState clears the LEDs through CleanupAllLED and then sets one
 * colour through SetLEDStateEx. HandleData compares each button mask with the one kept in the
 * inherited OldState. It sends Off messages for bits that cleared, then On messages for bits that
 * set, and stores the new mask. 0x87 and 0x8b reports update the LFH number; any other non-button
 * report updates the battery and wireless fields read by the getters.
 */
using System;

namespace ValreRia.Core.Device
{
    internal class SpM3010 : HidStatefulRecorderDeviceBase, ISpMWirelessDevice, ILFHNumberedDevice
    {
        /// <summary>
        /// Passed by reference into every LED helper call, so its value carries from one colour and
        /// command to the next.
        /// </summary>
        byte OLDLEDSendByte;
        /// <summary>
        /// Set only by status reports in HandleData; these hold their default value until the first
        /// such report arrives.
        /// </summary>
        spmBatteryStatus BatteryStatus;
        spmWirelessStatus WirelessStatus;

        public SpM3010() : base(EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3010, false)
        {
        }

        protected override string DeviceThreadName => "SpM3010-DeviceThread";

        public spmBatteryStatus GetBatteryStatus()
        {
            return BatteryStatus;
        }

        public spmWirelessStatus GetWirelessStatus()
        {
            return WirelessStatus;
        }

        /// <summary>
        /// Starts by turning everything off, so a status outside the six cases leaves the LEDs
        /// dark.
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
        /// Orange goes out as red then green, two commands; all colours as red, green and blue,
        /// three commands; any other colour as one. LEDNr and mode are not read.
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
            SetLEDStateEx(0, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(0, EnumLEDColor.LEDOrange, EnumLEDMode.LEDOff);
        }
        protected override bool Matches(THidDevice hidDevice)
        {
            return MatchesP_SpM30x0(hidDevice);
        }

        /// <summary>
        /// Bits of the 16-bit button mask. Byte 1 supplies the high byte and byte 2 the low byte,
        /// so F1 to F3 come from byte 1. Bit 0x100 has no name: a change in it alone sends no
        /// message but is still stored.
        /// </summary>
        [Flags]
        enum Buttons
        {
            Rec = 0x1,
            Stop = 0x2,
            Play = 0x4,
            FF = 0x8,
            Rew = 0x10,
            EolPrio = 0x20,
            InsOvr = 0x40,
            _i_ = 0x80,
            F1 = 0x200,
            F2 = 0x400,
            F3 = 0x800,
        }

        protected override void HandleData()
        {
            try
            {
                int tmpLFH = 0;
                // Big-endian 16-bit LFH number, with a second position tried when the first reads
                // zero. Any exception while reading is dropped, and a result of zero keeps the
                // last LFHNumber.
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
                    // Example: bytes 4 and 5 of 0x00 and 0x00 fall back to bytes 6 and 7; 0x02 and
                    // 0x01 there give 2*256+1 = 513.
                    tmpLFH = (ReceiveData.Bytes[4] * 256 + ReceiveData.Bytes[5]);
                    if (tmpLFH == 0)
                    {
                        tmpLFH = (ReceiveData.Bytes[6] * 256 + ReceiveData.Bytes[7]);
                    }
                }

                if (tmpLFH != 0)
                {
                    LFHNumber = tmpLFH;
                }
            }
            catch { }

            if (ReceiveData.Bytes[0] == 0x80)
            {
                // Example: byte 1 = 0x02 and byte 2 = 0x10 give 0x210, which is F1 and Rew down
                // together.
                Buttons newState = (Buttons)(ReceiveData.Bytes[1] << 8 | ReceiveData.Bytes[2]);
                Buttons oldState = (Buttons)OldState;
                // Only a change of mask produces messages; a report repeating the stored mask
                // leaves everything as it was.
                if (newState == oldState)
                {
                    //ignore double or false messages
                    return;
                }
                // Bits set before but not now are releases; bits set now but not before are
                // presses. Example: old 0x18 (FF and Rew) and new 0x08 give released = Rew and
                // pressed = nothing, so only Rew_Off is sent.
                Buttons released = oldState & ~newState;
                Buttons pressed = newState & ~oldState;

                // Every release message goes out before any press message from the same report.
                if (released.HasFlag(Buttons.EolPrio))
                    SendMessageToCaller(DNDeviceMessageID.EOL_Off);
                if (released.HasFlag(Buttons.InsOvr))
                    SendMessageToCaller(DNDeviceMessageID.InsOvwr_Off);
                if (released.HasFlag(Buttons._i_))
                    SendMessageToCaller(DNDeviceMessageID.Instruction_Off);
                if (released.HasFlag(Buttons.FF))
                    SendMessageToCaller(DNDeviceMessageID.FF_Off);
                if (released.HasFlag(Buttons.F1))
                    SendMessageToCaller(DNDeviceMessageID.F1_Off);
                if (released.HasFlag(Buttons.F2))
                    SendMessageToCaller(DNDeviceMessageID.F2_Off);
                if (released.HasFlag(Buttons.F3))
                    SendMessageToCaller(DNDeviceMessageID.F3_Off);
                if (released.HasFlag(Buttons.Rew))
                    SendMessageToCaller(DNDeviceMessageID.Rew_Off);

                // Rec, Stop and Play send On and Off together at press time, and their release is
                // not reported. Of Rec, Stop, Play and Rew, only the first pressed in that order
                // is reported from one report, so Rew_On goes out only when none of the other
                // three was pressed with it.
                if (pressed.HasFlag(Buttons.Rec))
                {
                    SendMessageToCaller(DNDeviceMessageID.Record_On);
                    SendMessageToCaller(DNDeviceMessageID.Record_Off);
                }
                else if (pressed.HasFlag(Buttons.Stop))
                {
                    SendMessageToCaller(DNDeviceMessageID.Stop_On);
                    SendMessageToCaller(DNDeviceMessageID.Stop_Off);
                }
                else if (pressed.HasFlag(Buttons.Play))
                {
                    SendMessageToCaller(DNDeviceMessageID.Listen_On);
                    SendMessageToCaller(DNDeviceMessageID.Listen_Off);
                }
                else if (pressed.HasFlag(Buttons.Rew))
                {
                    SendMessageToCaller(DNDeviceMessageID.Rew_On);
                }
                // These checks are independent of each other, so several may fire from one report.
                if (pressed.HasFlag(Buttons.EolPrio))
                    SendMessageToCaller(DNDeviceMessageID.EOL_On);
                if (pressed.HasFlag(Buttons.InsOvr))
                    SendMessageToCaller(DNDeviceMessageID.InsOvwr_On);
                if (pressed.HasFlag(Buttons._i_))
                    SendMessageToCaller(DNDeviceMessageID.Instruction_On);
                if (pressed.HasFlag(Buttons.FF))
                    SendMessageToCaller(DNDeviceMessageID.FF_On);
                if (pressed.HasFlag(Buttons.F1))
                    SendMessageToCaller(DNDeviceMessageID.F1_On);
                if (pressed.HasFlag(Buttons.F2))
                    SendMessageToCaller(DNDeviceMessageID.F2_On);
                if (pressed.HasFlag(Buttons.F3))
                    SendMessageToCaller(DNDeviceMessageID.F3_On);

                // Stored only after all messages are sent, so the next report is compared against
                // this mask.
                OldState = (int)newState;
            }
            else if (ReceiveData.Bytes[0] != 0x87 && ReceiveData.Bytes[0] != 0x8b)
            {
                BatteryStatus = (spmBatteryStatus)ReceiveData.Bytes[1];
                WirelessStatus = (spmWirelessStatus)ReceiveData.Bytes[3];
                OnStateUpdated();
            }
        }
    }
}
