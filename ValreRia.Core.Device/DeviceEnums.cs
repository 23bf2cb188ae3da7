/*
 * Declares the numeric codes shared by the device layer: vendor ids, button and handset event ids,
 * the model list, LED mode, status and colour values, interface kinds, device-role flags and the
 * insert/overwrite operation mode. Several enums take their values from member order, so only
 * appending keeps existing numbers stable. The byte and ushort base types also limit how many
 * members fit.
 */
using System;

namespace ValreRia.Core.Device
{
	/// <summary>
	/// Vendor values are spaced 1000 apart, from 1000 to 11000, with None at 0.
	/// </summary>
	public enum DeviceVendorID : int
	{
		None = 0,
		ValreRia = 1000,
		Grundig = 2000,
		HTC = 3000,
		Infinity = 4000,
		Logitech = 5000,
		Motorola = 6000,
		Nuance = 7000,
		Olympus = 8000,
		Philips = 9000,
		Plantronics = 10000,
		SANYO = 11000
	}

	/// <summary>
	/// Each event has a pair of consecutive values, the first odd and the second even. For example,
	/// Record_On is 0x0009 and Record_Off is 0x000a, and the last pair ends at 0x0020.
	/// </summary>
	public enum DNDeviceMessageID : ushort
	{
		None = 0x0000,
		Rew_On = 0x0001,
		Rew_Off = 0x0002,
		FF_On = 0x0003,
		FF_Off = 0x0004,
		Listen_On = 0x0005,
		Listen_Off = 0x0006,
		EOL_On = 0x0007,
		EOL_Off = 0x0008,
		Record_On = 0x0009,
		Record_Off = 0x000a,
		InsOvwr_On = 0x000b,
		InsOvwr_Off = 0x000c,
		Stop_On = 0x000d,
		Stop_Off = 0x000e,
		F1_On = 0x000f,
		F1_Off = 0x0010,
		F2_On = 0x0011,
		F2_Off = 0x0012,
		F3_On = 0x0013,
		F3_Off = 0x0014,
		F4_On = 0x0015,
		F4_Off = 0x0016,
		Instruction_On = 0x0017,
		Instruction_Off = 0x0018,
		PickedUp = 0x0019,
		LaidDown = 0x001a,
		Index_On = 0x001b,
		Index_Off = 0x001c,
		EOF_On = 0x001d,
		EOF_Off = 0x001e,
		BOF_On = 0x001f,
		BOF_Off = 0x0020
	}

	/// <summary>
	/// Values are implicit and count up from USB_DEVICE_NONE at 0 in declaration order. Inserting
	/// or reordering a member therefore renumbers every later one, so new models belong at the end.
	/// The single COM_DEVICE member is numbered in the same sequence as the USB members.
	/// </summary>
	public enum EnumDevices : ushort
	{
		USB_DEVICE_NONE,
		USB_DEVICE_SPEECHMIKE_6274,
		USB_DEVICE_DICTAMIKE,
		USB_DEVICE_VALRERIA_FS,
		USB_DEVICE_SPEECHMIKE_5272,
		USB_DEVICE_SPEECHMIKE_5260,
		USB_DEVICE_GRUNDIG_PROMIC,
		USB_DEVICE_OLYMPUS_RS24_FS,
		USB_DEVICE_OLYMPUS_DR1000,
		USB_DEVICE_SPEECHMIKE_5282,
		USB_DEVICE_GRUNDIG_SONICMIC,
		USB_DEVICE_OLYMPUS_RS26_FS,
		USB_DEVICE_PHILIPS_LFH6212_FS,
		USB_DEVICE_PHILIPS_LFH2210_FS_A,
		USB_DEVICE_PHILIPS_LFH2310_FS,
		USB_DEVICE_PHILIPS_LFH2330_FS,
		USB_DEVICE_OLYMPUS_RS28_FS,
		USB_DEVICE_OLYMPUS_DS5000,
		USB_DEVICE_GRUNDIG_CORDEX,
		USB_DEVICE_VALRERIA_FS_WR,
		COM_DEVICE_VALRERIA_FS,
		USB_DEVICE_PHILIPS_DPM9500,
		USB_DEVICE_PHILIPS_DPM9600,
		USB_DEVICE_PHILIPS_DPM9520,
		USB_DEVICE_PHILIPS_DPM9620,
		USB_DEVICE_LOGITECH,
		USB_DEVICE_SPEECHMIKE_6264,
		USB_DEVICE_SPEECHMIKE_5274,
		USB_DEVICE_Plantronics_CS60,
		USB_DEVICE_OLYMPUS_DR2000,
		USB_DEVICE_SPEECHMIKE_6284,
		USB_DEVICE_SPEECHMIKE_5276,
		USB_DEVICE_PHILIPS_DPM9400,
		USB_DEVICE_PHILIPS_DPM9450,
		USB_DEVICE_PHILIPS_DPM9450_52,
		USB_DEVICE_SPEECHMIKE_5262,
		USB_DEVICE_GRUNDIG_DIGTA_420,
		USB_DEVICE_GRUNDIG_DIGTA_415,
		USB_DEVICE_GRUNDIG_FS536_820,
		USB_DEVICE_GRUNDIG_FS536_830,
		USB_DEVICE_OLYMPUS_DS4000,
		USB_DEVICE_GRUNDIG_G540_FS,
		USB_DEVICE_SPEECHMIKE_AIR_3000,
		USB_DEVICE_SPEECHMIKE_AIR_3020,
		USB_DEVICE_GRUNDIG_SONICMIC_II,
		USB_DEVICE_OLYMPUS_DS3300,
		USB_DEVICE_SPEECHMIKE_AIR_3010,
		USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC,
		USB_DEVICE_OLYMPUS_DS2400,
		USB_DEVICE_OLYMPUS_DS3400,
		USB_DEVICE_SPEECHMIKE_3200,
		USB_DEVICE_SPEECHMIKE_3300,
		USB_DEVICE_SPEECHMIKE_3210,
		USB_DEVICE_SPEECHMIKE_3220,
		USB_DEVICE_SPEECHMIKE_3310,
		USB_DEVICE_GRUNDIG_DIGTA_7,
		USB_DEVICE_GRUNDIG_DIGTA_7_PUSH,
		USB_DEVICE_OLYMPUS_DR1200,
		USB_DEVICE_OLYMPUS_DR2100,
		USB_DEVICE_OLYMPUS_DR2200,
		USB_DEVICE_OLYMPUS_DR2300,
		USB_DEVICE_INFINITY_FS,
		USB_DEVICE_SPEECHMIKE_3500,
		USB_DEVICE_GRUNDIG_DIGTA_7_US,
		USB_DEVICE_SPEECHMIKE_3610,
		USB_DEVICE_SPEECHMIKE_3510,
		USB_DEVICE_OLYMPUS_RS31_FS,
		USB_DEVICE_PHILIPS_DPM8000,
		USB_DEVICE_PHILIPS_DPM8200,
		USB_DEVICE_PHILIPS_DPM8300,
		USB_DEVICE_OLYMPUS_DS3500,
		USB_DEVICE_GRUNDIG_SONICMIC_III,
		USB_DEVICE_SPEECHMIKE_3520,
		USB_DEVICE_PHILIPS_DPM6000,
		USB_DEVICE_PHILIPS_DPM7200,
		USB_DEVICE_PHILIPS_DPM7000,
		USB_DEVICE_PHILIPS_ACC2310_FS,
		USB_DEVICE_PHILIPS_ACC2320_FS,
		USB_DEVICE_PHILIPS_ACC2330_FS,
		USB_DEVICE_OLYMPUS_DS5500,
		USB_DEVICE_OLYMPUS_DS7000,
		USB_DEVICE_PHILIPS_DPM8500,
		USB_DEVICE_SPEECHMIKE_3700,
		USB_DEVICE_SPEECHMIKE_3810,
		USB_DEVICE_SPEECHMIKE_3800,
		USB_DEVICE_OLYMPUS_RM4010P,
		USB_DEVICE_OLYMPUS_RM4110S,
		USB_DEVICE_SPEECHMIKE_SMP4000,
		USB_DEVICE_NUANCE_POWERMIC3,
		USB_DEVICE_SPEECHMIKE_SMP4010,
		USB_DEVICE_OLYMPUS_RM4015P,
		USB_DEVICE_OLYMPUS_DS9500,
		USB_DEVICE_OLYMPUS_DS9000,
		USB_DEVICE_PHILIPS_SPEECH_ONE,
		USB_DEVICE_PHILIPS_LFH210_FS_A,
		USB_DEVICE_SPEECHMIKE_3710
	}

	/// <summary>
	/// Ordered from off, through slow and fast blinking, to steady on, with values 0 to 3.
	/// </summary>
	public enum EnumLEDMode : byte
	{
		LEDOff,
		LEDblinkSlow,
		LEDblinkFast,
		LEDOn
	}

	/// <summary>
	/// Two groups of three: record states take 0 to 2 and insert states take 3 to 5, and each group
	/// runs on, off, blink.
	/// </summary>
	public enum EnumLEDStatus : byte
	{
		// standard
		LEDRecordON,
		LEDRecordOFF,
		LEDRecordBLINK,

		// standard
		LEDInsertON,
		LEDInsertOFF,
		LEDInsertBLINK
	}

	/// <summary>
	/// LEDAllColors, value 4, is a plain member beside the single colours, not a flag combination,
	/// so OR-ing the others cannot produce it.
	/// </summary>
	public enum EnumLEDColor : byte
	{
		LEDGreen,
		LEDRed,
		LEDBlue,
		LEDOrange,
		LEDAllColors
	}

	// interface description:
	public enum EnumInterfaceTyp : int
	{
		/// <summary>
		/// Values are explicit, so reordering members does not change them.
		/// </summary>
		INTERFACE_NONE = 0,            // no interface
		INTERFACE_USB = 1,             // USB
		INTERFACE_COM = 2,             // serial com
		INTERFACE_FW = 3,             // fire wire
	}

	// device description:
	[Flags]
	public enum EnumDeviceType : int
	{
		None = 0x00000000,             // None
		RecorderDevice = 0x00000001,             // Recorder
		PlayerDevice = 0x00000002,             // Player
		ImportDevice = 0x00000004,             // ImportDevice
		/// <summary>
		/// The combined members are unions of single bits: 5 is 1 | 4 and 6 is 2 | 4. A recorder
		/// that is also a player would be 3, which has no named member.
		/// </summary>
		RecorderAndImportDevice = 0x00000005,             // Recorder and ImportDevice
		PlayerAndImportDevice = 0x00000006,             // Player and ImportDevice
	}

	/// <summary>
	/// Byte-backed with implicit values 0 to 4. Neutral, value 0, is the default the LED interface
	/// methods use when no mode is passed.
	/// </summary>
	public enum OperationMode : byte
	{
		Neutral,
		Insert,
		Overwrite,
		ReadyToInsert,
		ReadyToOverwrite
	}
}
