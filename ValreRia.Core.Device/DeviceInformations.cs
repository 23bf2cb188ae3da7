/*
 * Builds, when an instance is constructed, an in-memory catalogue of DeviceInformartion records,
 * one per known device, each holding a numeric id, an interface type, a vendor, an EnumDevices
 * value, a flag, an EnumDeviceType and seven strings read from embedded resources. Both
 * constructors lead into RefreshDeviceInformations, which replaces DeviceList with a new list and
 * appends the entries in a fixed order. Short names, long names, descriptions and help indexes are
 * read from a resource set chosen by _CultureName. Picture and web-address keys are read from the
 * culture-neutral all-ALL set: the two-argument GetResourceString briefly switches _CultureName to
 * "all-ALL" and then switches it back. For this reason _CultureName must be set before the refresh
 * runs, and the switch must be undone before the next localized lookup. A key missing from its set
 * becomes an empty string, not null.
 */
namespace ValreRia.Core.Device
{
    using System.Collections.Generic;
    using System.Windows;
    using NorroRa;

    ///<summary>
    ///   Diese Klasse soll alle Information zu den bekannten ValreRiaDevices bereithalten.
    /// </summary>
    public class DeviceInformations
    {
        /// <summary>
        /// Selects the resource set for localized lookups and is read on every call to
        /// GetResourceString(string). The parameterless constructor leaves it null, which matches
        /// none of the culture tests and so falls through to the de-DE set.
        /// GetResourceString(string, bool) overwrites it with "all-ALL" for a single lookup and
        /// then restores it, so reads outside that window see the constructor's value. Any value
        /// other than the handled ones also ends on de-DE: "fr-FR" fails every comparison and takes
        /// the final else branch, giving the base name NorroRa.DeviceResources.de-DE.
        /// </summary>
        private string          _CultureName;

        /// <summary>
        /// Backing store for DeviceList. RefreshDeviceInformations, which only the constructors
        /// call, assigns a new list here through the property, so in normal use the field holds one
        /// list for the object's whole lifetime unless a caller replaces it through the setter.
        /// </summary>
        private List<DeviceInformartion> _deviceList;
        /// <summary>
        /// Exposes the catalogue as the live, mutable list. Callers receive the same instance, so
        /// an Add, Remove or sort by one caller changes what every other holder of this object
        /// sees. The setter stores whatever it is given, including null, and does not rebuild
        /// anything. Entries keep the insertion order from RefreshDeviceInformations, which is not
        /// sorted by the numeric first argument (1003 and 1004 come before 1002), so any code that
        /// picks entries by position sees that order.
        /// </summary>
        public List<DeviceInformartion> DeviceList
        {
            // Returns the stored reference itself, not a copy of the list.
            get { return _deviceList; }
            set { _deviceList = value; }
        }

        /// <summary>
        ///     Dies ist der Standardkonstruktor für DeviceInformations.
        /// </summary>
        public DeviceInformations()
        {
            // Because _CultureName is still null here, every localized lookup during this refresh
            // takes the fallback branch and reads the de-DE set. The picture and web-address keys
            // still come from all-ALL, because that overload switches the field temporarily and
            // restores null afterwards.
            RefreshDeviceInformations();
        }

        /// <summary>
        ///     Dies ist der Standardkonstruktor für DeviceInformations.
        /// </summary>
        public DeviceInformations(string CultureName)
        {
            // Assigned before the refresh on purpose. RefreshDeviceInformations reads _CultureName
            // through GetResourceString for each localized string, so swapping these two lines
            // would build every entry from the de-DE fallback instead of the requested culture.
            // The comparisons in GetResourceString(string) are exact and case-sensitive, so
            // "de-de" or "EN-GB" do not match and also fall back to de-DE.
            _CultureName = CultureName;
            // Fills DeviceList once per instance. _CultureName has no setter and the refresh
            // method is private, so showing the catalogue in another language requires a new
            // DeviceInformations object.
            RefreshDeviceInformations();
        }

        /// <summary>
        /// Rebuilds the catalogue from scratch by appending one DeviceInformartion per known device
        /// in a fixed order. Each entry takes seven strings. ShortName, LongName, Description and
        /// HelpIndex go through the one-argument GetResourceString and so follow _CultureName.
        /// bigPicture, smallPicture and webaddress go through the two-argument overload and always
        /// come from all-ALL. Every lookup builds its own ResourceManager, so constructing the list
        /// creates one manager per string. If a resource set cannot be found at all, the exception
        /// from ResourceManager propagates out of this method and out of the constructor that
        /// called it.
        /// </summary>
        private bool RefreshDeviceInformations()
        {
            // Assigned through the property so that the backing field and the list the following
            // Add calls fill are the same instance. Starting from an empty list makes the final
            // contents exactly the entries added below, in this order.
            DeviceList = new List<DeviceInformartion>();

            // The first entry is the placeholder with number 0, INTERFACE_NONE, vendor None and
            // USB_DEVICE_NONE, so it sits at index 0 of DeviceList. Its arguments show the layout
            // every later entry repeats: numeric id, interface type, vendor, EnumDevices value, a
            // flag, EnumDeviceType, then the seven strings. Each key is a device prefix plus a
            // suffix. For example, "USB_DEVICE_NONE" + "_ShortName" is looked up in the culture's
            // set, while "USB_DEVICE_NONE_bigPicture" is looked up in all-ALL. A key absent from
            // its set yields "" for that argument.
            DeviceList.Add(new DeviceInformartion(0, EnumInterfaceTyp.INTERFACE_NONE, DeviceVendorID.None, EnumDevices.USB_DEVICE_NONE,
                              true, EnumDeviceType.None,
                              GetResourceString("USB_DEVICE_NONE_ShortName"),
                              GetResourceString("USB_DEVICE_NONE_LongName"),
                              GetResourceString("USB_DEVICE_NONE_Description"),
                              GetResourceString("USB_DEVICE_NONE_bigPicture",true),
                              GetResourceString("USB_DEVICE_NONE_smallPicture",true),
                              GetResourceString("USB_DEVICE_NONE_webaddress",true),
                              GetResourceString("USB_DEVICE_NONE_HelpIndex")));

            // From here on each entry describes a concrete device. Besides the id, vendor and
            // EnumDevices value, entries vary in the flag, in the interface type (one entry below
            // uses INTERFACE_COM, all others INTERFACE_USB) and in the EnumDeviceType (None,
            // RecorderDevice, PlayerDevice or RecorderAndImportDevice). A new device is added by
            // appending another block of the same shape. Its keys must exist in every culture set
            // GetResourceString(string) can select and in all-ALL, or the missing strings arrive
            // as empty text.
            DeviceList.Add(new DeviceInformartion(5001, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Logitech, EnumDevices.USB_DEVICE_LOGITECH,
                              false, EnumDeviceType.None,
                              GetResourceString("USB_DEVICE_LOGITECH_ShortName"),
                              GetResourceString("USB_DEVICE_LOGITECH_LongName"),
                              GetResourceString("USB_DEVICE_LOGITECH_Description"),
                              GetResourceString("USB_DEVICE_LOGITECH_bigPicture",true),
                              GetResourceString("USB_DEVICE_LOGITECH_smallPicture",true),
                              GetResourceString("USB_DEVICE_LOGITECH_webaddress",true),
                              GetResourceString("USB_DEVICE_LOGITECH_HelpIndex")));

            //     --- DictaMike ---
		    DeviceList.Add(new DeviceInformartion(1001, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.ValreRia, EnumDevices.USB_DEVICE_DICTAMIKE,
                              false, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_DICTAMIKE_ShortName"),
                              GetResourceString("USB_DEVICE_DICTAMIKE_LongName"),
                              GetResourceString("USB_DEVICE_DICTAMIKE_Description"),
                              GetResourceString("USB_DEVICE_DICTAMIKE_bigPicture",true),
                              GetResourceString("USB_DEVICE_DICTAMIKE_smallPicture",true),
                              GetResourceString("USB_DEVICE_DICTAMIKE_webaddress",true),
                              GetResourceString("USB_DEVICE_DICTAMIKE_HelpIndex")));

//                     --- Valreria Digta 7 md ---
            DeviceList.Add(new DeviceInformartion(1003, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.ValreRia, EnumDevices.USB_DEVICE_VALRERIA_FS,
                              true, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_VALRERIA_FS_ShortName"),
                              GetResourceString("USB_DEVICE_VALRERIA_FS_LongName"),
                              GetResourceString("USB_DEVICE_VALRERIA_FS_Description"),
                              GetResourceString("USB_DEVICE_VALRERIA_FS_bigPicture",true),
                              GetResourceString("USB_DEVICE_VALRERIA_FS_smallPicture",true),
                              GetResourceString("USB_DEVICE_VALRERIA_FS_webaddress",true),
                              GetResourceString("USB_DEVICE_VALRERIA_FS_HelpIndex")));

//                     --- Valreria Digta LT ---
            DeviceList.Add(new DeviceInformartion(1004, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.ValreRia, EnumDevices.USB_DEVICE_VALRERIA_FS_WR,
                              false, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_VALRERIA_FS_WR_ShortName"),
                              GetResourceString("USB_DEVICE_VALRERIA_FS_WR_LongName"),
                              GetResourceString("USB_DEVICE_VALRERIA_FS_WR_Description"),
                              GetResourceString("USB_DEVICE_VALRERIA_FS_WR_bigPicture",true),
                              GetResourceString("USB_DEVICE_VALRERIA_FS_WR_smallPicture",true),
                              GetResourceString("USB_DEVICE_VALRERIA_FS_WR_webaddress",true),
                              GetResourceString("USB_DEVICE_VALRERIA_FS_WR_HelpIndex")));

//                     --- Valreria Digta II ---
            DeviceList.Add(new DeviceInformartion(1002, EnumInterfaceTyp.INTERFACE_COM, DeviceVendorID.ValreRia, EnumDevices.COM_DEVICE_VALRERIA_FS,
                              false, EnumDeviceType.PlayerDevice,
                              GetResourceString("COM_DEVICE_VALRERIA_FS_ShortName"),
                              GetResourceString("COM_DEVICE_VALRERIA_FS_LongName"),
                              GetResourceString("COM_DEVICE_VALRERIA_FS_Description"),
                              GetResourceString("COM_DEVICE_VALRERIA_FS_bigPicture",true),
                              GetResourceString("COM_DEVICE_VALRERIA_FS_smallPicture",true),
                              GetResourceString("COM_DEVICE_VALRERIA_FS_webaddress",true),
                              GetResourceString("COM_DEVICE_VALRERIA_FS_HelpIndex")));

//                     --- Valreria Infinity ---
            DeviceList.Add(new DeviceInformartion(4001, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.ValreRia, EnumDevices.USB_DEVICE_INFINITY_FS,
                              true, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_INFINITY_FS_ShortName"),
                              GetResourceString("USB_DEVICE_INFINITY_FS_LongName"),
                              GetResourceString("USB_DEVICE_INFINITY_FS_Description"),
                              GetResourceString("USB_DEVICE_INFINITY_FS_bigPicture",true),
                              GetResourceString("USB_DEVICE_INFINITY_FS_smallPicture",true),
                              GetResourceString("USB_DEVICE_INFINITY_FS_webaddress",true),
                              GetResourceString("USB_DEVICE_INFINITY_FS_HelpIndex")));
            //                     --- Grundig CORDEX ---
            DeviceList.Add(new DeviceInformartion(2001, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Grundig, EnumDevices.USB_DEVICE_GRUNDIG_CORDEX,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_GRUNDIG_CORDEX_ShortName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_CORDEX_LongName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_CORDEX_Description"),
                              GetResourceString("USB_DEVICE_GRUNDIG_CORDEX_bigPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_CORDEX_smallPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_CORDEX_webaddress",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_CORDEX_HelpIndex")));

            //                     --- Grundig SONICMIC ---
              DeviceList.Add(new DeviceInformartion(2008, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Grundig, EnumDevices.USB_DEVICE_GRUNDIG_SONICMIC,
                                true, EnumDeviceType.RecorderDevice,
                                GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_ShortName"),
                                GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_LongName"),
                                GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_Description"),
                                GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_bigPicture",true),
                                GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_smallPicture",true),
                                GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_webaddress",true),
                                GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_HelpIndex")));

            //                     --- Grundig SONICMIC II ---
            DeviceList.Add(new DeviceInformartion(2009, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Grundig, EnumDevices.USB_DEVICE_GRUNDIG_SONICMIC_II,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_II_ShortName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_II_LongName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_II_Description"),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_II_bigPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_II_smallPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_II_webaddress",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_II_HelpIndex")));

            //                     --- Grundig SONICMIC II Classic ---
            DeviceList.Add(new DeviceInformartion(2010, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Grundig, EnumDevices.USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_ShortName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_LongName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_Description"),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_bigPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_smallPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_webaddress",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC_HelpIndex")));


            //                     --- Grundig SONICMIC III ---
            DeviceList.Add(new DeviceInformartion(2011, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Grundig, EnumDevices.USB_DEVICE_GRUNDIG_SONICMIC_III,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_III_ShortName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_III_LongName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_III_Description"),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_III_bigPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_III_smallPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_III_webaddress",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_SONICMIC_III_HelpIndex")));


            //                     --- Grundig PROMIC ---
              DeviceList.Add(new DeviceInformartion(2007, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Grundig, EnumDevices.USB_DEVICE_GRUNDIG_PROMIC,
                                false, EnumDeviceType.RecorderDevice,
                                GetResourceString("USB_DEVICE_GRUNDIG_PROMIC_ShortName"),
                                GetResourceString("USB_DEVICE_GRUNDIG_PROMIC_LongName"),
                                GetResourceString("USB_DEVICE_GRUNDIG_PROMIC_Description"),
                                GetResourceString("USB_DEVICE_GRUNDIG_PROMIC_bigPicture",true),
                                GetResourceString("USB_DEVICE_GRUNDIG_PROMIC_smallPicture",true),
                                GetResourceString("USB_DEVICE_GRUNDIG_PROMIC_webaddress",true),
                                GetResourceString("USB_DEVICE_GRUNDIG_PROMIC_HelpIndex")));

			//                     --- Grundig Digta 420 md ---
            // Problem mit Headset und Digta 420/415 Modell bei Datenaustausch per USB (bleibt einfach stehen)
            DeviceList.Add(new DeviceInformartion(2006, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Grundig, EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_420,
                              false, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_420_ShortName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_420_LongName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_420_Description"),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_420_bigPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_420_smallPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_420_webaddress",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_420_HelpIndex")));

			//                     --- Grundig Digta 415 md ---
            // Problem mit Headset und Digta 420/415 Modell bei Datenaustausch per USB (bleibt einfach stehen)
            DeviceList.Add(new DeviceInformartion(2005, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Grundig, EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_415,
                              false, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_415_ShortName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_415_LongName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_415_Description"),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_415_bigPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_415_smallPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_415_webaddress",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_415_HelpIndex")));

			//                     --- Grundig Digta 7 md 5 ---
            DeviceList.Add(new DeviceInformartion(2002, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Grundig, EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_7,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_ShortName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_LongName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_Description"),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_bigPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_smallPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_webaddress",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_HelpIndex")));

			//                     --- Grundig Digta 7 md 5 push ---
            DeviceList.Add(new DeviceInformartion(2003, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Grundig, EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_7_PUSH,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_ShortName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_LongName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_Description"),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_bigPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_smallPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_webaddress",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_Push_HelpIndex")));

			//                     --- Grundig Digta 7 md 5 US ---
            DeviceList.Add(new DeviceInformartion(2004, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Grundig, EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_7_US,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_US_ShortName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_US_LongName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_US_Description"),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_bigPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_smallPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_webaddress",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_DIGTA_7_HelpIndex")));

			//                     --- FootSwitch Renkforce ---
            DeviceList.Add(new DeviceInformartion(2012, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Grundig, EnumDevices.USB_DEVICE_GRUNDIG_FS536_820,
                              false, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_GRUNDIG_FS536_820_ShortName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS536_820_LongName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS536_820_Description"),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS536_820_bigPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS536_820_smallPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS536_820_webaddress",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS536_820_HelpIndex")));

			//                     --- FootSwitch Grundig ---
            DeviceList.Add(new DeviceInformartion(2013, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Grundig, EnumDevices.USB_DEVICE_GRUNDIG_FS536_830,
                              false, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_GRUNDIG_FS536_830_ShortName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS536_830_LongName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS536_830_Description"),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS536_830_bigPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS536_830_smallPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS536_830_webaddress",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS536_830_HelpIndex")));

            //                     --- FootSwitch DeLock ---
            DeviceList.Add(new DeviceInformartion(2014, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Grundig, EnumDevices.USB_DEVICE_GRUNDIG_G540_FS,
                              true, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_GRUNDIG_FS540_ShortName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS540_LongName"),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS540_Description"),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS540_bigPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS540_smallPicture",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS540_webaddress",true),
                              GetResourceString("USB_DEVICE_GRUNDIG_FS540_HelpIndex")));


            //                     --- OLYMPUS DR-1000 ---
            DeviceList.Add(new DeviceInformartion(8001, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_DR1000,
                              false, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_DR1000_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR1000_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR1000_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR1000_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR1000_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR1000_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR1000_HelpIndex")));

            //                     --- OLYMPUS DR-1200 ---
            DeviceList.Add(new DeviceInformartion(8002, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_DR1200,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_DR1200_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR1200_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR1200_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR1200_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR1200_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR1200_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR1200_HelpIndex")));

            //                     --- OLYMPUS DR-2000 ---
            DeviceList.Add(new DeviceInformartion(8003, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_DR2000,
                              false, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2000_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2000_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2000_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2000_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2000_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2000_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2000_HelpIndex")));

            //                     --- OLYMPUS DR-2100 ---
            DeviceList.Add(new DeviceInformartion(8004, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_DR2100,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2100_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2100_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2100_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2100_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2100_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2100_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2100_HelpIndex")));


            //                     --- OLYMPUS DR-2200 ---
            DeviceList.Add(new DeviceInformartion(8005, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_DR2200,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2200_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2200_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2200_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2200_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2200_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2200_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2200_HelpIndex")));

            //                     --- OLYMPUS DR-2300 ---
            DeviceList.Add(new DeviceInformartion(8006, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_DR2300,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2300_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2300_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2300_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2300_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2300_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2300_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DR2300_HelpIndex")));

            //                     --- OLYMPUS DS-5000 ---
            DeviceList.Add(new DeviceInformartion(8011, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_DS5000,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_DS5000_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS5000_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS5000_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS5000_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS5000_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS5000_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS5000_HelpIndex")));

            //                     --- OLYMPUS DS-5500 ---
            DeviceList.Add(new DeviceInformartion(8012, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_DS5500,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_DS5500_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS5500_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS5500_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS5500_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS5500_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS5500_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS5500_HelpIndex")));

            //                     --- OLYMPUS DS-7000 ---
            DeviceList.Add(new DeviceInformartion(8013, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_DS7000,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_DS7000_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS7000_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS7000_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS7000_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS7000_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS7000_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS7000_HelpIndex")));

            //                     --- OLYMPUS DS-9000 ---
            DeviceList.Add(new DeviceInformartion(8014, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_DS9000,
                              false, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_DS9000_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS9000_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS9000_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS9000_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS9000_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS9000_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS9000_HelpIndex")));

            //                     --- OLYMPUS DS-9500 ---
            DeviceList.Add(new DeviceInformartion(8015, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_DS9500,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_DS9500_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS9500_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS9500_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS9500_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS9500_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS9500_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS9500_HelpIndex")));


            //                     --- OLYMPUS RS-24FS ---
            DeviceList.Add(new DeviceInformartion(8019, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_RS24_FS,
                              false, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_RS24FS_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS24FS_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS24FS_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS24FS_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS24FS_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS24FS_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS24FS_HelpIndex")));

            //                     --- OLYMPUS RS-26FS ---
            DeviceList.Add(new DeviceInformartion(8020, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_RS26_FS,
                              false, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_RS26FS_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS26FS_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS26FS_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS26FS_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS26FS_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS26FS_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS26FS_HelpIndex")));

            //                     --- OLYMPUS RS-28FS ---
            DeviceList.Add(new DeviceInformartion(8021, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_RS28_FS,
                              true, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_RS28FS_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS28FS_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS28FS_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS28FS_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS28FS_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS28FS_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS28FS_HelpIndex")));

            //                     --- OLYMPUS RS-31FS ---
            DeviceList.Add(new DeviceInformartion(8022, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_RS31_FS,
                              true, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_RS31FS_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS31FS_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS31FS_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS31FS_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS31FS_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS31FS_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RS31FS_HelpIndex")));


            //                     --- OLYMPUS DS-4000 ---
            DeviceList.Add(new DeviceInformartion(8010, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_DS4000,
                              false, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_DS4000_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS4000_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS4000_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS4000_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS4000_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS4000_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS4000_HelpIndex")));

            //                     --- OLYMPUS DS-3500 ---
            DeviceList.Add(new DeviceInformartion(8009, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_DS3500,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_DS3500_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS3500_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS3500_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS3500_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS3500_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS3500_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS3500_HelpIndex")));

            //                     --- OLYMPUS DS-3400 ---
            DeviceList.Add(new DeviceInformartion(8008, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_DS3400,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_DS3400_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS3400_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS3400_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS3400_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS3400_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS3400_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS3400_HelpIndex")));

            //                     --- OLYMPUS DS-2400 ---
            DeviceList.Add(new DeviceInformartion(8007, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_DS2400,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_DS2400_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS2400_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS2400_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS2400_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS2400_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS2400_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_DS2400_HelpIndex")));


            //                     --- OLYMPUS RM-4010P ---
            DeviceList.Add(new DeviceInformartion(8016, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_RM4010P,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4010P_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4010P_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4010P_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4010P_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4010P_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4010P_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4010P_HelpIndex")));

            //                     --- OLYMPUS RM-4110S ---
            DeviceList.Add(new DeviceInformartion(8018, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_RM4110S,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4110S_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4110S_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4110S_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4110S_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4110S_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4110S_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4110S_HelpIndex")));

            //                     --- OLYMPUS RM-4015P ---
            DeviceList.Add(new DeviceInformartion(8017, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Olympus, EnumDevices.USB_DEVICE_OLYMPUS_RM4015P,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4015P_ShortName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4015P_LongName"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4015P_Description"),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4015P_bigPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4015P_smallPicture",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4015P_webaddress",true),
                              GetResourceString("USB_DEVICE_OLYMPUS_RM4015P_HelpIndex")));


            //                     --- PHILIPS LFH210_FS_A ---
            DeviceList.Add(new DeviceInformartion(9042, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_LFH210_FS_A,
                              true, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_LFH210_FS_A_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH210_FS_A_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH210_FS_A_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH210_FS_A_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH210_FS_A_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH210_FS_A_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2210_FS_A_HelpIndex")));

            //                     --- PHILIPS LFH2210_FS_A ---
            DeviceList.Add(new DeviceInformartion(9043, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_LFH2210_FS_A,
                              true, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2210_FS_A_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2210_FS_A_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2210_FS_A_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2210_FS_A_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2210_FS_A_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2210_FS_A_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2210_FS_A_HelpIndex")));

            //                     --- PHILIPS LFH2310_FS ---
            DeviceList.Add(new DeviceInformartion(9044, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_LFH2310_FS,
                              true, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2310_FS_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2310_FS_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2310_FS_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2310_FS_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2310_FS_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2310_FS_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2310_FS_HelpIndex")));

            //                     --- PHILIPS LFH2330_FS ---
            DeviceList.Add(new DeviceInformartion(9045, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_LFH2330_FS,
                              true, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2330_FS_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2330_FS_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2330_FS_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2330_FS_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2330_FS_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2330_FS_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH2330_FS_HelpIndex")));

            //                     --- PHILIPS LFH6212_FS ---
            DeviceList.Add(new DeviceInformartion(9046, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_LFH6212_FS,
                              true, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_LFH6212_FS_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH6212_FS_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH6212_FS_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH6212_FS_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH6212_FS_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH6212_FS_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_LFH6212_FS_HelpIndex")));

            //                     --- PHILIPS ACC2310_FS ---
            DeviceList.Add(new DeviceInformartion(9047, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_ACC2310_FS,
                              true, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2310_FS_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2310_FS_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2310_FS_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2310_FS_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2310_FS_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2310_FS_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2310_FS_HelpIndex")));

            //                     --- PHILIPS ACC2320_FS ---
            DeviceList.Add(new DeviceInformartion(9048, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_ACC2320_FS,
                              true, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2320_FS_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2320_FS_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2320_FS_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2320_FS_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2320_FS_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2320_FS_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2320_FS_HelpIndex")));

            //                     --- PHILIPS ACC2330_FS ---
            DeviceList.Add(new DeviceInformartion(9049, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_ACC2330_FS,
                              true, EnumDeviceType.PlayerDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2330_FS_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2330_FS_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2330_FS_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2330_FS_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2330_FS_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2330_FS_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_ACC2330_FS_HelpIndex")));

            //                     --- PHILIPS DPM6000 ---
            DeviceList.Add(new DeviceInformartion(9001, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_DPM6000,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_DPM6000_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM6000_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM6000_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM6000_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM6000_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM6000_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM6000_HelpIndex")));

            //                     --- PHILIPS DPM7000 ---
            DeviceList.Add(new DeviceInformartion(9002, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_DPM7000,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_DPM7000_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM7000_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM7000_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM7000_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM7000_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM7000_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM7000_HelpIndex")));

            //                     --- PHILIPS DPM7200 ---
            DeviceList.Add(new DeviceInformartion(9003, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_DPM7200,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_DPM7200_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM7200_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM7200_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM7200_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM7200_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM7200_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM7200_HelpIndex")));


            //                     --- PHILIPS DPM8000 ---
            DeviceList.Add(new DeviceInformartion(9004, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_DPM8000,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8000_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8000_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8000_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8000_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8000_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8000_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8000_HelpIndex")));

            //                     --- PHILIPS DPM8200 ---
            DeviceList.Add(new DeviceInformartion(9005, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_DPM8200,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8200_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8200_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8200_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8200_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8200_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8200_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8200_HelpIndex")));

            //                     --- PHILIPS DPM8300 ---
            DeviceList.Add(new DeviceInformartion(9006, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_DPM8300,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8300_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8300_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8300_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8300_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8300_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8300_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8300_HelpIndex")));

            //                     --- PHILIPS DPM8500 ---
            DeviceList.Add(new DeviceInformartion(9007, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_DPM8500,
                              true, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8500_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8500_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8500_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8500_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8500_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8500_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM8500_HelpIndex")));

            //                     --- PHILIPS DPM9400 ---
            DeviceList.Add(new DeviceInformartion(9008, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_DPM9400,
                              false, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9400_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9400_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9400_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9400_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9400_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9400_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9400_HelpIndex")));

            //                     --- PHILIPS DPM9450 ---
            DeviceList.Add(new DeviceInformartion(9009, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_DPM9450,
                              false, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9450_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9450_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9450_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9450_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9450_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9450_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9450_HelpIndex")));

            //                     --- PHILIPS DPM9450 52 ---
            DeviceList.Add(new DeviceInformartion(9010, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_DPM9450_52,
                              false, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9450_52_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9450_52_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9450_52_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9450_52_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9450_52_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9450_52_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9450_52_HelpIndex")));

            //                     --- PHILIPS DPM9500 ---
            DeviceList.Add(new DeviceInformartion(9011, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_DPM9500,
                              false, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9500_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9500_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9500_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9500_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9500_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9500_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9500_HelpIndex")));

            //                     --- PHILIPS DPM9520 ---
            DeviceList.Add(new DeviceInformartion(9012, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_DPM9520,
                              false, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9520_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9520_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9520_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9520_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9520_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9520_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9520_HelpIndex")));

            //                     --- PHILIPS DPM9600 ---
            DeviceList.Add(new DeviceInformartion(9013, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_DPM9600,
                              false, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9600_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9600_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9600_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9600_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9600_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9600_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9600_HelpIndex")));

            //                     --- PHILIPS DPM9620 ---
            DeviceList.Add(new DeviceInformartion(9014, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_DPM9620,
                              false, EnumDeviceType.RecorderAndImportDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9620_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9620_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9620_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9620_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9620_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9620_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_DPM9620_HelpIndex")));

	        //                     --- PHILIPS SpeechMike AIR 3000 ---
            DeviceList.Add(new DeviceInformartion(9015, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3000,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3000_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3000_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3000_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3000_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3000_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3000_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3000_HelpIndex")));

	        //                     --- PHILIPS SpeechMike AIR 3010 ---
            DeviceList.Add(new DeviceInformartion(9016, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3010,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3010_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3010_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3010_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3010_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3010_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3010_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3010_HelpIndex")));

	        //                     --- PHILIPS SpeechMike AIR 3020 ---
            DeviceList.Add(new DeviceInformartion(9017, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3020,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3020_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3020_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3020_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3020_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3020_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3020_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_AIR_3020_HelpIndex")));


            //                     --- PHILIPS SpeechMike 3200 ---
            DeviceList.Add(new DeviceInformartion(9018, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_3200,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3200_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3200_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3200_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3200_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3200_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3200_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3200_HelpIndex")));

            //                     --- PHILIPS SpeechMike 3210 ---
            DeviceList.Add(new DeviceInformartion(9019, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_3210,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3210_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3210_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3210_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3210_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3210_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3210_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3210_HelpIndex")));

            //                     --- PHILIPS SpeechMike 3220 ---
            DeviceList.Add(new DeviceInformartion(9020, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_3220,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3220_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3220_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3220_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3220_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3220_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3220_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3220_HelpIndex")));


            //                     --- PHILIPS SpeechMike 3300 ---
            DeviceList.Add(new DeviceInformartion(9021, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_3300,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3300_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3300_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3300_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3300_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3300_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3300_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3300_HelpIndex")));

            //                     --- PHILIPS SpeechMike 3310 ---
            DeviceList.Add(new DeviceInformartion(9022, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_3310,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3310_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3310_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3310_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3310_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3310_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3310_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3310_HelpIndex")));


            //                     --- PHILIPS SpeechMike 3500 ---
            DeviceList.Add(new DeviceInformartion(9023, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_3500,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3500_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3500_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3500_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3500_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3500_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3500_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3500_HelpIndex")));

            //                     --- PHILIPS SpeechMike 3510 ---
            DeviceList.Add(new DeviceInformartion(9024, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_3510,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3510_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3510_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3510_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3510_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3510_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3510_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3510_HelpIndex")));

            //                     --- PHILIPS SpeechMike 3520 ---
            DeviceList.Add(new DeviceInformartion(9025, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_3520,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3520_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3520_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3520_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3520_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3520_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3520_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3520_HelpIndex")));

            //                     --- PHILIPS SpeechMike 3610 ---
            DeviceList.Add(new DeviceInformartion(9026, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_3610,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3610_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3610_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3610_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3610_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3610_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3610_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3610_HelpIndex")));

            //                     --- PHILIPS SpeechMike 3700 ---
            DeviceList.Add(new DeviceInformartion(9027, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_3700,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3700_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3700_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3700_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3700_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3700_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3700_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3700_HelpIndex")));

            //                     --- PHILIPS SpeechMike 3710 ---
            DeviceList.Add(new DeviceInformartion(9028, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_3710,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3710_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3710_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3710_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3710_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3710_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3710_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3710_HelpIndex")));

            //                     --- PHILIPS SpeechMike 3800 ---
            DeviceList.Add(new DeviceInformartion(9029, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_3800,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3800_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3800_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3800_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3800_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3800_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3800_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3800_HelpIndex")));

            //                     --- PHILIPS SpeechMike 3810 ---
            DeviceList.Add(new DeviceInformartion(9030, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_3810,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3810_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3810_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3810_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3810_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3810_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3810_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_3810_HelpIndex")));

            //                     --- PHILIPS Speech One (kabelgebunden) ---
            DeviceList.Add(new DeviceInformartion(9031, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_PHILIPS_SPEECH_ONE,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_PHILIPS_SPEECH_ONE_ShortName"),
                              GetResourceString("USB_DEVICE_PHILIPS_SPEECH_ONE_LongName"),
                              GetResourceString("USB_DEVICE_PHILIPS_SPEECH_ONE_Description"),
                              GetResourceString("USB_DEVICE_PHILIPS_SPEECH_ONE_bigPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_SPEECH_ONE_smallPicture",true),
                              GetResourceString("USB_DEVICE_PHILIPS_SPEECH_ONE_webaddress",true),
                              GetResourceString("USB_DEVICE_PHILIPS_SPEECH_ONE_HelpIndex")));

            //                     --- PHILIPS SpeechMike Premium Air SMP4000 ---
            DeviceList.Add(new DeviceInformartion(9032, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_SMP4000,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_SMP4000_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_SMP4000_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_SMP4000_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_SMP4000_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_SMP4000_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_SMP4000_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_SMP4000_HelpIndex")));

            //                     --- PHILIPS SpeechMike Premium Air SMP4010 ---
            DeviceList.Add(new DeviceInformartion(9033, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_SMP4010,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_SMP4010_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_SMP4010_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_SMP4010_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_SMP4010_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_SMP4010_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_SMP4010_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_SMP4010_HelpIndex")));

		//                     --- PHILIPS SpeechMike LT 5260 ---
            DeviceList.Add(new DeviceInformartion(9034, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_5260,
                              false, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5260_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5260_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5260_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5260_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5260_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5260_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5260_HelpIndex")));

	        //                     --- PHILIPS SpeechMike 5262 ---
            DeviceList.Add(new DeviceInformartion(9035, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_5262,
                              false, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5262_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5262_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5262_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5262_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5262_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5262_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5262_HelpIndex")));


            //                     --- PHILIPS SpeechMike 5272 ---
            DeviceList.Add(new DeviceInformartion(9036, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_5272,
                              false, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5272_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5272_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5272_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5272_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5272_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5272_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5272_HelpIndex")));

	        //                     --- PHILIPS SpeechMike 5274 ---
            DeviceList.Add(new DeviceInformartion(9037, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_5274,
                              false, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5274_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5274_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5274_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5274_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5274_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5274_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5274_HelpIndex")));

	        //                     --- PHILIPS SpeechMike 5276 ---
            DeviceList.Add(new DeviceInformartion(9038, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_5276,
                              false, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5276_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5276_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5276_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5276_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5276_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5276_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5276_HelpIndex")));

	        //                     --- PHILIPS SpeechMike 5282 ---
            DeviceList.Add(new DeviceInformartion(9039, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_5282,
                              false, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5282_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5282_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5282_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5282_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5282_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5282_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_5282_HelpIndex")));

	        //                     --- PHILIPS SpeechMike 6264 ---
            DeviceList.Add(new DeviceInformartion(9040, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_6264,
                              false, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6264_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6264_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6264_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6264_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6264_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6264_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6264_HelpIndex")));

	        //                     --- PHILIPS SpeechMike 6274 ---
            DeviceList.Add(new DeviceInformartion(9041, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_6274,
                              false, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6274_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6274_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6274_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6274_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6274_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6274_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6274_HelpIndex")));

	        //                     --- PHILIPS SpeechMike 6284 ---
            DeviceList.Add(new DeviceInformartion(9042, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Philips, EnumDevices.USB_DEVICE_SPEECHMIKE_6284,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6284_ShortName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6284_LongName"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6284_Description"),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6284_bigPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6284_smallPicture",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6284_webaddress",true),
                              GetResourceString("USB_DEVICE_SPEECHMIKE_6284_HelpIndex")));

			//                     --- NUANCE POWERMIC 3 ---
            DeviceList.Add(new DeviceInformartion(7001, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Nuance, EnumDevices.USB_DEVICE_NUANCE_POWERMIC3,
                              true, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_NUANCE_POWERMIC3_ShortName"),
                              GetResourceString("USB_DEVICE_NUANCE_POWERMIC3_LongName"),
                              GetResourceString("USB_DEVICE_NUANCE_POWERMIC3_Description"),
                              GetResourceString("USB_DEVICE_NUANCE_POWERMIC3_bigPicture",true),
                              GetResourceString("USB_DEVICE_NUANCE_POWERMIC3_smallPicture",true),
                              GetResourceString("USB_DEVICE_NUANCE_POWERMIC3_webaddress",true),
                              GetResourceString("USB_DEVICE_NUANCE_POWERMIC3_HelpIndex")));

			//                     --- PLANTRONICS DSS CS60 ---
            DeviceList.Add(new DeviceInformartion(10001, EnumInterfaceTyp.INTERFACE_USB, DeviceVendorID.Plantronics, EnumDevices.USB_DEVICE_Plantronics_CS60,
                              false, EnumDeviceType.RecorderDevice,
                              GetResourceString("USB_DEVICE_Plantronics_CS60_ShortName"),
                              GetResourceString("USB_DEVICE_Plantronics_CS60_LongName"),
                              GetResourceString("USB_DEVICE_Plantronics_CS60_Description"),
                              GetResourceString("USB_DEVICE_Plantronics_CS60_bigPicture",true),
                              GetResourceString("USB_DEVICE_Plantronics_CS60_smallPicture",true),
                              GetResourceString("USB_DEVICE_Plantronics_CS60_webaddress",true),
                              GetResourceString("USB_DEVICE_Plantronics_CS60_HelpIndex")));


            // The list is complete at this point. The method has no path that returns false, and
            // both constructors discard the result.
            return true;
        }

        /// <summary>
        /// Looks up Entry in the culture-neutral all-ALL set whatever the current culture is. The
        /// bool parameter is never read, so passing false behaves exactly like true; only the
        /// choice of overload matters. It works by temporarily rewriting the shared _CultureName
        /// field, so while the call runs the field reads "all-ALL", and any other lookup on this
        /// instance at the same moment would see that value.
        /// </summary>
        private string GetResourceString(string Entry, bool All)
        {
            // Saves the caller's culture, which is null when the parameterless constructor was
            // used. Null is restored unchanged below.
            string m_CultureName =_CultureName;
            // Forces the all-ALL branch in the one-argument overload, which chooses its resource
            // set only from this field.
            _CultureName = "all-ALL";
            // Delegates so the set selection and the null-to-empty conversion stay in one place.
            // The result is "" when the key is absent from all-ALL.
            string ResourceString = GetResourceString(Entry);
            // Restores the saved value before returning, so the next localized lookup reads the
            // caller's culture again. In each entry, the HelpIndex string right after the
            // webaddress string depends on this. If the lookup above throws, this line is not
            // reached and the field keeps "all-ALL".
            _CultureName = m_CultureName;
            return ResourceString;
        }

        /// <summary>
        /// Maps _CultureName to one embedded resource set and returns the string stored under
        /// Entry, or "" when that set has no such key. Each call builds a new ResourceManager, so
        /// this class caches nothing between lookups. Handled values are "de-DE", "en-GB" and
        /// "en-US" (both reading the en-GB set), "it-IT" and "all-ALL"; anything else, null
        /// included, reads the de-DE set. Example: _CultureName "en-US" with Entry
        /// "USB_DEVICE_NONE_ShortName" takes the second branch, uses base name
        /// NorroRa.DeviceResources.en-GB, and returns the GetString result, or "" if it is absent.
        /// </summary>
        private string GetResourceString(string Entry)
        {
            // Default return value. GetString below overwrites it, and it is reset to "" if
            // GetString returns null.
            string ResourceString = "";
            // Assigned in every branch of the chain below before it is used.
            System.Resources.ResourceManager rm = null;
            
            // Exact, case-sensitive string comparison. Null never matches any branch and so
            // reaches the final else.
            if (_CultureName == "de-DE")
            {
                // The resource base names are looked up in the assembly that holds
                // NorroRa.DNDevice, not in this assembly. Those resource sets must be embedded
                // there under exactly these names.
                rm = new System.Resources.ResourceManager("NorroRa.DeviceResources.de-DE", typeof(DNDevice).Assembly);
            }
            else if (_CultureName == "en-GB" || _CultureName=="en-US")
            {
                // en-US has no set of its own here and shares the en-GB strings, so both cultures
                // see identical text.
                rm = new System.Resources.ResourceManager("NorroRa.DeviceResources.en-GB", typeof(DNDevice).Assembly);
            }
            else if (_CultureName == "it-IT")
            {
                // The culture appears only as a suffix of the base name. ResourceManager treats
                // the whole string as a name, so each culture here is a separate resource set
                // rather than a satellite of a common one.
                rm = new System.Resources.ResourceManager("NorroRa.DeviceResources.it-IT", typeof(DNDevice).Assembly);
            }
            else if (_CultureName == "all-ALL")
            {
                // Reached when the two-argument overload has set the field. It is also reached
                // when a caller passed "all-ALL" to the constructor, in which case the localized
                // strings come from the neutral set too.
                rm = new System.Resources.ResourceManager("NorroRa.DeviceResources.all-ALL", typeof(DNDevice).Assembly);
            }
            else
            {
                // Fallback for every culture not matched above, including null from the
                // parameterless constructor. For example, "fr-FR" or "de-AT" read the de-DE set.
                rm = new System.Resources.ResourceManager("NorroRa.DeviceResources.de-DE", typeof(DNDevice).Assembly);
            }

            if (rm != null)
            {
                // GetString(string) resolves against the thread's current UI culture. It can use a
                // satellite set for that culture under this base name and otherwise falls back to
                // the set named by the base name itself. It returns null when the key is absent
                // and throws MissingManifestResourceException when no set for the base name can be
                // found.
                ResourceString = rm.GetString(Entry);
                rm = null;
            }
            // Turns a missing key into "", so every string this method hands to DeviceInformartion
            // is non-null. As a result, callers cannot tell a missing key from a key whose stored
            // value is empty.
            if (ResourceString == null)
            {
                ResourceString = "";
            }

            return ResourceString;
        }
    }
}
