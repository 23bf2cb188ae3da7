using System;
using System.Runtime.InteropServices;

namespace ValreRia.Core.Device
{
    /// <summary>
    /// Olympus RS24 and RS26 foot switches behind the vendor's foot-switch library: the library
    /// posts WM_RS24_PUSHCHANGE to a MessageWindow, which maps the pedals through the SubstKey
    /// messages. If the library or one of its functions is missing, UsedDevice ends as
    /// USB_DEVICE_NONE.
    /// </summary>
    internal class RS24FS : PlayerDeviceBaseClass, ICoreDevice
    {
        /// <summary>
        /// The vendor library's real file name is not known; it is looked up under this name.
        /// </summary>
        internal const string FootSWDllName = "USBFootSW.DLL";

        public event DNDevice.DeviceMessageDelegate ThreadMessageEvent;

        private IntPtr FootSWlibPtr = IntPtr.Zero;

        TOpenUSBFootSW OpenUSBFootSW = null;
        TCloseUSBFootSW CloseUSBFootSW = null;
        TGetFootSWInfo GetFootSWInfo = null;
        MessageWindow MyMessageWindow = null;

        /// <summary>
        /// The number the library gives the foot switch, passed back on open and close.
        /// </summary>
        private uint FootSWNumber = 0;

        public RS24FS(EnumDevices givenDevice)
        {
            if (LoadFootSWDLL())
            {
                // Set before the window is created, since MessageWindow picks its handler by it.
                UsedDevice = givenDevice;
                MyMessageWindow = new MessageWindow(this);
                GetFootSWInfo(ref FootSWNumber);
                OpenUSBFootSW((UInt32)MyMessageWindow.Handle, FootSWNumber);
            }
            else
            {
                FreeFootSWDLL();
                UsedDevice = EnumDevices.USB_DEVICE_NONE;
            }
        }

        /// <summary>
        /// The window sends None for every other message it receives; that is dropped here.
        /// </summary>
        public void SendMessageToCaller(DNDeviceMessageID Message)
        {
            if (Message != DNDeviceMessageID.None)
                ThreadMessageEvent?.Invoke(Message);
        }

        /// <summary>
        /// Returns false when the library or one of its three functions is not found.
        /// </summary>
        protected Boolean LoadFootSWDLL()
        {
            FootSWlibPtr = Win32.LoadLibrary(FootSWDllName);
            if (FootSWlibPtr.Equals(IntPtr.Zero))
                return false;

            OpenUSBFootSW = GetFunction<TOpenUSBFootSW>("OpenUSBFootSW");
            CloseUSBFootSW = GetFunction<TCloseUSBFootSW>("CloseUSBFootSW");
            GetFootSWInfo = GetFunction<TGetFootSWInfo>("GetFootSWInfo");
            return OpenUSBFootSW != null && CloseUSBFootSW != null && GetFootSWInfo != null;
        }

        private T GetFunction<T>(String FunctionsName) where T : class
        {
            IntPtr Ptr = Win32.GetProcAddress(FootSWlibPtr, FunctionsName);
            return Ptr == IntPtr.Zero ? null : Marshal.GetDelegateForFunctionPointer(Ptr, typeof(T)) as T;
        }

        protected void FreeFootSWDLL()
        {
            if (!FootSWlibPtr.Equals(IntPtr.Zero))
            {
                Win32.FreeLibrary(FootSWlibPtr);
                FootSWlibPtr = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Errors are ignored. After a failed open the library is already freed and nothing is
        /// called.
        /// </summary>
        public void Close()
        {
            try
            {
                if (!FootSWlibPtr.Equals(IntPtr.Zero))
                    CloseUSBFootSW(FootSWNumber);
                MyMessageWindow?.Dispose();
                MyMessageWindow = null;
                FreeFootSWDLL();
            }
            catch
            {
            }
        }
    }
}
