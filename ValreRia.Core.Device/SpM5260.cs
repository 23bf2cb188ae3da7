using System.Linq;

namespace ValreRia.Core.Device
{
    /// <summary>
    /// Driver for the SpM5260 hand microphone. It turns the button code in byte 8 of a report that
    /// starts with 128 into paired On/Off messages, and it takes the device number from reports
    /// that start with 135 or 139.
    /// </summary>
    internal class SpM5260 : HidRecorderDeviceBase, ILFHNumberedDevice
#pragma warning restore SA1649 // File name must match first type name
    {
        /// <summary>
        /// The last LED word built by Misc.GetLEDSendDataSpM2. It is passed by ref on every LED
        /// call, so each call changes one LED and colour and keeps the others as they were.
        /// </summary>
        private uint OLDLEDSendWORD; /*!< Letztes Recout SetLEDState in trust Format */
        /// <summary>
        /// The button codes below are the values of byte 8. Released (2) is also the value OldState
        /// starts with, so the first Play press is read as coming from the idle state.
        /// </summary>
        private const int spm5260KeyReleased = 2;
        private const int spm5260RecordPressed = 3;
        private const int spm5260InsertPressed = 66;
        private const int spm5260PlayPressed = 4;
        private const int spm5260FastRewindPressed = 16;
        private const int spm5260FastForwardPressed = 8;
        private const int spm5260EOLPressed = 34;
        private const int spm5260InstructionPressed = 130;

        /// <summary>
        /// Gets the name of the thread that communicates with the device.
        /// </summary>
        protected override string DeviceThreadName => "SpM5260-DeviceThread";

        /// <summary>
        /// Initializes a new instance of the <see cref="SpM5260"/> class.
        /// </summary>
        public SpM5260()
            : base(EnumDevices.USB_DEVICE_SPEECHMIKE_5260, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SpM5260"/> class with the specified HID device.
        /// </summary>
        /// <param name="hidDevice">A <see cref="THidDevice"/> instance, representing the HID device that is used as a device.</param>
        public SpM5260(THidDevice hidDevice)
            : base(hidDevice, EnumDevices.USB_DEVICE_SPEECHMIKE_5260)
        {
        }

        /// <summary>
        /// Setzt die den LED Zustand auf die SHB.
        /// </summary>
        /// <param name="LEDStatus">The led status.</param>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            // These defaults only matter for a status that no case handles. Such a status still
            // runs CleanupAllLED and then leaves every LED off.
            var Modus = EnumLEDMode.LEDOff;
            EnumLEDColor Color = EnumLEDColor.LEDRed;
            byte LEDNr = 0;
            // Every LED is turned off first, so each status shows only its own LEDs. For example,
            // RecordON after InsertON does not leave the green LEDs lit.
            CleanupAllLED();
            switch (LEDStatus)
            {

                // Recording uses LEDs 0 and 1 in red. LED 1 is also used by the insert states,
                // which is why the cleanup call above must run first.
                case EnumLEDStatus.LEDRecordON:
                    LEDNr = 0;
                    Color = EnumLEDColor.LEDRed;
                    Modus = EnumLEDMode.LEDOn;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    LEDNr = 1;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    break;
                case EnumLEDStatus.LEDRecordOFF:
                    LEDNr = 0;
                    Color = EnumLEDColor.LEDRed;
                    Modus = EnumLEDMode.LEDOff;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    LEDNr = 1;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    break;
                case EnumLEDStatus.LEDRecordBLINK:
                    LEDNr = 0;
                    Color = EnumLEDColor.LEDRed;
                    Modus = EnumLEDMode.LEDblinkFast;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    LEDNr = 1;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    break;
                // Insert lights LEDs 1 and 2 in both red and green. This needs four separate calls
                // because each call changes one colour of one LED.
                case EnumLEDStatus.LEDInsertON:
                    Modus = EnumLEDMode.LEDOn;
                    LEDNr = 1;
                    Color = EnumLEDColor.LEDRed;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    LEDNr = 2;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    LEDNr = 1;
                    Color = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    LEDNr = 2;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    break;
                case EnumLEDStatus.LEDInsertOFF:
                    Modus = EnumLEDMode.LEDOff;
                    LEDNr = 1;
                    Color = EnumLEDColor.LEDRed;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    LEDNr = 2;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    LEDNr = 1;
                    Color = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    LEDNr = 2;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    break;
                case EnumLEDStatus.LEDInsertBLINK:
                    Modus = EnumLEDMode.LEDblinkFast;
                    LEDNr = 1;
                    Color = EnumLEDColor.LEDRed;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    LEDNr = 2;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    LEDNr = 1;
                    Color = EnumLEDColor.LEDGreen;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    LEDNr = 2;
                    SetLEDStateEx(LEDNr, Color, Modus);
                    break;

            }
        }

        /// <summary>
        /// Each call to Misc.GetLEDSendDataSpM2 sets one colour only. Orange is split into red and
        /// green, and AllColors into red, green and blue, with a send after each colour. The last
        /// colour is sent by the shared call at the end.
        /// </summary>
        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            // If the send between the two colours were removed, the red step would be overwritten
            // in SendingData before it reached the device. It would still be kept in
            // OLDLEDSendWORD, though.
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
            // This send covers the last colour in every branch. Because of it, a plain colour
            // costs one report, Orange two and AllColors three.
            SendCommandToDevice();
        }

        /// <summary>
        /// Schaltet alle LEDs an der SHB aus.
        /// </summary>
        public override void CleanupAllLED()
        {
            // Each LED 0–2 is cleared once in red and once in green, with mode value 0 (off).
            // The calls are made one after another through the shared LED word.
            SetLEDStateEx(0, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(0, EnumLEDColor.LEDGreen, 0);
            SetLEDStateEx(1, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(1, EnumLEDColor.LEDGreen, 0);
            SetLEDStateEx(2, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(2, EnumLEDColor.LEDGreen, 0);
        }

        /// <summary>
        /// Determines whether the specified <see cref="THidDevice"/> matches this device instance.
        /// </summary>
        /// <param name="hidDevice">A <see cref="THidDevice"/> instance that represents the HID device to match.</param>
        /// <returns>True if the matches; otherwise, false.</returns>
        /// <remarks>
        /// <para>This method is used to match a device instance: The <see cref="HidDeviceBase{T}"/> class
        /// can enumerate through available HID devices using its <see cref="HidDeviceBase{T}.EnumerateDevices"/> method.
        /// With this method, for each HID device found in the system it creates an instance of a class derived from <see cref="HidDeviceBase{T}"/>
        /// (e.g. from <see cref="OmegaRx"/>), when a device instance object is found that meets the following requirements:
        /// <list type="bullet">
        /// <item>
        /// <description>it is not used yet with another instance (that means, it is on the HidDeviceBase instances list)</description>
        /// </item>
        /// <item>
        /// <description>the instance object calls this function to check if the system HID device matches the requirements of a device instance</description>
        /// </item>
        /// </list>
        /// Derived classes must match <paramref name="hidDevice"/> with their own criteria, determining if it is a device they can work with.
        /// Normally, Vendor ID and Product ID should be watched, but for instance a class that is designed for different devices
        /// can be more flexible. In most cases, this function can be implemented using an existing helper function in <see cref="HidDeviceBase"/> or <see cref="HidDeviceBase.HidLibrary.HidDevice"/>.</para>
        /// <para><b>Notes to inheritors:</b> The called class instance must already be initialized as a member of hidDevice</para>
        /// </remarks>
        protected override bool Matches(THidDevice hidDevice)
        {
            // The SpM5262 driver uses the same matcher, so which of the two classes takes a given
            // device depends on the matcher.
            return HidDeviceBase.MatchesP_SpM526x_SpM527x(hidDevice);
        }

        /// <summary>
        /// OldState starts as Released, so the first Play press is treated like a press from idle
        /// and sends Listen_On followed by Listen_Off.
        /// </summary>
        protected override void InitDevice()
        {
            OldState = spm5260KeyReleased;
        }

        /// <summary>
        /// Handles the data received from the device.
        /// </summary>
        protected override void HandleData()
        {
            // If msgID stays None, it is still passed to SendMessageToCaller at the end when the
            // report starts with 128.
            var msgID = DNDeviceMessageID.None;
            try
            {
                int ExLFHNum = 0;
                // A report that starts with 135 holds the number in bytes 7–8, big-endian. If that
                // pair is zero, bytes 1–2 are used instead. For example, 0x01 and 0x2C give
                // 1*256+44 = 300.
                if (ReceiveData.Bytes[0] == 135)
                {
                    ExLFHNum = ReceiveData.Bytes[7] * 256 + ReceiveData.Bytes[8];
                    if (ExLFHNum == 0) { ExLFHNum = ReceiveData.Bytes[1] * 256 + ReceiveData.Bytes[2]; }
                }
                else
                {
                    // A report that starts with 139 holds the number in bytes 4–5. If that pair is
                    // zero, bytes 6–7 are used instead.
                    if (ReceiveData.Bytes[0] == 139)
                    {
                        ExLFHNum = ReceiveData.Bytes[4] * 256 + ReceiveData.Bytes[5];
                        if (ExLFHNum == 0) { ExLFHNum = ReceiveData.Bytes[6] * 256 + ReceiveData.Bytes[7]; }
                    }
                }

                // A zero result never overwrites LFHNumber. Reports that carry no number, and
                // short reports caught below, leave the last known value in place.
                if (ExLFHNum != 0) { LFHNumber = ExLFHNum; }
            }
            catch { }
            // Only button reports, which start with 128, are turned into messages. Byte 8 holds
            // the button code.
            if (ReceiveData.Bytes[0] == 128)
            {
                // correct the old spm5260 - wrong button codes
                // P_Record= 3 <-->Rec := 5
                // P_Inst1 = 66 <-->Inst1:= 68
                // P_EOL  = 34 <-->EOL:= 36
                // P_Inst1 = 130 <-->Inst1:= 132
                if (ReceiveData.Bytes[8] == 5) { ReceiveData.Bytes[8] = spm5260RecordPressed; }
                // These lines rewrite the alternate codes listed above into the codes the switch
                // below uses. They must run before the switch and before OldState is stored, so
                // that later Off matching sees the same codes.
                if (ReceiveData.Bytes[8] == 68) { ReceiveData.Bytes[8] = spm5260InsertPressed; }
                if (ReceiveData.Bytes[8] == 36) { ReceiveData.Bytes[8] = spm5260EOLPressed; }
                if (ReceiveData.Bytes[8] == 132) { ReceiveData.Bytes[8] = spm5260InstructionPressed; }

                // A Record, Insert, EOL, Instruction, Rewind or FastForward code sends only the
                // _On message. The matching _Off is sent later, when Play or Released arrives and
                // OldState still holds that button.
                switch (ReceiveData.Bytes[8])
                {
                    case spm5260InsertPressed:
                        msgID = DNDeviceMessageID.InsOvwr_On;
                        break;
                    case spm5260FastForwardPressed:
                        msgID = DNDeviceMessageID.FF_On;
                        break;
                    case spm5260EOLPressed:
                        msgID = DNDeviceMessageID.EOL_On;
                        break;
                    case spm5260InstructionPressed:
                        msgID = DNDeviceMessageID.Instruction_On;
                        break;
                    case spm5260FastRewindPressed:
                        msgID = DNDeviceMessageID.Rew_On;
                        break;
                    case spm5260RecordPressed:
                        msgID = DNDeviceMessageID.Record_On;
                        break;
                    // Play ends the button that was held before it. Coming from FastForward, it
                    // sends FF_Off and then a full Listen_On/Listen_Off pair. Coming from idle, it
                    // sends only the Listen pair.
                    case spm5260PlayPressed:    /* Play !!!*/
                        switch (OldState)
                        {
                            case spm5260InsertPressed:
                                msgID = DNDeviceMessageID.InsOvwr_Off;
                                break;
                            case spm5260RecordPressed:
                                msgID = DNDeviceMessageID.Record_Off;
                                break;
                            case spm5260EOLPressed:
                                msgID = DNDeviceMessageID.EOL_Off;
                                break;
                            case spm5260InstructionPressed:
                                msgID = DNDeviceMessageID.Instruction_Off;
                                break;
                            case spm5260FastForwardPressed:
                                msgID = DNDeviceMessageID.FF_Off;
                                // SendMessageToCaller is called here and then again at the end of
                                // the method. This sends three messages in order: FF_Off,
                                // Listen_On and Listen_Off.
                                SendMessageToCaller(msgID);

                                msgID = DNDeviceMessageID.Listen_On;
                                SendMessageToCaller(msgID);
                                msgID = DNDeviceMessageID.Listen_Off;
                                break;
                            case spm5260KeyReleased:
                                msgID = DNDeviceMessageID.Listen_On;
                                SendMessageToCaller(msgID);
                                msgID = DNDeviceMessageID.Listen_Off;
                                break;
                        }
                        break;
                    // Released sends the Off message for the button that was held before.
                    // Releasing after Play sends Stop_On and then Stop_Off.
                    case spm5260KeyReleased: /* P_Stop !!!*/
                        switch (OldState)
                        {
                            case spm5260InsertPressed:
                                msgID = DNDeviceMessageID.InsOvwr_Off;
                                break;
                            case spm5260RecordPressed:
                                msgID = DNDeviceMessageID.Record_Off;
                                break;
                            case spm5260EOLPressed:
                                msgID = DNDeviceMessageID.EOL_Off;
                                break;
                            case spm5260InstructionPressed:
                                msgID = DNDeviceMessageID.Instruction_Off;
                                break;
                            case spm5260FastRewindPressed:
                                msgID = DNDeviceMessageID.Rew_Off;
                                break;
                            case spm5260PlayPressed:
                                msgID = DNDeviceMessageID.Stop_On;
                                SendMessageToCaller(msgID);
                                msgID = DNDeviceMessageID.Stop_Off;
                                break;
                        }
                        break;
                }
                // Byte 8 is stored after the switch, so each report is decided by the one that
                // came before it. A repeated code produces its _On message again.
                OldState = ReceiveData.Bytes[8];
                SendMessageToCaller(msgID);
            }
        }
    }
}
