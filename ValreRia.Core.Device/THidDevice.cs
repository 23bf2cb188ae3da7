/*
 * Wraps one HID device path from Plug and Play enumeration. It keeps a plain handle for HidD_
 * calls and separate overlapped read and write handles for asynchronous report I/O. The
 * constructor opens the device once to read its attributes, capabilities, strings, physical
 * descriptor and link collections, then closes that handle again. Afterwards OpenFile and
 * OpenFileEx reopen handles on demand, but only while the device is plugged in and either checked
 * out or enumerated. ReadFileEx and WriteFileEx call OpenFileEx before every transfer, and Dispose
 * closes all handles and removes the device from its controller's list.
 */
namespace ValreRia.Core.Device
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.IO;
    using System.Linq;
    using System.Runtime.ExceptionServices;
    using System.Runtime.InteropServices;
    using Microsoft.Win32.SafeHandles;
    
    /// <summary>
    /// One device instance owned by a THidDeviceController; it holds the device's cached descriptor
    /// data plus up to three lazily reopened handles.
    /// </summary>
    internal class THidDevice : IDisposable
    {
        /// <summary>
        /// Set true in the constructor and cleared by DoUnplug; while false, IsAccessible fails, so
        /// no Open call will create a new handle.
        /// </summary>
        private bool FIsPluggedIn;

        /// <summary>
        /// Public so the controller side can set it; together with FIsEnumerated it decides whether
        /// handles may be opened.
        /// </summary>
        public bool FIsCheckedOut;

        private bool FIsEnumerated;

        /// <summary>
        /// Handle for the HidD_ calls; CloseFile sets it to null so the null check in OpenFile
        /// triggers a reopen.
        /// </summary>
        private SafeFileHandle FHidFileHandle;

        /// <summary>
        /// Overlapped handle opened by OpenFileEx in read mode; ReadFileEx issues its reads on it.
        /// </summary>
        private SafeFileHandle FHidOverlappedRead;

        /// <summary>
        /// Overlapped handle opened by OpenFileEx in write mode; WriteFileEx and
        /// OverlappedWriteStream both use it.
        /// </summary>
        private SafeFileHandle FHidOverlappedWrite;

        /// <summary>
        /// Backing fields for FOvlRead and FOvlWrite; Dispose reads these directly so it never
        /// allocates an OVERLAPPED just to dispose it.
        /// </summary>
        private hid.SafeUnmanagedOverlapped _FOvlRead;

        private hid.SafeUnmanagedOverlapped _FOvlWrite;

        /// <summary>
        /// Async FileStream over FHidOverlappedWrite, recreated whenever OpenFileEx opens a fresh
        /// write handle, with a buffer the size of Caps.OutputReportByteLength.
        /// </summary>
        public FileStream OverlappedWriteStream { get; private set; }

        private hid.HIDD_ATTRIBUTES FAttributes;

        private hid.HIDP_CAPS FCaps;

        public hid.TPnPInfo FPnPInfo;

        private string FVendorName;

        private string FProductName;

        /// <summary>
        /// Holds the words from the constructor's probe loop; stays empty when no probe succeeds.
        /// </summary>
        private ushort[] FPhysicalDescriptor;

        /// <summary>
        /// Names returned by GetLocaleInfo for the device's language IDs, in the order the device
        /// reports them.
        /// </summary>
        private List<string> FLanguageStrings;

        /// <summary>
        /// Count read back from the driver after opening or setting, not the value requested;
        /// CloseFile resets it to zero.
        /// </summary>
        private uint FNumInputBuffers;

        /// <summary>
        /// Input buffer count of the overlapped read handle, read back from the driver; CloseFileEx
        /// in read mode resets it to zero.
        /// </summary>
        private uint FNumOverlappedBuffers;

        private hid.THIDPLinkCollectionNode[] FLinkCollection;

        /// <summary>
        /// Controller whose FList holds this device; Dispose searches that list by reference and
        /// removes this instance.
        /// </summary>
        public THidDeviceController FMyController;

        /// <summary>
        /// Created on first use and then reused for every read, so all reads on this device share
        /// one OVERLAPPED block.
        /// </summary>
        private hid.SafeUnmanagedOverlapped FOvlRead => _FOvlRead ?? (_FOvlRead = new hid.SafeUnmanagedOverlapped(new hid.OVERLAPPED()));

        private hid.SafeUnmanagedOverlapped FOvlWrite => _FOvlWrite ?? (_FOvlWrite = new hid.SafeUnmanagedOverlapped(new hid.OVERLAPPED()));

        private bool isDisposed;

        public bool TracingEnabled;

        #region Tracing Helpers
        /// <summary>
        /// Formats the native function pointer that marshaling produces for the delegate, padded to
        /// two hex digits per pointer byte, for example 16 digits in a 64-bit process.
        /// </summary>
        internal static string DelegateToString<TDelegate>(TDelegate d, string prefix = "0x")
        {
            if (((object)d) is null)
            {
                return "<null>";
            }

            return prefix + Marshal.GetFunctionPointerForDelegate(d).ToString("X" + (IntPtr.Size * 2));
        }

        /// <summary>
        /// Prints Internal both in decimal and in hex, InternalHigh in decimal, and the 64-bit
        /// offset built as OffsetHigh shifted left 32 bits OR Offset, so OffsetHigh 1 with Offset 0
        /// prints 4294967296.
        /// </summary>
        internal static string OverlappedToString(hid.OVERLAPPED ovl)
        {
            return "{Internal=" + ovl.Internal.ToString() + "(0x" + ((UIntPtr)ovl.Internal).ToUInt64().ToString("X" + IntPtr.Size) + ") InternalHigh=" + ((UIntPtr)ovl.InternalHigh).ToUInt64().ToString() + " Offset(high+low)=" + (((ulong)ovl.OffsetHigh << 32) | (ulong)ovl.Offset).ToString() + " hEvent=0x" + ovl.hEvent.ToString("X" + (IntPtr.Size * 2)) + "}";
        }

#pragma warning disable RCS1047 // Non-asynchronous method name should not end with 'Async'.
        /// <summary>
        /// Copies a TReport structure out of unmanaged memory at Buffer and formats the whole
        /// report.
        /// </summary>
        internal static string TReportToString(IntPtr Buffer)
#pragma warning restore RCS1047 // Non-asynchronous method name should not end with 'Async'.
        {
            return TReportToString((hid.TReport)Marshal.PtrToStructure(Buffer, typeof(hid.TReport)));
        }

#pragma warning disable RCS1047 // Non-asynchronous method name should not end with 'Async'.
        /// <summary>
        /// Same as above, but limits the output to reportLength, which counts the report ID byte.
        /// </summary>
        internal static string TReportToString(IntPtr Buffer, int reportLength)
#pragma warning restore RCS1047 // Non-asynchronous method name should not end with 'Async'.
        {
            return TReportToString((hid.TReport)Marshal.PtrToStructure(Buffer, typeof(hid.TReport)), reportLength);
        }

        /// <summary>
        /// Passes Bytes.Length + 1 because the length used below counts the report ID, so every
        /// data byte is printed.
        /// </summary>
        internal static string TReportToString(hid.TReport report)
        {
            return TReportToString(report, report.Bytes.Length + 1);
        }

        /// <summary>
        /// reportLength includes the ID byte, so one is subtracted and the result is clamped at
        /// zero. Data bytes are printed as hex with a dot after each group of four. Example:
        /// reportLength 6 prints five bytes as "01020304.05". The check on sb.Length % 9 == 8 fires
        /// once eight hex characters follow the last dot.
        /// </summary>
        internal static string TReportToString(hid.TReport report, int reportLength)
        {
            if ((reportLength = reportLength - 1) < 0)
            {
                reportLength = 0;
            }

            return "ID#" + report.ReportID.ToString("X2") + " " + report.Bytes.Take(reportLength).Aggregate(new StringBuilder((reportLength * 2) + (reportLength / 8)), (StringBuilder sb, byte b) => { if ((sb.Length % 9) == 8) sb.Append('.'); return sb.Append(b.ToString("X2")); }, (sb => sb.ToString()));
        }

        /// <summary>
        /// Returns just the handle text when the handle is invalid, ":&lt;no data&gt;" when it
        /// holds no structure, and otherwise the decoded OVERLAPPED fields.
        /// </summary>
        internal static string SafeOverlappedToString(hid.SafeUnmanagedOverlapped handle)
        {
            if (handle is null)
            {
                return "<null>";
            }

            return SafeHandleToString(handle) + (handle.IsInvalid ? "" : (handle.ContainsData ? ":" + OverlappedToString(handle.Value) : ":<no data>"));
        }

        /// <summary>
        /// Formats the whole report held by the handle; the two-argument overload below limits it
        /// to a given length.
        /// </summary>
        internal static string SafeTReportToString(hid.SafeUnmanagedTReport handle)
        {
            if (handle is null)
            {
                return "<null>";
            }

            return SafeHandleToString(handle) + (handle.IsInvalid ? "" : (handle.ContainsData ? TReportToString(handle.Value) : ": <no data>"));
        }

        internal static string SafeTReportToString(hid.SafeUnmanagedTReport handle, int reportLength)
        {
            if (handle is null)
            {
                return "<null>";
            }

            return SafeHandleToString(handle) + (handle.IsInvalid ? "" : (handle.ContainsData ? ": " + TReportToString(handle.Value, reportLength) : ": <no data>"));
        }

#pragma warning disable RCS1047 // Non-asynchronous method name should not end with 'Async'.
        /// <summary>
        /// An invalid handle is shown as "invalid(" plus its decimal value, for example
        /// "invalid(-1)". Otherwise it is shown as zero-padded hex, prefixed with "closed:" when
        /// the SafeHandle is already closed.
        /// </summary>
        internal static string SafeHandleToString(SafeHandle handle)
#pragma warning restore RCS1047 // Non-asynchronous method name should not end with 'Async'.
        {
            return
                handle is null ? "<null>"
                    : (handle.IsClosed ? "closed:" : "") +
                         (handle.IsInvalid ? "invalid(" + handle.DangerousGetHandle().ToString() + ")" : "0x" + handle.DangerousGetHandle().ToString("X" + (IntPtr.Size * 2)));
        }

        #endregion
        /// <summary>
        /// Probes the device once. It opens a handle, reads attributes, capabilities, language
        /// names, vendor and product strings, the physical descriptor and the link collection
        /// nodes, then closes the handle. Any exception during the probe is swallowed, so fields
        /// not yet filled keep the empty defaults set at the top.
        /// </summary>
        public THidDevice(hid.TPnPInfo PnPInfo, THidDeviceController Controller)
        {
            int m;
            uint maxLinkCollections;
            char[] strTemp = new char[253];
            short[] langIDs = new short[253];
            FPnPInfo = PnPInfo;
            FMyController = Controller;
            FIsPluggedIn = true;
            FIsCheckedOut = false;
            FIsEnumerated = false;
            FVendorName = "";
            FProductName = "";
            FPhysicalDescriptor = new ushort[0];
            FLanguageStrings = new List<string>();
            FNumInputBuffers = 0U;
            FNumOverlappedBuffers = 0U;
            FLinkCollection = new hid.THIDPLinkCollectionNode[0];
            // Tries the requested access first; if that fails, it retries with zero access so
            // attribute and string queries can still work on a device that refuses data access.
            FHidFileHandle = hid.CreateFile(FPnPInfo.DevicePath, 3221225472U, 3U, IntPtr.Zero, 3U, 0U, IntPtr.Zero);
            if (HidFileHandle.IsInvalid)
            {
                FHidFileHandle = hid.CreateFile(FPnPInfo.DevicePath, 0U, 3U, IntPtr.Zero, 3U, 0U, IntPtr.Zero);
            }
            try
            {
                if (!HidFileHandle.IsInvalid)
                {
                    IntPtr intPtr = IntPtr.Zero;
                    // HidD_GetAttributes expects the structure's Size field to be filled in before
                    // the call.
                    FAttributes.Size = Marshal.SizeOf(FAttributes);
                    hid.HidD_GetPreparsedData(HidFileHandle, ref intPtr);
                    try
                    {
                        hid.HidD_GetAttributes(HidFileHandle, ref FAttributes);
                        // A failed capability read throws so that the rest of the probe is
                        // skipped. The finally block still frees the preparsed data, and the outer
                        // catch absorbs the exception.
                        if (!HidP_GetCapsHelperProc(intPtr, ref FCaps))
                        {
                            throw new Exception();
                        }
                        // Every slot starts as -1, so entries the device does not overwrite hold a
                        // value that is meant to stop the GetLocaleInfo loop below.
                        for (int i = 0; i < langIDs.Length; i++)
                        {
                            langIDs[i] = unchecked((short)-1);
                        }
                        // Fetches indexed string 0 into a buffer of 253 16-bit values and copies
                        // it into langIDs only when the call succeeds.
                        using (SafeLocalAllocMemoryHandle handle1 = new SafeLocalAllocMemoryHandle(Marshal.AllocHGlobal(langIDs.Length * 2), true))
                        {
                            if (hid.HidD_GetIndexedString(HidFileHandle, 0U, handle1, (uint)(langIDs.Length * 2)))
                            {
                                Marshal.Copy(handle1.DangerousGetHandle(), langIDs, 0, langIDs.Length);
                            }
                        }
                        using (SafeLocalAllocMemoryHandle handle2 = new SafeLocalAllocMemoryHandle(Marshal.AllocHGlobal(strTemp.Length), true))
                        {
                            // Looks up a name for each ID in order and stops at the first one
                            // GetLocaleInfo rejects, so at most 253 names are collected.
                            for (m = 0; m < 253; m++)
                            {
                                if (hid.GetLocaleInfo((ushort)langIDs[m], 2U, handle2, strTemp.Length) == 0)
                                {
                                    break;
                                }
                                string temp = Marshal.PtrToStringAnsi(handle2.DangerousGetHandle());
                                FLanguageStrings.Add(temp);
                            }
                            // The same 253-byte buffer is reused for the manufacturer and product
                            // strings; each field changes only when its call succeeds.
                            if (hid.HidD_GetManufacturerString(HidFileHandle, handle2, (uint)strTemp.Length))
                            {
                                FVendorName = Marshal.PtrToStringAuto(handle2.DangerousGetHandle());
                            }
                            if (hid.HidD_GetProductString(HidFileHandle, handle2, (uint)strTemp.Length))
                            {
                                FProductName = Marshal.PtrToStringAuto(handle2.DangerousGetHandle());
                            }
                        }
                        // Calls HidD_GetPhysicalDescriptor with a byte length of m*2 that grows by
                        // one word after each failure. The loop keeps going only while the last
                        // error is 122 and m is at most 2048; any other error, or running past the
                        // limit, resets m to zero. Example: if the call first succeeds at m = 3,
                        // the first three words of temp2 are kept.
                        m = 0;
                        ushort[] temp2 = new ushort[2048];
                        while (!hid.HidD_GetPhysicalDescriptor(HidFileHandle, ref temp2, (uint)(m * 2)))
                        {
                            m++;
                            int lastError = Marshal.GetLastWin32Error();
                            if (m > 2048 || lastError != 122)
                            {
                                m = 0;
                                break;
                            }
                        }
                        FPhysicalDescriptor = new ushort[m];
                        for (int j = 0; j < m; j++)
                        {
                            FPhysicalDescriptor[j] = temp2[j];
                        }
                        // The array is sized from the capability count, and the API receives the
                        // first element as the start of that array, with the count passed by
                        // reference.
                        maxLinkCollections = (uint)FCaps.NumberLinkCollectionNodes;
                        FLinkCollection = new hid.THIDPLinkCollectionNode[(int)maxLinkCollections];
                        hid.HidP_GetLinkCollectionNodes(out FLinkCollection[0], ref maxLinkCollections, intPtr);
                    }
                    finally
                    {
                        // Runs even if a step above throws, so the preparsed data is always
                        // released once it has been requested.
                        hid.HidD_FreePreparsedData(ref intPtr);
                    }
                }
            }
            catch
            {
            }
            // The probe handle is always closed, so a new device holds no open handle until
            // OpenFile or OpenFileEx is called.
            CloseFile();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With disposing true, this closes all three handles, unlinks the device from its
        /// controller and disposes any OVERLAPPED blocks that were created. isDisposed is set in
        /// both cases, so a second call does nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (isDisposed)
                return;

            if (disposing)
            {
                if (TracingEnabled && Logging.Log(Logging.Level.Tracing, Logging.Topic.HIDDevice))
                {
                    Logging.Log("THidDevice.Dispose: Closing HidFileHandle=" + SafeHandleToString(HidFileHandle) + ", HidOverlappedRead=" + SafeHandleToString(HidOverlappedRead) + ", and HidOverlappedWrite=" + SafeHandleToString(HidOverlappedWrite));
                }

                CloseFile();
                CloseFileEx(hid.TOpenExMode.omRead);
                CloseFileEx(hid.TOpenExMode.omWrite);
                if (TracingEnabled && Logging.Log(Logging.Level.DetailedTracing, Logging.Topic.HIDDevice))
                {
                    Logging.Log("THidDevice.Dispose: File handles closed");
                }

                // Only the first entry that is this exact instance is removed, and the
                // controller's unplugged-device counter is decremented along with it.
                if (FMyController != null)
                {
                    for (int i = 0; i < FMyController.FList.Count; i++)
                    {
                        if (ReferenceEquals(FMyController.FList[i], this))
                        {
                            FMyController.FList.RemoveAt(i);
                            FMyController.FNumUnpluggedDevices--;
                            break;
                        }
                    }
                }

                if (TracingEnabled && Logging.Log(Logging.Level.DetailedTracing, Logging.Topic.HIDDevice))
                {
                    Logging.Log("THidDevice.Dispose: Disposing Overlappeds");
                }

                // Uses the backing fields rather than FOvlRead and FOvlWrite, because those
                // properties would create a new block just to dispose it.
                _FOvlRead?.Dispose();
                _FOvlWrite?.Dispose();

                if (TracingEnabled && Logging.Log(Logging.Level.DetailedTracing, Logging.Topic.HIDDevice))
                {
                    Logging.Log("THidDevice.Dispose: End");
                }
            }

            isDisposed = true;
        }

        /// <summary>
        /// The attribute lets this catch block handle corrupted-state exceptions such as access
        /// violations from native code, so a bad preparsed-data pointer gives false instead of
        /// ending the process.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public bool HidP_GetCapsHelperProc(IntPtr FPreparsedData, ref hid.HIDP_CAPS FCaps)
        {
            bool result = true;
            try
            {
                hid.HidP_GetCaps(FPreparsedData, ref FCaps);
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Handles may be opened only while the device is plugged in and is either checked out or
        /// enumerated.
        /// </summary>
        private bool IsAccessible()
        {
            return IsPluggedIn && (IsCheckedOut || FIsEnumerated);
        }

        /// <summary>
        /// Closes all three handles and then clears FIsPluggedIn, so IsAccessible fails afterwards
        /// and no Open call reopens them.
        /// </summary>
        public void DoUnplug()
        {
            CloseFile();
            CloseFileEx(hid.TOpenExMode.omRead);
            CloseFileEx(hid.TOpenExMode.omWrite);
            FIsPluggedIn = false;
        }

        /// <summary>
        /// Does nothing if the value matches the current count or the handle can't be opened.
        /// Otherwise it sets the count and reads back what the driver kept, so NumInputBuffers may
        /// differ from the value asked for.
        /// </summary>
        private void SetNumInputBuffers(uint Num)
        {
            if (Num != FNumInputBuffers && OpenFile())
            {
                hid.HidD_SetNumInputBuffers(HidFileHandle, Num);
                hid.HidD_GetNumInputBuffers(HidFileHandle, ref FNumInputBuffers);
            }
        }

        /// <summary>
        /// Same pattern as SetNumInputBuffers, but applied to the overlapped read handle, which
        /// OpenFileEx opens if needed.
        /// </summary>
        private void SetNumOverlappedBuffers(uint Num)
        {
            if (Num != FNumOverlappedBuffers && OpenFileEx(hid.TOpenExMode.omRead))
            {
                hid.HidD_SetNumInputBuffers(HidOverlappedRead, Num);
                hid.HidD_GetNumInputBuffers(HidOverlappedRead, ref FNumOverlappedBuffers);
            }
        }

        /// <summary>
        /// Besides closing the handle, this zeroes FNumInputBuffers, so a later OpenFile keeps the
        /// driver's default count instead of reapplying the earlier one.
        /// </summary>
        public void CloseFile()
        {
            HidFileHandle?.Close();

            FNumInputBuffers = 0U;
            FHidFileHandle = null;
        }

        /// <summary>
        /// Any mode other than omRead is handled as write. The read branch zeroes
        /// FNumOverlappedBuffers even when no handle was open.
        /// </summary>
        public void CloseFileEx(hid.TOpenExMode Mode)
        {
            if (Mode == hid.TOpenExMode.omRead)
            {
                if (!(HidOverlappedRead is null))
                {
                    if (TracingEnabled && Logging.Log(Logging.Level.Tracing, Logging.Topic.HIDDevice))
                    {
                        Logging.Log("THidDevice.CloseFileEx: Closing HidOverlappedRead: " + SafeHandleToString(HidOverlappedRead));
                    }

                    HidOverlappedRead.Close();
                    FHidOverlappedRead = null;
                    if (TracingEnabled && Logging.Log(Logging.Level.DetailedTracing, Logging.Topic.HIDDevice))
                    {
                        Logging.Log("THidDevice.CloseFileEx: FHidOverlappedRead closed and set to <null>");
                    }
                }
                FNumOverlappedBuffers = 0U;

            }
            else
            {
                if (!(HidOverlappedWrite is null))
                {
                    if (TracingEnabled && Logging.Log(Logging.Level.Tracing, Logging.Topic.HIDDevice))
                    {
                        Logging.Log("THidDevice.CloseFileEx: Closing HidOverlappedWrite: " + SafeHandleToString(HidOverlappedWrite));
                    }

                    HidOverlappedWrite.Close();
                    FHidOverlappedWrite = null;
                    if (TracingEnabled && Logging.Log(Logging.Level.DetailedTracing, Logging.Topic.HIDDevice))
                    {
                        Logging.Log("THidDevice.CloseFileEx: FHidOverlappedWrite closed and set to <null>");
                    }
                }
            }
        }

        /// <summary>
        /// Reopens the handle only when it is missing, invalid or closed, and only while the device
        /// is accessible. The result reflects the current handle, so a handle that is already open
        /// still reports true even if the device is no longer accessible.
        /// </summary>
        public bool OpenFile()
        {
            if (IsAccessible())
            {
                if ((HidFileHandle is null) || HidFileHandle.IsInvalid || HidFileHandle.IsClosed)
                {
                    // Same access fallback as the constructor: first the requested access, then
                    // zero access.
                    FHidFileHandle = hid.CreateFile(FPnPInfo.DevicePath, 3221225472U, 3U, IntPtr.Zero, 3U, 0U, IntPtr.Zero);
                    if (HidFileHandle.IsInvalid)
                    {
                        FHidFileHandle = hid.CreateFile(FPnPInfo.DevicePath, 0U, 3U, IntPtr.Zero, 3U, 0U, IntPtr.Zero);
                    }
                    if (!HidFileHandle.IsInvalid)
                    {
                        // Reapplies the last buffer count read back from the driver, if any, and
                        // then reads the count the new handle actually has.
                        if (NumInputBuffers != 0U)
                        {
                            hid.HidD_SetNumInputBuffers(HidFileHandle, NumInputBuffers);
                        }
                        hid.HidD_GetNumInputBuffers(HidFileHandle, ref FNumInputBuffers);
                    }
                }
            }
            return !(HidFileHandle is null) && !HidFileHandle.IsInvalid;
        }

        /// <summary>
        /// Opens the overlapped read or write handle on demand. Unlike OpenFile, it returns false
        /// whenever the device is not accessible, even if a handle is already open.
        /// </summary>
        internal bool OpenFileEx(hid.TOpenExMode Mode)
        {
            bool result = false;
            if (IsAccessible())
            {
                if (Mode == hid.TOpenExMode.omRead)
                {
                    if (HidOverlappedRead is null || HidOverlappedRead.IsInvalid || HidOverlappedRead.IsClosed)
                    {
                        // The read handle is opened with its own access mask and flags, separate
                        // from the plain handle, so reads can be pending while HidD_ calls use
                        // FHidFileHandle.
                        FHidOverlappedRead = hid.CreateFile(FPnPInfo.DevicePath, 2147483648U, 3U, IntPtr.Zero, 3U, 0x40000000U, IntPtr.Zero);

                        if (FHidOverlappedRead.IsInvalid)
                        {
                            Logging.Log(Logging.Level.Basic, Logging.Topic.HIDDeviceError, "THidDevice.OpenFileEx: Failed to open for reading: " + FPnPInfo.DevicePath);
                        }
                        else
                        {
                            // When tracing is on, the log line includes the handle value;
                            // otherwise a basic line with only the device path is logged.
                            if (TracingEnabled && Logging.Log(Logging.Level.Tracing, Logging.Topic.HIDDevice))
                            {
                                Logging.Log("THidDevice.OpenFileEx: Opened for reading as FHidOverlappedRead=" + SafeHandleToString(FHidOverlappedRead) + ": " + FPnPInfo.DevicePath);
                            }
                            else
                            {
                                Logging.Log(Logging.Level.Basic, Logging.Topic.HIDDevice, "THidDevice.OpenFileEx: Opened for reading: " + FPnPInfo.DevicePath);
                            }

                            // Reapplies a previously read-back overlapped buffer count to the new
                            // handle, then reads the count the driver kept.
                            if (NumOverlappedBuffers != 0U)
                            {
                                hid.HidD_SetNumInputBuffers(FHidOverlappedRead, NumOverlappedBuffers);
                            }
                            hid.HidD_GetNumInputBuffers(FHidOverlappedRead, ref FNumOverlappedBuffers);
                        }
                    }
                    result = !FHidOverlappedRead.IsInvalid;
                }
                else
                {
                    if (HidOverlappedWrite is null || HidOverlappedWrite.IsInvalid || HidOverlappedWrite.IsClosed)
                    {
                        FHidOverlappedWrite = hid.CreateFile(FPnPInfo.DevicePath, 0x40000000U, 3U, IntPtr.Zero, 3U, 0x40000000U, IntPtr.Zero);
                        if (FHidOverlappedWrite.IsInvalid)
                        {
                            Logging.Log(Logging.Level.Basic, Logging.Topic.HIDDeviceError, "THidDevice.OpenFileEx: Failed to open for writing: " + FPnPInfo.DevicePath);
                        }
                        else
                        {
                            if (TracingEnabled && Logging.Log(Logging.Level.Tracing, Logging.Topic.HIDDevice))
                            {
                                Logging.Log("THidDevice.OpenFileEx: Opened for writing as FHidOverlappedWrite=" + SafeHandleToString(FHidOverlappedWrite) + ": " + FPnPInfo.DevicePath);
                            }
                            else
                            {
                                Logging.Log(Logging.Level.Basic, Logging.Topic.HIDDevice, "THidDevice.OpenFileEx: Opened for writing: " + FPnPInfo.DevicePath);
                            }

                            // A new stream is built only when a new write handle is opened; an
                            // open handle keeps its existing stream.
                            OverlappedWriteStream = new FileStream(FHidOverlappedWrite, FileAccess.Write, (int)Caps.OutputReportByteLength, true);
                        }
                    }
                    result = !FHidOverlappedWrite.IsInvalid;
                }
            }
            return result;
        }

        #region Files and SafeFileHandle
        /// <summary>
        /// Opens the read handle if needed, clears the shared FOvlRead and starts one overlapped
        /// read into Report of ToRead bytes. The callback runs when the read completes. Because
        /// every read clears and reuses the same OVERLAPPED, a read should complete before the next
        /// one is started.
        /// </summary>
        public bool ReadFileEx(hid.SafeUnmanagedTReport Report, uint ToRead, WriteFileCompletionDelegate CallBack)
        {
            bool result = false;
            if (OpenFileEx(hid.TOpenExMode.omRead))
            {
                FOvlRead.Clear();
                if (TracingEnabled && Logging.Log(Logging.Level.DetailedTracing, Logging.Topic.HIDDevice))
                {
                    Logging.Log("THidDevice.ReadFileEx: OpenFileEx succeeded; calling ReadFileEx: HidOverlappedRead=" + SafeHandleToString(HidOverlappedRead) + " ToRead=" + ToRead.ToString() + " FOvlRead=" + SafeHandleToString(FOvlRead) + " CallBack=" + DelegateToString(CallBack) + " Report=" + SafeHandleToString(Report));
                }
                else
                {
                    if (TracingEnabled && Logging.Log(Logging.Level.Tracing, Logging.Topic.HIDDevice))
                    {
                        Logging.Log("THidDevice.ReadFileEx: OpenFileEx succeeded; calling ReadFileEx");
                    }
                }

                // A false result is logged with the handle, OVERLAPPED and report contents, and is
                // returned unchanged to the caller.
                result = hid.ReadFileEx(HidOverlappedRead, Report, ToRead, FOvlRead, CallBack);
                if (!result)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.HIDDeviceError, "THidDevice.ReadFileEx: Call to ReadFileEx failed: HidOverlappedRead=" + SafeHandleToString(HidOverlappedRead) + " ToRead=" + ToRead.ToString() + " CallBack=" + DelegateToString(CallBack) + " FOvlRead=" + SafeOverlappedToString(FOvlRead) + " Report=" + SafeTReportToString(Report, (int)ToRead));
                }
            }
            else
            {
                if (TracingEnabled && Logging.Log(Logging.Level.Tracing, Logging.Topic.HIDDevice))
                {
                    Logging.Log("THidDevice.ReadFileEx: Abort because OpenFileEx failed");
                }
            }
            return result;
        }

        /// <summary>
        /// Same as the overload above, but reads into raw unmanaged memory; the failure log decodes
        /// that memory as a TReport up to ToRead bytes.
        /// </summary>
        public bool ReadFileEx(IntPtr Report, uint ToRead, WriteFileCompletionDelegate CallBack)
        {
            bool result = false;
            if (OpenFileEx(hid.TOpenExMode.omRead))
            {
                FOvlRead.Clear();
                if (TracingEnabled && Logging.Log(Logging.Level.DetailedTracing, Logging.Topic.HIDDevice))
                {
                    Logging.Log("THidDevice.ReadFileEx: OpenFileEx succeeded; calling ReadFileEx: HidOverlappedRead=" + SafeHandleToString(HidOverlappedRead) + " ToRead=" + ToRead.ToString() + " FOvlRead=" + SafeHandleToString(FOvlRead) + " CallBack=" + DelegateToString(CallBack) + " Report=0x" + Report.ToString("X" + (IntPtr.Size * 2)));
                }
                else
                {
                    if (TracingEnabled && Logging.Log(Logging.Level.Tracing, Logging.Topic.HIDDevice))
                    {
                        Logging.Log("THidDevice.ReadFileEx: OpenFileEx succeeded; calling ReadFileEx");
                    }
                }
                result = hid.ReadFileEx(HidOverlappedRead, Report, ToRead, FOvlRead, CallBack);
                if (!result)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.HIDDeviceError, "THidDevice.ReadFileEx: Call to ReadFileEx failed: HidOverlappedRead=" + SafeHandleToString(HidOverlappedRead) + " ToRead=" + ToRead.ToString() + " CallBack=" + DelegateToString(CallBack) + " FOvlRead=" + SafeOverlappedToString(FOvlRead) + " Report=0x" + Report.ToString("X" + (IntPtr.Size * 2)) + ": " + TReportToString(Report, (int)ToRead));
                }
            }
            else
            {
                if (TracingEnabled && Logging.Log(Logging.Level.Tracing, Logging.Topic.HIDDevice))
                {
                    Logging.Log("THidDevice.ReadFileEx: Abort because OpenFileEx failed");
                }
            }
            return result;
        }

        /// <summary>
        /// Opens the write handle if needed, clears the shared FOvlWrite and starts one overlapped
        /// write of ToWrite bytes from Report. Like the reads, every write reuses the same
        /// OVERLAPPED block.
        /// </summary>
        public bool WriteFileEx(hid.SafeUnmanagedTReport Report, uint ToWrite, WriteFileCompletionDelegate CallBack)
        {
            bool result = false;
            if (OpenFileEx(hid.TOpenExMode.omWrite))
            {
                FOvlWrite.Clear();
                if (TracingEnabled && Logging.Log(Logging.Level.DetailedTracing, Logging.Topic.HIDDevice))
                {
                    Logging.Log("THidDevice.WriteFileEx: OpenFileEx succeeded; calling WriteFileEx: HidOverlappedWrite=" + SafeHandleToString(HidOverlappedWrite) + " ToWrite=" + ToWrite.ToString() + " FOvlWrite=" + SafeHandleToString(FOvlWrite) + " CallBack=" + DelegateToString(CallBack) + " Report=" + SafeTReportToString(Report, (int)ToWrite));
                }
                else
                {
                    if (TracingEnabled && Logging.Log(Logging.Level.Tracing, Logging.Topic.HIDDevice))
                    {
                        Logging.Log("THidDevice.WriteFileEx: OpenFileEx succeeded; calling WriteFileEx: Report=" + SafeTReportToString(Report, (int)ToWrite));
                    }
                }
                result = hid.WriteFileEx(HidOverlappedWrite, Report, ToWrite, FOvlWrite, CallBack);
                if (!result)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.HIDDeviceError, "THidDevice.WriteFileEx: Call to WriteFileEx failed: HidOverlappedWrite=" + SafeHandleToString(HidOverlappedWrite) + " ToWrite=" + ToWrite.ToString() + " CallBack=" + DelegateToString(CallBack) + " FOvlWrite=" + SafeOverlappedToString(FOvlWrite) + " Report=" + SafeTReportToString(Report, (int)ToWrite));
                }
            }
            else
            {
                if (TracingEnabled && Logging.Log(Logging.Level.Tracing, Logging.Topic.HIDDevice))
                {
                    Logging.Log("THidDevice.WriteFileEx: Abort because OpenFileEx failed");
                }
            }

            return result;
        }

        /// <summary>
        /// Raw-pointer version of the write. The trace and failure logs decode the memory as a
        /// TReport, so Report must point to at least a full TReport structure.
        /// </summary>
        public bool WriteFileEx(IntPtr Report, uint ToWrite, WriteFileCompletionDelegate CallBack)
        {
            bool result = false;
            if (OpenFileEx(hid.TOpenExMode.omWrite))
            {
                FOvlWrite.Clear();
                if (TracingEnabled && Logging.Log(Logging.Level.DetailedTracing, Logging.Topic.HIDDevice))
                {
                    Logging.Log("THidDevice.WriteFileEx: OpenFileEx succeeded; calling WriteFileEx: HidOverlappedWrite=" + SafeHandleToString(HidOverlappedWrite) + " ToWrite=" + ToWrite.ToString() + " FOvlWrite=" + SafeHandleToString(FOvlWrite) + " CallBack=" + DelegateToString(CallBack) + " Report=0x" + Report.ToString("X" + (IntPtr.Size * 2)) + ": " + TReportToString(Report, (int)ToWrite));
                }
                else
                {
                    if (TracingEnabled && Logging.Log(Logging.Level.Tracing, Logging.Topic.HIDDevice))
                    {
                        Logging.Log("THidDevice.WriteFileEx: OpenFileEx succeeded; calling WriteFileEx: Report: " + TReportToString(Report, (int)ToWrite));
                    }
                }
                result = hid.WriteFileEx(HidOverlappedWrite, Report, ToWrite, FOvlWrite, CallBack);
                if (!result)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.HIDDeviceError, "THidDevice.WriteFileEx: Call to WriteFileEx failed: HidOverlappedWrite=" + SafeHandleToString(HidOverlappedWrite) + " ToWrite=" + ToWrite.ToString() + " CallBack=" + DelegateToString(CallBack) + " FOvlWrite=" + SafeOverlappedToString(FOvlWrite) + " Report=0x" + Report.ToString("X" + (IntPtr.Size * 2)) + ": " + TReportToString(Report, (int)ToWrite));
                }
            }
            else
            {
                if (TracingEnabled && Logging.Log(Logging.Level.Tracing, Logging.Topic.HIDDevice))
                {
                    Logging.Log("THidDevice.WriteFileEx: Abort because OpenFileEx failed");
                }
            }

            return result;
        }
        #endregion
        /// <summary>
        /// Filled by the constructor's probe; all fields stay zero if the probe failed before
        /// HidD_GetAttributes.
        /// </summary>
        public hid.HIDD_ATTRIBUTES Attributes => FAttributes;

        /// <summary>
        /// Capabilities from the constructor's probe; OutputReportByteLength also sets the write
        /// stream's buffer size.
        /// </summary>
        public hid.HIDP_CAPS Caps => FCaps;

        public SafeFileHandle HidFileHandle => FHidFileHandle;

        public SafeFileHandle HidOverlappedRead => FHidOverlappedRead;

        public SafeFileHandle HidOverlappedWrite => FHidOverlappedWrite;

        public bool IsCheckedOut => FIsCheckedOut;

        public bool IsPluggedIn => FIsPluggedIn;

        public hid.TPnPInfo PnPInfo => FPnPInfo;

        public string ProductName => FProductName;

        /// <summary>
        /// The setter goes through the driver and stores the count it reads back. For example, if
        /// the driver keeps 64 after being asked for 64, the getter returns 64; if the set call
        /// fails, the getter keeps the previous count.
        /// </summary>
        public uint NumInputBuffers
        {
            get
            {
                return FNumInputBuffers;
            }
            set
            {
                SetNumInputBuffers(value);
            }
        }

        /// <summary>
        /// Works like NumInputBuffers, but for the overlapped read handle, which the setter opens
        /// if needed.
        /// </summary>
        public uint NumOverlappedBuffers
        {
            get 
            {
                return FNumOverlappedBuffers;
            }

            set { SetNumOverlappedBuffers(value); }
        }
    }
}
