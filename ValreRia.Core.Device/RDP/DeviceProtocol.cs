/*
 * Defines the numeric vocabulary of the remote device protocol: message ids, heartbeat state,
 * response codes, and flag sets that mirror the device capability properties. Client and server
 * ids are separate enums with their own numbering. So 1 is OpenDevice as a ClientMessageId but
 * Heartbeat as a ServerMessageId.
 */
using ValreRia.Core.Device;
using System;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace ValreRia.Core.Device.RDP
{
    #region Device Protocol
    public enum HeartbeatStatus : byte
    {
        None,
        DeviceOpen
    }

    public enum ClientMessageId : ushort
    {
        NIL,
        OpenDevice,
        DeviceMessage,
        DeviceError,
        DeviceState,
        UpdateClient,
        InfoExchange,
        AutoDetection
    }

    [Flags]
    public enum InfoExchangeFlags : byte
    {
        None,
        NorroRaDisplayVersionIsNull
    }

    [Flags]
    public enum DeviceErrorFlags : byte
    {
        /// <summary>
        /// The implicit values 0, 1 and 2 happen to be distinct bits, so DeviceClosed and
        /// IsJustAWarning combine to 3. A further member would need an explicit 4.
        /// </summary>
        None,
        DeviceClosed,
        IsJustAWarning
    }

    [Flags]
    public enum DeviceStates : uint
    {
        None,
        SpMBattery = 1 << 0,
        SpMWireless = 1 << 1,
        SpMDocking = 1 << 2,
    }

    // server messages

    public enum ServerMessageId : ushort
    {
        NIL,
        Heartbeat,
        OpenDevice,
        CloseDevice,
        SetLEDState,
        SetLEDStateEx,
        CleanupAllLED,
        UpdateClient,
        UpdatedFiles,
        InfoExchange,
        AutoDetect
    }

    [Flags]
    public enum UpdateClientFlags : byte
    {
        None,
        NorroRaDisplayVersionIsNull
    }

    public enum UpdateClientResponseCode : byte
    {
        NIL,
        UpToDate,
        NeedMstscRestart,
        RequestFiles,
        Failed
    }

    [Flags]
    public enum OpenDeviceResponseCode : byte
    {
        NoError,
        CantOpen,
        ErrorMessage,
        BypassedSDK = 4
    }

    [Flags]
    public enum OpenDeviceResponseFlags : uint
    {
        /// <summary>
        /// One bit per ICapsAwareDevice property, so an LED device that is also stateful reports 3.
        /// </summary>
        None,
        IsLEDDevice = 1 << 0,
        IsStatefulDevice = 1 << 1,
        IsSpMWirelessDevice = 1 << 2,
        IsSpMDockableDevice = 1 << 3,
    }

    [Flags]
    public enum OpenDeviceCommandFlags : byte
    {
        None,
        COMPortIsNull,      // serial port flags
        UseSdk
    }
    #endregion
}
