
/*
 * Base for recorder devices with LEDs that turns the short SetLEDStateEx forms into the full
 * four-argument call. Subclasses implement that call, SetLEDState and CleanupAllLED. On teardown
 * it calls CleanupAllLED.
 */
namespace ValreRia.Core.Device
{
    /// <summary>
    /// Base class for all ValreRia programming based ValreRia RemoteControl USB devices
    /// </summary>
    internal abstract class HidRecorderDeviceBase : HidDeviceBase, ILEDDevice
    {
        protected HidRecorderDeviceBase(EnumDevices useDevice, bool enableTracing = false) : base(useDevice, enableTracing)
        {

        }

        protected HidRecorderDeviceBase(THidDevice hidDevice, EnumDevices useDevice) : base(hidDevice, useDevice)
        {

        }

        public void SetLEDStateEx(EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            // LED number 0 is passed together with the given colour and mode.
            SetLEDStateEx(0, Color, Mode, mode);
        }

        public void SetLEDStateEx(byte LEDNr, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
        {
            // The colour is LEDAllColors, so the given mode is applied to every colour of that
            // LED.
            SetLEDStateEx(LEDNr, EnumLEDColor.LEDAllColors, Mode, mode);
        }

        public abstract void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral);
        public abstract void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral);
        public abstract void CleanupAllLED();

        protected override void DeInitDevice()
        {
            // The trace line is written only when tracing is on and the logger accepts detailed
            // tracing for the HIDDevice topic.
            if (TracingEnabled && Logging.Log(Logging.Level.DetailedTracing, Logging.Topic.HIDDevice)) Logging.Log($"HidRecorderDeviceBase.DeInitDevice: Calling CleanupAllLED");
            CleanupAllLED();
        }
    }
}
