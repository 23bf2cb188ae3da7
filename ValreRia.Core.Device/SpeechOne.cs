/*
 * Drives a HID dictation recorder through HidStatefulRecorderDeviceBase. Incoming reports become
 * button on/off messages, a device number (LFHNumber), and battery and wireless status. LED and
 * startup commands are written one at a time into the shared SendingData buffer and sent. LED
 * requests flow from SetLEDState through CleanupAllLED and SetLEDStateEx to
 * Misc.GetLEDSendDataSpM2, which fills SendingData before each SendCommandToDevice call. Button
 * handling compares each report with OldState, so only changes produce messages and a release
 * picks the right Off message.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace ValreRia.Core.Device
{
    class SpeechOne : HidStatefulRecorderDeviceBase, ISpMWirelessDevice, ILFHNumberedDevice

    {
        /// <summary>
        /// Values of report byte 8 for each button; zero means no button is held.
        /// </summary>
        const int speechOneKeyRelease = 0;
        const int speechOneRecord = 1;
        const int speechOneListen = 4;
        const int speechOneFF = 8;
        const int speechOneRew = 16;
        const int speechOneEOL = 32;
        const int speechOneInsOvwr = 64;

        /// <summary>
        /// Passed by ref to every Misc.GetLEDSendDataSpM2 call, so whatever value that call leaves
        /// here is handed on to the next LED call.
        /// </summary>
        UInt32 OLDLEDSendWORD;
        protected override String DeviceThreadName { get { return "SpeechOne-DeviceThread"; } }

        public SpeechOne() : base(EnumDevices.USB_DEVICE_PHILIPS_SPEECH_ONE, false) { }
        public SpeechOne(THidDevice hidDevice) : base(hidDevice, EnumDevices.USB_DEVICE_PHILIPS_SPEECH_ONE) { }    

        /// <summary>
        /// Set only from 0x94 or 0x88 reports in HandleData and returned as stored by the two
        /// getters; they keep their default until such a report arrives.
        /// </summary>
        spmBatteryStatus BatteryStatus;
        spmWirelessStatus WirelessStatus;

        public spmBatteryStatus GetBatteryStatus() { return BatteryStatus; }
        public spmWirelessStatus GetWirelessStatus() { return WirelessStatus; }

        /// <summary>
        /// Every call first turns off red and green on all three LEDs, then lights the group for
        /// the status. Record states use LEDs 0 and 1 in red, and insert states use LEDs 1 and 2 in
        /// both red and green. A status outside these six cases leaves the LEDs off.
        /// </summary>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            EnumLEDMode ColorMode = EnumLEDMode.LEDOff;
            EnumLEDColor ColorIndex = EnumLEDColor.LEDRed;
            byte Index = 0;

            CleanupAllLED();

            switch (LEDStatus)
            {
                case EnumLEDStatus.LEDRecordON:
                    {
                        Index = 0; ColorIndex = EnumLEDColor.LEDRed; ColorMode = EnumLEDMode.LEDOn;

                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        Index = 1;
                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        break;
                    }
                case EnumLEDStatus.LEDRecordOFF:
                    {
                        Index = 0; ColorIndex = EnumLEDColor.LEDRed; ColorMode = EnumLEDMode.LEDOff;

                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        Index = 1;
                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        break;
                    }
                case EnumLEDStatus.LEDRecordBLINK:
                    {
                        Index = 0; ColorIndex = EnumLEDColor.LEDRed; ColorMode = EnumLEDMode.LEDblinkFast;

                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        Index = 1;
                        SetLEDStateEx(Index, ColorIndex, ColorMode);


                        break;
                    }
                case EnumLEDStatus.LEDInsertON:
                    {
                        ColorMode = EnumLEDMode.LEDOn;

                        Index = 1; ColorIndex = EnumLEDColor.LEDRed;
                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        Index = 2;
                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        Index = 1; ColorIndex = EnumLEDColor.LEDGreen;
                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        Index = 2;
                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        break;
                    }
                case EnumLEDStatus.LEDInsertOFF:
                    {
                        ColorMode = EnumLEDMode.LEDOff;

                        Index = 1; ColorIndex = EnumLEDColor.LEDRed;
                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        Index = 2;
                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        Index = 1; ColorIndex = EnumLEDColor.LEDGreen;
                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        Index = 2;
                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        break;
                    }
                case EnumLEDStatus.LEDInsertBLINK:
                    {
                        ColorMode = EnumLEDMode.LEDblinkFast;

                        Index = 1; ColorIndex = EnumLEDColor.LEDRed;
                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        Index = 2;
                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        Index = 1; ColorIndex = EnumLEDColor.LEDGreen;
                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        Index = 2;
                        SetLEDStateEx(Index, ColorIndex, ColorMode);

                        break;
                    }
            }
        }

        /// <summary>
        /// Each color is a separate command. Orange is built as red then green, and all colors as
        /// red, green then blue, with a send after each step, so orange costs two sends and all
        /// colors three. The trailing send covers the last or only color.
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
                Misc.GetLEDSendDataSpM2(LEDNr, Color, Mode, ref OLDLEDSendWORD, ref SendingData);

            SendCommandToDevice();

        }

        /// <summary>
        /// Sends six separate off commands, red and green for each of LEDs 0, 1 and 2.
        /// </summary>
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
        /// Sends a fixed startup sequence of command reports, reusing SendingData for each. Every
        /// step sets only the bytes it changes, so the order of writes decides what each report
        /// holds.
        /// </summary>
        protected override void InitDevice()
        {
            // Clears bytes 0 to 62 so the startup commands carry no leftovers from earlier writes.
            for (int l = 0; l < 63; l++)
            {
                SendingData.Bytes[l] = 0;
            }

            for (int l = 0; l < 17; l++)
            {
                SendingData.Bytes[0] = 129;
                SendingData.Bytes[1] = (byte)l;
                SendCommandToDevice();
            }

            // Byte 1 still holds 16 from the loop, which sent command 129 with indexes 0 to 16.
            // Zeroing it keeps that index out of the commands that follow.
            SendingData.Bytes[1] = 0;

            SendingData.Bytes[0] = 136;
            SendCommandToDevice();
            Thread.Sleep(20);

            SendingData.Bytes[0] = 135;
            SendCommandToDevice();
            Thread.Sleep(20);

            SendingData.Bytes[0] = 134;
            SendCommandToDevice();
            Thread.Sleep(20);

            SendingData.Bytes[0] = 145;
            SendCommandToDevice();
            Thread.Sleep(20);

            //WM: required for WM support
            SendingData.Bytes[0] = 148;
            SendCommandToDevice();

            // Bytes 1 to 5 are set to zero explicitly before bytes 6 and 8, so this report's
            // layout does not depend on the earlier steps.
            SendingData.Bytes[0] = 14;

            SendingData.Bytes[1] = 0;
            SendingData.Bytes[2] = 0;
            SendingData.Bytes[3] = 0;
            SendingData.Bytes[4] = 0;
            SendingData.Bytes[5] = 0;

            SendingData.Bytes[6] = 6;
            SendingData.Bytes[7] = 0;
            SendingData.Bytes[8] = 3;

            SendCommandToDevice();
            Thread.Sleep(50);

            // Zeroing the buffer again means the next command built in SendingData starts from an
            // empty buffer.
            for (int l = 0; l < 63; l++)
            {
                SendingData.Bytes[l] = 0;
            }


        }

        protected override bool Matches(THidDevice hidDevice) { return MatchesP_SpeechOne(hidDevice); }

        /// <summary>
        /// Handles report kinds by byte 0. 0x87 and 0x8b may carry a device number, 0x80 carries
        /// button state in byte 8, and 0x94 or 0x88 carry battery and wireless status.
        /// </summary>
        protected override void HandleData()
        {
            DNDeviceMessageID TempMessageID = DNDeviceMessageID.None;

            // Any exception while reading the number or setting LFHNumber is swallowed, so the
            // button and status handling below still runs.
            try
            {
                // The number is read big-endian from a primary byte pair, and a fallback pair is
                // used when that gives zero. For example, bytes 7 and 8 holding 0x01 and 0x2C in
                // an 0x87 report give 1 * 256 + 44 = 300. A final zero leaves LFHNumber unchanged.
                int counter = 0;
                if (ReceiveData.Bytes[0] == 0x87)
                {
                    counter = ReceiveData.Bytes[7] * 256 + ReceiveData.Bytes[8];
                    if (counter == 0)
                        counter = ReceiveData.Bytes[1] * 256 + ReceiveData.Bytes[2];
                }
                else if (ReceiveData.Bytes[0] == 0x8b)
                {
                    counter = ReceiveData.Bytes[4] * 256 + ReceiveData.Bytes[5];
                    if (counter == 0)
                        counter = ReceiveData.Bytes[6] * 256 + ReceiveData.Bytes[7];
                }
                if (counter != 0)
                    LFHNumber = counter;

            }
            catch
            {
            }

            if (ReceiveData.Bytes[0] == 0x80)
            {
                // A repeated report with the same button byte returns before anything is sent, so
                // holding a button yields a single On message.
                if (OldState == ReceiveData.Bytes[8])
                    return;

                // A byte that matches no constant, such as 5, leaves the message None. None is
                // still sent and stored as OldState, so the following release also yields None.
                switch (ReceiveData.Bytes[8])
                {
                    case speechOneRew:
                        TempMessageID = DNDeviceMessageID.Rew_On;
                        break;
                    case speechOneFF:
                        TempMessageID = DNDeviceMessageID.FF_On;
                        break;
                    case speechOneListen:
                        TempMessageID = DNDeviceMessageID.Listen_On;
                        break;
                    case speechOneEOL:
                        TempMessageID = DNDeviceMessageID.EOL_On;
                        break;
                    case speechOneRecord:
                        TempMessageID = DNDeviceMessageID.Record_On;
                        break;
                    case speechOneInsOvwr:
                        TempMessageID = DNDeviceMessageID.InsOvwr_On;
                        break;
                    case speechOneKeyRelease:
                        {
                            // The release report does not name the button, so OldState picks the
                            // Off message; for example OldState 16 gives Rew_Off.
                            if (OldState == speechOneRew) TempMessageID = DNDeviceMessageID.Rew_Off;
                            if (OldState == speechOneFF) TempMessageID = DNDeviceMessageID.FF_Off;
                            if (OldState == speechOneListen) TempMessageID = DNDeviceMessageID.Listen_Off;
                            if (OldState == speechOneEOL) TempMessageID = DNDeviceMessageID.EOL_Off;
                            if (OldState == speechOneRecord) TempMessageID = DNDeviceMessageID.Record_Off;
                            if (OldState == speechOneInsOvwr) TempMessageID = DNDeviceMessageID.InsOvwr_Off;

                            break;
                        }

                }
                OldState = ReceiveData.Bytes[8];

                SendMessageToCaller(TempMessageID);

            }
            else if (ReceiveData.Bytes[0] == 0x94 || ReceiveData.Bytes[0] == 0x88) // WM: information of connection to SMWM
            {
                // Bytes 1 and 3 are cast straight to the enums, and OnStateUpdated runs only after
                // both fields are set.
                BatteryStatus = (spmBatteryStatus)ReceiveData.Bytes[1];
                WirelessStatus = (spmWirelessStatus)ReceiveData.Bytes[3];

                OnStateUpdated();
            }
        }
    }


}
