namespace ValreRia.Core.Device
{
    #region PlayerDeviceBaseClass
    /// <summary>
    /// Base class for player devices
    /// </summary>
    internal class PlayerDeviceBaseClass : DeviceBaseClass
    {
        /// <summary>
        /// Message for left key 
        /// </summary>
        internal DNDeviceMessageID SubstKeyLeftMessage
        {
            // These three defaults map the left, center and right keys to rewind, fast-forward and
            // listen; subclasses may swap them, as the serial footswitch does.
            get { return this.mSubstKeyLeftMessage; }
            set { this.mSubstKeyLeftMessage = value; }
        }

        /// <summary>
        /// Message for center key 
        /// </summary>
        internal DNDeviceMessageID SubstKeyCenterMessage
        {
            get { return this.mSubstKeyCenterMessage; }
            set { this.mSubstKeyCenterMessage = value; }
        }

        /// <summary>
        /// Message for right key 
        /// </summary>
        internal DNDeviceMessageID SubstKeyRightMessage
        {
            get { return this.mSubstKeyRightMessage; }
            set { this.mSubstKeyRightMessage = value; }
        }

        /// <summary>
        /// Backup variable for SubstKeyLeftMessage 
        /// </summary>
        private DNDeviceMessageID mSubstKeyLeftMessage = DNDeviceMessageID.Rew_On;

        /// <summary>
        /// Backup variable for SubstKeyCenterMessage 
        /// </summary>
        private DNDeviceMessageID mSubstKeyCenterMessage = DNDeviceMessageID.FF_On;

        /// <summary>
        /// Backup variable for SubstKeyRightMessage 
        /// </summary>
        private DNDeviceMessageID mSubstKeyRightMessage = DNDeviceMessageID.Listen_On;

        /// <summary>
        /// Constructor
        /// </summary>
        public PlayerDeviceBaseClass()
        {
        }
    }
    #endregion
}
