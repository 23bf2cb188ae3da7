/*
 * Opens a Remote Desktop static virtual channel, queries its underlying file handle and exposes it
 * as a FileStream. Opening runs from channel name to channel handle, then to the queried file
 * handle, the FileStream and a SessionSwitch subscription. A failure at any step releases what was
 * already acquired and rethrows, with API failures raised as IOException. Close releases the
 * stream, then the channel, and is also triggered by a remote disconnect; Dispose additionally
 * makes Open throw.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

using RDPAddins.Common;
using ValreRia.Core.Device;

namespace ValreRia.Core.Device.RDP {
    internal class VirtualChannel : IDisposable {
		protected const string Win32ErrorMessageTemplate = "Win32-error 0x{0:X} in {1}: {2}";
		public const uint WTS_CURRENT_SESSION = 0xFFFFFFFF;
		public const int CHANNEL_CHUNK_LENGTH = 1600;

		public SafeChannelHandle  Channel     { get; private set; }
		public FileStream         Stream      { get; private set; }
		public int                StreamBufferSize {get;private set;}
		/// <summary>
		/// Open state depends only on Stream, so a channel handle still held during a failed open
		/// does not count as open.
		/// </summary>
		public bool               IsOpen      => (Stream is not null);
		public bool               IsDisposed  { get; protected set; }

		public event EventHandler Closed;

		/// <summary>
		/// Leaves the object closed; Open must be called before Stream is usable.
		/// </summary>
		public VirtualChannel() {
		}

		// Open the specified Virtual Channel immediately
		public VirtualChannel( string channelName, uint sessionId = uint.MaxValue, FileAccess access = FileAccess.ReadWrite, int bufferSize = 1600, bool async = true ) {
			Open_Internal(channelName, sessionId, access, bufferSize, async);
		}

		// Open the specified Virtual Channel immediately
		public VirtualChannel( SafeChannelHandle channel, FileAccess access = FileAccess.ReadWrite, int bufferSize = 1600, bool async = true ) {
			Open_Internal(channel, access, bufferSize, async);
		}

		// Open the specified Virtual Channel immediately
		public void Open( string channelName, uint sessionId = uint.MaxValue, FileAccess access = FileAccess.ReadWrite, int bufferSize = 1600, bool async = true ) {
			// Only the Open methods check disposal, since a constructor cannot run on a disposed
			// object.
			if ( IsDisposed )
				throw new ObjectDisposedException(typeof(VirtualChannel).FullName);
			Open_Internal(channelName, sessionId, access, bufferSize, async);
		}

		// Open the specified Virtual Channel immediately
		public void Open( SafeChannelHandle channel, FileAccess access = FileAccess.ReadWrite, int bufferSize = 1600, bool async = true ) {
			if ( IsDisposed )
				throw new ObjectDisposedException(typeof(VirtualChannel).FullName);
			Open_Internal(channel, access, bufferSize, async);
		}

		protected void Open_Internal(string channelName, uint sessionId, FileAccess access, int bufferSize, bool async) {
			var  channel = RDS.OpenStaticVirtualChannel(channelName, sessionId);
			if ( channel == null || channel.IsInvalid ) {
				// A parameterless Win32Exception reads the last Win32 error, so it is created
				// straight after the failed open, before logging can overwrite that error.
				var  sex = new Win32Exception();
				Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice,
					$"{nameof(VirtualChannel)}.{nameof(Open_Internal)}(string): Failed to open Virtual Channel \"{channelName}\" in {(sessionId == uint.MaxValue ? "current session" : $"session #{sessionId}")} with system error 0x{sex.NativeErrorCode:X} (HResult 0x{sex.HResult:X}): {sex.Message}");

				throw new IOException(
					string.Format(Win32ErrorMessageTemplate, sex.NativeErrorCode, nameof(RDSAPI.WTSVirtualChannelOpenEx), sex.Message),
					sex.HResult);
			}

			Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice,
				$"{nameof(VirtualChannel)}.{nameof(Open_Internal)}(string): Opened Virtual Channel \"{channelName}\" as handle 0x{channel.DangerousGetHandle().ToString("X")}");
			Open_Internal(channel, access, bufferSize, async);
		}

		protected void Open_Internal(SafeChannelHandle channel, FileAccess access, int bufferSize, bool async) {
			// Assigned first so that the outer catch's DisposeChannel releases the channel on any
			// later failure.
			Channel = channel;
			try {
				// With WTSVirtualFileHandle the query returns a buffer that holds the file handle,
				// which is read below as one pointer-sized value.
				if ( !RDSAPI.WTSVirtualChannelQuery(Channel, RDSAPI.WTS_VIRTUAL_CLASS.WTSVirtualFileHandle, out var SafeBufferHandle, out var len) ) {
					var  sex = new Win32Exception();
					Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice,
						$"{nameof(VirtualChannel)}.{nameof(Open_Internal)}(SafeChannelHandle): Failed to query for Virtual File Handle for channel with handle 0x{Channel.DangerousGetHandle().ToString("X")}: system error 0x{sex.NativeErrorCode:X} (HResult 0x{sex.HResult:X}): {sex.Message}");

					throw new IOException(string.Format(Win32ErrorMessageTemplate, sex.NativeErrorCode, nameof(RDSAPI.WTSVirtualChannelQuery), sex.Message), sex.HResult);
				}
				if ( SafeBufferHandle.IsInvalid ) {
					Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice,
						$"{nameof(VirtualChannel)}.{nameof(Open_Internal)}(SafeChannelHandle): Query for Virtual File Handle failed for channel with handle 0x{Channel.DangerousGetHandle().ToString("X")}");
					throw new IOException($"{nameof(RDSAPI.WTSVirtualChannelQuery)} has not returned a valid buffer.");
				}

				IntPtr  rawHandle;
				// The buffer handle is disposed as soon as the handle value has been copied out of
				// it.
				using ( SafeBufferHandle )
					rawHandle = Marshal.ReadIntPtr(SafeBufferHandle.DangerousGetHandle());
				// Both zero and -1 (INVALID_HANDLE_VALUE) are rejected as file handles.
				if ( rawHandle == IntPtr.Zero || rawHandle == new IntPtr(-1) ) {
					Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice,
						$"{nameof(VirtualChannel)}.{nameof(Open_Internal)}(SafeChannelHandle): Query for Virtual File Handle returned an invalid handle ({rawHandle.ToInt64()}) for channel with handle 0x{Channel.DangerousGetHandle().ToString("X")}");
					throw new IOException($"{nameof(RDSAPI.WTSVirtualChannelQuery)} has provided an invalid file handle ({rawHandle.ToInt64()}).");
				}

				StreamBufferSize = bufferSize;
				// ownsHandle is false, so disposing the FileStream leaves the raw handle open; it
				// belongs to the channel, which DisposeChannel releases.
				Stream = new FileStream(new SafeFileHandle(rawHandle, false), access, StreamBufferSize, async);
				Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice,
					$"{nameof(VirtualChannel)}.{nameof(Open_Internal)}(SafeChannelHandle): Successfully retrieved Virtual File Handle 0x{rawHandle.ToString("X")} for channel with handle 0x{Channel.DangerousGetHandle().ToString("X")}");

				try {
					SystemEvents.SessionSwitch += SystemEvents_SessionSwitch;
				} catch {
					// The stream is disposed without unsubscribing because the subscription never
					// took effect; the outer catch then disposes the channel.
					DisposeStream(false);
					throw;
				}
			} catch {
				DisposeChannel();
				throw;
			}
		}

		private void SystemEvents_SessionSwitch( object sender, SessionSwitchEventArgs e ) {
			// Only a remote disconnect closes the channel; locks, logons and other switch reasons
			// are ignored.
			if ( e.Reason != SessionSwitchReason.RemoteDisconnect )
				return;

			Close();
		}

		public void Close() {
			// Captured before DisposeStream clears Stream, so Closed fires once per open and
			// repeated Close calls stay silent.
			var  wasOpen = IsOpen;
			DisposeStream();
			DisposeChannel();
			if ( wasOpen )
				Closed?.Invoke(this, EventArgs.Empty);
		}

		public void Dispose() {
			// Set before Close, so Closed handlers already see the disposed state and any later
			// Open throws.
			IsDisposed = true;
			Close();
		}

		private void DisposeStream(bool unsubscribeFromSessionSwitch = true) {
			var  closingStream = Stream;
			// Cleared first, so IsOpen is false even if disposal below fails.
			Stream = null;
			if ( closingStream is not null ) {
				IntPtr?  rawHandle = null;
				try {
					// The handle is read only for the log message, and failures reading it are
					// swallowed.
					rawHandle = closingStream.SafeFileHandle.DangerousGetHandle();
				} catch {
				}
				if ( unsubscribeFromSessionSwitch ) {
					try {
						SystemEvents.SessionSwitch -= SystemEvents_SessionSwitch;
					} catch {
					}
				}
				try {
					// Errors are logged rather than thrown, so Close still goes on to release the
					// channel.
					closingStream.Dispose();
					Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice,
						$"{nameof(VirtualChannel)}.{nameof(DisposeStream)}: Closed {(rawHandle.HasValue ? $"Virtual File Handle 0x{rawHandle.Value.ToString("X")}" : "Stream with undetermined Virtual File Handle")}");
				} catch ( Exception ex ) {
					Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice,
						$"{nameof(VirtualChannel)}.{nameof(DisposeStream)}: Failed to close {(rawHandle.HasValue ? $"Virtual File Handle 0x{rawHandle.Value.ToString("X")}" : "Stream with undetermined Virtual File Handle")}: {(ex.HResult == 0 ? "" : $"(HResult=0x{ex.HResult:X}) ")}{ex}");
				}
			}
		}

		private void DisposeChannel() {
			var  closingChannel = Channel;
			Channel = null;
			if ( closingChannel is not null ) {
				// Captured before Dispose so that the log can still name the handle afterwards.
				var  rawHandle = closingChannel.DangerousGetHandle();
				try {
					closingChannel.Dispose();
					Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice,
						$"{nameof(VirtualChannel)}.{nameof(DisposeChannel)}: Closed Virtual Channel with handle 0x{rawHandle.ToString("X")}");
				} catch ( Exception ex ) {
					Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice,
						$"{nameof(VirtualChannel)}.{nameof(DisposeChannel)}: Failed to close Virtual Channel with handle 0x{rawHandle.ToString("X")}: {(ex.HResult == 0 ? "" : $"(HResult=0x{ex.HResult:X}) ")}{ex}");
				}
			}
		}
	}
}
