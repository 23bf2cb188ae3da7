/*
 * Holds the previous state and parameter, thread stop flags, thread handle and selected device,
 * with an empty recorder subclass that adds nothing.
 */
using System.Threading;

namespace ValreRia.Core.Device {
    internal class DeviceBaseClass {
        internal int OldState;

        internal int OldParam;

        internal volatile bool TerminateMyThread;
        internal volatile bool bThreadIsDown;

        internal Thread DeviceTrd;

        EnumDevices FUsedDevice;

        public EnumDevices UsedDevice {
            get => FUsedDevice;
            set => FUsedDevice = value;
        }
    }


    internal class RecorderDeviceBaseClass : DeviceBaseClass {
    }
}
