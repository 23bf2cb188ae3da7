/*
 * Declares queries for a device's battery level and wireless range.
 */
namespace ValreRia.Core.Device
{
	public interface ISpMWirelessDevice
	{
		spmBatteryStatus GetBatteryStatus();
		spmWirelessStatus GetWirelessStatus();
	}
}
