/*
 * Lists the HID device interfaces present on the machine through SetupAPI, wraps each one in a
 * THidDevice loaded with its Plug and Play registry properties, and hands devices out one at a
 * time. The constructor gets the HID interface GUID, then builds the list, and starts with every
 * device counted as checked in. CheckOutByClass searches the list in up to three passes and claims
 * the first match through CheckThisOut, which sets the device's flag and moves one unit between
 * the two counters. Dispose detaches each device from the controller, unplugs the checked-out ones
 * and disposes all of them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ValreRia.Core.Device
{
    internal class THidDeviceController : IDisposable
    {
        /// <summary>
        /// Filled by HidD_GetHidGuid in the constructor and passed by reference to both
        /// SetupDiGetClassDevs and SetupDiEnumDeviceInterfaces, so it must be set before FillInList
        /// runs.
        /// </summary>
        private Guid FHidGuid;
        /// <summary>
        /// Kept in enumeration order, which decides which device wins a tie in CheckOutByClass; set
        /// to null by Dispose, so CheckOutByClass throws a NullReferenceException if called
        /// afterwards.
        /// </summary>
        public List<THidDevice> FList;
        /// <summary>
        /// Within this class only CheckThisOut changes this and FNumCheckedOutDevices, so their sum
        /// stays equal to FList.Count.
        /// </summary>
        public int FNumCheckedInDevices;
        public int FNumCheckedOutDevices;
        public int FNumUnpluggedDevices;
        private bool isDisposed;

        public THidDeviceController()
        {
            // Must come before FillInList, because the enumeration reads FHidGuid.
            hid.HidD_GetHidGuid(ref FHidGuid);
            FillInList(ref FList);
            // FillInList always leaves a list, possibly empty, so Count here is safe and is 0 when
            // no HID interface is found.
            FNumCheckedInDevices = FList.Count;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (isDisposed)
            {
                return;
            }

            if (disposing)
            {
                foreach (THidDevice obj in FList)
                {
                    obj.FMyController = null;
                    if (obj.IsCheckedOut)
                    {
                        obj.DoUnplug();
                    }

                    obj.Dispose();
                }

                FList = null;
            }

            // Set whether or not disposing is true, so any later call returns at the guard above.
            isDisposed = true;
        }

        /// <summary>
        /// Check is the caller's match result for FList[Idx]; if it is false or the device is
        /// already out, nothing changes and false is returned. Idx must be a valid index. Example:
        /// three devices, none out; claiming index 1 moves the counters from 3 in and 0 out to 2 in
        /// and 1 out.
        /// </summary>
        private bool CheckThisOut(ref THidDevice HidDev, int Idx, bool Check)
        {
            if (!Check || FList[Idx].IsCheckedOut)
            {
                return false;
            }

            HidDev = FList[Idx];
            HidDev.FIsCheckedOut = true;
            FNumCheckedOutDevices++;
            FNumCheckedInDevices--;
            return true;
        }

        private void FillInList(ref List<THidDevice> List)
        {
            hid.TSPDevInfoData devData;
            hid.TSPDeviceInterfaceData deviceInterfaceData;
            hid.SPDeviceInterfaceDetailData interfaceDetailData;
            var hasMore = true;
            // Created before the handle check, so an invalid handle still leaves an empty list
            // rather than null.
            List = new List<THidDevice>();

            // DIGCF_PRESENT limits the set to devices attached now; DIGCF_DEVICEINTERFACE makes
            // FHidGuid an interface class GUID rather than a setup class.
            var safeDeviceInfoSetHandle = hid.SetupDiGetClassDevs(ref FHidGuid, IntPtr.Zero, IntPtr.Zero, hid.ClassDevsFlags.DIGCF_PRESENT | hid.ClassDevsFlags.DIGCF_DEVICEINTERFACE);
            try
            {
                if (safeDeviceInfoSetHandle.IsInvalid)
                {
                    return;
                }

                var index = 0;
                while (hasMore)
                {
                    // SetupAPI checks cbSize against the structure size, so it is set fresh on
                    // every pass.
                    deviceInterfaceData = new hid.TSPDeviceInterfaceData
                    {
                        cbSize = Marshal.SizeOf(typeof(hid.TSPDeviceInterfaceData))
                    };

                    // Returns false once index passes the last interface; the continue below then
                    // ends the loop, because hasMore is false.
                    hasMore = hid.SetupDiEnumDeviceInterfaces(safeDeviceInfoSetHandle, IntPtr.Zero, ref FHidGuid, index, deviceInterfaceData);
                    if (!hasMore)
                    {
                        continue;
                    }

                    devData = new hid.TSPDevInfoData
                    {
                        cbSize = Marshal.SizeOf(typeof(hid.TSPDevInfoData))
                    };

                    uint num = 0U;
                    // First call with no buffer and a size of 0, made only to learn the required
                    // byte count in num; success shows up as failure with
                    // ERROR_INSUFFICIENT_BUFFER.
                    hid.SetupDiGetDeviceInterfaceDetail(safeDeviceInfoSetHandle, deviceInterfaceData, hid.SafeUnmanagedPSPDeviceInterfaceDetailData.Zero, 0U, ref num, devData);
                    var lastWin32Error = Marshal.GetLastWin32Error();
                    // Any other result skips this interface; index must advance on every path, or
                    // the same interface would be queried forever.
                    if (num == 0U || lastWin32Error != hid.ERROR_INSUFFICIENT_BUFFER)
                    {
                        index++;
                        continue;
                    }

                    interfaceDetailData = default;
                    // On 64-bit processes 8 is the header size SetupAPI checks for; otherwise the
                    // managed structure's size is used.
                    interfaceDetailData.cbSize = IntPtr.Size == 8 ? 8 : Marshal.SizeOf(typeof(hid.SPDeviceInterfaceDetailData));
                    // The buffer is num bytes, as reported by the first call, and the using block
                    // frees it at the end of every pass, including the continue below.
                    using (var safeUnmanagedPSPDeviceInterfaceDetailData = new hid.SafeUnmanagedPSPDeviceInterfaceDetailData(Marshal.AllocHGlobal((int)num), true, false)
                    {
                        Value = interfaceDetailData
                    })
                    {
                        if (!hid.SetupDiGetDeviceInterfaceDetail(safeDeviceInfoSetHandle, deviceInterfaceData, safeUnmanagedPSPDeviceInterfaceDetailData, num, ref num, devData))
                        {
                            index++;
                            continue;
                        }

                        hid.TPnPInfo tpnpInfo;
                        tpnpInfo.DeviceID = (uint)devData.devInst;
                        // The path string starts right after the 4-byte cbSize field; with the
                        // buffer at address A it is read from A + 4 as ANSI text.
                        var devicePath = safeUnmanagedPSPDeviceInterfaceDetailData.DangerousGetHandle() + Marshal.SizeOf(typeof(int));
                        tpnpInfo.DevicePath = Marshal.PtrToStringAnsi(devicePath);

                        // Each property is read on its own; a failed read yields an empty string
                        // or 0, so the device is still added with partial information.
                        tpnpInfo.Capabilities = GetRegistryPropertyDWord(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_CAPABILITIES);
                        tpnpInfo.ClassDescr = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_CLASS);
                        tpnpInfo.ClassGUID = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_CLASSGUID);
                        tpnpInfo.CompatibleIDs = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_COMPATIBLEIDS);
                        tpnpInfo.ConfigFlags = GetRegistryPropertyDWord(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_CONFIGFLAGS);
                        tpnpInfo.DeviceDescr = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_DEVICEDESC);
                        tpnpInfo.Driver = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_DRIVER);
                        tpnpInfo.FriendlyName = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_FRIENDLYNAME);
                        tpnpInfo.HardwareID = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_HARDWAREID);
                        tpnpInfo.LowerFilters = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_LOWERFILTERS);
                        tpnpInfo.Mfg = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_MFG);
                        tpnpInfo.UpperFilters = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_UPPERFILTERS);
                        tpnpInfo.Address = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_ADDRESS);
                        tpnpInfo.BusNumber = GetRegistryPropertyDWord(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_BUSNUMBER);
                        tpnpInfo.BusType = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_BUSTYPEGUID);
                        tpnpInfo.Characteristics = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_CHARACTERISTICS);
                        tpnpInfo.DevType = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_DEVTYPE);
                        tpnpInfo.EnumeratorName = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_ENUMERATOR_NAME);
                        tpnpInfo.Exclusive = GetRegistryPropertyDWord(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_EXCLUSIVE);
                        tpnpInfo.LegacyBusType = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_LEGACYBUSTYPE);
                        tpnpInfo.LocationInfo = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_LOCATION_INFORMATION);
                        tpnpInfo.PhysDevObjName = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_PHYSICAL_DEVICE_OBJECT_NAME);
                        tpnpInfo.Security = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_SECURITY);
                        tpnpInfo.Service = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_SERVICE);
                        tpnpInfo.UINumber = GetRegistryPropertyDWord(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_UI_NUMBER);
                        tpnpInfo.UINumberFormat = GetRegistryPropertyString(safeDeviceInfoSetHandle, devData, hid.RegPropertyType.SPDRP_UI_NUMBER_DESC_FORMAT);

                        // The device receives this controller as its owner; Dispose later clears
                        // that link.
                        var tHidDevice = new THidDevice(tpnpInfo, this);
                        List.Add(tHidDevice);
                        index++;
                    }
                }
            }
            finally
            {
                // Runs on the early return for an invalid handle as well, so the device
                // information set is always released.
                safeDeviceInfoSetHandle?.Dispose();
            }
        }

        /// <summary>
        /// Tries, in order, the first free device whose ClassDescr equals ClassName, then the first
        /// free "HID" device, then the first free "MEDIA" device, comparing case-sensitively. An
        /// empty ClassName skips all passes and returns false. Example: with ClassName "Keyboard"
        /// and devices classed MEDIA then HID, the first pass finds nothing and the second claims
        /// index 1.
        /// </summary>
        public bool CheckOutByClass(ref THidDevice HidDev, string ClassName)
        {
            var flag2 = false;
            // Stays null when no pass finds a device, so callers can test either the result or
            // HidDev.
            HidDev = null;
            if (ClassName != "")
            {
                for (var num = 0; num < FList.Count; num++)
                {
                    flag2 = CheckThisOut(ref HidDev, num, ClassName == FList[num].PnPInfo.ClassDescr);
                    if (flag2)
                    {
                        break;
                    }
                }
            }

            if (flag2)
            {
                return flag2;
            }

            // Reached only when no free device matched ClassName; this is the generic HID
            // fallback.
            if (ClassName != "")
            {
                for (var num = 0; num < FList.Count; num++)
                {
                    flag2 = CheckThisOut(ref HidDev, num, "HID" == FList[num].PnPInfo.ClassDescr);
                    if (flag2)
                    {
                        break;
                    }
                }
            }

            if (flag2)
            {
                return flag2;
            }

            // Last fallback; if it also fails, false is returned and HidDev is still null.
            if (ClassName != "")
            {
                for (var num = 0; num < FList.Count; num++)
                {
                    flag2 = CheckThisOut(ref HidDev, num, "MEDIA" == FList[num].PnPInfo.ClassDescr);
                    if (flag2)
                    {
                        break;
                    }
                }
            }

            return flag2;
        }

        /// <summary>
        /// Uses a fixed 256-byte buffer; a larger value makes the call fail and an empty string is
        /// returned. Text is read as ANSI up to the first null character, so for a list value only
        /// the first entry comes back.
        /// </summary>
        public static string GetRegistryPropertyString(SafeDeviceInformationSetHandle PnPHandle, hid.TSPDevInfoData DevData, hid.RegPropertyType Prop)
        {
            uint num = 0U;
            var num2 = 256;
            var safeLocalAllocMemoryHandle = new SafeLocalAllocMemoryHandle(Marshal.AllocHGlobal(num2), true);
            try
            {
                // num receives the registry data type and the required size is discarded; neither
                // is checked.
                if (!hid.SetupDiGetDeviceRegistryProperty(PnPHandle, DevData, (int)Prop, out num, safeLocalAllocMemoryHandle, num2, out _))
                {
                    return string.Empty;
                }

                return Marshal.PtrToStringAnsi(safeLocalAllocMemoryHandle.DangerousGetHandle());
            }
            finally
            {
                safeLocalAllocMemoryHandle?.Dispose();
            }
        }

        /// <summary>
        /// Reads into a 4-byte buffer and returns 0 on failure, so a failed read cannot be told
        /// apart from a stored 0.
        /// </summary>
        public static uint GetRegistryPropertyDWord(SafeDeviceInformationSetHandle PnPHandle, hid.TSPDevInfoData DevData, hid.RegPropertyType Prop)
        {
            uint num = 0U;
            var num2 = Marshal.SizeOf(typeof(int));
            var safeLocalAllocMemoryHandle = new SafeLocalAllocMemoryHandle(Marshal.AllocHGlobal(num2), true);
            try
            {
                if (!hid.SetupDiGetDeviceRegistryProperty(PnPHandle, DevData, (int)Prop, out num, safeLocalAllocMemoryHandle, num2, out _))
                {
                    return 0U;
                }

                // Reading as int and casting to uint keeps the bit pattern, so a stored -1 comes
                // back as 4294967295.
                return (uint)(int)Marshal.PtrToStructure(safeLocalAllocMemoryHandle.DangerousGetHandle(), typeof(int));
            }
            finally
            {
                safeLocalAllocMemoryHandle?.Dispose();
            }
        }
    }
}
