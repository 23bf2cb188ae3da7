/*
 * Declares kernel32 bindings for loading a native library, looking up its exported functions,
 * releasing it and reading the high-resolution performance counter. It also declares delegate
 * types whose signatures match native functions and callbacks. Only the three footswitch delegates
 * fix the calling convention to cdecl; the others use the interop default.
 */
using System;
using System.Runtime.InteropServices;

namespace ValreRia.Core.Device
{
	public static class Win32
	{
		// Win32-API wrapper methode
		[DllImport("kernel32.dll", EntryPoint = "LoadLibraryA", CharSet = CharSet.Ansi)]
		internal static extern IntPtr LoadLibrary(string lpLibFileName);

		[DllImport("kernel32.dll")]
		internal static extern int FreeLibrary(IntPtr hLibModule);

		/// <summary>
		/// The ANSI charset matters because kernel32 exports GetProcAddress only with an ANSI name
		/// argument.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Ansi)]
		internal static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

		/// <summary>
		/// SetLastError lets a caller read the Win32 error code with Marshal.GetLastWin32Error
		/// after a false return.
		/// </summary>
		[DllImport("kernel32.dll", SetLastError = true)]
		internal static extern bool QueryPerformanceFrequency(out long frequency);

		[DllImport("kernel32.dll", SetLastError = true)]
		internal static extern bool QueryPerformanceCounter(out long lpPerformanceCount);
	}

	// UAC-B delegates
	public delegate int TReadUACB(byte chipAdr, ushort adrLen, IntPtr adr, ushort dataLen, IntPtr data);
	/// <summary>
	/// Same parameters as TReadUACB: address and data go in as unmanaged pointers, each with its
	/// length.
	/// </summary>
	public delegate int TWriteUACB(byte chipAdr, ushort adrLen, IntPtr adr, ushort dataLen, IntPtr data);

	public delegate int TGetLong(int adr);     // better to use delegate

	// USB footswitch delegates
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate uint TOpenUSBFootSW(uint hWhandle, uint qNumber);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate uint TCloseUSBFootSW(uint qNumber);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate uint TGetFootSWInfo(ref uint qpFSNum);

	// Delegates for VHNmci
	public delegate int TSendCommand(ushort mciId, uint uMsg, int dwParam1, int dwParam2);
	public delegate int TSendString(string lpstrCommand, IntPtr lpSectorsPerCluster, int uReturnLength, uint hwndCallback);
	public delegate int TGetErrorString(int mcierr, IntPtr pszText, int cchText);

	public delegate void WriteFileCompletionDelegate(
		uint dwErrorCode,
		uint dwNumberOfBytesTransfered,
		ref hid.OVERLAPPED lpOverlapped
		);
}
