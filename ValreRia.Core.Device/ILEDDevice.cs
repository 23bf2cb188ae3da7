/*
 * Declares LED control: a predefined status, or an LED picked by number, colour or both; every
 * setter takes an operation mode defaulting to Neutral.
 */
namespace ValreRia.Core.Device
{
	// common interfaces for all LED devices
	public interface ILEDDevice
	{
		void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral);
		void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral);
		void SetLEDStateEx(EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral);
		void SetLEDStateEx(byte LEDNr, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral);
		void CleanupAllLED();
	}
}
