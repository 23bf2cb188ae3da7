/*
 * Wraps one static virtual channel, named by VirtualChannelName, as a shared object: it sends
 * serialized commands to the client and raises a typed event for each kind of message that comes
 * back. Each command method builds a command object and calls PrepareToSend. The ConnectAnd…
 * methods pass the bytes to Connect and log any failure, while the Send… methods pass them to
 * SendData. Incoming bytes reach Channel_DataReceived through the DataReceived subscription made
 * in the constructor; they are parsed by ClientMessage.Parse and dispatched by MessageId to the
 * matching event. Callers obtain the instance with GetInstanceReference and pair each call with
 * ReleaseInstance, and ForceDisposeInstance tears it down whatever the count.
 */
using System;
using System.IO;

using RDPAddins.Common;
using ValreRia.Core.Device;

namespace ValreRia.Core.Device.RDP {
	public class RemoteDeviceServer : VirtualChannelServer {

        /*****************
		 * Definitions
         */

        public event EventHandler<MessageReceivedEventArgs<OpenDeviceResponse>>  OpenDeviceResponse;
        public event EventHandler<MessageReceivedEventArgs<DeviceMessageNotification>>  DeviceMessageNotification;
		public event EventHandler<MessageReceivedEventArgs<DeviceErrorNotification>>  DeviceErrorNotification;
		public event EventHandler<MessageReceivedEventArgs<DeviceStateNotification>>  DeviceStateNotification;

		public event EventHandler<MessageReceivedEventArgs<UpdateClientResponse>>  UpdateClientResponse;

		public event EventHandler<MessageReceivedEventArgs<InfoExchangeResponse>>  InfoExchangeResponse;

		public event EventHandler<MessageReceivedEventArgs<AutoDetectionResult>>  AutoDetectionResult;

		/// <summary>
		/// Passed to the base constructor as the channel name, and quoted in the log entries
		/// written when Connect returns false.
		/// </summary>
		public const string VirtualChannelName = "DNRDev";

		/// <summary>
		/// Event payload that pairs a parsed message with the local time, taken before parsing, at
		/// which its bytes arrived.
		/// </summary>
		public class MessageReceivedEventArgs<MessageType> : EventArgs where MessageType : ClientMessage {
			public MessageType  Message;
			public DateTime     Received;

			public MessageReceivedEventArgs( MessageType message, DateTime received ) {
				Message = message;
				Received = received;
			}
		}

        /*****************
		 * Singleton
         */

        private static RemoteDeviceServer  TheInstance;
        /// <summary>
        /// Counts outstanding GetInstanceReference calls. ReleaseInstance lowers it and disposes
        /// TheInstance at 0, and ForceDisposeInstance resets it to 0 without waiting.
        /// </summary>
        private static uint                ReferenceCount;

        /// <summary>
        /// The count rises before the instance is created, so the first call yields count 1 and a
        /// new server, and later calls share it. Example: two callers give count 2, the first
        /// release leaves 1, and the second disposes the server.
        /// </summary>
        public static RemoteDeviceServer GetInstanceReference() {
			ReferenceCount++;
			Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice,
				$"{nameof(RemoteDeviceServer)}.{nameof(GetInstanceReference)}: Increased ReferenceCount to {ReferenceCount}.");

			return TheInstance ?? (TheInstance = new RemoteDeviceServer());
        }

        public void ReleaseInstance() {
			// An instance other than TheInstance, such as one still held after
			// ForceDisposeInstance, is disposed without touching the shared count.
			if ( this != TheInstance ) {
				Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDeviceWarning,
					$"{nameof(RemoteDeviceServer)}.{nameof(ReleaseInstance)}: Disposing instance unrelated to {nameof(TheInstance)}. ReferenceCount remains {ReferenceCount}.");
				Dispose();
				return;
			}

			if ( ReferenceCount == 0 ) {
				Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDeviceWarning,
					$"{nameof(RemoteDeviceServer)}.{nameof(ReleaseInstance)}: ReferenceCount was already 0! Disposing {nameof(TheInstance)}.");
				// The field is cleared before Dispose, so the next GetInstanceReference builds a
				// fresh server instead of returning a disposed one.
				TheInstance = null;
				Dispose();
				return;
			}

			// Only the release that brings the count from 1 to 0 clears and disposes the shared
			// instance; earlier releases just log the new count.
			if ( --ReferenceCount == 0 ) {
				Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice,
					$"{nameof(RemoteDeviceServer)}.{nameof(ReleaseInstance)}: ReferenceCount reached 0, disposing {nameof(TheInstance)}.");
				TheInstance = null;
				Dispose();
				return;
			}

			Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice,
				$"{nameof(RemoteDeviceServer)}.{nameof(ReleaseInstance)}: Decreased ReferenceCount to {ReferenceCount}.");
		}

		public static void ForceDisposeInstance() {
			// The field and count are cleared before Dispose, so holders that later call
			// ReleaseInstance take the unrelated-instance branch. The log runs before the reset so
			// that it reports the old count.
			RemoteDeviceServer  LocalInstance = TheInstance;
			TheInstance = null;
			Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice,
				$"{nameof(RemoteDeviceServer)}.{nameof(ForceDisposeInstance)}: {(LocalInstance is null ? $"The {nameof(RemoteDeviceServer)} instance does not exist" : $"Disposing the {nameof(RemoteDeviceServer)} instance")}, {(ReferenceCount == 0 ? "ReferenceCount is already 0" : $"setting {nameof(ReferenceCount)} from {ReferenceCount} to 0")}.");
			ReferenceCount = 0;
			LocalInstance?.Dispose();
		}
		
        /// <summary>
        /// Private, so instances come only from GetInstanceReference, which always uses these
        /// defaults.
        /// </summary>
        private RemoteDeviceServer( uint sessionId = uint.MaxValue, bool async = true )
			: base(VirtualChannelName, sessionId, FileAccess.ReadWrite, 0, async, true) {
			// Subscribed once per instance, so every chunk the base raises passes through parsing
			// and dispatch.
			DataReceived += Channel_DataReceived;
        }

        /*****************
		 * Commands
         */

        public bool ConnectAndOpenDevice(EnumDevices useDevice, string COMPort, bool useSdk = false) {
			// The base heartbeat interval is sent as whole milliseconds in a ushort; for example,
			// 5 seconds becomes 5000.
			var  openDeviceCommand = new OpenDeviceCommand(useDevice, (useSdk ? OpenDeviceCommandFlags.UseSdk : OpenDeviceCommandFlags.None), COMPort, (ushort)HeartbeatInterval.TotalMilliseconds);
			// Serialization sits outside the try, so an exception while building the command
			// reaches the caller instead of being logged.
			var  data = openDeviceCommand.PrepareToSend();
			try {
				// A false return from Connect is logged as a missing client plugin, and an
				// exception is logged as a channel-open error. Both lead to the false result.
				if ( Connect(data) )
					return true;

				Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
					$"{nameof(RemoteDeviceServer)}.{nameof(ConnectAndOpenDevice)}: Client plugin for Virtual Channel \"{VirtualChannelName}\" is missing.");
			} catch ( Exception ex ) {
				Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
					$"{nameof(RemoteDeviceServer)}.{nameof(ConnectAndOpenDevice)}: Error opening Virtual Channel: {ex}");
			}
			return false;
		}

		public void SendSetLEDStateCommand(EnumDevices usedDevice, EnumLEDStatus LEDStatus) {
			var  command = new SetLEDStateCommand(usedDevice, LEDStatus);
			// Unlike the ConnectAnd… methods, nothing is caught here, so exceptions from SendData
			// reach the caller.
			SendData(command.PrepareToSend());
		}

		public void SendSetLEDStateExCommand(EnumDevices usedDevice, byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode) {
			var  command = new SetLEDStateExCommand(usedDevice, LEDNr, Color, Mode);
			SendData(command.PrepareToSend());
		}

		public void SendCleanupAllLEDCommand(EnumDevices usedDevice) {
			var  command = new CleanupAllLEDCommand(usedDevice);
			SendData(command.PrepareToSend());
		}

		public void SendCloseDeviceCommand(EnumDevices usedDevice) {
			var  command = new CloseDeviceCommand(usedDevice);
			SendData(command.PrepareToSend());
		}

		// Returns the command's Id, or NULL in case of failure
		public uint? ConnectAndUpdateClient(UpdateClientCommand.FileSet norroRaFiles, UpdateClientCommand.Product[] products)
			=> ConnectAndUpdateClient(norroRaFiles, null, products);

		// Returns the command's Id, or NULL in case of failure
		public uint? ConnectAndUpdateClient(UpdateClientCommand.FileSet norroRaFiles, UpdateClientCommand.FileSet[] productlessFiles = null, UpdateClientCommand.Product[] products = null) {
			// The update id is read before sending and returned to the caller, who passes it to
			// SendUpdatedFilesPackage.
			var  updateClientCommand = new UpdateClientCommand(norroRaFiles, productlessFiles, products);
			var  updateId = updateClientCommand.UpdateId;
			var  data = updateClientCommand.PrepareToSend();
			try {
                if ( Connect(data) )
					return updateId;

				Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
					$"{nameof(RemoteDeviceServer)}.{nameof(ConnectAndUpdateClient)}: Client plugin for Virtual Channel \"{VirtualChannelName}\" is missing.");
			} catch ( Exception ex ) {
				Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
					$"{nameof(RemoteDeviceServer)}.{nameof(ConnectAndUpdateClient)}: Error opening Virtual Channel: {ex}");
			}
			return null;
		}

		/// <summary>
		/// Uses SendData, not Connect, so it relies on the channel that ConnectAndUpdateClient
		/// opened and tags the zipped payload with that call's id.
		/// </summary>
		public void SendUpdatedFilesPackage(uint updateId, byte[] zippedFiles) {
			var  updatedFilesPackage = new UpdatedFilesPackage(updateId, zippedFiles);
			SendData(updatedFilesPackage.PrepareToSend());
		}

		// Returns the command's Id, or NULL in case of failure
		public uint? ConnectAndExchangeInfo() {
			var  infoExchangeCommand = new InfoExchangeCommand();
			// The request id is captured before sending, so the caller gets it back whenever
			// Connect succeeds.
			var  requestId = infoExchangeCommand.RequestId;
			var  data = infoExchangeCommand.PrepareToSend();
			try {
                if ( Connect(data) )
					return requestId;

				Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
					$"{nameof(RemoteDeviceServer)}.{nameof(ConnectAndExchangeInfo)}: Client plugin for Virtual Channel \"{VirtualChannelName}\" is missing.");
			} catch ( Exception ex ) {
				Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
					$"{nameof(RemoteDeviceServer)}.{nameof(ConnectAndExchangeInfo)}: Error opening Virtual Channel: {ex}");
			}
			return null;
		}

		/// <summary>
		/// Returns only success of the connect; the detection outcome itself arrives later through
		/// the AutoDetectionResult event.
		/// </summary>
		public bool ConnectAndAutoDetect() {
			var  autoDetectCommand = new AutoDetectCommand();
			var  data = autoDetectCommand.PrepareToSend();
			try {
                if ( Connect(data) )
					return true;

				Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
					$"{nameof(RemoteDeviceServer)}.{nameof(ConnectAndAutoDetect)}: Client plugin for Virtual Channel \"{VirtualChannelName}\" is missing.");
			} catch ( Exception ex ) {
				Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
					$"{nameof(RemoteDeviceServer)}.{nameof(ConnectAndAutoDetect)}: Error opening Virtual Channel: {ex}");
			}
			return false;
		}

		/*
		 * Heartbeat management
         */

		private uint HeartbeatStartsDepth;

		/// <summary>
		/// Starts nest. The first start, or any start while no heartbeat data exists, builds a
		/// heartbeat without a device through the overload. Later starts only add a level and keep
		/// the device chosen earlier. Example: StartHeartbeat(dev) followed by StartHeartbeat()
		/// gives depth 2 with data still for dev.
		/// </summary>
		public void StartHeartbeat() {
			if ( HeartbeatStartsDepth == 0 || HeartbeatData is null ) {
				StartHeartbeat(null);
				return;
			}
			HeartbeatStartsDepth++;
		}

		public void StartHeartbeat(EnumDevices? usedDevice) {
			// Always rebuilds the heartbeat, replacing any device set by an earlier start, and
			// adds one level.
			HeartbeatData = (usedDevice.HasValue ? new ServerHeartbeat(usedDevice.Value) : new ServerHeartbeat()).PrepareToSend();
			HeartbeatStartsDepth++;
		}

		public void SetHeartbeatDevice(EnumDevices? usedDevice) {
			// Ignored at depth 0, so setting the device cannot switch the heartbeat on by itself.
			if ( HeartbeatStartsDepth > 0 )
				HeartbeatData = (usedDevice.HasValue ? new ServerHeartbeat(usedDevice.Value) : new ServerHeartbeat()).PrepareToSend();
		}

		public void StopHeartbeat(bool resetHeartbeatDevice = false) {
			// Extra stops at depth 0 are ignored instead of underflowing the counter.
			if ( HeartbeatStartsDepth == 0 )
				return;

			// The last stop clears the heartbeat data, and an inner stop with the reset flag
			// reverts to a heartbeat without a device. Example: at depth 2, StopHeartbeat(true)
			// leaves depth 1 with no device.
			if ( --HeartbeatStartsDepth == 0 )
				HeartbeatData = null;
			else if ( resetHeartbeatDevice )
				HeartbeatData = new ServerHeartbeat().PrepareToSend();
		}

        /*****************
		 * Subscriptions
         */

		public void Subscribe(
			EventHandler<MessageReceivedEventArgs<OpenDeviceResponse>>       openDeviceResponse,
			EventHandler<MessageReceivedEventArgs<DeviceMessageNotification>>   deviceMessageNotification,
			EventHandler<MessageReceivedEventArgs<DeviceErrorNotification>>  deviceErrorNotification,
			EventHandler<MessageReceivedEventArgs<DeviceStateNotification>>  deviceStateNotification ) {
			// Null arguments are skipped, so callers can pick a subset. Only four of the seven
			// events are covered, and the other three must be subscribed directly. Subscribing the
			// same handler twice adds it twice.
			if ( openDeviceResponse is not null )
				OpenDeviceResponse += openDeviceResponse;
			if ( deviceMessageNotification is not null )
				DeviceMessageNotification += deviceMessageNotification;
			if ( deviceErrorNotification is not null )
				DeviceErrorNotification += deviceErrorNotification;
			if ( deviceStateNotification is not null )
				DeviceStateNotification += deviceStateNotification;
		}

		public void Unsubscribe(
			EventHandler<MessageReceivedEventArgs<OpenDeviceResponse>>       openDeviceResponse,
			EventHandler<MessageReceivedEventArgs<DeviceMessageNotification>>   deviceMessageNotification,
			EventHandler<MessageReceivedEventArgs<DeviceErrorNotification>>  deviceErrorNotification,
			EventHandler<MessageReceivedEventArgs<DeviceStateNotification>>  deviceStateNotification ) {
			// Each non-null handler is removed once, so it mirrors one earlier Subscribe call.
			if ( openDeviceResponse is not null )
				OpenDeviceResponse -= openDeviceResponse;
			if ( deviceMessageNotification is not null )
				DeviceMessageNotification -= deviceMessageNotification;
			if ( deviceErrorNotification is not null )
				DeviceErrorNotification -= deviceErrorNotification;
			if ( deviceStateNotification is not null )
				DeviceStateNotification -= deviceStateNotification;
		}

		/*****************
		 * Message receivers
         */

		private void Channel_DataReceived( object sender, DataReceivedEventArgs e ) {
			// Taken before parsing, so Received reflects arrival rather than parse time.
			var  received = DateTime.Now;
			ClientMessage  message;
			try {
				// A chunk that fails to parse is logged and dropped, and no event is raised for
				// it.
				message = ClientMessage.Parse(e.Data);
			} catch ( Exception ex ) {
				Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
					$"{nameof(RemoteDeviceServer)}.{nameof(Channel_DataReceived)}: Error parsing {nameof(ClientMessage)} ({Misc.FirstBytesToBase64String(e.Data, 768)}){Environment.NewLine}{ex}");
				return;
			}

			// Each cast relies on Parse returning the subclass that matches MessageId; a mismatch
			// would throw InvalidCastException from this handler.
			switch ( message.MessageId ) {
				// NIL is logged as an error and not dispatched to any event.
				case ClientMessageId.NIL:
					Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
						$"{nameof(RemoteDeviceServer)}.{nameof(Channel_DataReceived)}: Received {nameof(ClientMessageId)}.{message} in {Misc.FirstBytesToBase64String(e.Data, 768)}");
					break;

				case ClientMessageId.OpenDevice:
					OnOpenDeviceResponse((OpenDeviceResponse)message, received);
					break;

				case ClientMessageId.DeviceMessage:
					OnDeviceMessageNotification((DeviceMessageNotification)message, received);
					break;

				case ClientMessageId.DeviceError:
					OnDeviceErrorNotification((DeviceErrorNotification)message, received);
					break;

				case ClientMessageId.DeviceState:
					OnDeviceStateNotification((DeviceStateNotification)message, received);
					break;

				case ClientMessageId.UpdateClient:
					OnUpdateClientResponse((UpdateClientResponse)message, received);
					break;

				case ClientMessageId.InfoExchange:
					OnInfoExchangeResponse((InfoExchangeResponse)message, received);
					break;

				case ClientMessageId.AutoDetection:
					OnAutoDetectionResult((AutoDetectionResult)message, received);
					break;

                // Ids with no case here are logged only.
                default:
					Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError,
						$"{nameof(RemoteDeviceServer)}.{nameof(Channel_DataReceived)}: Received unknown (or not implemented) {nameof(ClientMessageId)}: {message} in {Misc.FirstBytesToBase64String(e.Data, 768)}");
					break;
            }
		}


		protected void OnOpenDeviceResponse( OpenDeviceResponse message, DateTime received ) {
			// The null-conditional call makes a missing subscriber a no-op. Handlers run
			// synchronously on the thread that called Channel_DataReceived.
			OpenDeviceResponse?.Invoke(this, CreateMessageReceivedEventArgs(message, received));
		}

		protected void OnDeviceMessageNotification( DeviceMessageNotification message, DateTime received ) {
			DeviceMessageNotification?.Invoke(this, CreateMessageReceivedEventArgs(message, received));
		}

		protected void OnDeviceErrorNotification( DeviceErrorNotification message, DateTime received ) {
			DeviceErrorNotification?.Invoke(this, CreateMessageReceivedEventArgs(message, received));
		}

		protected void OnDeviceStateNotification( DeviceStateNotification message, DateTime received ) {
			DeviceStateNotification?.Invoke(this, CreateMessageReceivedEventArgs(message, received));
		}

		protected void OnUpdateClientResponse( UpdateClientResponse message, DateTime received ) {
			UpdateClientResponse?.Invoke(this, CreateMessageReceivedEventArgs(message, received));
		}

		protected void OnInfoExchangeResponse( InfoExchangeResponse message, DateTime received ) {
			InfoExchangeResponse?.Invoke(this, CreateMessageReceivedEventArgs(message, received));
		}

		protected void OnAutoDetectionResult( AutoDetectionResult message, DateTime received ) {
			AutoDetectionResult?.Invoke(this, CreateMessageReceivedEventArgs(message, received));
		}

		/// <summary>
		/// Lets the compiler infer the message type for each event instead of spelling out the
		/// generic argument.
		/// </summary>
		private static MessageReceivedEventArgs<MessageType> CreateMessageReceivedEventArgs<MessageType>( MessageType message, DateTime received ) where MessageType : ClientMessage
			=> new(message, received);
	}
}
