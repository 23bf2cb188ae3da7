/*
 * Adds a StateUpdated event to the LED recorder base so listeners can hear about state changes.
 * Subclasses call OnStateUpdated to raise it, and it logs first when tracing is on.
 */
using System;

namespace ValreRia.Core.Device
{
    /// <summary>
    /// Base class for all ValreRia programming based ValreRia RemoteControl USB devices that are stateful
    /// </summary>
    internal abstract class HidStatefulRecorderDeviceBase : HidRecorderDeviceBase, IStatefulDevice
    {
        protected HidStatefulRecorderDeviceBase(EnumDevices useDevice, bool enableTracing = false) : base(useDevice, enableTracing)
        {

        }

        protected HidStatefulRecorderDeviceBase(THidDevice hidDevice, EnumDevices useDevice) : base(hidDevice, useDevice)
        {

        }

        public event Action StateUpdated;

        protected void OnStateUpdated()
        {
            if (TracingEnabled && Logging.Log(Logging.Level.DetailedTracing, Logging.Topic.HIDDevice)) Logging.Log($"HidStatefulRecorderDeviceBase.OnStateUpdated: Sending StateUpdated event");
            // With no subscribers the null-conditional call does nothing; otherwise handlers run
            // synchronously on the caller's thread.
            StateUpdated?.Invoke();
        }
    }
}
