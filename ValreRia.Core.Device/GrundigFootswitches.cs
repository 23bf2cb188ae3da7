namespace ValreRia.Core.Device
{
    // Grundig foot switches are taken to report like the Grundig 538, which ValreRiaUSBFS
    // already serves (byte 0: 1, 2 or 4, 0 on release, with its debounce); only the device
    // matched differs.

    /// <summary>
    /// Grundig 536 foot switch on the Soundbox 820.
    /// </summary>
    internal class GrundigFS_536_SB820 : ValreRiaUSBFS
    {
        protected override string DeviceThreadName => "GrundigFS_536_SB820-DeviceThread";

        public GrundigFS_536_SB820() : base(EnumDevices.USB_DEVICE_GRUNDIG_FS536_820) { }

        protected override bool Matches(THidDevice hidDevice) => MatchesG_SB820(hidDevice);
    }

    /// <summary>
    /// Grundig 536 foot switch on the Soundbox 830.
    /// </summary>
    internal class GrundigFS_536_SB830 : ValreRiaUSBFS
    {
        protected override string DeviceThreadName => "GrundigFS_536_SB830-DeviceThread";

        public GrundigFS_536_SB830() : base(EnumDevices.USB_DEVICE_GRUNDIG_FS536_830) { }

        protected override bool Matches(THidDevice hidDevice) => MatchesG_SB830(hidDevice);
    }

    internal class GrundigFS_540 : ValreRiaUSBFS
    {
        protected override string DeviceThreadName => "GrundigFS_540-DeviceThread";

        public GrundigFS_540() : base(EnumDevices.USB_DEVICE_GRUNDIG_G540_FS) { }

        protected override bool Matches(THidDevice hidDevice) => MatchesG_FS540(hidDevice);
    }
}
