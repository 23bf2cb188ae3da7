/*
 * Four HID recorder drivers, Digta7Push, Digta7US, DPM6000 and DPM7000, turn LED requests into
 * output reports and incoming reports into DNDeviceMessageID button events. LED calls fill the
 * inherited SendingData buffer and send it with SendCommandToDevice. The two Digta classes send
 * report ID 1 with command byte 4, an LED number and a state. The two DPM classes send report ID 0
 * with command byte 3 and one byte that packs both LEDs, so each DPM write depends on the byte
 * left by the one before. HandleData decodes a button code from ReceiveData, compares it with the
 * inherited OldState to derive On and Off events, and passes each result to SendMessageToCaller.
 */
using System.Windows.Forms;

namespace ValreRia.Core.Device
{
  /// <summary>
  /// Driver whose input reports carry the button code in one of Bytes[5], Bytes[6] or Bytes[7], and
  /// whose two LEDs are addressed as 1 and 2 in the command 4 report.
  /// </summary>
  internal class Digta7Push : HidRecorderDeviceBase
  {
    /// <summary>
    /// Button codes as HandleData computes them; 0 is the release report, which turns the code held
    /// in OldState into its Off event.
    /// </summary>
    private const int GD7PushReleasePressed = 0;
    private const int GD7PushFastRewindPressed = 1;
    private const int GD7PushFastForwardPressed = 3;
    private const int GD7PushPlayPressed = 4;
    private const int GD7PushRecordPressed = 10;
    private const int GD7PushEOLPressed = 100;
    private const int GD7PushInsertPressed = 320;
    /// <summary>
    /// LED state values written to Bytes[2] of the command 4 report.
    /// </summary>
    private const int GD7Push_LED_STATUS_OFF = 1;
    private const int GD7Push_LED_STATUS_ON = 2;
    private const int GD7Push_LED_STATUS_BLINK = 3;
    /// <summary>
    /// LED numbers written to Bytes[1] of the command 4 report.
    /// </summary>
    private const int GD7Push_LED_ORANGE = 1;
    private const int GD7Push_LED_RED = 2;

    protected override string DeviceThreadName => "Digta7Push-DeviceThread";

    public Digta7Push() : base(EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_7_PUSH, false)
    {
    }

    /// <summary>
    /// Record statuses drive LED 2 and insert statuses drive LED 1, with How 1 for off, 2 for on
    /// and 3 for blink, matching the constants above. A status outside the six cases leaves Which
    /// and How at 0, so a report with LED 0 and state 0 is still sent.
    /// </summary>
    public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
    {
      int Which = 0;
      int How = 0;
      switch (LEDStatus)
      {
        case EnumLEDStatus.LEDRecordON:
          Which = 2;
          How = 2;
          break;
        case EnumLEDStatus.LEDRecordOFF:
          Which = 2;
          How = 1;
          break;
        case EnumLEDStatus.LEDRecordBLINK:
          Which = 2;
          How = 3;
          break;
        case EnumLEDStatus.LEDInsertON:
          Which = 1;
          How = 2;
          break;
        case EnumLEDStatus.LEDInsertOFF:
          Which = 1;
          How = 1;
          break;
        case EnumLEDStatus.LEDInsertBLINK:
          Which = 1;
          How = 3;
          break;
      }
      SetLED(Which, How);
    }

    /// <summary>
    /// Chooses the LED from Color: red is LED 2, orange is LED 1, and LEDAllColors writes both with
    /// two reports. A Mode whose numeric value is 0 switches the LED off, LEDOn switches it on, and
    /// both blink speeds map to the single blink state 3. Any other colour or mode combination
    /// sends nothing.
    /// </summary>
    public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
    {
      if (Color == EnumLEDColor.LEDRed && (byte) Mode == (byte) 0)
      {
        this.SetLED(2, 1);
      }
      else
      {
        if (Color == EnumLEDColor.LEDRed && Mode == EnumLEDMode.LEDOn)
        {
          this.SetLED(2, 2);
          return;
        }
        if (Color == EnumLEDColor.LEDRed && (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow))
        {
          this.SetLED(2, 3);
          return;
        }
        if (Color == EnumLEDColor.LEDOrange && (byte) Mode == (byte) 0)
        {
          this.SetLED(1, 1);
          return;
        }
        if (Color == EnumLEDColor.LEDOrange && Mode == EnumLEDMode.LEDOn)
        {
          this.SetLED(1, 2);
          return;
        }
        if (Color == EnumLEDColor.LEDOrange && (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow))
        {
          this.SetLED(1, 3);
          return;
        }
        // LEDAllColors with mode 0 delegates to CleanupAllLED, which sends orange first and red
        // second; on and blink send red first, then orange.
        if (Color == EnumLEDColor.LEDAllColors)
        {
          if ((byte) Mode == (byte) 0)
          {
            this.CleanupAllLED();
            return;
          }
          if (Mode == EnumLEDMode.LEDOn)
          {
            this.SetLED(2, 2);
            this.SetLED(1, 2);
            return;
          }
          if (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow)
          {
            this.SetLED(2, 3);
            this.SetLED(1, 3);
          }
        }
      }
    }

    /// <summary>
    /// Sends two separate off reports, LED 1 first; InitDevice and DeInitDevice write the same two
    /// reports inline.
    /// </summary>
    public override void CleanupAllLED()
    {
      this.SetLED(1, 1);
      this.SetLED(2, 1);
    }

    /// <summary>
    /// Builds and sends one output report. The whole 64-byte payload is zeroed first so bytes from
    /// the previous report do not carry over, then report ID 1, command 4, the LED number and the
    /// state are written. Example: SetLED(2, 3) sends the bytes 4, 2, 3 followed by zeros.
    /// </summary>
    protected void SetLED(int Which, int How)
    {
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 1;
      this.SendingData.Bytes[0] = (byte) 4;
      this.SendingData.Bytes[1] = (byte) Which;
      this.SendingData.Bytes[2] = (byte) How;
      this.SendCommandToDevice();
    }

    /// <summary>
    /// Sends four reports in a fixed order: command 1 with argument 1, command 2 with no argument,
    /// then the command 4 report switching LED 1 off and again for LED 2, so the device starts with
    /// both LEDs dark. Each report rebuilds the buffer from zeros, as SetLED does.
    /// </summary>
    protected override void InitDevice()
    {
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 1;
      this.SendingData.Bytes[0] = (byte) 1;
      this.SendingData.Bytes[1] = (byte) 1;
      this.SendCommandToDevice();
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 1;
      this.SendingData.Bytes[0] = (byte) 2;
      this.SendCommandToDevice();
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 1;
      this.SendingData.Bytes[0] = (byte) 4;
      this.SendingData.Bytes[1] = (byte) 1;
      this.SendingData.Bytes[2] = (byte) 1;
      this.SendCommandToDevice();
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 1;
      this.SendingData.Bytes[0] = (byte) 4;
      this.SendingData.Bytes[1] = (byte) 2;
      this.SendingData.Bytes[2] = (byte) 1;
      this.SendCommandToDevice();
    }

    /// <summary>
    /// Reverses the start-up: both LEDs are switched off first, and command 1 is sent last with
    /// argument 2 instead of the argument 1 that InitDevice uses.
    /// </summary>
    protected override void DeInitDevice()
    {
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 1;
      this.SendingData.Bytes[0] = (byte) 4;
      this.SendingData.Bytes[1] = (byte) 1;
      this.SendingData.Bytes[2] = (byte) 1;
      this.SendCommandToDevice();
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 1;
      this.SendingData.Bytes[0] = (byte) 4;
      this.SendingData.Bytes[1] = (byte) 2;
      this.SendingData.Bytes[2] = (byte) 1;
      this.SendCommandToDevice();
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 1;
      this.SendingData.Bytes[0] = (byte) 1;
      this.SendingData.Bytes[1] = (byte) 2;
      this.SendCommandToDevice();
    }

    protected override bool Matches(THidDevice hidDevice) => HidDeviceBase.MatchesG_Digta7Push(hidDevice);

    /// <summary>
    /// Decodes only reports whose Bytes[0] is 1. The code is the first non-zero value of Bytes[5]
    /// times 100, Bytes[6] times 10 and Bytes[7], so only one byte counts. Bytes 0, 1, 0 give 10
    /// (record), and bytes 0, 0, 4 give 4 (play).
    /// </summary>
    protected override void HandleData()
    {
      DNDeviceMessageID devMessageID = DNDeviceMessageID.None;
      if (this.ReceiveData.Bytes[0] != (byte) 1)
        return;
      int num = (int) this.ReceiveData.Bytes[5] * 100;
      if (num == 0)
        num = (int) this.ReceiveData.Bytes[6] * 10;
      if (num == 0)
        num = (int) this.ReceiveData.Bytes[7];
      // A repeated report with the same code produces no event and leaves OldState unchanged.
      if (num == this.OldState)
        return;
      // Non-zero codes raise the matching On event; a code with no case still replaces OldState
      // and passes None to SendMessageToCaller.
      switch (num)
      {
        case 1:
          devMessageID = DNDeviceMessageID.Rew_On;
          break;
        case 3:
          devMessageID = DNDeviceMessageID.FF_On;
          break;
        case 4:
          devMessageID = DNDeviceMessageID.Listen_On;
          break;
        case 10:
          devMessageID = DNDeviceMessageID.Record_On;
          break;
        case 100:
          devMessageID = DNDeviceMessageID.EOL_On;
          break;
        case 320:
          devMessageID = DNDeviceMessageID.InsOvwr_On;
          break;
        // Code 0 is the release: the Off event is chosen from the code held in OldState, so
        // OldState 3 gives FF_Off. If OldState holds none of these codes, the event stays None.
        case 0:
          if (this.OldState == 1)
            devMessageID = DNDeviceMessageID.Rew_Off;
          if (this.OldState == 3)
            devMessageID = DNDeviceMessageID.FF_Off;
          if (this.OldState == 4)
            devMessageID = DNDeviceMessageID.Listen_Off;
          if (this.OldState == 100)
            devMessageID = DNDeviceMessageID.EOL_Off;
          if (this.OldState == 10)
            devMessageID = DNDeviceMessageID.Record_Off;
          if (this.OldState == 320)
          {
            devMessageID = DNDeviceMessageID.InsOvwr_Off;
            break;
          }
          break;
      }
      // Stores the code so the next report can be compared with it, and so a later 0 can be turned
      // into the right Off event.
      this.OldState = num;
      this.SendMessageToCaller(devMessageID);
    }
  }
  /// <summary>
  /// Driver with the same LED protocol as Digta7Push but a different button encoding: the code is a
  /// three-digit sum, and Bytes[7] also carries a switch setting. For stop, play and record,
  /// HandleData emits the On and Off events together from one report.
  /// </summary>
  internal class Digta7US : HidRecorderDeviceBase
  {
    /// <summary>
    /// Button codes after HandleData has removed SwitchSetting. No case handles code 0, so Off
    /// events for rewind, fast forward, EOL and insert are only produced when a later stop or play
    /// code arrives.
    /// </summary>
    private const int GD7FastForwardPressed = 12;
    private const int GD7StopPressed = 2;
    private const int GD7PlayPressed = 3;
    private const int GD7FastRewindPressed = 4;
    private const int GD7RecordPressed = 1;
    private const int GD7EOLPressed = 102;
    private const int GD7InsertPressed = 322;
    private const int GD7_LED_STATUS_OFF = 1;
    private const int GD7_LED_STATUS_ON = 2;
    private const int GD7_LED_STATUS_BLINK = 3;
    private const int GD7_LED_ORANGE = 1;
    private const int GD7_LED_RED = 2;
    /// <summary>
    /// Set to 0 when Bytes[7] is 2 and to 1 when it is 3, and otherwise kept from an earlier
    /// report; HandleData subtracts it from codes of 10 and above.
    /// </summary>
    private byte SwitchSetting;

    protected override string DeviceThreadName => "Digta7_US-DeviceThread";

    public Digta7US() : base(EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_7_US, false)
    {
    }

    /// <summary>
    /// Same mapping as Digta7Push: record statuses drive LED 2 and insert statuses drive LED 1, and
    /// an unknown status sends LED 0 with state 0.
    /// </summary>
    public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
    {
      int Which = 0;
      int How = 0;
      switch (LEDStatus)
      {
        case EnumLEDStatus.LEDRecordON:
          Which = 2;
          How = 2;
          break;
        case EnumLEDStatus.LEDRecordOFF:
          Which = 2;
          How = 1;
          break;
        case EnumLEDStatus.LEDRecordBLINK:
          Which = 2;
          How = 3;
          break;
        case EnumLEDStatus.LEDInsertON:
          Which = 1;
          How = 2;
          break;
        case EnumLEDStatus.LEDInsertOFF:
          Which = 1;
          How = 1;
          break;
        case EnumLEDStatus.LEDInsertBLINK:
          Which = 1;
          How = 3;
          break;
      }
      SetLED(Which, How);
    }

    /// <summary>
    /// Same colour and mode mapping as in Digta7Push: red is LED 2, orange is LED 1, mode 0 is off,
    /// on is 2, and both blink speeds are 3.
    /// </summary>
    public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
    {
      if (Color == EnumLEDColor.LEDRed && (byte) Mode == (byte) 0)
      {
        this.SetLED(2, 1);
      }
      else
      {
        if (Color == EnumLEDColor.LEDRed && Mode == EnumLEDMode.LEDOn)
        {
          this.SetLED(2, 2);
          return;
        }
        if (Color == EnumLEDColor.LEDRed && (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow))
        {
          this.SetLED(2, 3);
          return;
        }
        if (Color == EnumLEDColor.LEDOrange && (byte) Mode == (byte) 0)
        {
          this.SetLED(1, 1);
          return;
        }
        if (Color == EnumLEDColor.LEDOrange && Mode == EnumLEDMode.LEDOn)
        {
          this.SetLED(1, 2);
          return;
        }
        if (Color == EnumLEDColor.LEDOrange && (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow))
        {
          this.SetLED(1, 3);
          return;
        }
        if (Color == EnumLEDColor.LEDAllColors)
        {
          if ((byte) Mode == (byte) 0)
          {
            this.CleanupAllLED();
            return;
          }
          if (Mode == EnumLEDMode.LEDOn)
          {
            this.SetLED(2, 2);
            this.SetLED(1, 2);
            return;
          }
          if (Mode == EnumLEDMode.LEDblinkFast || Mode == EnumLEDMode.LEDblinkSlow)
          {
            this.SetLED(2, 3);
            this.SetLED(1, 3);
          }
        }
      }
    }

    public override void CleanupAllLED()
    {
      this.SetLED(1, 1);
      this.SetLED(2, 1);
    }

    /// <summary>
    /// Same report layout as Digta7Push.SetLED: 64 zeroed bytes, report ID 1, then command 4, the
    /// LED number and the state.
    /// </summary>
    protected void SetLED(int Which, int How)
    {
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 1;
      this.SendingData.Bytes[0] = (byte) 4;
      this.SendingData.Bytes[1] = (byte) Which;
      this.SendingData.Bytes[2] = (byte) How;
      this.SendCommandToDevice();
    }

    /// <summary>
    /// Same four-report start-up as Digta7Push, ending with both LEDs off.
    /// </summary>
    protected override void InitDevice()
    {
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 1;
      this.SendingData.Bytes[0] = (byte) 1;
      this.SendingData.Bytes[1] = (byte) 1;
      this.SendCommandToDevice();
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 1;
      this.SendingData.Bytes[0] = (byte) 2;
      this.SendCommandToDevice();
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 1;
      this.SendingData.Bytes[0] = (byte) 4;
      this.SendingData.Bytes[1] = (byte) 1;
      this.SendingData.Bytes[2] = (byte) 1;
      this.SendCommandToDevice();
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 1;
      this.SendingData.Bytes[0] = (byte) 4;
      this.SendingData.Bytes[1] = (byte) 2;
      this.SendingData.Bytes[2] = (byte) 1;
      this.SendCommandToDevice();
    }

    /// <summary>
    /// Switches both LEDs off, then sends command 1 with argument 2, in the same order as
    /// Digta7Push.
    /// </summary>
    protected override void DeInitDevice()
    {
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 1;
      this.SendingData.Bytes[0] = (byte) 4;
      this.SendingData.Bytes[1] = (byte) 1;
      this.SendingData.Bytes[2] = (byte) 1;
      this.SendCommandToDevice();
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 1;
      this.SendingData.Bytes[0] = (byte) 4;
      this.SendingData.Bytes[1] = (byte) 2;
      this.SendingData.Bytes[2] = (byte) 1;
      this.SendCommandToDevice();
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 1;
      this.SendingData.Bytes[0] = (byte) 1;
      this.SendingData.Bytes[1] = (byte) 2;
      this.SendCommandToDevice();
    }

    protected override bool Matches(THidDevice hidDevice) => HidDeviceBase.MatchesG_Digta7US(hidDevice);

    /// <summary>
    /// Unlike Digta7Push, the report is accepted when either Bytes[0] or ReportID is 1; it returns
    /// early only when both differ.
    /// </summary>
    protected override void HandleData()
    {
      DNDeviceMessageID devMessageID = DNDeviceMessageID.None;
      if ((int) this.ReceiveData.Bytes[0] != 1 && this.ReceiveData.ReportID != (byte) 1)
        return;
      // A Bytes[7] of 2 or 3 sets SwitchSetting before the code is built; any other value leaves
      // it as it was.
      if (this.ReceiveData.Bytes[7] == (byte) 2)
        this.SwitchSetting = (byte) 0;
      else if (this.ReceiveData.Bytes[7] == (byte) 3)
        this.SwitchSetting = (byte) 1;
      // All three bytes are added, then SwitchSetting is subtracted from codes of 10 and above, so
      // both forms of a button give one code. Bytes 1, 0, 3 give 103, and SwitchSetting 1 turns
      // that into 102 (EOL); bytes 1, 0, 2 give 102 with SwitchSetting 0. Codes below 10 keep
      // their value, so bytes 0, 0, 3 stay 3 (play) even though SwitchSetting becomes 1.
      int num = (int) this.ReceiveData.Bytes[5] * 100 + (int) this.ReceiveData.Bytes[6] * 10 + (int) this.ReceiveData.Bytes[7];
      if (num >= 10)
        num -= (int) this.SwitchSetting;
      // If the code matches the previous one, nothing is sent.
      if (num == this.OldState)
        return;
      switch (num)
      {
        // Sends Record_On immediately and Record_Off at the end of the method, in that order.
        case 1:
          devMessageID = DNDeviceMessageID.Record_On;
          this.SendMessageToCaller(devMessageID);
          devMessageID = DNDeviceMessageID.Record_Off;
          break;
        // Stop (2) closes what was active. After fast forward it sends FF_Off, Stop_On and then
        // Stop_Off. After EOL or insert, only their Off event is sent and no stop events follow.
        // Otherwise it sends Stop_On and then Stop_Off.
        case 2:
          switch (this.OldState)
          {
            case 12:
              devMessageID = DNDeviceMessageID.FF_Off;
              this.SendMessageToCaller(devMessageID);
              devMessageID = DNDeviceMessageID.Stop_On;
              this.SendMessageToCaller(devMessageID);
              devMessageID = DNDeviceMessageID.Stop_Off;
              break;
            case 102:
              devMessageID = DNDeviceMessageID.EOL_Off;
              break;
            case 322:
              devMessageID = DNDeviceMessageID.InsOvwr_Off;
              break;
            default:
              devMessageID = DNDeviceMessageID.Stop_On;
              this.SendMessageToCaller(devMessageID);
              devMessageID = DNDeviceMessageID.Stop_Off;
              break;
          }
          break;
        // Play (3) works the same way. After rewind (4) it sends Rew_Off, Listen_On and then
        // Listen_Off. After EOL or insert, only their Off event is sent. Otherwise it sends
        // Listen_On and then Listen_Off.
        case 3:
          switch (this.OldState)
          {
            case 4:
              devMessageID = DNDeviceMessageID.Rew_Off;
              this.SendMessageToCaller(devMessageID);
              devMessageID = DNDeviceMessageID.Listen_On;
              this.SendMessageToCaller(devMessageID);
              devMessageID = DNDeviceMessageID.Listen_Off;
              break;
            case 102:
              devMessageID = DNDeviceMessageID.EOL_Off;
              break;
            case 322:
              devMessageID = DNDeviceMessageID.InsOvwr_Off;
              break;
            default:
              devMessageID = DNDeviceMessageID.Listen_On;
              this.SendMessageToCaller(devMessageID);
              devMessageID = DNDeviceMessageID.Listen_Off;
              break;
          }
          break;
        // Rewind, fast forward, EOL and insert send only their On event. Rew_Off comes only from
        // the play case, and FF_Off only from the stop case.
        case 4:
          devMessageID = DNDeviceMessageID.Rew_On;
          break;
        case 12:
          devMessageID = DNDeviceMessageID.FF_On;
          break;
        case 102:
          devMessageID = DNDeviceMessageID.EOL_On;
          break;
        case 322:
          devMessageID = DNDeviceMessageID.InsOvwr_On;
          break;
      }
      // OldState changes only when an event was chosen, so an unknown code such as 0 is skipped
      // and the next code is still compared with the last known button. None is nevertheless
      // passed to SendMessageToCaller.
      if (devMessageID != DNDeviceMessageID.None)
        this.OldState = num;
      this.SendMessageToCaller(devMessageID);
    }
  }
  /// <summary>
  /// Driver that sends LED reports with report ID 0 and command 3, packing both LEDs into one byte,
  /// and reads report 128 for buttons and report 130 for the number stored in LFHNumber.
  /// </summary>
  internal class DPM6000 : HidRecorderDeviceBase, ILFHNumberedDevice
  {
    /// <summary>
    /// Button values found in Bytes[1] of report 128; each is a single bit, and 0 is the release.
    /// </summary>
    private const int DPM6000KeyReleased = 0;
    private const int DPM6000PlayPressed = 2;
    private const int DPM6000RecordPressed = 4;
    private const int DPM6000FastForwardPressed = 8;
    private const int DPM6000FastRewindPressed = 16;
    private const int DPM6000EOLPressed = 32;
    /// <summary>
    /// LED numbers for SetLEDs, followed by the two-bit mode packed for each LED, where 3 is off.
    /// </summary>
    private const int DPM6000LEDRed = 0;
    private const int DPM6000LEDGreen = 1;
    private const int DPM6000LEDON = 0;
    private const int DPM6000LEDSLOW = 1;
    private const int DPM6000LEDFAST = 2;
    private const int DPM6000LEDOFF = 3;

    protected override string DeviceThreadName => "DPM6000-DeviceThread";

    public DPM6000() : base(EnumDevices.USB_DEVICE_PHILIPS_DPM6000, false)
    {
    }

    /// <summary>
    /// Passes an already found THidDevice and the device enum to the base constructor.
    /// </summary>
    public DPM6000(THidDevice hidDevice) : base(hidDevice, EnumDevices.USB_DEVICE_PHILIPS_DPM6000)
    {
    }

    /// <summary>
    /// Clears both LEDs with CleanupAllLED, then turns the status into a colour and mode for the
    /// two-argument SetLEDStateEx overload. Record maps to red and insert to orange, and BLINK
    /// always uses the fast blink. An unknown status keeps the defaults, red and off.
    /// </summary>
    public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
    {
      EnumLEDMode Mode = EnumLEDMode.LEDOff;
      EnumLEDColor Color = EnumLEDColor.LEDRed;
      this.CleanupAllLED();
      switch (LEDStatus)
      {
        case EnumLEDStatus.LEDRecordON:
          Mode = EnumLEDMode.LEDOn;
          Color = EnumLEDColor.LEDRed;
          break;
        case EnumLEDStatus.LEDRecordOFF:
          Mode = EnumLEDMode.LEDOff;
          Color = EnumLEDColor.LEDRed;
          break;
        case EnumLEDStatus.LEDRecordBLINK:
          Mode = EnumLEDMode.LEDblinkFast;
          Color = EnumLEDColor.LEDRed;
          break;
        case EnumLEDStatus.LEDInsertON:
          Mode = EnumLEDMode.LEDOn;
          Color = EnumLEDColor.LEDOrange;
          break;
        case EnumLEDStatus.LEDInsertOFF:
          Mode = EnumLEDMode.LEDOff;
          Color = EnumLEDColor.LEDOrange;
          break;
        case EnumLEDStatus.LEDInsertBLINK:
          Mode = EnumLEDMode.LEDblinkFast;
          Color = EnumLEDColor.LEDOrange;
          break;
      }
      this.SetLEDStateEx(Color, Mode);
    }

    /// <summary>
    /// Turns Mode into the two-bit value of the constants above: fast blink 2, slow blink 1, on 0
    /// and off 3. Any other mode falls back to 3.
    /// </summary>
    public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
    {
      byte Mode1 = 3;
      byte LED = 0;
      switch (Mode)
      {
        case EnumLEDMode.LEDblinkFast:
          Mode1 = (byte) 2;
          break;
        case EnumLEDMode.LEDblinkSlow:
          Mode1 = (byte) 1;
          break;
        case EnumLEDMode.LEDOn:
          Mode1 = (byte) 0;
          break;
        case EnumLEDMode.LEDOff:
          Mode1 = (byte) 3;
          break;
      }
      if (Color == EnumLEDColor.LEDOrange)
      {
        LED = (byte) 1;
        this.SetLEDs(LED, Mode1);
        LED = (byte) 0;
      }
      else
      {
        // LEDAllColors writes LED 1 first and then LED 0 with the same mode in the final call. Red
        // writes only LED 0, a colour with value 0 writes LED 1, and LEDBlue returns without
        // sending. Any other colour falls through with LED 0.
        if (Color == EnumLEDColor.LEDAllColors)
        {
          LED = (byte) 1;
          this.SetLEDs(LED, Mode1);
          LED = (byte) 0;
        }
        else if (Color == EnumLEDColor.LEDRed)
          LED = (byte) 0;
        else if ((byte) Color == (byte) 0)
          LED = (byte) 1;
        else if (Color == EnumLEDColor.LEDBlue)
          return;
      }
      this.SetLEDs(LED, Mode1);
    }

    /// <summary>
    /// Writes mode 3 (off) for LED 0, then for LED 1. Because SetLEDs keeps the other LED's bits
    /// from the previous byte, the second report carries 15, with both LEDs off.
    /// </summary>
    public override void CleanupAllLED()
    {
      this.SetLEDs((byte) 0, (byte) 3);
      this.SetLEDs((byte) 1, (byte) 3);
    }

    /// <summary>
    /// Bits 0-1 of the byte belong to LED 0 and bits 2-3 to LED 1, and Mode must be 0 to 3. The
    /// other LED's bits are taken from Bytes[1] as the previous report left it, so SendingData must
    /// still hold the last LED byte. From 15, SetLEDs(0, 0) keeps 15 &amp; 12 = 12 and sends 12. A
    /// following SetLEDs(1, 2) keeps 12 &amp; 3 = 0 and sends 2 &lt;&lt; 2 = 8.
    /// </summary>
    protected void SetLEDs(byte LED, byte Mode)
    {
      byte num1 = 0;
      switch (LED)
      {
        case 0:
          this.SendingData.Bytes[1] = (byte) (this.SendingData.Bytes[1] & 12);
          num1 = (byte) ((uint) this.SendingData.Bytes[1] | (uint) Mode);
          break;
        case 1:
          int num2 = (int) Mode << 2;
          Mode = (byte) num2;
          this.SendingData.Bytes[1] = (byte) (this.SendingData.Bytes[1] & 3);
          num1 = (byte) ((uint) this.SendingData.Bytes[1] | (uint) Mode);
          break;
      }
      // The buffer is cleared only after num1 has been computed, because that computation reads
      // the old Bytes[1].
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 0;
      this.SendingData.Bytes[0] = (byte) 3;
      this.SendingData.Bytes[1] = num1;
      this.SendCommandToDevice();
    }

    protected override bool Matches(THidDevice hidDevice) => HidDeviceBase.MatchesP_DPM6x00_8x00(hidDevice);

    /// <summary>
    /// Start-up only switches both LEDs off.
    /// </summary>
    protected override void InitDevice() => this.CleanupAllLED();

    /// <summary>
    /// Handles two report kinds, selected by Bytes[0]. Report 130 carries a 16-bit number, low byte
    /// in Bytes[1] and high byte in Bytes[2]; 0x34 and 0x12 give 0x1234 = 4660. It is stored in
    /// LFHNumber unless it is 0. The empty catch swallows any exception from that step, so the
    /// button decoding below still runs.
    /// </summary>
    protected override void HandleData()
    {
      DNDeviceMessageID devMessageID = DNDeviceMessageID.None;
      try
      {
        if (this.ReceiveData.Bytes[0] == (byte) 130)
        {
          int num = (int) this.ReceiveData.Bytes[2] * 256 + (int) this.ReceiveData.Bytes[1];
          if (num != 0)
            this.LFHNumber = num;
        }
      }
      catch
      {
      }
      // Only report 128 carries buttons; report 130 ends here once its number is stored.
      if ((int) this.ReceiveData.Bytes[0] != 128)
        return;
      // Bytes[1] is the button value. 0 is the release, whose Off event is chosen from OldState,
      // and unknown values give None.
      switch (this.ReceiveData.Bytes[1])
      {
        case 2:
          devMessageID = DNDeviceMessageID.Listen_On;
          break;
        case 4:
          devMessageID = DNDeviceMessageID.Record_On;
          break;
        case 8:
          devMessageID = DNDeviceMessageID.FF_On;
          break;
        case 16:
          devMessageID = DNDeviceMessageID.Rew_On;
          break;
        case 32:
          devMessageID = DNDeviceMessageID.EOL_On;
          break;
        case 0:
          if (this.OldState == 16)
            devMessageID = DNDeviceMessageID.Rew_Off;
          if (this.OldState == 8)
            devMessageID = DNDeviceMessageID.FF_Off;
          if (this.OldState == 2)
            devMessageID = DNDeviceMessageID.Listen_Off;
          if (this.OldState == 4)
            devMessageID = DNDeviceMessageID.Record_Off;
          if (this.OldState == 32)
          {
            devMessageID = DNDeviceMessageID.EOL_Off;
            break;
          }
          break;
      }
      // There is no comparison with OldState here, so every report 128 produces a call, including
      // a repeat of the same value.
      this.OldState = (int) this.ReceiveData.Bytes[1];
      this.SendMessageToCaller(devMessageID);
    }
  }
  /// <summary>
  /// Driver with the same LED protocol and LFHNumber report as DPM6000, but its buttons send no
  /// release: HandleData drops value 0 and produces Off events when stop or play arrives.
  /// </summary>
  internal class DPM7000 : HidRecorderDeviceBase, ILFHNumberedDevice
  {
    /// <summary>
    /// Button values in Bytes[1] of report 128, after HandleData has turned 33 into 34 and 9 into
    /// 10.
    /// </summary>
    private const int DPM7000StopPressed = 1;
    private const int DPM7000PlayPressed = 2;
    private const int DPM7000FastRewindPressed = 16;
    private const int DPM7000RecordPressed = 4;
    private const int DPM7000FastForwardPressed = 10;
    private const int DPM7000EOLPressed = 34;
    private const int DPM7000LEDRed = 0;
    private const int DPM7000LEDGreen = 1;
    private const int DPM7000LEDON = 0;
    private const int DPM7000LEDOFF = 3;
    private const int DPM7000LEDSLOW = 1;
    private const int DPM7000LEDFAST = 2;

    protected override string DeviceThreadName => "DPM7000-DeviceThread";

    public DPM7000() : base(EnumDevices.USB_DEVICE_PHILIPS_DPM7000, false)
    {
    }

    /// <summary>
    /// Same as DPM6000: clears both LEDs, then maps record to red and insert to orange, with BLINK
    /// as fast blink.
    /// </summary>
    public override void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
    {
      EnumLEDMode Mode = EnumLEDMode.LEDOff;
      EnumLEDColor Color = EnumLEDColor.LEDRed;
      this.CleanupAllLED();
      switch (LEDStatus)
      {
        case EnumLEDStatus.LEDRecordON:
          Mode = EnumLEDMode.LEDOn;
          Color = EnumLEDColor.LEDRed;
          break;
        case EnumLEDStatus.LEDRecordOFF:
          Mode = EnumLEDMode.LEDOff;
          Color = EnumLEDColor.LEDRed;
          break;
        case EnumLEDStatus.LEDRecordBLINK:
          Mode = EnumLEDMode.LEDblinkFast;
          Color = EnumLEDColor.LEDRed;
          break;
        case EnumLEDStatus.LEDInsertON:
          Mode = EnumLEDMode.LEDOn;
          Color = EnumLEDColor.LEDOrange;
          break;
        case EnumLEDStatus.LEDInsertOFF:
          Mode = EnumLEDMode.LEDOff;
          Color = EnumLEDColor.LEDOrange;
          break;
        case EnumLEDStatus.LEDInsertBLINK:
          Mode = EnumLEDMode.LEDblinkFast;
          Color = EnumLEDColor.LEDOrange;
          break;
      }
      this.SetLEDStateEx(Color, Mode);
    }

    /// <summary>
    /// Same mode translation and LED choice as DPM6000: on 0, slow 1, fast 2, off 3; LEDAllColors
    /// writes LED 1 and then LED 0, and LEDBlue sends nothing.
    /// </summary>
    public override void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
    {
      byte Mode1 = 3;
      byte LED = 0;
      switch (Mode)
      {
        case EnumLEDMode.LEDblinkFast:
          Mode1 = (byte) 2;
          break;
        case EnumLEDMode.LEDblinkSlow:
          Mode1 = (byte) 1;
          break;
        case EnumLEDMode.LEDOn:
          Mode1 = (byte) 0;
          break;
        case EnumLEDMode.LEDOff:
          Mode1 = (byte) 3;
          break;
      }
      if (Color == EnumLEDColor.LEDOrange)
      {
        LED = (byte) 1;
        this.SetLEDs(LED, Mode1);
        LED = (byte) 0;
      }
      else
      {
        if (Color == EnumLEDColor.LEDAllColors)
        {
          LED = (byte) 1;
          this.SetLEDs(LED, Mode1);
          LED = (byte) 0;
        }
        else if (Color == EnumLEDColor.LEDRed)
          LED = (byte) 0;
        else if ((byte) Color == (byte) 0)
          LED = (byte) 1;
        else if (Color == EnumLEDColor.LEDBlue)
          return;
      }
      this.SetLEDs(LED, Mode1);
    }

    /// <summary>
    /// Writes off for LED 0 and then LED 1, leaving 15 as the last byte sent.
    /// </summary>
    public override void CleanupAllLED()
    {
      this.SetLEDs((byte) 0, (byte) 3);
      this.SetLEDs((byte) 1, (byte) 3);
    }

    /// <summary>
    /// Same packing as DPM6000.SetLEDs: bits 0-1 for LED 0 and bits 2-3 for LED 1, with the other
    /// LED's bits kept from the previous Bytes[1] before the buffer is cleared.
    /// </summary>
    protected void SetLEDs(byte LED, byte Mode)
    {
      byte num1 = 0;
      switch (LED)
      {
        case 0:
          this.SendingData.Bytes[1] = (byte) (this.SendingData.Bytes[1] & 12);
          num1 = (byte) ((uint) this.SendingData.Bytes[1] | (uint) Mode);
          break;
        case 1:
          int num2 = (int) Mode << 2;
          Mode = (byte) num2;
          this.SendingData.Bytes[1] = (byte) (this.SendingData.Bytes[1] & 3);
          num1 = (byte) ((uint) this.SendingData.Bytes[1] | (uint) Mode);
          break;
      }
      for (int index = 0; index < 64; ++index)
        this.SendingData.Bytes[index] = (byte) 0;
      this.SendingData.ReportID = (byte) 0;
      this.SendingData.Bytes[0] = (byte) 3;
      this.SendingData.Bytes[1] = num1;
      this.SendCommandToDevice();
    }

    protected override bool Matches(THidDevice hidDevice) => HidDeviceBase.MatchesP_DPM6x00_8x00(hidDevice);

    protected override void InitDevice() => this.CleanupAllLED();

    /// <summary>
    /// Report 130 is handled as in DPM6000, storing a non-zero 16-bit number in LFHNumber.
    /// </summary>
    protected override void HandleData()
    {
      DNDeviceMessageID devMessageID = DNDeviceMessageID.None;
      try
      {
        if (this.ReceiveData.Bytes[0] == (byte) 130)
        {
          int num = (int) this.ReceiveData.Bytes[2] * 256 + (int) this.ReceiveData.Bytes[1];
          if (num != 0)
            this.LFHNumber = num;
        }
      }
      catch
      {
      }
      // Report 128 with value 0 is dropped before OldState is touched, so this method only sets
      // OldState to non-zero values.
      if ((int) this.ReceiveData.Bytes[0] != 128 || (int) this.ReceiveData.Bytes[1] == 0)
        return;
      // 33 and 9 are rewritten in ReceiveData itself, to 34 and 10, so they reach the EOL and fast
      // forward cases and are stored in OldState in that form.
      if ((int) this.ReceiveData.Bytes[1] == 33)
        this.ReceiveData.Bytes[1] = (byte) 34;
      if ((int) this.ReceiveData.Bytes[1] == 9)
        this.ReceiveData.Bytes[1] = (byte) 10;
      switch (this.ReceiveData.Bytes[1])
      {
        // Sends Record_On now and Record_Off at the end of the method.
        case 4:
          devMessageID = DNDeviceMessageID.Record_On;
          this.SendMessageToCaller(devMessageID);
          devMessageID = DNDeviceMessageID.Record_Off;
          break;
        // Play first closes fast forward or rewind by sending its Off event. After EOL only
        // EOL_Off is sent; otherwise Listen_On is sent now and Listen_Off at the end.
        case 2:
          switch (this.OldState)
          {
            case 10:
              devMessageID = DNDeviceMessageID.FF_Off;
              this.SendMessageToCaller(devMessageID);
              break;
            case 16:
              devMessageID = DNDeviceMessageID.Rew_Off;
              this.SendMessageToCaller(devMessageID);
              break;
            case 34:
              devMessageID = DNDeviceMessageID.EOL_Off;
              break;
          }
          if (this.OldState != 34)
          {
            devMessageID = DNDeviceMessageID.Listen_On;
            this.SendMessageToCaller(devMessageID);
            devMessageID = DNDeviceMessageID.Listen_Off;
            break;
          }
          break;
        // Stop follows the same pattern as play, using Stop_On and Stop_Off.
        case 1:
          switch (this.OldState)
          {
            case 10:
              devMessageID = DNDeviceMessageID.FF_Off;
              this.SendMessageToCaller(devMessageID);
              break;
            case 16:
              devMessageID = DNDeviceMessageID.Rew_Off;
              this.SendMessageToCaller(devMessageID);
              break;
            case 34:
              devMessageID = DNDeviceMessageID.EOL_Off;
              break;
          }
          if (this.OldState != 34)
          {
            devMessageID = DNDeviceMessageID.Stop_On;
            this.SendMessageToCaller(devMessageID);
            devMessageID = DNDeviceMessageID.Stop_Off;
            break;
          }
          break;
        // Fast forward, rewind and EOL send only their On event; their Off events come from a
        // later play or stop.
        case 10:
          devMessageID = DNDeviceMessageID.FF_On;
          break;
        case 16:
          devMessageID = DNDeviceMessageID.Rew_On;
          break;
        case 34:
          devMessageID = DNDeviceMessageID.EOL_On;
          break;
      }
      // OldState takes the value even when no case matched, and every accepted report passes an
      // event, None included, to SendMessageToCaller.
      this.OldState = (int) this.ReceiveData.Bytes[1];
      this.SendMessageToCaller(devMessageID);
    }
  }
}
