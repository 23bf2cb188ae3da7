/*
 * Connects a web connector server to the application's device event stream. Incoming text messages
 * are parsed into a device id, a button event and an LFH number, and each one becomes zero, one or
 * two ThreadMessageEvent notifications. Per-device state is kept in a dictionary keyed by device
 * id and rebuilt whenever the LFH number changes; it selects how presses and releases are
 * translated, including an edge-triggered slide switch emulation that can swallow one following
 * press. In the other direction, SetLedState and a 500 ms blink timer send short text codes
 * through the same server. DetachFromServer unhooks both server events and nulls Server, after
 * which LED calls only log.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using PIA.SpMikeCtrl;

namespace ValreRia.Core.Device.RDP
{
	public class WebConnectorDevice : ICoreDevice, ILEDDevice, IStatefulDevice, ISpMWirelessDevice, ISpMDockableDevice, ICapsAwareDevice
	{
		#region privates

		/// <summary>
		/// Last known switch position, tracked only for SlideSwitchRSP devices: Stop, Play, Record
		/// and rewind presses store it, and a fast-forward release reads it to choose which press
		/// to suppress next.
		/// </summary>
		[Flags]
		private enum SlideSwitchPosition: byte
		{
			Unknown = 0,
			Stop = 1,
			Play = 2,
			Rew = 3,
			Rec = 4,
			FF = 5,
		}
		/// <summary>
		/// Per-device corrections chosen in EstablishConnectedDevice; FfRewSwapped makes
		/// ProcessReceivedMessage exchange rewind and fast-forward events before dispatching them.
		/// </summary>
		[Flags]
		private enum Quirk: int
		{
			None = 0,
			FfRewSwapped = 1,
		}
		/// <summary>
		/// Selects the translation in ProcessReceivedMessage: Plain forwards presses and releases
		/// as On/Off messages, FootControl drops both stop events, and the two slide switch styles
		/// emit On and Off together on the press and ignore the release (Record does this only for
		/// SlideSwitchRSP).
		/// </summary>
		private enum ButtonEventsStyle: byte
		{
			Plain,
			FootControl,
			SlideSwitchRSP,
			SlideSwitchPS,
		}
		/// <summary>
		/// Bits of presses to swallow once; All is -1, so every bit is set and HasFlag returns true
		/// for Stop, Play and Rew alike.
		/// </summary>
		private enum ButtonFlags: int
		{
			None = 0,
			Stop = 1,
			Play = 2,
			Rew = 4,
			All = -1,
		}
		/// <summary>
		/// Mutable state of one remote device, created by EstablishConnectedDevice and changed in
		/// place by ProcessReceivedMessage, so Position and SuppressPressedEvents carry over
		/// between messages.
		/// </summary>
		private class ConnectedDevice
		{
			public int LFH;
			public ButtonEventsStyle Buttons;
			public Quirk Quirks;
			public WebConnectorDevice.SlideSwitchPosition Position;
			public ButtonFlags SuppressPressedEvents;
		}

		private WebConnectorServer Server;

		/// <summary>
		/// Keyed by the deviceId from each message; an entry is replaced, losing its position and
		/// suppression, when the same id reports a different LFH.
		/// </summary>
		private Dictionary<int, ConnectedDevice> ConnectedDeviceStates = new Dictionary<int, ConnectedDevice>();

		/// <summary>
		/// Null until SetLedState first changes the mode, so LightsMode reads as the enum's default
		/// value before then.
		/// </summary>
		private OperationMode? _LightsMode;

		#endregion
		
		public OperationMode LightsMode
		{
			// Because of this fallback, a first SetLedState call with the default value matches
			// and is skipped without sending anything.
			get => _LightsMode ?? default;
			private set => _LightsMode = value;
		}

		public EnumDevices UsedDevice { get; set; }

		public bool IsLEDDevice => true;

		public bool IsStatefulDevice => false;

		public bool IsSpMWirelessDevice => false;

		public bool IsSpMDockableDevice => false;
		
		/// <summary>
		/// Constructor of the WebConnector device
		/// </summary>
		/// <param name="useDevice">Model of the device</param>
		public WebConnectorDevice( EnumDevices useDevice )
		{
			// Open runs before the timer exists; when the connection fails the device reports
			// USB_DEVICE_NONE but stays subscribed to the server's events.
			UsedDevice = Open() ? useDevice : EnumDevices.USB_DEVICE_NONE;

			// Once started, ticks every 500 ms on a thread pool thread, so BlinkLights can run
			// alongside SetLedState and message handling.
			BlinkLightsTimer = new Timer(500);
			BlinkLightsTimer.Elapsed += (_,_) => BlinkLights();
		}

		/// <summary>
		/// Opens server connection and starts monitoring the connection
		/// </summary>
		/// <returns><b>true</b> if successul or <b>false</b> otherwise</returns>
		private bool Open()
		{
			Server = WebConnectorServer.GetInstanceReference();
			Server.MessageReceived += ProcessReceivedMessage;
			Server.Disconnected += Server_Disconnected;

			// The result only decides UsedDevice in the constructor; Server and both handlers are
			// set even when it is false.
			return Server.Connect();
		}

		/// <summary> Sets recording control LED state. </summary>
		/// <param name="mode">operation mode to display</param>
		public void SetLedState(OperationMode mode)
		{
			// There's nobody to receive the message
			if( Server == null )
			{
				Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, $"{nameof(WebConnectorDevice)}.{nameof(SetLedState)}({mode}): Skipping because not connected to WebConnector");
				return;
			}

			// Update shouldn't be needed
			if( mode == LightsMode )
			{
				Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice, $"{nameof(WebConnectorDevice)}.{nameof(SetLedState)}({mode}): Skipping because {mode} is already in effect");
				return;
			}

			LightsMode = mode;
			switch( mode )
			{
				case OperationMode.ReadyToOverwrite:
				case OperationMode.ReadyToInsert:
				{
					// The ready modes send the same code as their Insert or Overwrite
					// counterparts; blinking then alternates that code with "1".
					string lightsState = mode == OperationMode.ReadyToInsert ? "4" : "3";
					Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice, $"{nameof(WebConnectorDevice)}.{nameof(SetLedState)}({mode}): Sending \"{lightsState}\"; Starting to blink lights");
					Server.SendText(lightsState);
					// Set true before the timer starts so the first tick flips it to false and
					// sends "1", giving 500 ms of the code followed by 500 ms of "1".
					BlinkingState = true;
					BlinkLightsTimer.Start();
					break;
				}
				default:
				{
					string? preBlinkLightsState;
					switch( mode )
					{
						case OperationMode.Insert: preBlinkLightsState = "4"; break;
						case OperationMode.Overwrite: preBlinkLightsState = "3"; break;
						// Every mode other than Insert and Overwrite, Neutral included, sends "1".
						default: preBlinkLightsState = "1"; break;
					}
					string lightsState = preBlinkLightsState;
					Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice, $"{nameof(WebConnectorDevice)}.{nameof(SetLedState)}({mode}): {(BlinkLightsTimer.Enabled ? "Stopping to blink lights; " : "")}Sending \"{lightsState}\"");
					// Stopping the timer keeps later ticks from replacing the steady code sent
					// below.
					BlinkLightsTimer.Stop();
					BlinkingState = false;
					Server.SendText(lightsState);
					break;
				}
			}
		}

		/// <summary>
		/// These overloads ignore their LED arguments and forward only the operation mode, which
		/// defaults to Neutral.
		/// </summary>
		public void SetLEDState(EnumLEDStatus LEDStatus, OperationMode mode = OperationMode.Neutral)
		{
			SetLedState(mode);
		}

		public void SetLEDStateEx(byte LEDNr, EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
		{
			SetLedState(mode);
		}

		public void SetLEDStateEx(EnumLEDColor Color, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
		{
			SetLedState(mode);
		}

		public void SetLEDStateEx(byte LEDNr, EnumLEDMode Mode, OperationMode mode = OperationMode.Neutral)
		{
			SetLedState(mode);
		}

		public void CleanupAllLED()
		{
			SetLedState(OperationMode.Neutral);
		}

		public void Close()
		{
			// Sent while Server is still attached; once DetachFromServer nulls it, SetLedState can
			// only log and return.
			SetLedState(OperationMode.Neutral);
			try
			{
				DetachFromServer();
			}
			catch
			{
				// Ignored
			}
		}

		/// <summary>
		/// The three status getters return fixed values, and the Is* properties above report false
		/// for the stateful, wireless and dockable interfaces.
		/// </summary>
		public spmBatteryStatus GetBatteryStatus()
		{
			return spmBatteryStatus.High;
		}

		public spmDockingStatus GetDockingStatus()
		{
			return spmDockingStatus.Undocked;
		}

		public spmWirelessStatus GetWirelessStatus()
		{
			return spmWirelessStatus.InRange;
		}

		private void ProcessReceivedMessage(object? sender, WebConnectorServer.MessageReceivedEventArgs e)
		{
			string msg = e.Message.Trim();
			// Accepts only the compact shape {"deviceId":N,"buttonEventId":N,"LFH":N}, fields in
			// this order with each key directly after its comma; anything else returns false with
			// zeroed outputs. For {"deviceId":5,"buttonEventId":7,"LFH":8000} the body after the
			// 12-character prefix splits into "5", "\"buttonEventId\":7" and "\"LFH\":8000".
			bool TryParseMessage(out int device, out spmControlDeviceEvent evt, out int lfh)
			{
				if( msg.StartsWith(@"{""deviceId"":") && msg.EndsWith("}") )
				{
					string[] ss = msg.Substring(12, msg.Length - 12 - 1).Split(',');
					if( ss.Length == 3
					 && ss[1].StartsWith(@"""buttonEventId"":")
					 && ss[2].StartsWith(@"""LFH"":") )
					{
						// 16 is the length of "buttonEventId": with its quotes and colon, as 6 is
						// for "LFH":, so each substring starts at the number.
						int p = 16;
						bool b1 = int.TryParse(ss[0]           , out device);
						bool b2 = int.TryParse(ss[1].Substring(p), out int eNum);
						// The cast runs whether or not parsing succeeded; a failed parse leaves
						// eNum at 0, but the false result then discards the message.
						evt = (spmControlDeviceEvent) eNum;
						bool b3 = int.TryParse(ss[2].Substring(6), out lfh);
						return b1 && b2 && b3;
					}
				}
				device = default;
				evt    = default;
				lfh    = default;
				return false;
			}
			if( TryParseMessage(out int device, out spmControlDeviceEvent buttonEvent, out int lfh) )
			{
				Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice, "Processing WebConnectorMessage: " + e.Message);
				try
				{
					// Returns the cached state or a fresh one when the LFH changed, so a different
					// LFH on the same id resets slide switch tracking.
					ConnectedDevice d = EstablishConnectedDevice(device, lfh);
					ButtonFlags suppressedButtonEvents = ButtonFlags.None;
					Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice, $"Processing WebConnectorMessage LFH:{d.LFH} ButtonEventStyle:{d.Buttons} event:{buttonEvent}" );

					// Detect meant-as-release of button and arm suppression of the press for slider switch emulation
					// We can't suppress the job after slide, because RSP is not sending position.
					if( d.Buttons == ButtonEventsStyle.SlideSwitchRSP )
					{
						// Suppression armed by an earlier fast-forward release is read and cleared
						// here, so it applies only to the very next message from this device,
						// whatever event that is.
						suppressedButtonEvents = d.SuppressPressedEvents;
						if( suppressedButtonEvents != ButtonFlags.None )
							d.SuppressPressedEvents = ButtonFlags.None;
					}

					// Work around incorrect RTWin device settings
					if( d.Quirks.HasFlag(Quirk.FfRewSwapped) )
					{
						// Applied before the dispatch below, so position tracking and suppression
						// see the corrected event.
						switch( buttonEvent )
						{
							case spmControlDeviceEvent.spmFastRewindPressed   : buttonEvent = spmControlDeviceEvent.spmFastForwardPressed ; break;
							case spmControlDeviceEvent.spmFastRewindReleased  : buttonEvent = spmControlDeviceEvent.spmFastForwardReleased; break;
							case spmControlDeviceEvent.spmFastForwardPressed  : buttonEvent = spmControlDeviceEvent.spmFastRewindPressed ; break;
							case spmControlDeviceEvent.spmFastForwardReleased : buttonEvent = spmControlDeviceEvent.spmFastRewindReleased; break;
						}
					}

					switch( buttonEvent )
					{
						case spmControlDeviceEvent.spmStopPressed:
							// SlideSwitchRSP example: an FF release after a Stop press arms
							// ButtonFlags.Stop; a following Stop press only records Position Stop,
							// while a following Play press still sends Listen_On and Listen_Off.
							if( d.Buttons != ButtonEventsStyle.FootControl )
							{
								if( d.Buttons == ButtonEventsStyle.SlideSwitchRSP )
								{
									d.Position = SlideSwitchPosition.Stop;
									if( suppressedButtonEvents.HasFlag(ButtonFlags.Stop) )
										break;
								}

								OnThreadMessageEvent(DNDeviceMessageID.Stop_On);
								if( d.Buttons == ButtonEventsStyle.SlideSwitchRSP
								 || d.Buttons == ButtonEventsStyle.SlideSwitchPS )
									OnThreadMessageEvent(DNDeviceMessageID.Stop_Off); // Edge-triggered slide switch emulation
							}
							break;

						case spmControlDeviceEvent.spmStopReleased:
							if( d.Buttons != ButtonEventsStyle.FootControl
							 && d.Buttons != ButtonEventsStyle.SlideSwitchRSP
							 && d.Buttons != ButtonEventsStyle.SlideSwitchPS )
								OnThreadMessageEvent(DNDeviceMessageID.Stop_Off);
							break;

						// Play and the play/stop toggle share handling, so the toggle acts as
						// Play.
						case spmControlDeviceEvent.spmPlayPressed:
						case spmControlDeviceEvent.spmPlayStopTogglePressed:
							if( d.Buttons == ButtonEventsStyle.SlideSwitchRSP )
							{
								d.Position = SlideSwitchPosition.Play;
								if( suppressedButtonEvents.HasFlag(ButtonFlags.Play) )
									break;
							}
							OnThreadMessageEvent(DNDeviceMessageID.Listen_On);
							if( d.Buttons == ButtonEventsStyle.SlideSwitchRSP
							 || d.Buttons == ButtonEventsStyle.SlideSwitchPS )
								OnThreadMessageEvent(DNDeviceMessageID.Listen_Off); // Edge-triggered slide switch emulation
							break;

						case spmControlDeviceEvent.spmPlayReleased:
						case spmControlDeviceEvent.spmPlayStopToggleReleased:
							if( d.Buttons != ButtonEventsStyle.SlideSwitchRSP
							 && d.Buttons != ButtonEventsStyle.SlideSwitchPS )
								OnThreadMessageEvent(DNDeviceMessageID.Listen_Off);
							break;

						// Record sets Position Rec, which a later fast-forward release maps to
						// ButtonFlags.Stop, yet Record presses themselves are never suppressed.
						case spmControlDeviceEvent.spmRecordPressed             : if( d.Buttons == ButtonEventsStyle.SlideSwitchRSP ) d.Position = SlideSwitchPosition.Rec; OnThreadMessageEvent(DNDeviceMessageID.Record_On); if( d.Buttons == ButtonEventsStyle.SlideSwitchRSP ) OnThreadMessageEvent(DNDeviceMessageID.Record_Off); break;
						case spmControlDeviceEvent.spmRecordReleased            : if( d.Buttons != ButtonEventsStyle.SlideSwitchRSP ) OnThreadMessageEvent(DNDeviceMessageID.Record_Off); break;
						case spmControlDeviceEvent.spmInsertPressed             : OnThreadMessageEvent(DNDeviceMessageID.InsOvwr_On); break;
						case spmControlDeviceEvent.spmInsertReleased            : OnThreadMessageEvent(DNDeviceMessageID.InsOvwr_Off); break;
						// Smart2 becomes EOL only when UsedDevice is one of the two listed models;
						// otherwise it produces no notification.
						case spmControlDeviceEvent.spmSmart2Pressed             : if(( UsedDevice == EnumDevices.USB_DEVICE_PHILIPS_DPM8000 )
																				  || ( UsedDevice == EnumDevices.USB_DEVICE_PHILIPS_DPM8500 )
																				  ) OnThreadMessageEvent(DNDeviceMessageID.EOL_On); break;
						case spmControlDeviceEvent.spmEOLPressed                : OnThreadMessageEvent(DNDeviceMessageID.EOL_On); break;
						case spmControlDeviceEvent.spmSmart2Released            : if(( UsedDevice == EnumDevices.USB_DEVICE_PHILIPS_DPM8000 )
																				  || ( UsedDevice == EnumDevices.USB_DEVICE_PHILIPS_DPM8500 )
																				  ) OnThreadMessageEvent(DNDeviceMessageID.EOL_Off); break;
						case spmControlDeviceEvent.spmEOLReleased               : OnThreadMessageEvent(DNDeviceMessageID.EOL_Off); break;
						// The rewind release always sends Rew_Off, even for slide switch styles
						// whose other releases are dropped.
						case spmControlDeviceEvent.spmFastRewindPressed         : if( d.Buttons == ButtonEventsStyle.SlideSwitchRSP ) { d.Position = SlideSwitchPosition.Rew; if( suppressedButtonEvents.HasFlag(ButtonFlags.Rew) ) break; } OnThreadMessageEvent(DNDeviceMessageID.Rew_On); break;
						case spmControlDeviceEvent.spmFastRewindReleased        : OnThreadMessageEvent(DNDeviceMessageID.Rew_Off); break;
						case spmControlDeviceEvent.spmFastForwardPressed        : OnThreadMessageEvent(DNDeviceMessageID.FF_On); break;
						// Fast forward itself is never suppressed; for SlideSwitchRSP its release
						// arms suppression from the last recorded position, and an Unknown
						// position arms All so the next Stop, Play or rewind press is swallowed.
						case spmControlDeviceEvent.spmFastForwardReleased       : OnThreadMessageEvent(DNDeviceMessageID.FF_Off);
							// Edge-triggered slide switch emulation
							if( d.Buttons == ButtonEventsStyle.SlideSwitchRSP )
							{
								switch( d.Position )
								{
									case SlideSwitchPosition.Unknown:                             d.SuppressPressedEvents = ButtonFlags.All ; break; // Don't know what is the position, suppress all events to avoid unknown weird transitions
									case SlideSwitchPosition.Stop: case SlideSwitchPosition.Rec:  d.SuppressPressedEvents = ButtonFlags.Stop; break;
									case SlideSwitchPosition.Play:                                d.SuppressPressedEvents = ButtonFlags.Play; break;
									case SlideSwitchPosition.Rew :                                d.SuppressPressedEvents = ButtonFlags.Rew ; break;
								}
							}
							break;
						case spmControlDeviceEvent.spmInstructionPressed        : OnThreadMessageEvent(DNDeviceMessageID.Instruction_On); break;
						case spmControlDeviceEvent.spmInstructionReleased       : OnThreadMessageEvent(DNDeviceMessageID.Instruction_Off); break;
						case spmControlDeviceEvent.spmFunction1Pressed          : OnThreadMessageEvent(DNDeviceMessageID.F1_On); break;
						case spmControlDeviceEvent.spmFunction1Released         : OnThreadMessageEvent(DNDeviceMessageID.F1_Off); break;
						case spmControlDeviceEvent.spmFunction2Pressed          : OnThreadMessageEvent(DNDeviceMessageID.F2_On); break;
						case spmControlDeviceEvent.spmFunction2Released         : OnThreadMessageEvent(DNDeviceMessageID.F2_Off); break;
						case spmControlDeviceEvent.spmFunction3Pressed          : OnThreadMessageEvent(DNDeviceMessageID.F3_On); break;
						case spmControlDeviceEvent.spmFunction3Released         : OnThreadMessageEvent(DNDeviceMessageID.F3_Off); break;
						case spmControlDeviceEvent.spmFunction4Pressed          : OnThreadMessageEvent(DNDeviceMessageID.F4_On); break;
						case spmControlDeviceEvent.spmFunction4Released         : OnThreadMessageEvent(DNDeviceMessageID.F4_Off); break;
						// spmNoEvent is forwarded as None; event values without a case here
						// produce nothing.
						case spmControlDeviceEvent.spmNoEvent                   : OnThreadMessageEvent(DNDeviceMessageID.None); break;
					}
				}
				catch( Exception ex )
				{
					// Any exception, including one thrown by a ThreadMessageEvent subscriber, ends
					// handling of this message and is only logged at tracing level.
					Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDeviceError, $"{nameof(WebConnectorDevice)}.{nameof(ProcessReceivedMessage)}: {ex}");
				}
			}
			else
			{
				Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice, "Ignoring unknown WebConnectorMessage: " + e.Message);
			}
		}

		private ConnectedDevice EstablishConnectedDevice(int deviceId, int lfh) 
		{
			// A known id is reused only while its LFH matches; otherwise a new state replaces it
			// below.
			if( ConnectedDeviceStates.TryGetValue(deviceId, out var d) && d.LFH == lfh )
				return d;
			// LFH numbers mapped to a bare new() get the Plain style; some FootControl entries get
			// FfRewSwapped only when UsedDevice is one of the models named in that entry.
			d = lfh switch
			{
				  210 => new() { Buttons = ButtonEventsStyle.FootControl }
				, 2210 => new() { Buttons = ButtonEventsStyle.FootControl }
				, 2310 => new() { Buttons = ButtonEventsStyle.FootControl, Quirks = UsedDevice == EnumDevices.USB_DEVICE_PHILIPS_LFH6212_FS || UsedDevice == EnumDevices.USB_DEVICE_PHILIPS_ACC2310_FS? Quirk.FfRewSwapped: Quirk.None }
				, 2320 => new() { Buttons = ButtonEventsStyle.FootControl, Quirks = Quirk.FfRewSwapped }
				, 2330 => new() { Buttons = ButtonEventsStyle.FootControl, Quirks = UsedDevice == EnumDevices.USB_DEVICE_PHILIPS_LFH2330_FS? Quirk.FfRewSwapped: Quirk.None }
				, 6000 => new()
				, 6212 => new() { Buttons = ButtonEventsStyle.FootControl, Quirks = UsedDevice == EnumDevices.USB_DEVICE_PHILIPS_LFH6212_FS || UsedDevice == EnumDevices.USB_DEVICE_PHILIPS_ACC2310_FS? Quirk.FfRewSwapped: Quirk.None }
				, 6220 => new() { Buttons = ButtonEventsStyle.FootControl }
				, 7000 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 7200 => new() { Buttons = ButtonEventsStyle.SlideSwitchPS }
				, 8000 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 8200 => new() { Buttons = ButtonEventsStyle.SlideSwitchPS }
				, 8300 => new() { Buttons = ButtonEventsStyle.SlideSwitchPS }
				, 8500 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 9400 => new() { Buttons = ButtonEventsStyle.SlideSwitchPS }
				, 9450 => new() { Buttons = ButtonEventsStyle.SlideSwitchPS }
				, 9451 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 9500 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 9520 => new() { Buttons = ButtonEventsStyle.SlideSwitchPS }
				, 9600 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 9620 => new() { Buttons = ButtonEventsStyle.SlideSwitchPS }
				, 3000 => new()
				, 4000 => new()
				, 3010 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 4010 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 3020 => new() { Buttons = ButtonEventsStyle.SlideSwitchPS }
				, 3102 => new()
				, 3200 => new()
				, 3210 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 3220 => new() { Buttons = ButtonEventsStyle.SlideSwitchPS }
				, 3300 => new()
				, 3310 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 3500 => new()
				, 3510 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 3520 => new() { Buttons = ButtonEventsStyle.SlideSwitchPS }
				, 3610 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 3700 => new()
				, 3710 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 3800 => new()
				, 3810 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 5260 => new() { Buttons = ButtonEventsStyle.SlideSwitchPS }
				, 5262 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 5272 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 5274 => new()
				, 5276 => new()
				, 5282 => new() { Buttons = ButtonEventsStyle.SlideSwitchRSP }
				, 6264 => new() { Buttons = ButtonEventsStyle.SlideSwitchPS }
				, 6274 => new()
				, 6284 => new()
				, _ => null
			};

			// Unlisted LFH numbers are logged and treated as Plain with no quirks rather than
			// rejected.
			if( d is null )
			{
				Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDeviceWarning, $"{nameof(WebConnectorDevice)}.{nameof(EstablishConnectedDevice)}: Unexpected LFH number: {lfh}");
				d = new();
			}
			d.LFH = lfh;
			// Stores and returns the same object, so later changes made in ProcessReceivedMessage
			// persist.
			return ConnectedDeviceStates[deviceId] = d;
		}

		Timer? BlinkLightsTimer;
		bool BlinkingState;
		private void BlinkLights()
		{
			// Each tick inverts BlinkingState; when it becomes true the code for the current
			// LightsMode is sent, otherwise "1".
			string lightsState = (BlinkingState = !BlinkingState) ? LightsMode switch
			{
				  OperationMode.Insert
				or OperationMode.ReadyToInsert => "4"
				, OperationMode.Overwrite
				or OperationMode.ReadyToOverwrite => "3"
				, _ => "1"
			} : "1";
			Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice, $"{nameof(WebConnectorDevice)}.{nameof(BlinkLights)}: {nameof(LightsMode)}={LightsMode}; Sending \"{lightsState}\"");
			// After a disconnect during blinking the timer keeps ticking, and this null check
			// makes each tick only log.
			Server?.SendText(lightsState);
		}

		/// <summary>
		/// Raised by the server on disconnect; detaching here means later LED calls only log.
		/// </summary>
		private void Server_Disconnected(object? sender, DisconnectedEventArgs? e)
		{
			DetachFromServer();
		}

		/// <summary>
		/// Deinitializes from the server
		/// </summary>
		private void DetachFromServer()
		{
			// Avoid multiple closings
			if( Server is null )
				return;

			// Stop receiving events
			Server.Disconnected    -= Server_Disconnected;
			// Both handlers are removed before ReleaseInstance so no further server event reaches
			// this object.
			Server.MessageReceived -= ProcessReceivedMessage;

			// CONNECTED -> RESOLVED, release one instance
			// RESOLVED -> DISPOSED, dereference broadcasting object
			Server.ReleaseInstance();
			// Nulling Server makes repeated calls from Close and the Disconnected handler return
			// early.
			Server = null;
		}

		public event DNDevice.DeviceMessageDelegate? ThreadMessageEvent;
		protected void OnThreadMessageEvent(DNDeviceMessageID message)
		{
			// Invoked synchronously on the thread that raised MessageReceived.
			ThreadMessageEvent?.Invoke( message );
		}

		public event Action? StateUpdated;
	}
}
