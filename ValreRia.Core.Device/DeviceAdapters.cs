namespace ValreRia.Core.Device
{
    // ACC2320FS checked
    #region ACC2320FS
    /// <summary>
    /// Adapter class for ACC2320FS
    /// </summary>
    internal class ACC2320FS : HidFootswitchBase
    {
        // Footswitch message IDs. See DeviceAdapter.cs
        private const int fsKeyRelease = 0;
        private const int fsFF = 1;
        private const int fsListen = 2;
        private const int fsRew = 4;

        protected override string DeviceThreadName => "ACC2320FS-DeviceThread";

        /// <summary>
        /// Constructor
        /// </summary>
        public ACC2320FS()
            : base(EnumDevices.USB_DEVICE_PHILIPS_ACC2320_FS, false)
        {
        }

        /// <summary>
        /// For the foot controls that report their pedals like the ACC2320.
        /// </summary>
        protected ACC2320FS(EnumDevices givenDevice)
            : base(givenDevice, false)
        {
        }

        protected override bool Matches(THidDevice hidDevice)
        {
            return HidDeviceBase.MatchesP_ACC2320(hidDevice);
        }

        /// <summary>
        /// Handles the data received from the ACC2320 footswitch
        /// </summary>
        protected override void HandleData()
        {
            // A report byte other than the four handled values leaves the message at None, which
            // SendMessageToCaller is expected to drop.
            DNDeviceMessageID tempMessage = DNDeviceMessageID.None;

            switch (ReceiveData.Bytes[0])
            {
                case fsRew: 
                    tempMessage = SubstKeyLeftMessage; 
                    break;
                case fsFF:
                    tempMessage = SubstKeyCenterMessage; 
                    break;
                case fsListen: 
                    tempMessage = SubstKeyRightMessage; 
                    break;
                case fsKeyRelease:
                    // On release the byte no longer says which pedal was let go, so the previous
                    // pressed value in OldState decides; adding one to a press message relies on
                    // each "Off" ID following its "On" ID in DNDeviceMessageID.
                    if (OldState == fsRew)
                        tempMessage = SubstKeyLeftMessage +1;
                    if (OldState == fsFF)
                        tempMessage = SubstKeyCenterMessage +1;
                    if (OldState == fsListen)
                        tempMessage = SubstKeyRightMessage +1;
                    break;
            }

            // OldState must be updated after the switch, because the release branch above reads
            // the value from the previous report.
            OldState = ReceiveData.Bytes[0];

            SendMessageToCaller(tempMessage);
        }
    }
    #endregion

    // CordEx checked
    #region CordEx
    /// <summary>
    /// Adapter class for the Crod.Ex (CL300) device
    /// </summary>
    internal class CordEx : HidRecorderDeviceBase
    {
        // Hid message IDs. See DeviceAdapter.cs
        private const int ceEOL = 4;
        private const int ceRecord = 2;
        private const int ceInsOvwr = 1;
        private const int ceKeyRelease = 0;
        private const int ceFF = 1;
        private const int ceSTOP = 2;
        private const int ceSTART = 3;
        private const int ceRew = 4;

        // LED IDs
        private const byte LED_ORANGE = 1;
        private const byte LED_RED = 2;
        private const byte LED_BLUE = 3;

        // LED modes
        private const byte LED_OFF = 1;
        private const byte LED_ON = 2;
        private const byte LED_BLINKING = 3;

        // Display icons
        private const byte DISP_REC = 2;
        private const byte DISP_LISTEN = 3;
        private const byte DISP_PAUSE = 4;
        private const byte DISP_OFF = 5;

        protected override string DeviceThreadName => "CordEx-DeviceThread";

        /// <summary>
        /// Constructor
        /// </summary>
        public CordEx()
            : base(EnumDevices.USB_DEVICE_GRUNDIG_CORDEX, false)
        {
        }


        /// <summary>
        /// Set the display icon on the device 
        /// </summary>
        /// <param name="DisplayIcon">
        /// 3: Listening
        /// 2: Recording
        /// 5: Off
        /// 4: Pause</param>
        protected void SetDisplay (byte DisplayIcon)
        {
            int i;

            //De-init of memory used as output buffer to avoid false bytes.
            for (i = 0; i < 64; i++)
                SendingData.Bytes[i] = 0;

            SendingData.ReportID = 1;
            SendingData.Bytes[0] = 0x03; // Command for changing the icon
            SendingData.Bytes[1] = DisplayIcon; // 3: Listening, 2: Recording, 5: Off, 4: Pause
            SendCommandToDevice();            // Write the command for changing the icon to the output buffer

            // Each icon change is always followed by a second 0x03 command with value 0x09;
            // removing it changes what the device receives.
            SendingData.ReportID = 1;
            SendingData.Bytes[0] = 0x03; // Command for changing the icon
            SendingData.Bytes[1] = 0x09; // Undefined
            SendCommandToDevice();            // Write  the second command to the output buffer
        }

        /// <summary>
        /// Sets the icon to "Listen"
        /// </summary>
        public void SetDisplayListen()
        {
            SetDisplay(0x03);
        }

        /// <summary>
        /// Sets the icon to "Rec"
        /// </summary>
        public void SetDisplayRecord()
        {
            SetDisplay(0x02);
        }

        /// <summary>
        /// Turn off the icons
        /// </summary>
        public void SetDisplayOff()
        {
            SetDisplay(0x05);
        }

        /// <summary>
        /// Sets the icon to "Pause"
        /// </summary>
        public void SetDisplayPause()
        {
            SetDisplay(0x04);
        }

        /// <summary> Set the state of the Record and Insert LED on the device </summary>
        /// <param name="LEDStatus">Status of the LED</param>
        /// <param name="mode">Pause status, default neutral</param>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            byte LED = 0;
            byte Mode = 0;

            // Set the LED and Mode variables to according value
            switch (LEDStatus)
            {
                // LED 2 is the red (record) LED and LED 1 the orange (insert) LED; mode 1 is off,
                // 2 on, 3 blinking. An unknown status sends LED 0 with mode 0.
                case EnumLEDStatus.LEDRecordON:
                    Mode = 0x02;
                    LED = 0x02;
                    break;
                case EnumLEDStatus.LEDRecordOFF:
                    Mode = 0x01;
                    LED = 0x02;
                    break;
                case EnumLEDStatus.LEDRecordBLINK:
                    Mode = 0x03;
                    LED = 0x02;
                    break;
                case EnumLEDStatus.LEDInsertON:
                    Mode = 0x02;
                    LED = 0x01;
                    break;
                case EnumLEDStatus.LEDInsertOFF:
                    Mode = 0x01;
                    LED = 0x01;
                    break;
                case EnumLEDStatus.LEDInsertBLINK:
                    Mode = 0x03;
                    LED = 0x01;
                    break;
            }

            // And send the information to the device
            SetLED(LED, Mode);
        }

        /// <summary>
        /// Set the state of the Record and Insert LED on the device 
        /// </summary>
        /// <param name="LEDNr">Number of LED, default = 0</param>
        /// <param name="Color">Color, default red</param>
        /// <param name="Mode">Mode, default off</param>
        /// <param name="mode">Operation mode, default neutral</param>
        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            // Command for setting the status of a profile LED, 1 = orange, 2 = red and 3 = blue.
            if (Color == EnumLEDColor.LEDRed && Mode == EnumLEDMode.LEDOff)
                SetLED(2, 1); //Profile LED red off

            if (Color == EnumLEDColor.LEDRed && Mode == EnumLEDMode.LEDOn)
                SetLED(2, 2); //Profile LED red on

            // The device has one blinking mode, so fast and slow blink both map to mode 3.
            if (Color == EnumLEDColor.LEDRed)
            {
                if (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow)
                    SetLED(2, 3);  // Profile LED red list/pause
            }

            if (Color == EnumLEDColor.LEDOrange && Mode == EnumLEDMode.LEDOff)
                SetLED(1, 1); //Profile LED orange off

            if (Color == EnumLEDColor.LEDOrange && Mode == EnumLEDMode.LEDOn)
                SetLED(1, 2); //Profile LED orange on

            if (Color == EnumLEDColor.LEDOrange)
            {
                if (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow)
                    SetLED(1, 3);  // Profile LED orange list/pause
            }

            if (Color == EnumLEDColor.LEDBlue && Mode == EnumLEDMode.LEDOff)
                SetLED(3, 1); //Profile LED blue off

            if (Color == EnumLEDColor.LEDBlue && Mode == EnumLEDMode.LEDOn)
                SetLED(3, 2); //Profile LED blue on

            if (Color == EnumLEDColor.LEDBlue)
            {
                if (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow)
                    SetLED(3, 3);  // Profile LED blue list/pause
            }

            // For all colours, off is delegated to CleanupAllLED, which switches the LEDs off in
            // the order blue, red, orange.
            if (Color == EnumLEDColor.LEDAllColors)
            {
                if (Mode == EnumLEDMode.LEDOff)
                    CleanupAllLED();

                if (Mode == EnumLEDMode.LEDOn)
                {
                    SetLED(2, 2); // Profile LED red on
                    SetLED(3, 2); // Profile LED blue on
                    SetLED(1, 2); //Profile LED orange on
                }

                if (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow)
                {
                    SetLED(2, 3); //Profile LED red list/pause
                    SetLED(3, 3); //Profile LED blue list/pause
                    SetLED(1, 3); //Profile LED orange list/pause
                }
            }
        }

        /// <summary>All LEDs off </summary>
        public override void CleanupAllLED()
        {
            SetLED(3, 1); //Profile LED blue off
            SetLED(2, 1); //Profile LED red off
            SetLED(1, 1); //Profile LED orange off
        }

        protected override bool Matches(THidDevice hidDevice)
        {
            return HidDeviceBase.MatchesG_CordEx(hidDevice);
        }

        /// <summary>
        /// Set LED for given mode
        /// </summary>
        /// <param name="LED">LED to set</param>
        /// <param name="Mode">Mode for this LED </param>
        protected void SetLED (byte LED, byte Mode)
        {
            int i;

            //De-init of memory used as output buffer to avoid false bytes.
            for (i = 0; i < 64; i++)
                SendingData.Bytes[i] = 0;

            SendingData.ReportID = 1;
            SendingData.Bytes[0] = 4; // Command for setting the status of a profile LED, 1 = orange, 2 = red and 3 = blue.
            SendingData.Bytes[1] = LED; // 1 = orange, 2 = red and 3 = blue
            SendingData.Bytes[2] = Mode; // 1 = off, 2 = on, 3 = blinking
            SendCommandToDevice();
        }

        /// <summary>
        /// Handles the data received from the Cod.Ex device
        /// </summary>
        protected override void HandleData()
        {
            DNDeviceMessageID tempMessage = DNDeviceMessageID.None;

            //No Key pressed on Footswitch
            if (ReceiveData.Bytes[0] == 0x02) return;

            // Key pressed on device
            if (ReceiveData.Bytes[6] != 0)
            {
                switch (ReceiveData.Bytes[6])
                {
                    // EOL 
                    case ceEOL:
                        tempMessage = DNDeviceMessageID.EOL_On;
                        break;

                    // Record
                    case ceRecord:
                        tempMessage = DNDeviceMessageID.Record_On;
                        break;

                    // Inst/OVR
                    case ceInsOvwr:
                        tempMessage = DNDeviceMessageID.InsOvwr_On;
                        break;
                }
                // 60 + status from device
                OldState = 0x3C + ReceiveData.Bytes[6];
            }
            else
            {
                int iKeyReleased;

                // OldState holds 0x3C plus the record-row key byte, so values 0x3D to 0x45 mean a
                // key in byte 6 was pressed last; e.g. Record (2) gives 0x3E and is released as
                // Record_Off.
                if (OldState < 0x46 && OldState > 0x3C)
                {
                    iKeyReleased = OldState - 0x3C;

                    switch (iKeyReleased)
                    {
                        // EOL
                        case ceEOL: 
                            tempMessage = DNDeviceMessageID.EOL_Off;
                            break;

                        // Record
                        case ceRecord:
                            tempMessage = DNDeviceMessageID.Record_Off;
                            break;

                        // Inst/OVR
                        case ceInsOvwr:
                            tempMessage = DNDeviceMessageID.InsOvwr_Off;
                            break;
                    }
                    // 60 + status from device
                    OldState = 0x3C + ReceiveData.Bytes[6];
                }
                else
                {
                    switch (ReceiveData.Bytes[7])
                    {
                        // Rew
                        case ceRew:
                            tempMessage = DNDeviceMessageID.Rew_On;
                            break;

                        // FF
                        case ceFF:
                            tempMessage = DNDeviceMessageID.FF_On;
                            break;

                        // STOP
                        case ceSTOP:
                            // OldState minus 0x46 recovers the previous playback-row byte; e.g.
                            // 0x47 gives 1, a held FF, which is closed with FF_Off before STOP is
                            // reported.
                            iKeyReleased = OldState -0x46;
                            if (iKeyReleased == ceFF)
                            {
                                // Send a FF key off before the STOP
                                tempMessage = DNDeviceMessageID.FF_Off;
                                SendMessageToCaller(tempMessage);

                                // Send a STOP key on
                                tempMessage = DNDeviceMessageID.Stop_On;
                                SendMessageToCaller(tempMessage);

                                // Send Stop key off
                                tempMessage = DNDeviceMessageID.Stop_Off;
                            }
                            else if (iKeyReleased == ceSTART || OldState == ceKeyRelease || OldState == 0x3C)
                            {
                                // Send a STOP key on when a START or no key was active before
                                tempMessage = DNDeviceMessageID.Stop_On;
                                SendMessageToCaller(tempMessage);

                                // Send Stop key off
                                tempMessage = DNDeviceMessageID.Stop_Off;
                            }
                            break;

                        // START
                        case ceSTART:
                            iKeyReleased = OldState - 0x46;
                            // START is reported as Listen on and off only after STOP, after a
                            // release, or from the idle 0x3C state, so a repeated START report
                            // while already in START sends nothing.
                            if (iKeyReleased == ceSTOP || OldState == ceKeyRelease || OldState == 0x3C)
                            {
                                // Send a START key on when released a STOP
                                tempMessage = DNDeviceMessageID.Listen_On;
                                SendMessageToCaller(tempMessage);

                                // Send a START (LISTEN) key off
                                tempMessage = DNDeviceMessageID.Listen_Off;
                            }
                            // Moving from REW straight to START emits Rew_Off first so the caller
                            // never sees rewind left on.
                            if (iKeyReleased ==ceRew )
                            {
                                // Send a REW key off
                                tempMessage = DNDeviceMessageID.Rew_Off;
                                SendMessageToCaller(tempMessage);

                                // Send a START (LISTEN) key on
                                tempMessage = DNDeviceMessageID.Listen_On;
                                SendMessageToCaller(tempMessage);

                                // Send a START (LISTEN) key off
                                tempMessage = DNDeviceMessageID.Listen_Off;
                            }
                            break;

                    }
                    // 70 + status from device
                    OldState = 0x46 + ReceiveData.Bytes[7];
                }
            }
            // Every path ends here; the last message of a multi-message sequence is sent by this
            // call, and None is sent when nothing matched.
            SendMessageToCaller(tempMessage);
        }
    }
    #endregion

    // DictaMike checked
    #region DictaMike
    /// <summary>
    /// Device adapter class for the DictaMike
    /// </summary>
    internal class DictaMike : HidRecorderDeviceBase
    {
        /// <summary>
        /// Save the dongle version string
        /// </summary>
        private string sDongleVersion;
        /// <summary>
        /// Save the device version string
        /// </summary>
        private string sDictaMikeVersion;
        /// <summary>
        /// Status string of the device
        /// </summary>
        private string sStatusString;

        // Hid Message IDs
        private const int dmEOLPressed = 0x01;
        private const int dmEOLReleased = 0xB1;
        private const int dmFastForwardPressed = 0x02;
        private const int dmFastForwardReleased = 0xB2;
        private const int dmPlayPressed = 0x03;
        private const int dmPlayReleased = 0xB3;
        private const int dmFastRewindPressed = 0x04;
        private const int dmFastRewindReleased = 0xB4;
        private const int dmInsertPressed = 0x05;
        private const int dmInsertReleased = 0xB5;
        private const int dmStopPressed = 0x06;
        private const int dmStopReleased = 0xB6;
        private const int dmRecordPressed = 0x07;
        private const int dmRecordReleased = 0xB7;

        // LED Message IDs
        private const byte LED_OFF = 0xC0;
        /// <summary>
        /// LED codes keep 0xC0 in the high bits and put the colour in the low bits: 1 to 3 for
        /// steady red, green, orange, and 4, 8, 0x0C for the blinking forms.
        /// </summary>
        private const byte LED_RED_ON = LED_OFF  | 1;
        private const byte LED_GREEN_ON = LED_OFF | 2;
        private const byte LED_ORANGE_ON = LED_OFF | 3;
        private const byte LED_RED_BLINKING = LED_OFF | 4;
        private const byte LED_GREEN_BLINKING = LED_OFF | 8;
        private const byte LED_ORANGE_BLINKING = LED_OFF | 0x0C;    

        protected override string DeviceThreadName => "DictaMike-DeviceThread";

        /// <summary>
        /// DictaMike constructor
        /// </summary>
        public DictaMike()
            : base(EnumDevices.USB_DEVICE_DICTAMIKE, false)
        {
        }

        /// <summary>
        /// Selects status string for display on the player
        /// </summary>
        /// <param name="Status">Status code the player sent for status polling</param>
        protected void SelectStats(byte Status)
        {
            // The switch reads byte 1 of the received report, not the Status parameter; callers
            // pass the same byte, so both agree today.
            switch (ReceiveData.Bytes[1])
            {
                case 0xA0:
                    sStatusString = "Battery: < 3.1 Volt";
                    break;
                case 0xA1:
                    sStatusString = "Battery: 3.1-3.4 Volt";
                    break;
                case 0xA2:
                    sStatusString = "Battery: 3.4-3.7 Volt";
                    break;
                case 0xA3:
                    sStatusString = "Battery: 3.7-4.0 Volt";
                    break;
                case 0xA4:
                    sStatusString = "Battery: > 4.0 Volt";
                    break;
                case 0xA8:
                    sStatusString = "Battery: Charging";
                    break;
                case 0xA9:
                    sStatusString = "Battery: Completed charging";
                    break;
                case 0x71:
                    sStatusString = "Connect: OK";
                    break;
                case 0x70:
                    sStatusString = "Connect: MISS";
                    break;
            }

            // Bytes 0x80 to 0x8F carry the device version in the low nibble, e.g. 0x83 gives
            // version 3; 0x90 to 0x9F carry the dongle version the same way.
            if (ReceiveData.Bytes[1] >= 0x80 && ReceiveData.Bytes[1] < 0x90)
            {
                sDictaMikeVersion = "DictaMikeVersion: " + (ReceiveData.Bytes[1] - 0x80) + "";
            }

            if (ReceiveData.Bytes[1] >= 0x90 && ReceiveData.Bytes[1] < 0xA0)
            {
                sDongleVersion = "DongleVersion: " + (ReceiveData.Bytes[1] - 0x90) + "";
            }
        }

        /// <summary>
        /// Set the output volume of the player
        /// </summary>
        public void SetVolume(byte Vol)
        {
            byte iVol = 0;

            // De-init of memory used as output buffer to avoid false bytes.
            for (var i = 0; i < 64; i++)
                SendingData.Bytes[i] = 0;

            SendingData.ReportID = 0;

            // Volumes 0 to 7 map to 0xE0 to 0xE7; any larger value is clamped to 0xE7.
            switch (Vol)
            {
                // Off
                case 0:
                    iVol = 0xE0;
                    break;
                // Volume 1
                case 1:
                    iVol = 0xE1;
                    break;
                // Volume 2
                case 2:
                    iVol = 0xE2;
                    break;
                // Volume 3
                case 3:
                    iVol = 0xE3;
                    break;
                // Volume 4
                case 4:
                    iVol = 0xE4;
                    break;
                // Volume 5
                case 5:
                    iVol = 0xE5;
                    break;
                // Volume 6
                case 6:
                    iVol = 0xE6;
                    break;
                // Volume 7
                case 7:
                    iVol = 0xE7;
                    break;
                default:
                    iVol = 0xE7;
                    break;
            }
            SendingData.Bytes[2] = iVol;
            SendCommandToDevice();
        }

        /// <summary>
        /// Puts the player device into pairing mode
        /// </summary>
        public void Pairing()
        {
            // De-init of memory used as output buffer to avoid false bytes.
            for (var i = 0; i < 64; i++)
                SendingData.Bytes[i] = 0;

            SendingData.ReportID = 0;
            SendingData.Bytes[2] = 0xD4;
            SendCommandToDevice();
        }

        /// <summary>
        /// Puts the player device into search mode
        /// </summary>
        public void Searching()
        {
            // De-init of memory used as output buffer to avoid false bytes.
            for (var i = 0; i < 64; i++)
                SendingData.Bytes[i] = 0;

            SendingData.ReportID = 0;
            SendingData.Bytes[2] = 0xD5;
            SendCommandToDevice();
        }

        /// <summary>
        /// Retrieves the device version of the player device 
        /// </summary>
        /// <returns>String containing the device version</returns>
        public string GetDictaMikeVersion()
        {
            byte iCount = 0;
            sDictaMikeVersion = "";
            // The version is filled in asynchronously by HandleData through SelectStats, so this
            // polls for at most 11 rounds of about 100 ms each and may return an empty string.
            while (sDictaMikeVersion == "")
            {
                hid.SleepEx(50, true);
                iGetDongleVersion();
                hid.SleepEx(50, true);
                iGetDictaMikeVersion();
                iCount++;
                if (iCount > 10)
                    break;
            }
            return sDictaMikeVersion;
        }

        /// <summary>
        /// Retrieves the dongle version of the player device
        /// </summary>
        /// <returns>String containing the dongle version</returns>
        public string GetDongleVersion()
        {
            byte iCount = 0;
            sDongleVersion = "";
            while (sDongleVersion == "")
            {
                hid.SleepEx(50, true);
                iGetDictaMikeVersion();
                hid.SleepEx(50, true);
                iGetDongleVersion();
                iCount++;
                if (iCount > 10)
                    break;
            }
            return sDongleVersion;
        }

        /// <summary>
        /// Set the player standby mode (auto power down)
        /// </summary>
        /// <param name="Value">0 = Off, 10 = 5mins, 15 = 10mins, 20 = 15mins, 25 = 20mins, 30 = 25mins, 35 = 30mins, 40 = 35mins</param>
        public void SetStandbyMode(int Value)
        {
            // De-init of memory used as output buffer to avoid false bytes.
            for (var i = 0; i < 64; i++)
                SendingData.Bytes[i] = 0;

            SendingData.ReportID = 0;

            // Any value not in the listed set falls back to 0x51, the five-minute setting.
            switch (Value)
            {
                // Off
                case 0:
                    SendingData.Bytes[2] = 0x50;
                    break;
                // 5 Minutes
                case 10:
                    SendingData.Bytes[2] = 0x51;
                    break;
                // 10 Minutes
                case 15:
                    SendingData.Bytes[2] = 0x52;
                    break;
                // 15 Minutes
                case 20:
                    SendingData.Bytes[2] = 0x53;
                    break;
                // 20 Minutes
                case 25:
                    SendingData.Bytes[2] = 0x54;
                    break;
                // 25 Minutes
                case 30:
                    SendingData.Bytes[2] = 0x55;
                    break;
                // 30 Minutes
                case 35:
                    SendingData.Bytes[2] = 0x56;
                    break;
                // 35 Minutes
                case 40:
                    SendingData.Bytes[2] = 0x57;
                    break;
                default:
                    SendingData.Bytes[2] = 0x51;
                    break;
            }
            SendCommandToDevice();
        }

        /// <summary>
        /// Set the player power-off mode
        /// </summary>
        /// <param name="Value">0 = Off, 10 = 5mins, 20 = 15mins, 30 = 25mins</param>
        public void SetPowerOffMode(int Value)
        {
            // De-init of memory used as output buffer to avoid false bytes.
            for (var i = 0; i < 64; i++)
                SendingData.Bytes[i] = 0;

            SendingData.ReportID = 0;

            // Unlisted values fall back to 0x61, the five-minute setting.
            switch (Value)
            {
                // Off
                case 0:
                    SendingData.Bytes[2] = 0x60;
                    break;
                // 5 Minutes
                case 10:
                    SendingData.Bytes[2] = 0x61;
                    break;
                // 15 Minutes
                case 20:
                    SendingData.Bytes[2] = 0x62;
                    break;
                // 25 Minutes
                case 30:
                    SendingData.Bytes[2] = 0x63;
                    break;
                default:
                    SendingData.Bytes[2] = 0x61;
                    break;
            }
            SendCommandToDevice();
        }

        /// <summary>
        /// Returns the status string
        /// </summary>
        /// <returns>Status string</returns>
        public string GetStatusString()
        {
            return sStatusString;
        }

        /// <summary>
        /// Get the dongle version from the device
        /// </summary>
        protected void iGetDongleVersion()
        {
            // De-init of memory used as output buffer to avoid false bytes.
            for (var i = 0; i < 64; i++)
                SendingData.Bytes[i] = 0;

            SendingData.ReportID = 0;
            SendingData.Bytes[2] = 0xD2; // Code 210, receive dongle version
            SendCommandToDevice();
        }

        /// <summary>
        /// Get the device version from the device
        /// </summary>
        protected void iGetDictaMikeVersion()
        {
            // De-init of memory used as output buffer to avoid false bytes.
            for (var i = 0; i < 64; i++)
                SendingData.Bytes[i] = 0;

            SendingData.ReportID = 0;
            SendingData.Bytes[2] = 0xD1; // Code 209, receive device version
            SendCommandToDevice();
        }

        /// <summary> Set the LED status on the device</summary>
        /// <param name="LEDStatus">Status of the LED</param>
        /// <param name="mode">Pause status, default neutral</param>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            EnumLEDMode Mode = EnumLEDMode.LEDOff;
            EnumLEDColor LED = EnumLEDColor.LEDRed;
            
            switch (LEDStatus) {
                case EnumLEDStatus.LEDRecordON:
                    Mode = EnumLEDMode.LEDOn;
                    LED =  EnumLEDColor.LEDRed;
                    break;
                case EnumLEDStatus.LEDRecordOFF:
                    Mode = EnumLEDMode.LEDOff;
                    LED =  EnumLEDColor.LEDRed;
                    break;
                case EnumLEDStatus.LEDRecordBLINK:
                    Mode = EnumLEDMode.LEDblinkFast;
                    LED =  EnumLEDColor.LEDRed;
                    break;
                case EnumLEDStatus.LEDInsertON:
                    Mode = EnumLEDMode.LEDOn;
                    LED =  EnumLEDColor.LEDOrange;
                    break;
                case EnumLEDStatus.LEDInsertOFF:
                    Mode = EnumLEDMode.LEDOff;
                    LED =  EnumLEDColor.LEDOrange;
                    break;
                case EnumLEDStatus.LEDInsertBLINK:
                    Mode = EnumLEDMode.LEDblinkFast;
                    LED =  EnumLEDColor.LEDOrange;
                    break;
            }
            SetLEDStateEx(LED, Mode);
        }

        /// <summary> Set the state of the Record and Insert LED on the device </summary>
        /// <param name="LEDNr">Number of LED, default = 0</param>
        /// <param name="Color">Color, default red</param>
        /// <param name="Mode">Mode, default off</param>
        /// <param name="mode">Operation mode, default neutral</param>
        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            // Off is sent as LED_OFF for any colour, since this code has one all-LEDs-off command.
            if (Mode == EnumLEDMode.LEDOff)
                SetLED(LED_OFF); // All LEDs off

            if (Color == EnumLEDColor.LEDRed && Mode == EnumLEDMode.LEDOn)
                SetLED(LED_RED_ON); // Red LED on

            if (Color == EnumLEDColor.LEDRed)
            {
                if (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow)
                    SetLED(LED_RED_BLINKING); // Red LED blink
            }

            if (Color == EnumLEDColor.LEDGreen && Mode == EnumLEDMode.LEDOn)
                SetLED(LED_GREEN_ON); // Green LED on

            if (Color == EnumLEDColor.LEDGreen)
            {
                if (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow)
                    SetLED(LED_GREEN_BLINKING); // Green LED blink
            }

            if (Color == EnumLEDColor.LEDOrange && Mode == EnumLEDMode.LEDOn)
                SetLED(LED_ORANGE_ON);// Orange LED on

            if (Color == EnumLEDColor.LEDOrange)
            {
                if (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow)
                    SetLED(LED_ORANGE_BLINKING); // Orange LED blink
            }

            // For all colours, on and blink are sent as the orange codes.
            if (Color == EnumLEDColor.LEDAllColors && Mode == EnumLEDMode.LEDOn)
                SetLED(LED_ORANGE_ON); // Orange LED on

            if (Color == EnumLEDColor.LEDAllColors)
            {
                if (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow)
                    SetLED(LED_ORANGE_BLINKING); // Orange LED blink
            }
        }

        /// <summary>
        /// All LEDs off
        /// </summary>
        public override void CleanupAllLED()
        {
            SetLED(LED_OFF); // All LEDs off
        }

        /// <summary>
        /// Set state of requested LED
        /// </summary>
        /// <param name="LED">ID of the LED</param>
        protected void SetLED(byte LED)
        {
            // De-init of memory used as output buffer to avoid false bytes.
            for (var i = 0; i < 64; i++)
                SendingData.Bytes[i] = 0;

            SendingData.ReportID = 0;
            SendingData.Bytes[2] = LED;
            SendCommandToDevice();
        }

        protected override bool Matches(THidDevice hidDevice)
        {
            return HidDeviceBase.MatchesD_DictaMike(hidDevice);
        }

        /// <summary>
        /// Device specific initialization. Gathers some general information 
        /// about the device.
        /// </summary>
        protected override void InitDevice()
        {
            iGetDictaMikeVersion();
            // The pause between the two version requests spaces the writes to the device.
            hid.SleepEx(100, false);
            iGetDongleVersion();
        }


        /// <summary>
        /// Handle specific callback messages 
        /// </summary>
        /// <param name="nErrorCode">Error code of the write operation</param>
        /// <param name="nNumberOfBytesTransfered">Number of bytes transferred</param>
        /// <param name="lpOverlapped">Overlapped structure of the write operation</param>
        protected override void SendCallback(uint nErrorCode, uint nNumberOfBytesTransfered, ref hid.OVERLAPPED lpOverlapped)
        {
            // Force other threads to be scheduled
            System.Threading.Thread.Sleep(0);
        }

        /// <summary>
        /// Handles the interpretation of data received from the device 
        /// </summary>
        protected override void HandleData()
        {
            DNDeviceMessageID tempMessage = DNDeviceMessageID.None;

            switch (ReceiveData.Bytes[1])
            {
                // EOL 
                case dmEOLPressed:
                    tempMessage = DNDeviceMessageID.EOL_On;
                    break;
                case dmEOLReleased:
                    tempMessage = DNDeviceMessageID.EOL_Off;
                    break;

                // FF
                case dmFastForwardPressed:
                    tempMessage = DNDeviceMessageID.FF_On;
                    break;
                case dmFastForwardReleased:
                    tempMessage = DNDeviceMessageID.FF_Off;
                    break;

                // START
                case dmPlayPressed:
                    tempMessage = DNDeviceMessageID.Listen_On;
                    break;
                case dmPlayReleased:
                    tempMessage = DNDeviceMessageID.Listen_Off;
                    break;
                // REW
                case dmFastRewindPressed:
                    tempMessage = DNDeviceMessageID.Rew_On;
                    break;
                case dmFastRewindReleased:
                    tempMessage = DNDeviceMessageID.Rew_Off;
                    break;

                // Inst/OVR
                case dmInsertPressed:
                    tempMessage = DNDeviceMessageID.InsOvwr_On;
                    break;
                case dmInsertReleased:
                    tempMessage = DNDeviceMessageID.InsOvwr_Off;
                    break;

                // Record
                case dmRecordPressed:
                    tempMessage = DNDeviceMessageID.Record_On;
                    break;
                case dmRecordReleased:
                    tempMessage = DNDeviceMessageID.Record_Off;
                    break;

                // STOP
                case dmStopPressed:
                    tempMessage = DNDeviceMessageID.Stop_On;
                    break;
                case dmStopReleased:
                    tempMessage = DNDeviceMessageID.Stop_Off;
                    break;

                //Read status byte
                default:
                    SelectStats(ReceiveData.Bytes[1]);
                    break;
            }

            SendMessageToCaller(tempMessage);
        }
    }
    #endregion
}
