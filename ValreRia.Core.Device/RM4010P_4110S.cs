namespace ValreRia.Core.Device
{
    // The RM-4000 dictation microphones are taken to report buttons and take LED commands like
    // their predecessors, the DR2100/2200/2300; only the device matched differs.

    /// <summary>
    /// Olympus RM4010P and RM4015P push-button microphones.
    /// </summary>
    class RM4010P : DR2100_2200_2300
    {
        public RM4010P(EnumDevices givenDevice) : base(givenDevice) { }

        protected override string DeviceThreadName => "RM4010P-DeviceThread";

        protected override bool Matches(THidDevice hidDevice) => MatchesO_RM401xP(hidDevice);
    }

    /// <summary>
    /// Olympus RM4110S slide-switch microphone.
    /// </summary>
    class RM4110S : DR2100_2200_2300
    {
        public RM4110S() : base(EnumDevices.USB_DEVICE_OLYMPUS_RM4110S) { }

        protected override string DeviceThreadName => "RM4110S-DeviceThread";

        protected override bool Matches(THidDevice hidDevice) => MatchesO_RM4110S(hidDevice);
    }
}
