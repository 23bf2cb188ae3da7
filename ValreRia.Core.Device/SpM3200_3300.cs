/*
 * Drives a HID device with red/green LEDs 0 to 2 and a set of transport keys, turning LED statuses
 * into device commands and incoming reports into key On/Off messages for the caller. SetLEDState
 * first switches every LED off through CleanupAllLED and then issues SetLEDStateEx calls. Each
 * SetLEDStateEx call builds a report in SendingData through Misc.GetLEDSendDataSpM2 and sends it.
 * HandleData reads the current ReceiveData report. It first picks up an LFH number from 0x87 and
 * 0x8B reports, then decodes the key byte of 0x80 reports against OldState, so that a press and
 * its release each yield one message.
 */
namespace ValreRia.Core.Device
{
    /// <summary>
    /// Diktier- und Urlauberfernbedienung (SpM3200, SpM3300)
    /// </summary>
    class SpM3200_3300 : HidRecorderDeviceBase, ILFHNumberedDevice
    {
        /// <summary>
        /// Der Thread-Name für den Arbeitsthread der von HidDeviceBase abgeleiteten Klasse
        /// </summary>
        protected override string DeviceThreadName        {
            get
            {
                return "SpM3200_3300-DeviceThread";
            }
        }


        /// <summary>
        /// Diktier- und Urlauberfernbedienung (SpM3200, SpM3300)
        /// </summary>
        /// <param name="givenDevice">Gewünschte Devicebezeichnung zB: EnumDevices.SPM3200</param>
        public SpM3200_3300(EnumDevices givenDevice) : base(givenDevice, false)
        {
        }


        /// <summary>
        /// Diktier- und Urlauberfernbedienung (SpM3200, SpM3300)
        /// </summary>
        /// <param name="hidDevice">Instanz eines HID Geräts</param>
        public SpM3200_3300(THidDevice hidDevice, EnumDevices givenDevice) : base(hidDevice, givenDevice)
        {

        }

        /// <summary>
        /// Kept as a field and passed by reference on every GetLEDSendDataSpM2 call, so any value
        /// the helper stores there survives into the next LED command of this instance.
        /// </summary>
        private uint OLDLEDSendWORD;

        /// <summary>
        /// LED setzen
        /// </summary>
        /// <param name="LEDStatus">GewünschterLEDStatus</param>
        public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
        {
            // These locals only carry arguments for the next SetLEDStateEx call; every listed case
            // assigns them before use, so their starting values never reach the device.
            EnumLEDMode LedMode = EnumLEDMode.LEDOff;
            EnumLEDColor LEDColor = EnumLEDColor.LEDRed;
            byte LEDNo = 0;

            //All Led´s ausschalten
            CleanupAllLED();

            // CleanupAllLED has already switched every LED off, so the OFF cases only repeat that.
            // A status not listed here leaves all LEDs off. Record and insert share LED 1, so only
            // the latest status is ever shown. The mode argument is not read; every command goes
            // out as OperationMode.Neutral.
            switch (LEDStatus)
            {
                // Record lights only the red element of LEDs 0 and 1; their green elements and LED
                // 2 stay off from the cleanup.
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

                // Record blink uses LEDblinkFast; no slower blink mode is requested anywhere in
                // this class.
                case EnumLEDStatus.LEDRecordBLINK:
                    LEDNo = 0;
                    LEDColor = EnumLEDColor.LEDRed;
                    LedMode = EnumLEDMode.LEDblinkFast;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    LEDNo = 1;
                    SetLEDStateEx(LEDNo, LEDColor, LedMode, OperationMode.Neutral);
                    break;

                // Insert sets both colour elements of LEDs 1 and 2 in the same mode, red first and
                // then green, so four commands go out while LED 0 stays off.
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
        /// LED`s extended steuern
        /// </summary>
        /// <param name="LEDNr">Nummer der gewünschten LED</param>
        /// <param name="Color">zu aktivierende Farbe der LED</param>
        /// <param name="Mode">Blinkverhalten der LED</param>
        public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            // Orange and LEDAllColors are never handed to the helper as such. They are split into
            // single colours with a send after each partial build, so orange costs two device
            // commands, all colours three and any other colour one.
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
            // This final send covers the last build of every branch, so each GetLEDSendDataSpM2
            // call is followed by exactly one send.
            SendCommandToDevice();
        }

        /// <summary>
        /// Schaltet alle vorhandenen LED`s aus
        /// </summary>
        public override void CleanupAllLED()
        {
            // Six off commands, red and green for LEDs 0, 1 and 2; since SetLEDState runs this
            // first, every status change costs these six sends before its own.
            SetLEDStateEx(0, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff, OperationMode.Neutral);
            SetLEDStateEx(0, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff, OperationMode.Neutral);
            SetLEDStateEx(1, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff, OperationMode.Neutral);
            SetLEDStateEx(1, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff, OperationMode.Neutral);
            SetLEDStateEx(2, EnumLEDColor.LEDRed, EnumLEDMode.LEDOff, OperationMode.Neutral);
            SetLEDStateEx(2, EnumLEDColor.LEDGreen, EnumLEDMode.LEDOff, OperationMode.Neutral);
        }


        /// <summary>
        /// Key codes found in byte 8 of an 0x80 report, each a single bit, with 0x00 meaning no key
        /// is down; a byte with several bits set, as when two keys are held, matches none of them.
        /// </summary>
        private const int spm3200KeyRelease = 0x00;
        private const int spm3200Record = 0x01;
        private const int spm3200Listen = 0x04;
        private const int spm3200FF = 0x08;
        private const int spm3200Rew = 0x10;
        private const int spm3200EOL = 0x20;
        private const int spm3200InsOvwr = 0x40;

        /// <summary>
        /// Prüfen ob das jeweilige Device zum stackingdevice passt
        /// </summary>
        /// <param name="hidDevice">Instanz eines HID Geräts</param>
        /// <returns>True oder false</returns>
        protected override bool Matches(THidDevice hidDevice)
        {
            // The same matcher is used by SpM3500_3700_3800, so a match here does not by itself
            // tell the two classes apart.
            return HidDeviceBase.MatchesP_SpM32x0_38x0(hidDevice);
        }

        /// <summary>
        /// Daten am Device bearbeiten
        /// </summary>
        protected override void HandleData()
        {
            // Stays None when the key byte matches no case, and None is still handed to
            // SendMessageToCaller at the end.
            DNDeviceMessageID messageID = DNDeviceMessageID.None;

            // An exception while reading the LFH bytes, for example from a report shorter than
            // nine bytes, is swallowed so that only the LFH update is skipped.
            try
            {
                int nIndex = 0;
                //LFH-Nummer
                if (this.ReceiveData.Bytes[0] == 0x87) //0x87=135 Fußplattenbefehl
                {
                    // The number is read big-endian: byte 7 = 0x01 and byte 8 = 0x2C give 1 * 256
                    // + 44 = 300; if that pair is zero, bytes 1 and 2 are used instead.
                    nIndex = this.ReceiveData.Bytes[7] * 256 + this.ReceiveData.Bytes[8];
                    if (nIndex == 0)
                        nIndex = this.ReceiveData.Bytes[1] * 256 + this.ReceiveData.Bytes[2];
                }
                else if (this.ReceiveData.Bytes[0] == 0x8B) //0x8B=139 Mikrobedienung
                {
                    // Same rule for 0x8B reports, with bytes 4 and 5 tried first and bytes 6 and 7
                    // as fallback.
                    nIndex = this.ReceiveData.Bytes[4] * 256 + this.ReceiveData.Bytes[5];
                    if (nIndex == 0)
                        nIndex = this.ReceiveData.Bytes[6] * 256 + this.ReceiveData.Bytes[7];
                }
                // Zero means no number was found, so LFHNumber keeps its previous value; reports
                // of any other ID leave it unchanged as well.
                if (nIndex != 0)
                    LFHNumber = nIndex;
            }
            catch
            {
            }

            // Only 0x80 reports carry key state; reports with any other ID end after the LFH step.
            if (ReceiveData.Bytes[0] == 0x80)
            {
                // A report repeating the last key byte is dropped, so a held key produces one On
                // message and not one per report.
                if (OldState == ReceiveData.Bytes[8]) return;

                switch (ReceiveData.Bytes[8])
                {
                    case spm3200Rew:
                        messageID = DNDeviceMessageID.Rew_On;
                        break;
                    case spm3200FF:
                        messageID = DNDeviceMessageID.FF_On;
                        break;
                    case spm3200Listen:
                        messageID = DNDeviceMessageID.Listen_On;
                        break;
                    case spm3200EOL:
                        messageID = DNDeviceMessageID.EOL_On;
                        break;
                    case spm3200Record:
                        messageID = DNDeviceMessageID.Record_On;
                        break;
                    case spm3200InsOvwr:
                        messageID = DNDeviceMessageID.InsOvwr_On;
                        break;
                    // A zero byte names no key, so the previous byte in OldState tells which key
                    // went up; OldState 0x04 followed by 0x00 gives Listen_Off.
                    case spm3200KeyRelease:
                        switch (OldState)
                        {
                            case spm3200Rew:
                                messageID = DNDeviceMessageID.Rew_Off;
                                break;
                            case spm3200FF:
                                messageID = DNDeviceMessageID.FF_Off;
                                break;
                            case spm3200Listen:
                                messageID = DNDeviceMessageID.Listen_Off;
                                break;
                            case spm3200EOL:
                                messageID = DNDeviceMessageID.EOL_Off;
                                break;
                            case spm3200Record:
                                messageID = DNDeviceMessageID.Record_Off;
                                break;
                            case spm3200InsOvwr:
                                messageID = DNDeviceMessageID.InsOvwr_Off;
                                break;
                        }
                        break;
                }
                // OldState is written before sending and for unmatched values too, so after a
                // combined byte such as 0x05 the following release finds no single key in OldState
                // and sends None.
                OldState = ReceiveData.Bytes[8];
                SendMessageToCaller(messageID);
            }
        }
    }
}
