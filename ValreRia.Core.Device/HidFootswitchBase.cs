/*
 * Base classes for footswitch devices that hold which device message each pedal is replaced with.
 * InitDevice fills in the defaults for the left, center and right pedals. The four-pedal subclass
 * runs that first and then adds a mapping for the Z pedal. Both subclasses pass their device
 * choice on to HidDeviceBase unchanged.
 */
using System.Windows.Forms;

namespace ValreRia.Core.Device
{
    /// <summary>
    /// Base class for all ValreRia Footswitch based ValreRia RemoteControl USB devices
    /// </summary>
    internal abstract class HidFootswitchBase : HidDeviceBase
    {
        protected HidFootswitchBase(EnumDevices useDevice, bool enableTracing = false) : base(useDevice, enableTracing)
        {

        }

        protected override void InitDevice()
        {
            // Default mapping is left to Rew_On, center to FF_On and right to Listen_On. Each
            // later InitDevice call puts these defaults back over any value set through the
            // properties.
            SubstKeyLeftMessage = DNDeviceMessageID.Rew_On;
            SubstKeyCenterMessage = DNDeviceMessageID.FF_On;
            SubstKeyRightMessage = DNDeviceMessageID.Listen_On;
        }

        internal DNDeviceMessageID SubstKeyLeftMessage { get; set; }
        internal DNDeviceMessageID SubstKeyCenterMessage { get; set; }
        internal DNDeviceMessageID SubstKeyRightMessage { get; set; }
    }

    internal abstract class HidFootswitchBase4Pedals : HidFootswitchBase
    {
        /// <summary>
        /// Tracing is always off for four-pedal devices, since false is passed to the base.
        /// </summary>
        protected HidFootswitchBase4Pedals(EnumDevices useDevice) : base(useDevice, false)
        {

        }

        protected override void InitDevice()
        {
            // The base call must come first so the three pedal defaults are set; without it they
            // keep the enum's default value.
            base.InitDevice();
            SubstKeyZMessage = DNDeviceMessageID.EOL_On;
        }

        internal DNDeviceMessageID SubstKeyZMessage { get; set; }
    }
}
