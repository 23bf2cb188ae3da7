/*
 * Controls a USB recorder through the OdiAPI and OdiOlDVR native libraries, which are loaded at
 * run time and called through delegates made from their exports. The constructor loads both
 * libraries and opens the device with a text command whose replies go to a hidden MessageWindow.
 * It then pumps messages until ChangeMode1 or ChangeMode2 stores a nonzero DeviceHandle or the
 * wait runs out. Close undoes the open in reverse order and frees the libraries last, since every
 * command passes through the SendString export.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;

namespace ValreRia.Core.Device
{
 
    internal class DS3300 : RecorderDeviceBaseClass , ICoreDevice
    {
        public event DNDevice.DeviceMessageDelegate ThreadMessageEvent;


        /// <summary>
        /// Library module handles, where zero means not loaded; LoadOdiDLLs checks for zero before
        /// loading and FreeOdiDLLs resets to zero after freeing.
        /// </summary>
        private IntPtr OdiAPIlibPtr = IntPtr.Zero;
        private IntPtr OdiOlDVRlibPtr = IntPtr.Zero;

        #region 各種委譲関数の宣言
        TSendCommand SendCommand = null;
        TSendString SendString = null;
        TGetErrorString GetErrorString = null;
        TGetLong GetLong = null;
        /// <summary>
        /// Its handle goes with every command as the window that receives the library's replies.
        /// </summary>
        MessageWindow MyMessageWindow = null;
        #endregion


        /// <summary>
        /// Stays zero until ChangeMode1 or ChangeMode2 stores a value read from native memory; the
        /// constructor's wait loop watches it.
        /// </summary>
        private Int32 DeviceHandle = 0;
        /// <summary>
        /// Handle found at open; ChangeMode2 may replace DeviceHandle later, so Close restores this
        /// one before disabling the buttons.
        /// </summary>
        private Int32 OldDeviceHandle = 0;
       
        #region コンストラクタ

        public DS3300()
        {
            Int32 count = 0;

            if (LoadOdiDLLs() == true)
            {
                UsedDevice = EnumDevices.USB_DEVICE_OLYMPUS_DS3300;

                MyMessageWindow = new MessageWindow(this);

                SendMCI("open OlymDev alias olymdev1 notify shareable device change");
                while (true)
                {
                    if (DeviceHandle != 0)
                    {
                        break;
                    }

                    // Pumping messages lets the reply to the open command be handled while the
                    // constructor waits on this same thread.
                    Application.DoEvents();
                    Thread.Sleep(50);

                    // Gives up once count reaches 51, after about 51 × 50 ms = 2550 ms plus
                    // message handling time.
                    count++;
                    if (count > 50)
                    {
                        break;
                    }
                }


                // No handle arrived in time, so the device is marked as none and the libraries are
                // released.
                if (DeviceHandle == 0)
                {
                    UsedDevice = EnumDevices.USB_DEVICE_NONE;
                    if (MyMessageWindow != null)
                    {
                        MyMessageWindow = null;
                    }

                    FreeOdiDLLs();
                }
                else
                {
                    OldDeviceHandle = DeviceHandle;
                    // The mode number is passed as it stands; the pump, sleep, pump afterwards
                    // lets its notifications be handled before the constructor returns.
                    SendMCI("changemode olymdev1 wait devicehandle " + DeviceHandle.ToString() + " mode 12");

                    Application.DoEvents();
                    Thread.Sleep(100);
                    Application.DoEvents();

                }
              
            }
            else
            {
                UsedDevice = EnumDevices.USB_DEVICE_NONE;
            }
        }


        #endregion
        #region デリゲートメソッド
        public void SendMessageToCaller(DNDeviceMessageID Message)
        {
            if (ThreadMessageEvent != null)
            {
                if (Message != DNDeviceMessageID.None)
                {
                    ThreadMessageEvent(Message);
                }
            }
        }
        #endregion

        #region 他のクラスにイベントを通知する為のメソッド
        /// <summary>
        /// Scans up to 26 Int32 values 4 bytes apart, starting at the address in lParam, and takes
        /// the first whose low 16 bits are nonzero. For example, 0x00010000 is skipped but
        /// 0x00000005 is taken. If none qualifies, DeviceHandle is left unchanged, and wParam is
        /// not used.
        /// </summary>
        public void ChangeMode1(Int32 wParam, Int32 lParam)
        {
            Int32 funcret;
            Int32 Address = lParam;

            for (Int32 count = 0; count < 26; count++)
            {
                funcret = GetLong(Address);
                if ((funcret & 0xFFFF) > 0)
                {
                    DeviceHandle = funcret;
                    break;
                }

                Address += 4;
            }
        }
        /// <summary>
        /// A nonzero value read at lParam replaces DeviceHandle and enables the buttons for it;
        /// zero changes nothing.
        /// </summary>
        public void ChangeMode2(Int32 wParam, Int32 lParam)
        {
            Int32 funcret;
            funcret = GetLong(lParam);
            if (funcret != 0)
            {
                DeviceHandle = funcret;
                SendMCI("buttonenable olymdev1 wait notify devicehandle " + funcret.ToString());
            }
        }
        #endregion

        #region この内部で使用するロードメソッド
        /// <summary>
        /// Returns false only when the export is missing; a cast name not in the switch still
        /// returns true without storing a delegate.
        /// </summary>
        protected Boolean GetFunctionPointerOdiAPI(String aDelegateCastString, String FunctionsName)
        {
            IntPtr Ptr = IntPtr.Zero;

            Ptr = Win32.GetProcAddress(OdiAPIlibPtr, FunctionsName);
            if (Ptr == IntPtr.Zero)
            {
                return false;
            }
            else
            {
                switch (aDelegateCastString)
                {
                    case "TSendCommand":
                        SendCommand = (TSendCommand)Marshal.GetDelegateForFunctionPointer(Ptr, typeof(TSendCommand));
                        break;
                    case "TSendString":
                        SendString = (TSendString)Marshal.GetDelegateForFunctionPointer(Ptr, typeof(TSendString));
                        break;
                    case "TGetErrorString":
                        GetErrorString = (TGetErrorString)Marshal.GetDelegateForFunctionPointer(Ptr, typeof(TGetErrorString));
                        break;
                }
            }

            return true;
        }
        protected Boolean GetFunctionPointerOdiOlDVR(String aDelegateCastString, String FunctionsName)
        {
            IntPtr Ptr = IntPtr.Zero;

            Ptr = Win32.GetProcAddress(OdiOlDVRlibPtr, FunctionsName);
            if (Ptr == IntPtr.Zero)
            {
                return false;
            }
            else
            {
                if (aDelegateCastString == "TGetLong")
                {
                    GetLong = (TGetLong)Marshal.GetDelegateForFunctionPointer(Ptr, typeof(TGetLong));
                }
            }

            return true;
        }

        /// <summary>
        /// A library whose handle is already nonzero is not loaded again. All three OdiAPI exports
        /// are tried even after one fails, and OdiOlDVR is tried only if OdiAPI succeeded; any
        /// failure makes the result false.
        /// </summary>
        protected Boolean LoadOdiDLLs()
        {
            Boolean retb = true;

            if (OdiAPIlibPtr.Equals(IntPtr.Zero))
            {
                OdiAPIlibPtr = Win32.LoadLibrary("OdiAPI.DLL");
                if (!OdiAPIlibPtr.Equals(IntPtr.Zero))
                {
                    if (GetFunctionPointerOdiAPI("TSendCommand", "odiSendCommand") == false)
                    { retb = false; }
                    if (GetFunctionPointerOdiAPI("TSendString", "odiSendString") == false)
                    { retb = false; }
                    if (GetFunctionPointerOdiAPI("TGetErrorString", "odiGetErrorString") == false)
                    { retb = false; }
                }
                else
                {
                    retb = false;
                }
            }

            if (retb == true)
            {
                if (OdiOlDVRlibPtr.Equals(IntPtr.Zero))
                {
                    OdiOlDVRlibPtr = Win32.LoadLibrary("OdiOlDVR.DLL");
                    if (!OdiOlDVRlibPtr.Equals(IntPtr.Zero))
                    {
                        if (GetFunctionPointerOdiOlDVR("TGetLong", "GetLong") == false)
                        { retb = false; }
                    }
                    else
                    {
                        retb = false;
                    }
                }
            }

            return retb;
        }
        /// <summary>
        /// Returns true in every case.
        /// </summary>
        protected Boolean FreeOdiDLLs()
        {
            if (!OdiAPIlibPtr.Equals(IntPtr.Zero))
            {
                Win32.FreeLibrary(OdiAPIlibPtr);
                OdiAPIlibPtr = IntPtr.Zero;
            }

            if (!OdiOlDVRlibPtr.Equals(IntPtr.Zero))
            {
                Win32.FreeLibrary(OdiOlDVRlibPtr);
                OdiOlDVRlibPtr = IntPtr.Zero;
            }

            return true;
        }
        #endregion

        #region 外部に公開するメソッド
        /// <summary>
        /// Sends the command with no return buffer (null pointer, length 0). Any exception,
        /// including one from a null delegate or window, is swallowed so callers carry on.
        /// </summary>
        private void SendMCI(String Command)
        {
            try
            {
                String mci = Command;
                SendString(mci,IntPtr.Zero,0, (UInt32)MyMessageWindow.Handle);
            }
            catch
            {
                return;
            }

       
        }

        
        public void Close()
        {
            try
            {
                // Mode 2 is sent for the current handle, and then the handle saved at open gets
                // its buttons disabled. Each 100 ms pause pumps messages so replies are handled
                // before the next command.
                SendMCI("changemode olymdev1 wait devicehandle " + DeviceHandle.ToString() + " mode 2");

                Application.DoEvents();
                Thread.Sleep(100);
                Application.DoEvents();


                DeviceHandle = OldDeviceHandle;
                SendMCI("buttondisable olymdev1 wait notify devicehandle " + DeviceHandle.ToString());
                
                Application.DoEvents();
                Thread.Sleep(100);
                Application.DoEvents();
                
                SendMCI("close olymdev1");

                if (MyMessageWindow != null)
                {
                    MyMessageWindow = null;
                }

                // Freed last because each command above calls into OdiAPI.
                FreeOdiDLLs();
            }
            catch
            {
            }
           
        }

      #endregion
    }
}
