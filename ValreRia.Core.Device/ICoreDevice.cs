namespace ValreRia.Core.Device
{
	/// <summary>
	/// Encapsulates the native device functions.
	/// </summary>
	interface ICoreDevice
	{
		/// <summary>
		/// Triggers when a USB device event occurrs.
		/// </summary>
		event DNDevice.DeviceMessageDelegate ThreadMessageEvent;

		/// <summary>
		/// Gets or sets the device ID.
		/// </summary>
		EnumDevices UsedDevice { get; set; }

		/// <summary>
		/// Close the USB interface and all opened devices.
		/// </summary>
		void Close();
	}
}
