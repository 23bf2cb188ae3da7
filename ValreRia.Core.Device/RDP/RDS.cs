/*
 * Wraps the Win32 calls for Remote Desktop Services. It can tell whether the process runs in a
 * remote session and can open a static virtual channel by name for a given session. The channel
 * handle is a SafeHandle, so disposing or finalizing it closes the channel. RDSAPI declares the
 * P/Invoke entry points and the native types for querying a channel's file handle and for the
 * header that precedes channel data.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace ValreRia.Core.Device.RDP
{
    /// <summary>
    /// Remote Desktop Services calls used by the virtual channels.
    /// </summary>
    internal static class RDS
    {
        private const int SM_REMOTESESSION = 0x1000;

        /// <summary>
        /// GetSystemMetrics returns nonzero for this index when the current session is a Remote
        /// Desktop session.
        /// </summary>
        public static bool IsSessionRemote() => RDSAPI.GetSystemMetrics(SM_REMOTESESSION) != 0;

        /// <summary>
        /// Returns an invalid handle on failure; the Win32 last error is kept for the caller.
        /// </summary>
        public static SafeChannelHandle OpenStaticVirtualChannel(string channelName, uint sessionId)
            => RDSAPI.WTSVirtualChannelOpenEx(sessionId, channelName, 0);
    }

    /// <summary>
    /// A handle from WTSVirtualChannelOpenEx; releasing it closes the channel and its file handle.
    /// </summary>
    internal class SafeChannelHandle : SafeHandleZeroOrMinusOneIsInvalid
    {
        /// <summary>
        /// Passing true makes the handle owned, so ReleaseHandle runs on Dispose or finalization.
        /// </summary>
        public SafeChannelHandle() : base(true) { }

        /// <summary>
        /// The base class treats 0 and -1 as invalid, so release is only called for a handle that
        /// actually opened.
        /// </summary>
        protected override bool ReleaseHandle() => RDSAPI.WTSVirtualChannelClose(handle);
    }

    internal static class RDSAPI
    {
        public enum WTS_VIRTUAL_CLASS
        {
            /// <summary>
            /// Asks WTSVirtualChannelQuery for the channel's file handle, which the channel is then
            /// read and written through.
            /// </summary>
            WTSVirtualFileHandle = 1
        }

        [Flags]
        public enum ChannelPDUFlag : uint
        {
            CHANNEL_FLAG_FIRST = 0x01,
            CHANNEL_FLAG_LAST  = 0x02,
            /// <summary>
            /// 3 marks a chunk that is both first and last, that is, a whole message in one chunk.
            /// </summary>
            CHANNEL_FLAG_ONLY  = CHANNEL_FLAG_FIRST | CHANNEL_FLAG_LAST
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct CHANNEL_PDU_HEADER
        {
            /// <summary>
            /// Sequential layout gives the native 8-byte header: the total message length, then the
            /// chunk flags.
            /// </summary>
            public uint           length;
            public ChannelPDUFlag flags;
        }

        /// <summary>
        /// Memory returned by WTSVirtualChannelQuery, freed with WTSFreeMemory.
        /// </summary>
        public class SafeWTSMemoryHandle : SafeHandleZeroOrMinusOneIsInvalid
        {
            public SafeWTSMemoryHandle() : base(true) { }

            protected override bool ReleaseHandle()
            {
                // WTSFreeMemory returns nothing, so release always reports success.
                WTSFreeMemory(handle);
                return true;
            }
        }

        [DllImport("wtsapi32.dll", SetLastError = true)]
        public static extern SafeChannelHandle WTSVirtualChannelOpenEx(uint SessionId, [MarshalAs(UnmanagedType.LPStr)] string pVirtualName, uint flags);

        [DllImport("wtsapi32.dll", SetLastError = true)]
        public static extern bool WTSVirtualChannelQuery(SafeChannelHandle hChannelHandle, WTS_VIRTUAL_CLASS WtsVirtualClass, out SafeWTSMemoryHandle ppBuffer, out uint pBytesReturned);

        [DllImport("wtsapi32.dll")]
        public static extern void WTSFreeMemory(IntPtr pMemory);

        [DllImport("wtsapi32.dll", SetLastError = true)]
        public static extern bool WTSVirtualChannelClose(IntPtr hChannelHandle);

        [DllImport("user32.dll")]
        public static extern int GetSystemMetrics(int nIndex);
    }
}
