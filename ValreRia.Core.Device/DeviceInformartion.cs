/*
 * Holds descriptive data for one known device type in public fields. DNDevice.GetDeviceInformation
 * returns the entry with a matching DeviceNumber, or a default instance when nothing matches.
 */
namespace ValreRia.Core.Device
{
    public class DeviceInformartion
    {
        //0 based order no for the device list
        public int SortOrder;
        /// <summary>
        /// DNDevice.GetApplicableDeviceObject checks this against INTERFACE_COM, and only then
        /// passes the COM port string to the device class constructor.
        /// </summary>
        public EnumInterfaceTyp Interface;
        public DeviceVendorID VendorID;
        /// <summary>
        /// The lookup key: DNDevice.GetDeviceInformation returns the first list entry with an equal
        /// value.
        /// </summary>
        public EnumDevices DeviceNumber;
        public bool Visible;
        public EnumDeviceType DeviceType;
        public string ShortDeviceName;
        public string LongDeviceName;
        public string DeviceDescription;
        public string BigPicture;
        public string SmallPicture;
        public string Webaddress;
        public string HelpIndex;

        /// <summary>
        /// Leaves every field at its default, with null strings and zero numbers and enums. This is
        /// what the lookup returns when nothing is found.
        /// </summary>
        public DeviceInformartion()
        {

        }

        public DeviceInformartion(int _SortOrder,
                                  EnumInterfaceTyp _Interface,
                                  DeviceVendorID _VendorID,
                                  EnumDevices _DeviceNumber,
                                  bool _Visible,
                                  EnumDeviceType _DeviceType,
                                  string _ShortDeviceName,
                                  string _LongDeviceName,
                                  string _DeviceDescription,
                                  string _BigPicture,
                                  string _SmallPicture,
                                  string _Webaddress,
                                  string _HelpIndex)
        {
            Interface = _Interface;
            SortOrder = _SortOrder;
            VendorID = _VendorID;
            DeviceNumber = _DeviceNumber;
            Visible = _Visible;
            DeviceType = _DeviceType;
            ShortDeviceName = _ShortDeviceName;
            LongDeviceName = _LongDeviceName;
            DeviceDescription = _DeviceDescription;
            BigPicture = _BigPicture;
            SmallPicture = _SmallPicture;
            Webaddress = _Webaddress;
            HelpIndex = _HelpIndex;
        }
    }
}
