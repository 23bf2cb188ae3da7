using System.Linq;

namespace ValreRia.Core.Device
{
    /// <summary>
    /// Driver for the SpM5262. It adds function keys F1–F4, read from byte 7, to the dictation
    /// buttons in byte 8. It uses the same LED and device-number handling as the SpM5260.
    /// </summary>
    internal class SpM5262 : HidRecorderDeviceBase, ILFHNumberedDevice
#pragma warning restore SA1649 // File name must match first type name
    {
        /// <summary>
        /// Holds the last code from byte 7. A press is saved with 1956 added to it. This offset
        /// lets a later zero byte tell a real release (above 1956) apart from the idle state. For
        /// example, F2 is stored as 1958.
        /// </summary>
        private int OldStateF_Tasten = spm5262FunctionsReleased;  /*!< Old State of function Keys F1..F4 */
        private uint OLDLEDSendWORD; /*!< Letztes Recout SetLEDState in trust Format */
        private const int spm5262KeyReleased = 2;
        /// <summary>
        /// These dictation codes differ from the SpM5260: Record is 1 and FastForward is 10. The
        /// function codes 2, 4, 8 and 16 overlap the dictation codes, but byte 7 and byte 8 are
        /// handled by separate paths.
        /// </summary>
        private const int spm5262RecordPressed = 1;
        private const int spm5262InsertPressed = 66;
        private const int spm5262PlayPressed = 4;
        private const int spm5262FastRewindPressed = 16;
        private const int spm5262FastForwardPressed = 10;
        private const int spm5262EOLPressed = 34;
        private const int spm5262InstructionPressed = 130;
        private const int spm5262Function1Pressed = 2;
        private const int spm5262Function2Pressed = 4;
        private const int spm5262Function3Pressed = 8;
        private const int spm5262Function4Pressed = 16;
        private const int spm5262FunctionsReleased = 0;

        /// <summary>
        /// Gets the name of the thread that communicates with the device.
        /// </summary>
        protected override string DeviceThreadName => "SpM5262-DeviceThread";

        /// <summary>
        /// Initializes a new instance of the <see cref="SpM5262"/> class.
        /// </summary>
        public SpM5262()
            : base(EnumDevices.USB_DEVICE_SPEECHMIKE_5262, false)
        {
        }

        /// <summary>
        /// Setzt die den LED Zustand auf die SHB.
        /// </summary>
        /// <param name="LEDStatus">The led status.</param>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            // These defaults only matter for a status that no case handles. Such a status ends
            // with every LED off after the cleanup.
            var Modus = EnumLEDMode.LEDOff;
            EnumLEDColor Color = EnumLEDColor.LEDRed;
            byte LEDNr = 0;
            // All LEDs, including the blue LEDs 3–6, are cleared before the new status is set.
            // This keeps statuses from mixing on the shared LEDs 1 and 2.
            CleanupAllLED();
            switch (LEDStatus)
            {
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
                // Insert lights LEDs 1 and 2 in both red and green, which takes four single-colour
                // calls.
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
        /// Orange and AllColors are split into single colours, with one device report for each
        /// colour. The shared send at the end covers the last colour of each branch.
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
            SendCommandToDevice();
        }

        /// <summary>
        /// Schaltet alle LEDs an der SHB aus.
        /// </summary>
        public override void CleanupAllLED()
        {
            // LEDs 0–2 are cleared in red and in green, and LEDs 3–6 in blue only. Mode 0 is
            // passed for each of them.
            SetLEDStateEx(0, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(0, EnumLEDColor.LEDGreen, 0);
            SetLEDStateEx(1, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(1, EnumLEDColor.LEDGreen, 0);
            SetLEDStateEx(2, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff);
            SetLEDStateEx(2, EnumLEDColor.LEDGreen, 0);

            SetLEDStateEx(3, EnumLEDColor.LEDBlue, 0);
            SetLEDStateEx(4, EnumLEDColor.LEDBlue, 0);
            SetLEDStateEx(5, EnumLEDColor.LEDBlue, 0);
            SetLEDStateEx(6, EnumLEDColor.LEDBlue, 0);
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
            // The SpM5260 uses the same matcher.
            return HidDeviceBase.MatchesP_SpM526x_SpM527x(hidDevice);
        }

        /// <summary>
        /// Handles the data received from the device.
        /// </summary>
        protected override void HandleData()
        {
            // If msgID stays None, it is still sent at the end when the report starts with 128.
            var msgID = DNDeviceMessageID.None;

            try
            {
                int ExLFHNum = 0;
                // The device number comes from bytes 7–8, falling back to bytes 1–2, when the
                // report starts with 135. It comes from bytes 4–5, falling back to bytes 6–7, when
                // the report starts with 139. For example, 0x01 and 0x2C give 300.
                if (ReceiveData.Bytes[0] == 135)
                {
                    ExLFHNum = ReceiveData.Bytes[7] * 256 + ReceiveData.Bytes[8];
                    if (ExLFHNum == 0) { ExLFHNum = ReceiveData.Bytes[1] * 256 + ReceiveData.Bytes[2]; }
                }
                else
                {
                    if (ReceiveData.Bytes[0] == 139)
                    {
                        ExLFHNum = ReceiveData.Bytes[4] * 256 + ReceiveData.Bytes[5];
                        if (ExLFHNum == 0) { ExLFHNum = ReceiveData.Bytes[6] * 256 + ReceiveData.Bytes[7]; }
                    }
                }

                // A zero result leaves LFHNumber unchanged, and any exception is swallowed.
                if (ExLFHNum != 0) { LFHNumber = ExLFHNum; }
            }
            catch { }

            if (ReceiveData.Bytes[0] == 128)
            {
                // Byte 7 goes to the function-key path unless it is 0 and the stored state is
                // below 1957, which means idle or a state already reset. A zero that follows a
                // stored press of 1958–1972 is taken as a release.
                if (!((ReceiveData.Bytes[7] == spm5262FunctionsReleased) && (OldStateF_Tasten < spm5262FunctionsReleased + 1956)))
                {  // IF Funktionstaste
                    switch (ReceiveData.Bytes[7])
                    {
                        case spm5262Function1Pressed:
                            msgID = DNDeviceMessageID.F1_On;
                            break;
                        case spm5262Function2Pressed:
                            msgID = DNDeviceMessageID.F2_On;
                            break;
                        case spm5262Function3Pressed:
                            msgID = DNDeviceMessageID.F3_On;
                            break;
                        case spm5262Function4Pressed:
                            msgID = DNDeviceMessageID.F4_On;
                            break;
                        case spm5262FunctionsReleased:
                            // This removes the 1956 offset to find out which key was released. For
                            // example, 1964 minus 1956 is 8, which gives F3_Off.
                            switch (OldStateF_Tasten - spm5262FunctionsReleased - 1956)
                            {
                                case spm5262Function1Pressed:
                                    msgID = DNDeviceMessageID.F1_Off;
                                    break;
                                case spm5262Function2Pressed:
                                    msgID = DNDeviceMessageID.F2_Off;
                                    break;
                                case spm5262Function3Pressed:
                                    msgID = DNDeviceMessageID.F3_Off;
                                    break;
                                case spm5262Function4Pressed:
                                    msgID = DNDeviceMessageID.F4_Off;
                                    break;

                            }
                            break;
                    }
                    // The offset is added to every press, including repeated reports while a key
                    // is held. After a release the state drops back to the raw 0, so the next
                    // press is offset again.
                    if (ReceiveData.Bytes[7] != spm5262FunctionsReleased)
                    {
                        OldStateF_Tasten = ReceiveData.Bytes[7] + spm5262FunctionsReleased + 1956;
                    }
                    else
                    {
                        OldStateF_Tasten = ReceiveData.Bytes[7];
                    }
                }
                else
                {
                    // These lines map alternate codes onto the codes the switch uses. FastForward
                    // has two alternates, 12 and 9. Insert, EOL and Instruction each have a +2 and
                    // a −1 variant. For example, 68 and 65 both become 66.
                    if (ReceiveData.Bytes[8] == 12) { ReceiveData.Bytes[8] = spm5262FastForwardPressed; }
                    if (ReceiveData.Bytes[8] == 68) { ReceiveData.Bytes[8] = spm5262InsertPressed; }
                    if (ReceiveData.Bytes[8] == 36) { ReceiveData.Bytes[8] = spm5262EOLPressed; }
                    if (ReceiveData.Bytes[8] == 132) { ReceiveData.Bytes[8] = spm5262InstructionPressed; }
                    if (ReceiveData.Bytes[8] == 9) { ReceiveData.Bytes[8] = spm5262FastForwardPressed; }
                    if (ReceiveData.Bytes[8] == 65) { ReceiveData.Bytes[8] = spm5262InsertPressed; }
                    if (ReceiveData.Bytes[8] == 33) { ReceiveData.Bytes[8] = spm5262EOLPressed; }
                    if (ReceiveData.Bytes[8] == 129) { ReceiveData.Bytes[8] = spm5262InstructionPressed; }
                    // correct the old spm5260 - wrong button codes
                    // P_Inst1 = 66 <-->Inst1:= 68
                    // P_EOL  = 34 <-->EOL:= 36
                    // P_Inst1 = 130 <-->Inst1:= 132

                    switch (ReceiveData.Bytes[8])
                    {
                        case spm5262InsertPressed:
                            msgID = DNDeviceMessageID.InsOvwr_On;
                            break;
                        case spm5262FastForwardPressed:
                            msgID = DNDeviceMessageID.FF_On;
                            break;
                        case spm5262EOLPressed:
                            msgID = DNDeviceMessageID.EOL_On;
                            break;
                        case spm5262InstructionPressed:
                            msgID = DNDeviceMessageID.Instruction_On;
                            break;
                        case spm5262FastRewindPressed:
                            msgID = DNDeviceMessageID.Rew_On;
                            break;
                        // Play ends whatever button was held before it. Coming from Rewind or from
                        // idle, it also sends a Listen_On/Listen_Off pair. The messages sent here
                        // are sent before the final send at the end of the method.
                        case spm5262PlayPressed:
                            switch (OldState)
                            {
                                case spm5262FastRewindPressed:
                                    msgID = DNDeviceMessageID.Rew_Off;
                                    SendMessageToCaller(msgID);
                                    msgID = DNDeviceMessageID.Listen_On;
                                    SendMessageToCaller(msgID);
                                    msgID = DNDeviceMessageID.Listen_Off;
                                    break;
                                case spm5262InsertPressed:
                                    msgID = DNDeviceMessageID.InsOvwr_Off;
                                    break;
                                case spm5262FastForwardPressed:
                                    msgID = DNDeviceMessageID.FF_Off;
                                    break;
                                case spm5262EOLPressed:
                                    msgID = DNDeviceMessageID.EOL_Off;
                                    break;
                                case spm5262InstructionPressed:
                                    msgID = DNDeviceMessageID.Instruction_Off;
                                    break;
                                case spm5262KeyReleased:
                                    msgID = DNDeviceMessageID.Listen_On;
                                    SendMessageToCaller(msgID);
                                    msgID = DNDeviceMessageID.Listen_Off;
                                    break;
                            }
                            break;
                        // Releasing after either Play or Record sends Stop_On and then Stop_Off.
                        // No Record_Off is sent in that case.
                        case spm5262KeyReleased:
                            switch (OldState)
                            {
                                case spm5262InsertPressed:
                                    msgID = DNDeviceMessageID.InsOvwr_Off;
                                    break;
                                case spm5262FastForwardPressed:
                                    msgID = DNDeviceMessageID.FF_Off;
                                    break;
                                case spm5262EOLPressed:
                                    msgID = DNDeviceMessageID.EOL_Off;
                                    break;
                                case spm5262InstructionPressed:
                                    msgID = DNDeviceMessageID.Instruction_Off;
                                    break;
                                case spm5262PlayPressed:
                                    msgID = DNDeviceMessageID.Stop_On;
                                    SendMessageToCaller(msgID);
                                    msgID = DNDeviceMessageID.Stop_Off;
                                    break;
                                case spm5262RecordPressed:
                                    msgID = DNDeviceMessageID.Stop_On;
                                    SendMessageToCaller(msgID);
                                    msgID = DNDeviceMessageID.Stop_Off;
                                    break;
                            }
                            break;
                        // Record sends a whole Record_On/Record_Off pair only when it is pressed
                        // from idle. When it follows another held button, it sends only that
                        // button's _Off message.
                        case spm5262RecordPressed:
                            switch (OldState)
                            {
                                case spm5262InsertPressed:
                                    msgID = DNDeviceMessageID.InsOvwr_Off;
                                    break;
                                case spm5262FastForwardPressed:
                                    msgID = DNDeviceMessageID.FF_Off;
                                    break;
                                case spm5262EOLPressed:
                                    msgID = DNDeviceMessageID.EOL_Off;
                                    break;
                                case spm5262InstructionPressed:
                                    msgID = DNDeviceMessageID.Instruction_Off;
                                    break;
                                case spm5262KeyReleased:
                                    msgID = DNDeviceMessageID.Record_On;
                                    SendMessageToCaller(msgID);
                                    msgID = DNDeviceMessageID.Record_Off;
                                    break;
                            }
                            break;
                    }
                    // OldState is updated only on the dictation path. Function-key reports leave
                    // it as it was, so a held dictation button is still matched by the report that
                    // follows.
                    OldState = ReceiveData.Bytes[8];
                }

                // One send covers both paths. A report that starts with 128 and matches no case
                // sends None.
                SendMessageToCaller(msgID);
            }
        }

    }
}
