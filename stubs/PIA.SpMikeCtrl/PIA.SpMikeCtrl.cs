// Stands in for PIA.SpMikeCtrl, the COM interop assembly of the Philips SpeechMike SDK
// (SpeechMikeControl), with only the members PhilipsSDK.cs and RDP/WebConnectorDevice.cs use.
// It is written from those callers. It sees no device: EnumerateDevices finds none, no event is
// ever raised, and asking for a device id fails as it would for one that is not connected.
// The enum values are this stand-in's own; the SDK's numbers are not known here.
using System;

namespace PIA.SpMikeCtrl
{
    public class SpeechMikeControl
    {
#pragma warning disable CS0067 // never raised: no device is ever seen
        public event Action<int> SPMEventDeviceConnected;
        public event Action<int> SPMEventDeviceDisconnected;
        public event Action<int, spmControlDeviceEvent> SPMEventButton;
        public event Action<int, spmWirelessStatus> SPMEventWirelessStatusChanged;
        public event Action<int, spmBatteryStatus> SPMEventBatteryStatusChanged;
        public event Action<int, spmDockStatus> SPMEventDockStatusChanged;
        public event Action<int, spmMotionControlEvent> SPMEventMotionControl;
#pragma warning restore CS0067

        /// <summary>The devices EnumerateDevices found, indexed from 0.</summary>
        public CSpmDeviceInfo[] DeviceInfo { get; } = new CSpmDeviceInfo[0];

        /// <summary>Instance ids of the connected devices after Initialize.</summary>
        public int[] SpMDevicesIds { get; } = new int[0];

        public int EnumerateDevices() => DeviceInfo.Length;

        public void Initialize(string sdkDirectory) { }

        public void Deinitialize() { }

        public CSpmDeviceInfo get_DeviceInfoFromId(int lDeviceID) => throw NotConnected(lDeviceID);

        public void SetLED(int lDeviceID, int lIndex, spmLEDColor LEDColor, spmLEDState LEDState) => throw NotConnected(lDeviceID);

        private static Exception NotConnected(int lDeviceID) => new ArgumentException($"No SpeechMike device {lDeviceID} is connected.", nameof(lDeviceID));
    }

    public interface ISpmDeviceInfo
    {
        int LFHNumber { get; }
        spmWirelessStatus WirelessStatus { get; }
        spmBatteryStatus BatteryStatus { get; }
        spmDockStatus DockStatus { get; }
    }

    public class CSpmDeviceInfo : ISpmDeviceInfo
    {
        public int DeviceId { get; }
        public int LFHNumber { get; }
        public string LFHSerialNumber { get; }
        public string FirmwareVersion { get; }
        public spmWirelessStatus WirelessStatus { get; }
        public spmBatteryStatus BatteryStatus { get; }
        public spmDockStatus DockStatus { get; }
    }

    public enum spmDeviceID
    {
        spmFootControlLFH6220, spmFootControlLFH6212, spmFootControlLFH2330,
        spmSpeechOne6000,
        spmSpeechMikeIII3200, spmSpeechMikeIII3210, spmSpeechMikeIII3220, spmSpeechMikeIII3300, spmSpeechMikeIII3310,
        spmSpeechMikePremium3500, spmSpeechMikePremium3510, spmSpeechMikePremium3520, spmSpeechMikePremium3610,
        spmSpeechMikePremiumTouch3700, spmSpeechMikePremiumTouch3710, spmSpeechMikePremiumTouch3800, spmSpeechMikePremiumTouch3810,
        spmSpeechMike2LFH5260, spmSpeechMike2LFH5262, spmSpeechMike2LFH5272, spmSpeechMike2LFH5274, spmSpeechMike2LFH5276, spmSpeechMike2LFH5282,
        spmSpeechMikeClassicLFH6264, spmSpeechMikeLFH6274, spmSpeechMikeLFH6284,
        spmSpeechMikeAir3000, spmSpeechMikeAir3010, spmSpeechMikeAir3020,
        spmSpeechMikePremiumAir4000
    }

    /// <summary>RDP/WebConnectorDevice.cs casts the number it receives to this enum.</summary>
    public enum spmControlDeviceEvent
    {
        spmNoEvent,
        spmRecordPressed, spmRecordReleased,
        spmStopPressed, spmStopReleased,
        spmPlayPressed, spmPlayReleased,
        spmPlayStopTogglePressed, spmPlayStopToggleReleased,
        spmFastForwardPressed, spmFastForwardReleased,
        spmFastRewindPressed, spmFastRewindReleased,
        spmInsertPressed, spmInsertReleased,
        spmEOLPressed, spmEOLReleased,
        spmSmart2Pressed, spmSmart2Released,
        spmInstructionPressed, spmInstructionReleased,
        spmFunction1Pressed, spmFunction1Released,
        spmFunction2Pressed, spmFunction2Released,
        spmFunction3Pressed, spmFunction3Released,
        spmFunction4Pressed, spmFunction4Released
    }

    public enum spmWirelessStatus { spmWirelessStatusInRange, spmWirelessStatusOutOfRange }

    public enum spmBatteryStatus { spmBatteryStatusHigh, spmBatteryStatusMedium, spmBatteryStatusLow, spmBatteryStatusOff }

    public enum spmDockStatus { spmDockStatusUndocked, spmDockStatusDocked }

    public enum spmMotionControlEvent { spmMotionControlPickedUp, spmMotionControlLaidDown }

    public enum spmLEDColor { spmLEDGreen, spmLEDRed, spmLEDBlue }

    /// <summary>
    /// 0 to 3 are off, slow blink, fast blink and on, the values of EnumLEDMode, which PhilipsSDK
    /// casts to this enum.
    /// </summary>
    public enum spmLEDState { spmAllLEDsOff = 4 }
}
