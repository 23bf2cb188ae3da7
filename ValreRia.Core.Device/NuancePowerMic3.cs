namespace ValreRia.Core.Device
{
    /// <summary>
    /// Nuance PowerMic III. Nothing here says how it reports its buttons; it is decoded like the
    /// Olympus DS2400/3400/3500 (one button per bit of byte 0, 0 on release), and has no LEDs.
    /// </summary>
    class NuancePowerMic3 : DS2400_3400_3500
    {
        public NuancePowerMic3() : base(EnumDevices.USB_DEVICE_NUANCE_POWERMIC3) { }

        protected override string DeviceThreadName => "NuancePowerMic3-DeviceThread";

        protected override bool Matches(THidDevice hidDevice) => MatchesN_PowerMic3(hidDevice);
    }
}
