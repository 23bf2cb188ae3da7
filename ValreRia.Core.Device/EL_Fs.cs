/*
 * Translates raw HID input reports from two footswitch models into key press and release messages
 * for the caller. Each HandleData call reads the pedal state from the report and maps a pressed
 * pedal to its key message. A zero state is mapped to the release message of the pedal held in
 * OldState. It then stores the new state and sends a message every time, None when no case
 * matched. Release messages are the press message plus one.
 */
using System;

namespace ValreRia.Core.Device
{
    class RS28FS : HidFootswitchBase
    {
        protected override String DeviceThreadName { get { return "RS28FS-DeviceThread"; } }

        public RS28FS() : base(EnumDevices.USB_DEVICE_OLYMPUS_RS28_FS, false) { }

        protected override Boolean Matches(THidDevice hidDevice) { return MatchesO_RS28FS(hidDevice); }

        const int fsRew = 1;
        const int fsListen = 2;
        const int fsFF = 4;
        const int fsKeyRelease = 0;

        /// <summary>
        /// Byte 2 holds one pedal value. A value that matches no constant, such as 3, leaves the
        /// message None. That value is still stored as OldState, so the next release also yields
        /// None.
        /// </summary>
        protected override void HandleData()
        {
            DNDeviceMessageID TempMessageID = DNDeviceMessageID.None;

            switch (ReceiveData.Bytes[2])
            {
                case fsRew:
                    TempMessageID = SubstKeyLeftMessage;
                    break;
                case fsFF:
                    TempMessageID = SubstKeyCenterMessage;
                    break;
                case fsListen:
                    TempMessageID = SubstKeyRightMessage;
                    break;
                case fsKeyRelease:
                    {
                        // A release is reported as zero without naming the pedal, so the pedal
                        // comes from OldState; for example OldState 1 gives SubstKeyLeftMessage +
                        // 1.
                        if (OldState == fsRew) TempMessageID = SubstKeyLeftMessage + (UInt16)1;
                        if (OldState == fsFF) TempMessageID = SubstKeyCenterMessage + (UInt16)1;
                        if (OldState == fsListen) TempMessageID = SubstKeyRightMessage + (UInt16)1;
                        break;
                    }
            }

            OldState = ReceiveData.Bytes[2];

            SendMessageToCaller(TempMessageID);

        }
    }
    class RS31FS : HidFootswitchBase4Pedals
    {
        protected override String DeviceThreadName { get { return "RS31FS-DeviceThread"; } }

        public RS31FS() : base(EnumDevices.USB_DEVICE_OLYMPUS_RS31_FS) { }

        protected override Boolean Matches(THidDevice hidDevice) { return MatchesO_RS31FS(hidDevice); }

        const int fsEOL = 8;
        const int fsRew = 4;
        const int fsFF = 2;
        const int fsListen = 1;
        const int fsKeyRelease = 0;

        protected override void HandleData()
        {
            DNDeviceMessageID TempMessageID = DNDeviceMessageID.None;

            // Byte 3 is scaled by four and added to byte 2 so that one number covers all four
            // pedals; byte 2 = 0 and byte 3 = 2 gives 8, the fsEOL case.
            int NewState = ReceiveData.Bytes[2] + (ReceiveData.Bytes[3] * 4);

            switch (NewState)
            {
                case fsRew:
                    TempMessageID = SubstKeyLeftMessage;
                    break;
                case fsFF:
                    TempMessageID = SubstKeyCenterMessage;
                    break;
                case fsListen:
                    TempMessageID = SubstKeyRightMessage;
                    break;
                case fsEOL:
                    TempMessageID = SubstKeyZMessage;
                    break;
                case fsKeyRelease:
                    {
                        if (OldState == fsRew) TempMessageID = SubstKeyLeftMessage + (UInt16)1;
                        if (OldState == fsFF) TempMessageID = SubstKeyCenterMessage + (UInt16)1;
                        if (OldState == fsListen) TempMessageID = SubstKeyRightMessage + (UInt16)1;
                        if (OldState == fsEOL) TempMessageID = SubstKeyZMessage + (UInt16)1;

                        break;
                    }
            }

            OldState = NewState;

            SendMessageToCaller(TempMessageID);
        }
    }
}
