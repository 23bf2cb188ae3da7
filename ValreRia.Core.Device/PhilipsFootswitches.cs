namespace ValreRia.Core.Device
{
    // Philips foot controls that report their pedals like the ACC2320 (byte 0: 4, 1 or 2, 0 on
    // release) and so share its HandleData; only the device matched differs.

    internal class LFH6212FS : ACC2320FS
    {
        protected override string DeviceThreadName => "LFH6212FS-DeviceThread";

        public LFH6212FS() : base(EnumDevices.USB_DEVICE_PHILIPS_LFH6212_FS) { }

        protected override bool Matches(THidDevice hidDevice) => MatchesP_LFH6212(hidDevice);
    }

    /// <summary>
    /// LFH2210 foot switch on the LFH6220 box.
    /// </summary>
    internal class LFH2210FSBOX6220 : ACC2320FS
    {
        protected override string DeviceThreadName => "LFH2210FSBOX6220-DeviceThread";

        public LFH2210FSBOX6220(EnumDevices givenDevice) : base(givenDevice) { }

        protected override bool Matches(THidDevice hidDevice) => MatchesP_LFH6220Box(hidDevice);
    }

    /// <summary>
    /// LFH2310 and ACC2310.
    /// </summary>
    internal class LFH2310FS : ACC2320FS
    {
        protected override string DeviceThreadName => "LFH2310FS-DeviceThread";

        public LFH2310FS(EnumDevices givenDevice) : base(givenDevice) { }

        protected override bool Matches(THidDevice hidDevice) => MatchesP_FS2310(hidDevice);
    }

    /// <summary>
    /// LFH2330 and ACC2330.
    /// </summary>
    internal class LFH2330FS : ACC2320FS
    {
        protected override string DeviceThreadName => "LFH2330FS-DeviceThread";

        public LFH2330FS(EnumDevices givenDevice) : base(givenDevice) { }

        protected override bool Matches(THidDevice hidDevice) => MatchesP_FS2330(hidDevice);
    }
}
