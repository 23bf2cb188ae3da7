using System;
using Microsoft.Win32.SafeHandles;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using System.Security;

namespace ValreRia.Core.Device
{
    /// <summary>
    /// P/Invoke declarations and layouts for the HID, SetupAPI and kernel32 calls that find, open,
    /// read and write the devices.
    /// </summary>
    public class hid
    {
        public const UInt32 GENERIC_READ = 0x80000000;
        public const UInt32 GENERIC_WRITE = 0x40000000;
        public const UInt32 FILE_SHARE_READ = 0x00000001;
        public const UInt32 FILE_SHARE_WRITE = 0x00000002;
        public const UInt32 FILE_SHARE_DELETE = 0x00000004;
        /// <summary>
        /// ReadFileEx and WriteFileEx require a handle opened with this flag, and fail without it.
        /// </summary>
        public const UInt32 FILE_FLAG_OVERLAPPED = 0x40000000;
        /// <summary>
        /// A read or write cancelled through CancelIo or CancelIoEx reports this code to its
        /// completion routine.
        /// </summary>
        public const int ERROR_OPERATION_ABORTED = 995;

        public const UInt32 INFINITE = 0xFFFFFFFF;
        public const int ANYSIZE_ARRAY = 1;
        public const UInt32 OPEN_EXISTING = 3;
        public const UInt32 WAIT_TIMEOUT = 258;
        public const Int16 WAIT_OBJECT_0 = 0;
        /// <summary>
        /// SleepEx returns this when a completion routine woke it, rather than the time running
        /// out.
        /// </summary>
        public const UInt32 WAIT_IO_COMPLETION = 0xC0;

        public const Int16 HidP_Input = 0;
        public const Int16 HidP_Output = 1;
        public const Int16 HidP_Feature = 2;
        public const UInt32 HIDP_STATUS_NULL = 0x88610001;
        public const UInt32 LOCALE_SLANGUAGE = 0x00000002;

        /// <summary>
        /// SetupAPI size queries end with this error, and the required size is then in the out
        /// parameter.
        /// </summary>
        public const UInt32 ERROR_INSUFFICIENT_BUFFER = 122;

        /// <summary>
        /// Length of the report payload; together with ReportID, a marshaled TReport is 65 bytes.
        /// </summary>
        public const int DataBytesSize = 64;

        public const string cHidKeyboardClass = "Keyboard";
        public const string cHidMouseClass = "Mouse";
        public const string cHidNoClass = "HIDClass";

        [Flags]
        public enum ClassDevsFlags
        {
            DIGCF_DEFAULT = 0x00000001,
            DIGCF_PRESENT = 0x00000002,
            DIGCF_ALLCLASSES = 0x00000004,
            DIGCF_PROFILE = 0x00000008,
            DIGCF_DEVICEINTERFACE = 0x00000010
        }

        [StructLayout(LayoutKind.Sequential)]
        public class TSPDevInfoData
        {
            /// <summary>
            /// Must hold the native size before the call: 28 bytes in a 32-bit process (4 + 16 + 4
            /// + 4) and 32 in a 64-bit one, where the IntPtr is aligned to 8. Being a class, it is
            /// marshaled as a pointer to its fields.
            /// </summary>
            public int cbSize = Marshal.SizeOf(typeof(TSPDevInfoData));
            public Guid classGuid = Guid.Empty;
            public int devInst = 0;
            public IntPtr reserved = IntPtr.Zero;
        }

        [StructLayout(LayoutKind.Sequential)]
        public class TSPDeviceInterfaceData
        {
            /// <summary>
            /// Same rule and the same sizes as TSPDevInfoData.cbSize.
            /// </summary>
            public int cbSize = Marshal.SizeOf(typeof(TSPDeviceInterfaceData));
            public Guid interfaceClassGuid = Guid.Empty;
            public int flags = 0;
            public IntPtr reserved = IntPtr.Zero;
        }

        /// <summary>
        /// Stores full device name for input from HID device.
        /// </summary>
        public struct PSP_DEVICE_INTERFACE_DETAIL_DATA
        {
            public Int32 cbSize;
            /// <summary>
            /// The path is cut to fit 256 characters, including the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public String DevicePath;
        }

        /// <summary>
        /// Hal essentiell funktionalität. Dessa kan vi behöva någon dag i framtiden.
        /// 
        /// </summary>
        public enum RegPropertyType
        {
            SPDRP_DEVICEDESC = 0x00000000,
            SPDRP_HARDWAREID = 0x00000001,
            SPDRP_COMPATIBLEIDS = 0x00000002,
            SPDRP_UNUSED0 = 0x00000003,
            SPDRP_SERVICE = 0x00000004,
            SPDRP_UNUSED1 = 0x00000005,
            SPDRP_UNUSED2 = 0x00000006,
            SPDRP_CLASS = 0x00000007,
            SPDRP_CLASSGUID = 0x00000008,
            SPDRP_DRIVER = 0x00000009,
            SPDRP_CONFIGFLAGS = 0x0000000A,
            SPDRP_MFG = 0x0000000B,
            SPDRP_FRIENDLYNAME = 0x0000000C,
            SPDRP_LOCATION_INFORMATION = 0x0000000D,
            SPDRP_PHYSICAL_DEVICE_OBJECT_NAME = 0x0000000E,
            SPDRP_CAPABILITIES = 0x0000000F,
            SPDRP_UI_NUMBER = 0x00000010,
            SPDRP_UPPERFILTERS = 0x00000011,
            SPDRP_LOWERFILTERS = 0x00000012,
            SPDRP_BUSTYPEGUID = 0x00000013,
            SPDRP_LEGACYBUSTYPE = 0x00000014,
            SPDRP_BUSNUMBER = 0x00000015,
            SPDRP_ENUMERATOR_NAME = 0x00000016,
            SPDRP_SECURITY = 0x00000017,
            SPDRP_SECURITY_SDS = 0x00000018,
            SPDRP_DEVTYPE = 0x00000019,
            SPDRP_EXCLUSIVE = 0x0000001A,
            SPDRP_CHARACTERISTICS = 0x0000001B,
            SPDRP_ADDRESS = 0x0000001C,
            SPDRP_UI_NUMBER_DESC_FORMAT = 0x0000001E,
            SPDRP_MAXIMUM_PROPERTY = 0x0000001F
        }

        /// <summary>
        /// Stores HID attributes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct HIDD_ATTRIBUTES
        {
            /// <summary>
            /// Must be set to the size of this structure before HidD_GetAttributes, or the call
            /// fails.
            /// </summary>
            public Int32 Size;
            public VendorId VendorID;
            public ProductId ProductID;
            public Int16 VersionNumber;
        }

        /// <summary>
        /// Stores device capabilities.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct HIDP_CAPS
        {
            /// <summary>
            /// The native values are unsigned 16-bit. Stored as Int16, usages of 0x8000 and above
            /// read as negative; for example, 0xFF00 reads as -256.
            /// </summary>
            public Int16 Usage;
            public Int16 UsagePage;
            /// <summary>
            /// Report lengths include the report ID byte, so a 64-byte payload gives 65.
            /// </summary>
            public Int16 InputReportByteLength;
            public Int16 OutputReportByteLength;
            public Int16 FeatureReportByteLength;
            /// <summary>
            /// The 17 reserved words keep the following counters at their native offsets.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
            public Int16[] Reserved;
            public Int16 NumberLinkCollectionNodes;
            public Int16 NumberInputButtonCaps;
            public Int16 NumberInputValueCaps;
            public Int16 NumberInputDataIndices;
            public Int16 NumberOutputButtonCaps;
            public Int16 NumberOutputValueCaps;
            public Int16 NumberOutputDataIndices;
            public Int16 NumberFeatureButtonCaps;
            public Int16 NumberFeatureValueCaps;
            public Int16 NumberFeatureDataIndices;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct TReport
        {
            public byte ReportID;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = DataBytesSize)]
            public byte[] Bytes;

            /// <summary>
            /// TReport(true) allocates Bytes. default(TReport) and new TReport() leave it null, and
            /// the LED converters then throw on the first index.
            /// </summary>
            public TReport(bool initBytes)
            {
                // A struct constructor must assign every field; this zeroes ReportID and Bytes
                // before Bytes is set.
                this = new TReport();
                if (initBytes)
                    Bytes = new byte[DataBytesSize];
            }
        }

        [StructLayout(LayoutKind.Explicit)]
        public struct HIDP_DATA
        {
            [FieldOffset(0)]
            UInt16 DataIndex;
            [FieldOffset(2)]
            UInt16 Reserved;
            // This is the union
            [FieldOffset(4)]
            UInt32 RawValue;
            [FieldOffset(4)]
            bool On;
        }

        /// <summary>
        /// Stores data about an input or output report.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SPDeviceInterfaceDetailData
        {
            /// <summary>
            /// cbSize holds the size of the fixed header only, not of the whole buffer. The path
            /// runs past the one-element array, so the buffer must be as large as the required size
            /// that SetupDiGetDeviceInterfaceDetail reports.
            /// </summary>
            public Int32 cbSize;
            /// <summary>
            /// Needed so the marshaler knows how big a buffer to create.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = ANYSIZE_ARRAY)]
            public char[] devicePath;
        }

        /// <summary>
        /// The system keeps using this structure until the read or write completes, so it must stay
        /// at a fixed address, which is why SafeUnmanagedOverlapped keeps it in unmanaged memory.
        /// ReadFileEx and WriteFileEx ignore hEvent, leaving it free for caller data.
        /// </summary>
        public struct OVERLAPPED
        {
            /// <summary>
            /// Reserved for O/S use.
            /// </summary>
            public UIntPtr Internal;
            /// <summary>
            /// Reserved for O/S use.
            /// </summary>
            public UIntPtr InternalHigh;
            /// <summary>
            /// Stores length of the data to be transferred.
            /// </summary>
            public UInt32 Offset;
            /// <summary>
            /// Not needed for WIN XP.
            /// </summary>
            public UInt32 OffsetHigh;
            /// <summary>
            /// An event object for notification of completion of a transaction.
            /// </summary>
            public IntPtr hEvent;

        }

        /// <summary>
        /// The two bytes and Reserved span the native 32-bit bit-field word, which keeps
        /// UserContext at its native offset.
        /// </summary>
        public struct THIDPLinkCollectionNode
        {
            ushort LinkUsage;
            ushort LinkUsagePage;
            ushort Parent;
            ushort NumberOfChildren;
            ushort NextSibling;
            ushort FirstChild;
            byte CollectionType;
            byte IsAlias;
            ushort Reserved;
            IntPtr UserContext;
        };

        public enum TOpenExMode
        {
            omRead = 0,
            omWrite = 1
        }

        /// <summary>
        /// Describes the Plug&Play device
        /// string values are encoded in the ANSI code page of the system that the service runs on
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TPnPInfo
        {
            /// <summary>
            /// PnP device identifier
            /// </summary>
            public UInt32 DeviceID;
            /// <summary>
            /// OS defined access path to the device
            /// </summary>
            public string DevicePath;
            /// <summary>
            /// device capabilities. Legal values combination of
            /// Plug&Play constants  CM_Device_Capabilities_Xxx
            /// </summary>
            public UInt32 Capabilities;
            /// <summary>
            /// user-friendly description of device class 
            /// </summary>
            public string ClassDescr;
            /// <summary> device class` GUID </summary>
            public string ClassGUID;
            /// <summary>
            /// device's hardware Ids
            /// </summary>
            public string CompatibleIDs;
            /// <summary>
            /// device configuration flags
            /// a combination of Plug&Play constants CM_DEVCAP_Xxx
            /// </summary>
            public UInt32 ConfigFlags;
            /// <summary>
            /// device description
            /// </summary>
            public string DeviceDescr;
            /// <summary>
            /// GUID, that identifies the HKLM registry key, where installed driver holds its parameters
            /// </summary>
            public string Driver;
            /// <summary>
            /// devices' frinedly (display) name
            /// </summary>
            public string FriendlyName;
            /// <summary>
            /// device's hardware Id
            /// </summary>
            public string HardwareID;
            /// <summary>
            /// lower filter drivers for the device.
            /// </summary>
            public string LowerFilters;
            /// <summary>
            /// device manufacturer
            /// </summary>
            public string Mfg;
            /// <summary>
            /// upper filter drivers for the device.
            /// </summary>
            public string UpperFilters;
            /// <summary>
            /// devices' address on the bus connection it is attached to
            /// </summary>
            public string Address;
            /// <summary>
            /// number of bus, the device is attached to
            /// </summary>
            public UInt32 BusNumber;
            /// <summary>
            /// bus type, the device is attached to
            /// GUID of the bus type
            ///  </summary>
            public string BusType;
            /// <summary>
            /// combination of Plug&Play FILE_XXX constants meaning device's characteristics
            /// FILE_REMOVABLE_MEDIA = $00000001; FILE_READ_ONLY_DEVICE  = $00000002;
            /// FILE_FLOPPY_DISKETTE = $00000004; FILE_WRITE_ONCE_MEDIA = $00000008;
            /// </summary>
            public string Characteristics;
            /// <summary>
            ///  device type -
            ///  a combination of Plug&Play constants FILE_DEVICE_XXXX
            /// </summary>
            public string DevType;
            /// <summary>
            /// enumerator name
            /// </summary>
            public string EnumeratorName;
            /// <summary>
            ///  true if device is exclusively opened
            /// </summary>
            public UInt32 Exclusive;
            /// <summary>
            /// legacy bus type for bus, that device is attached to.
            /// </summary>
            public string LegacyBusType;
            /// <summary>
            /// some device information
            /// </summary>
            public string LocationInfo;
            /// <summary>
            /// inernal physical device object name
            /// </summary>
            public string PhysDevObjName;
            /// <summary>
            /// device security descriptor
            /// It is in string format
            /// </summary>
            public string Security;
            /// <summary>
            /// device's service
            /// </summary>
            public string Service;
            /// <summary>
            /// numeric value meaningful to user; in some cases it is possible to specify its printing form
            /// </summary>
            public UInt32 UINumber;
            /// <summary>
            /// format string by which to print the contents of the UINumber property. It can be NULL.
            /// </summary>
            public string UINumberFormat;
        }

        public static bool HidD_FreePreparsedData(
            ref IntPtr PreparsedData)
        {
            return HidD_FreePreparsedDataNative(PreparsedData);
        }

        [DllImport("hid.dll", EntryPoint = "HidD_FreePreparsedData", SetLastError = true)]
        private static extern bool HidD_FreePreparsedDataNative(
            IntPtr PreparsedData);

        /// <summary>
        /// Returns the native BOOLEAN widened to Int32, where nonzero means success.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        public static extern Int32 HidD_GetAttributes(
            SafeFileHandle HidDeviceObject,
            ref HIDD_ATTRIBUTES Attributes);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern void HidD_GetHidGuid(
            ref Guid HidGuid);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetNumInputBuffers(
            SafeFileHandle HidDeviceObject,
            ref UInt32 NumberBuffers);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetPreparsedData(
            SafeFileHandle HidDeviceObject,
            ref IntPtr PreparsedData);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_SetNumInputBuffers(
            SafeFileHandle HidDeviceObject,
            UInt32 NumberBuffers);

        /// <summary>
        /// Returns an NTSTATUS. HIDP_STATUS_SUCCESS is 0x00110000, not zero, so compare against it.
        /// PreparsedData must come from HidD_GetPreparsedData.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        public static extern Int32 HidP_GetCaps(
            IntPtr PreparsedData,
            ref HIDP_CAPS Capabilities);

        /// <summary>
        /// BufferLength is in bytes, and the string comes back as UTF-16 in the LocalAlloc-ed
        /// buffer.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetIndexedString(
            SafeFileHandle HidDeviceObject,
            UInt32 StringIndex,
            SafeLocalAllocMemoryHandle Buffer,
            UInt32 BufferLength);

        /// <summary>
        /// Same buffer rules as HidD_GetIndexedString.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetManufacturerString(
            SafeFileHandle HidDeviceObject,
            SafeLocalAllocMemoryHandle Buffer,
            UInt32 BufferLength);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetProductString(
            SafeFileHandle HidDeviceObject,
            SafeLocalAllocMemoryHandle Buffer,
            UInt32 BufferLength);

        [DllImport("hid.dll", SetLastError = true)]
        public static extern bool HidD_GetPhysicalDescriptor(
            SafeFileHandle HidDeviceObject,
            ref UInt16[] PhysicalDescriptor,
            UInt32 DescriptorLength);

        /// <summary>
        /// LinkCollectionNodesLength is an in/out count of nodes. The buffer here holds one node,
        /// so the count passed in must not exceed 1.
        /// </summary>
        [DllImport("hid.dll", SetLastError = true)]
        public static extern uint HidP_GetLinkCollectionNodes(out THIDPLinkCollectionNode LinkCollectionNodes,
            ref uint LinkCollectionNodesLength, IntPtr PreparsedData);

        /// <summary>
        /// Returns -1 on failure, which the handle treats as invalid, so check IsInvalid rather
        /// than testing for null. DIGCF_PRESENT | DIGCF_DEVICEINTERFACE limits the set to attached
        /// devices that expose the interface class.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true)]
        public extern static SafeDeviceInformationSetHandle SetupDiGetClassDevs(
          ref Guid lpGuid,
          IntPtr Enumerator,
          IntPtr hwndParent,
          ClassDevsFlags Flags);

        /// <summary>
        /// Call with MemberIndex 0, 1, 2, ... until it returns false with ERROR_NO_MORE_ITEMS
        /// (259).
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true)]
        public extern static bool SetupDiEnumDeviceInterfaces(
          SafeDeviceInformationSetHandle DeviceInfoSet,
          IntPtr DeviceInfoData,
          ref Guid lpHidGuid,
          Int32 MemberIndex,
          TSPDeviceInterfaceData lpDeviceInterfaceData);

        /// <summary>
        /// Called twice. The first call, with an empty handle and size 0, fails with
        /// ERROR_INSUFFICIENT_BUFFER (122) and sets requiredSize; the second passes a buffer of
        /// that size. DevInfoData may be null when it is not needed.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true)]
        public extern static bool SetupDiGetDeviceInterfaceDetail
          (SafeDeviceInformationSetHandle DeviceInfoSet,
          TSPDeviceInterfaceData lpDeviceInterfaceData,
          SafeUnmanagedPSPDeviceInterfaceDetailData aPtr,
          UInt32 detailSize, ref UInt32 requiredSize,
          TSPDevInfoData DevInfoData);

        /// <summary>
        /// Uses the same two-call sizing. PropertyRegDataType tells whether the buffer holds
        /// REG_SZ, REG_MULTI_SZ or another type.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true)]
        public extern static bool SetupDiGetDeviceRegistryProperty(
          SafeDeviceInformationSetHandle DeviceInfoSet,
          TSPDevInfoData DeviceInfoData,
          Int32 Property,
          out UInt32 PropertyRegDataType,
          SafeLocalAllocMemoryHandle PropertyBuffer,
          Int32 PropertyBufferSize,
          out Int32 RequiredSize);

        /// <summary>
        /// Takes a raw IntPtr so that SafeDeviceInformationSetHandle.ReleaseHandle can pass its own
        /// handle.
        /// </summary>
        [DllImport("setupapi.dll", SetLastError = true)]
        public extern static bool SetupDiDestroyDeviceInfoList(IntPtr DeviceInfoSet);

        /// <summary>
        /// Cancels only the I/O that the calling thread started on this handle.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "CancelIo", SetLastError = true)]
        public static extern bool CancelIO(SafeFileHandle hFile);

        /// <summary>
        /// Unlike CancelIo, this also cancels requests issued by other threads.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public extern static bool CancelIoEx(
          SafeFileHandle hFile,
          SafeUnmanagedOverlapped lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        public extern static bool WaitForSingleObject(
          Int32 hHandle,
          UInt32 dwMilliseconds);

        /// <summary>
        /// CharSet.Auto selects CreateFileW. A failure returns an invalid SafeFileHandle (-1)
        /// rather than null; read the error with Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        public extern static SafeFileHandle CreateFile(
          string lpFileName,
          UInt32 dwDesiredAccess,
          UInt32 dwShareMode,
          IntPtr SecurityAttributes,
          UInt32 dwCreationDisposition,
          UInt32 dwFlagsAndAttributes,
          IntPtr hTemplateFile);

        /// <summary>
        /// The completion routine runs only when the issuing thread enters an alertable wait such
        /// as SleepEx(…, true). The buffer, the OVERLAPPED handle and the delegate must all stay
        /// referenced until then; otherwise the GC can free the memory or collect the delegate
        /// while the system still uses them.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool ReadFileEx(
          SafeFileHandle hFile,
          IntPtr lpBuffer,
          UInt32 nNumberOfBytesToRead,
          SafeUnmanagedOverlapped lpOverlapped,
          WriteFileCompletionDelegate lpCompletionRoutine);

        /// <summary>
        /// Reads straight into the handle's block, so nNumberOfBytesToRead must not exceed the 65
        /// bytes it holds; it usually equals the input report length from HIDP_CAPS.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool ReadFileEx(
          SafeFileHandle hFile,
          SafeUnmanagedTReport lpBuffer,
          UInt32 nNumberOfBytesToRead,
          SafeUnmanagedOverlapped lpOverlapped,
          WriteFileCompletionDelegate lpCompletionRoutine);

        /// <summary>
        /// Same lifetime rules as ReadFileEx. The written length should equal the output report
        /// length, including the report ID.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool WriteFileEx(
          SafeFileHandle hFile,
          IntPtr lpBuffer,
          UInt32 nNumberOfBytesToWrite,
          SafeUnmanagedOverlapped lpOverlapped,
          WriteFileCompletionDelegate lpCompletionRoutine);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool WriteFileEx(
          SafeFileHandle hFile,
          SafeUnmanagedTReport lpBuffer,
          UInt32 nNumberOfBytesToWrite,
          SafeUnmanagedOverlapped lpOverlapped,
          WriteFileCompletionDelegate lpCompletionRoutine);

        /// <summary>
        /// cchData counts characters. With 0, the call returns the required length including the
        /// terminator; a return of 0 means failure.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int GetLocaleInfo(UInt32 Locale, UInt32 LCType, SafeLocalAllocMemoryHandle lpLCData, int cchData);

        /// <summary>
        /// Returns WAIT_IO_COMPLETION (0xC0) when bAlertable is true and a completion routine ran,
        /// and 0 once the time is up otherwise.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern uint SleepEx(
          uint dwMilliseconds,
          bool bAlertable);

        /// <summary>
        /// Keeps OVERLAPPED in unmanaged memory so that its address stays fixed during an
        /// overlapped call.
        /// </summary>
        public class SafeUnmanagedOverlapped : SafeUnmanagedMemoryHandle<OVERLAPPED>
        {
            /// <summary>
            /// Static Accessor for a zero SafeHandle typed as OVERLAPPED. Instance methods on this object that would return the string
            /// form of the handle are guaranteed to return null instead.
            /// </summary>
            new public static SafeUnmanagedOverlapped Zero
            {
                // Allocates no memory; the handle is 0 and invalid.
                get { return new SafeUnmanagedOverlapped(); }
            }

            /// <summary>
            /// This constructor is required for marshalling.
            /// </summary>
            protected SafeUnmanagedOverlapped() { }

            /// <summary>
            /// Allocates exactly SizeOf(OVERLAPPED) and copies the structure in.
            /// </summary>
            public SafeUnmanagedOverlapped(OVERLAPPED structure) : base(structure) { }

            public SafeUnmanagedOverlapped(IntPtr preexistingLocalAllocHandle, bool ownsHandle, bool containsData = true) :
                base(preexistingLocalAllocHandle, ownsHandle, containsData)
            { }
        }

        public class SafeUnmanagedTReport : SafeUnmanagedMemoryHandle<TReport>
        {
            /// <summary>
            /// Static Accessor for a zero SafeHandle typed as TReport. Instance methods on this object that would return the string
            /// form of the handle are guaranteed to return null instead.
            /// </summary>
            new public static SafeUnmanagedTReport Zero
            {
                get { return new SafeUnmanagedTReport(); }
            }

            /// <summary>
            /// This constructor is required for marshalling.
            /// </summary>
            protected SafeUnmanagedTReport() : base() { }

            /// <summary>
            /// Allocates the 65-byte marshaled TReport and copies the structure in.
            /// </summary>
            public SafeUnmanagedTReport(TReport structure) : base(structure) { }

            public SafeUnmanagedTReport(IntPtr preexistingLocalAllocHandle, bool ownsHandle, bool containsData = true) :
                base(preexistingLocalAllocHandle, ownsHandle, containsData)
            { }
        }

        public class SafeUnmanagedPSPDeviceInterfaceDetailData : SafeUnmanagedMemoryHandle<SPDeviceInterfaceDetailData>
        {
            /// <summary>
            /// Static Accessor for a zero SafeHandle typed as OVERLAPPED. Instance methods on this object that would return the string
            /// form of the handle are guaranteed to return null instead.
            /// </summary>
            new public static SafeUnmanagedPSPDeviceInterfaceDetailData Zero
            {
                get { return new SafeUnmanagedPSPDeviceInterfaceDetailData(); }
            }

            /// <summary>
            /// This constructor is required for marshalling.
            /// </summary>
            protected SafeUnmanagedPSPDeviceInterfaceDetailData() { }

            /// <summary>
            /// Allocates only the fixed part plus one character. A longer path takes a block sized
            /// from the reported required size, passed through the IntPtr constructor.
            /// </summary>
            public SafeUnmanagedPSPDeviceInterfaceDetailData(SPDeviceInterfaceDetailData structure) : base(structure) { }

            public SafeUnmanagedPSPDeviceInterfaceDetailData(IntPtr preexistingLocalAllocHandle, bool ownsHandle, bool containsData = true) :
                base(preexistingLocalAllocHandle, ownsHandle, containsData)
            { }
        }

    }

    /// <summary>
    /// Managed memory object for handling unmanaged memory released on calls to the SetupAPI, like SetupAPIDiGetClassDevs.
    /// </summary>
    public class SafeDeviceInformationSetHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// Used by P/Invoke to wrap the handle that SetupDiGetClassDevs returns.
        /// </summary>
        private SafeDeviceInformationSetHandle() : base(true) { }

        public SafeDeviceInformationSetHandle(IntPtr preexistingHandle, bool ownsHandle) : base(ownsHandle) {
            SetHandle(preexistingHandle);
        }

        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.MayFail)]
        [PrePrepareMethod]
        protected override bool ReleaseHandle() {
            // Only called for handles other than 0 and -1, so a failed SetupDiGetClassDevs is
            // never destroyed here.
            return hid.SetupDiDestroyDeviceInfoList(this.handle);
        }
    }
}
