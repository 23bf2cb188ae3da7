/*
 * Drives a third wireless microphone model with the same 16-bit button mask as its sibling, but
 * Rec is treated as a held button. SetLEDState clears the LEDs through CleanupAllLED and then sets
 * one colour through SetLEDStateEx. HandleData compares each button mask with the one kept in the
 * inherited OldState. It sends Off messages for cleared bits, then On messages for set bits, and
 * stores the new mask. 0x87 and 0x8b reports update the LFH number, and other non-button reports
 * fill the battery and wireless fields read by the getters.
 */
using System;

namespace ValreRia.Core.Device
{
    internal class SpM3020 : HidStatefulRecorderDeviceBase, ISpMWirelessDevice, ILFHNumberedDevice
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

        public SpM3020() : base(EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3020, false)
        {
        }

        protected override string DeviceThreadName => "SpM3020-DeviceThread";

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
        /// <summary>
        /// Three commands in all, one for red and two for orange.
        /// </summary>
        public override void CleanupAllLED()
        {
            SetLEDStateEx(0, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(0, EnumLEDColor.LEDOrange, EnumLEDMode.LEDOff);
        }
        protected override  bool Matches(THidDevice hidDevice)
        {
            return MatchesP_SpM30x0(hidDevice);
        }

        /// <summary>
        /// Bits of the 16-bit button mask. Byte 1 is the high byte and byte 2 the low byte, so F1
        /// to F3 come from byte 1. Bit 0x100 has no name: a change in it alone sends no message but
        /// is still stored.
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
                // zero. Example: bytes 7 and 8 of 0x00 and 0x00 fall back to bytes 1 and 2; 0x01
                // and 0x00 there give 256.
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

                // Zero keeps the last known LFHNumber; an exception while reading the bytes is
                // dropped and handling continues.
                if (tmpLFH != 0)
                {
                    LFHNumber = tmpLFH;
                }
            }
            catch { }

            if (ReceiveData.Bytes[0] == 0x80)
            {
                // Example: byte 1 = 0x04 and byte 2 = 0x01 give 0x401, which is F2 and Rec down
                // together.
                Buttons newState = (Buttons)(ReceiveData.Bytes[1] << 8 | ReceiveData.Bytes[2]);
                Buttons oldState = (Buttons)OldState;
                if (newState == oldState)
                {
                    //ignore double or false messages
                    return;
                }
                // Bits set before but not now are releases; bits set now but not before are
                // presses. Example: old 0x01 (Rec) and new 0x00 give released = Rec, so Record_Off
                // is sent.
                Buttons released = oldState & ~newState;
                Buttons pressed = newState & ~oldState;

                // All release messages go out before any press message, with Rec released here
                // just like EolPrio or F1.
                if (released.HasFlag(Buttons.EolPrio))
                    SendMessageToCaller(DNDeviceMessageID.EOL_Off);
                if (released.HasFlag(Buttons.InsOvr))
                    SendMessageToCaller(DNDeviceMessageID.InsOvwr_Off);
                if (released.HasFlag(Buttons._i_))
                    SendMessageToCaller(DNDeviceMessageID.Instruction_Off);
                if (released.HasFlag(Buttons.Rec))
                    SendMessageToCaller(DNDeviceMessageID.Record_Off);
                if (released.HasFlag(Buttons.F1))
                    SendMessageToCaller(DNDeviceMessageID.F1_Off);
                if (released.HasFlag(Buttons.F2))
                    SendMessageToCaller(DNDeviceMessageID.F2_Off);
                if (released.HasFlag(Buttons.F3))
                    SendMessageToCaller(DNDeviceMessageID.F3_Off);
                if (released.HasFlag(Buttons.FF))
                    SendMessageToCaller(DNDeviceMessageID.FF_Off);
                if (released.HasFlag(Buttons.Rew))
                    SendMessageToCaller(DNDeviceMessageID.Rew_Off);

                // Stop and Play send On and Off together at press time, and their release is not
                // reported. Of Stop, Play, FF and Rew, only the first pressed in that order is
                // reported from one report.
                if (pressed.HasFlag(Buttons.Stop))
                {
                    SendMessageToCaller(DNDeviceMessageID.Stop_On);
                    SendMessageToCaller(DNDeviceMessageID.Stop_Off);
                }
                else if (pressed.HasFlag(Buttons.Play))
                {
                    SendMessageToCaller(DNDeviceMessageID.Listen_On);
                    SendMessageToCaller(DNDeviceMessageID.Listen_Off);
                }
                else if (pressed.HasFlag(Buttons.FF))
                {
                    SendMessageToCaller(DNDeviceMessageID.FF_On);
                }
                else if (pressed.HasFlag(Buttons.Rew))
                {
                    SendMessageToCaller(DNDeviceMessageID.Rew_On);
                }
                // These checks are independent, so several may fire from one report; Record_On
                // here pairs with the Record_Off sent on release.
                if (pressed.HasFlag(Buttons.EolPrio))
                    SendMessageToCaller(DNDeviceMessageID.EOL_On);
                if (pressed.HasFlag(Buttons.InsOvr))
                    SendMessageToCaller(DNDeviceMessageID.InsOvwr_On);
                if (pressed.HasFlag(Buttons._i_))
                    SendMessageToCaller(DNDeviceMessageID.Instruction_On);
                if (pressed.HasFlag(Buttons.Rec))
                    SendMessageToCaller(DNDeviceMessageID.Record_On);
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
