
/*
 * Declares the docking query and the byte-backed status enums returned by it and the battery and
 * wireless queries.
 */
namespace ValreRia.Core.Device
{
    public interface ISpMDockableDevice
    {
        spmDockingStatus GetDockingStatus();
    }

    public enum spmWirelessStatus : byte
    {
        InRange,
        OutOfRange
    }

    public enum spmDockingStatus : byte
    {
        Undocked,
        Docked
    }

    public enum spmBatteryStatus : byte
    {
        High,
        Medium,
        Low,
        Off
    }
}
