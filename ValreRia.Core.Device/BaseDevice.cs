using System;

namespace ValreRia.Core.Device
{
	public interface ICapsAwareDevice
	{
		// do we have LEDs at our disposal?
		bool IsLEDDevice { get; }

		// device supports state-based operation
		bool IsStatefulDevice { get; }

		// if device supports querying battery status and wireless connectivity state
		bool IsSpMWirelessDevice { get; }

		// we need this to query device docking status
		bool IsSpMDockableDevice { get; }
	}

	public interface IStatefulDevice
	{
		// device has reported new state
		event Action StateUpdated;
	}

	public interface ILFHNumberedDevice
	{
		// obtain LFH port number
		int LFHNumber { get; }
	}
}
