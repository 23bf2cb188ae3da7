using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using ValreRia.Core.Device;
using ValreRia.Core.Device.RDP;
using Microsoft.Win32;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace ValreRia.Core.Device
	{
	/// <summary>
	/// Wraps one opened device, local, remote, SDK or web connector, but the device object itself
	/// is static, so every instance shares it.
	/// </summary>
	public sealed class DNDevice : IDisposable
		{
		public delegate void DeviceMessageDelegate(DNDeviceMessageID Message);

		public static bool EnableTracingGlobally
			{
			get { return HidDeviceBase.EnableTracingGlobally; }
			set { HidDeviceBase.EnableTracingGlobally = value; }
			}
		public event DeviceMessageDelegate DeviceMessageEvent;

		public bool EnableRDPRemoteDevices { get; set; }
		public bool EnableSDK { get; set; }

		/**
		 * These are the errors returned by DNDevice.Open.
		 */
		[Flags]
		public enum EnumErrors
			{
			ERROR_NOERROR               = 0,
			ERROR_CANT_OPEN             = 1,			// report an error if we can't open _any_ device
			OpenedLocally               = 2,			// it wasn't a remote session, or we explicitly disabled remoting
			BypassedSDK                 = 4,			// we haven't tried to open the device through a native SDK
			OpenedViaWebConnector       = 8,			// opened via the WebConnector device
			}

		// this struct is used for the lookup table. 
		internal struct DeviceClass
			{
			internal EnumDevices DeviceNumber;  // contains the DeviceID for this class instantiation
			internal Type        Class;         // this is the type to instantiate with new Class()
			internal object[]    Parameter;     // this is the parameter for the new operator

			/// <summary>
			/// When NeedParams is true the device number is passed to the constructor, letting one
			/// class serve several models; otherwise the parameterless constructor is used.
			/// </summary>
			internal DeviceClass(EnumDevices _DeviceNumber,   // gets the number of the device class
								Type _Class,      // type of device
                                bool NeedParams)
				{
				DeviceNumber = _DeviceNumber;
				Class = _Class;
                Parameter = NeedParams ? new object[] { _DeviceNumber } : null;
				}
			}

		public EnumDevices UsedDevice = EnumDevices.USB_DEVICE_NONE;
        public string UsedCOMPort { get; set; } = "COM1:";

		public static DeviceInformations deviceInformations;		//holds all informations about the known device types


        /// <summary>
        /// Lookup table searched by device number; each number should appear once, since only the
        /// first match is used. A type listed with true needs a constructor taking EnumDevices.
        /// </summary>
        internal DeviceClass[] DeviceClassList =
		    {
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_DR1000, typeof(DR1000), false),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_RS24_FS, typeof(RS24FS), true),
            new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_RS26_FS, typeof(RS24FS), true),
            new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_6274, typeof(SpM6274_6284), true),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_6284, typeof(SpM6274_6284), true),
			new DeviceClass(EnumDevices.USB_DEVICE_DICTAMIKE, typeof(DictaMike), false),
			new DeviceClass(EnumDevices.USB_DEVICE_VALRERIA_FS, typeof(ValreRiaUSBFS), true),
			new DeviceClass(EnumDevices.USB_DEVICE_VALRERIA_FS_WR, typeof(ValreRiaUSBFS), true),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_5272, typeof(SpM5272_5282), true),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_5282, typeof(SpM5272_5282), true),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_5260, typeof(SpM5260), false),
			new DeviceClass(EnumDevices.USB_DEVICE_GRUNDIG_PROMIC, typeof(DictaSonicPromic), true),
			new DeviceClass(EnumDevices.USB_DEVICE_GRUNDIG_SONICMIC, typeof(DictaSonicPromic), true),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_LFH6212_FS, typeof(LFH6212FS), false),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_LFH210_FS_A, typeof(LFH2210FSBOX6220), true),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_LFH2210_FS_A, typeof(LFH2210FSBOX6220), true),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_LFH2310_FS, typeof(LFH2310FS), true),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_LFH2330_FS, typeof(LFH2330FS), true),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_RS28_FS, typeof(RS28FS), false),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_RS31_FS, typeof(RS31FS), false),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_DS5000, typeof(DS5000_5500_7000_9500), true),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_DS5500, typeof(DS5000_5500_7000_9500), true),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_DS7000, typeof(DS5000_5500_7000_9500), true),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_DS9000, typeof(DS5000_5500_7000_9500), true),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_DS9500, typeof(DS5000_5500_7000_9500), true),
			new DeviceClass(EnumDevices.USB_DEVICE_GRUNDIG_CORDEX, typeof(CordEx), false),
			new DeviceClass(EnumDevices.COM_DEVICE_VALRERIA_FS, typeof(ValreRiaCOMFS), false),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_DPM9500, typeof(DPM9500_9600), true),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_DPM9600, typeof(DPM9500_9600), true),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_DPM9520, typeof(DPM9520_9620), true),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_DPM9620, typeof(DPM9520_9620), true),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_6264, typeof(SpM6264), false),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_5274, typeof(SpM5274), false),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_5276, typeof(SpM5276), false),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_DR2000, typeof(DR2000), false),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_DPM9400, typeof(DPM9400_9450), true),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_DPM9450, typeof(DPM9400_9450), true),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_DPM9450_52, typeof(DPM9450_52), false),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_5262, typeof(SpM5262), false),
			new DeviceClass(EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_420, typeof(Digta415_420), true),
			new DeviceClass(EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_415, typeof(Digta415_420), true),
			new DeviceClass(EnumDevices.USB_DEVICE_GRUNDIG_FS536_820, typeof(GrundigFS_536_SB820), false),
			new DeviceClass(EnumDevices.USB_DEVICE_GRUNDIG_FS536_830, typeof(GrundigFS_536_SB830), false),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_DS4000, typeof(DS4000), false),
			new DeviceClass(EnumDevices.USB_DEVICE_GRUNDIG_G540_FS, typeof(GrundigFS_540), false),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_SMP4000, typeof(SpM4000), false),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_SMP4010, typeof(SpM4010), false),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_SPEECH_ONE, typeof(SpeechOne), false),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3000, typeof(SpM3000), false),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3020, typeof(SpM3020), false),
			new DeviceClass(EnumDevices.USB_DEVICE_GRUNDIG_SONICMIC_II, typeof(DictaSonicMic2), false),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_DS3300, typeof(DS3300), false),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3010, typeof(SpM3010), false),
			new DeviceClass(EnumDevices.USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC, typeof(DictaSonicMic2Classic), false),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_DS2400, typeof(DS2400_3400_3500), true),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_DS3400, typeof(DS2400_3400_3500), true),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_DS3500, typeof(DS2400_3400_3500), true),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_3200, typeof(SpM3200_3300), true),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_3300, typeof(SpM3200_3300), true),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_3210, typeof(SpM3x10), true),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_3220, typeof(SpM3220), false),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_3310, typeof(SpM3x10), true),
			new DeviceClass(EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_7, typeof(Digta7), false),
			new DeviceClass(EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_7_PUSH, typeof(Digta7Push), false),
			new DeviceClass(EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_7_US, typeof(Digta7US), false),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_DR1200, typeof(DR1200), false),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_DR2100, typeof(DR2100_2200_2300), true),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_DR2200, typeof(DR2100_2200_2300), true),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_DR2300, typeof(DR2100_2200_2300), true),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_RM4010P, typeof(RM4010P), true),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_RM4110S, typeof(RM4110S), false),
			new DeviceClass(EnumDevices.USB_DEVICE_OLYMPUS_RM4015P, typeof(RM4010P), true),
			new DeviceClass(EnumDevices.USB_DEVICE_INFINITY_FS, typeof(ValreRiaUSBFS), true),

            // New SpeechMike SABI CX PC Players
            new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_3500, typeof(SpM3500_3700_3800), true),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_3700, typeof(SpM3500_3700_3800), true),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_3800, typeof(SpM3500_3700_3800), true),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_3510, typeof(SpM3x10), true),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_3520, typeof(SpM3520), false),
			new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_3610, typeof(SpM3x10), true),

            // New Philips Pocket Memo 8000 series PC Players
            new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_DPM8000, typeof(DPM8000_8500), true),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_DPM8200, typeof(DPM8200_8300), true),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_DPM8300, typeof(DPM8200_8300), true),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_DPM8500, typeof(DPM8000_8500), true),

            // Grundig Sonic Mic III / Philips Speech Air
            new DeviceClass(EnumDevices.USB_DEVICE_GRUNDIG_SONICMIC_III, typeof(DictaSonicMic3), false),

            // Philips Pocket Memo 6000/7000 series PC Players
            new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_DPM6000, typeof(DPM6000), false),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_DPM7200, typeof(DPM7200), false),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_DPM7000, typeof(DPM7000), false),

            // Philips desktop players
            new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_ACC2310_FS, typeof(LFH2310FS), true),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_ACC2320_FS, typeof(ACC2320FS), false),
			new DeviceClass(EnumDevices.USB_DEVICE_PHILIPS_ACC2330_FS, typeof(LFH2330FS), true),

            // Philips Speech/Grundig SonicMic handhelds
            new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_3810, typeof(SpM3x10), true),

            // Nuance PowerMic Pro 3
            new DeviceClass(EnumDevices.USB_DEVICE_NUANCE_POWERMIC3, typeof(NuancePowerMic3), false),

            // Philips Speech/Grundig SonicMic handhelds for hospitals
            new DeviceClass(EnumDevices.USB_DEVICE_SPEECHMIKE_3710, typeof(SpM3x10), true),
		};

		private string FCultureName = "de-DE";

		public DNDevice()
			{
			// Assigns the static table, so creating any instance replaces the device strings for
			// all instances and for the static lookups.
			deviceInformations = new DeviceInformations(FCultureName);
			}

		public DNDevice(string CultureName)
			{
			deviceInformations = new DeviceInformations(CultureName);
			FCultureName = CultureName;
			}

		// this indicates that dispose was already called
		// so we must not call it twice
		bool isDisposed = false;
		/// <summary>
		/// better to call DNDevice.Close() instead
		/// </summary>
		public void Dispose() // IDisposable
			{
			// Dispose clears the shared table, closes the shared device and detaches the
			// SessionSwitch handler.
			if (isDisposed)
				return;
			if (Interlocked.Exchange(ref AttachedToSessionSwitch, 0) == 1)
				{
				SystemEvents.SessionSwitch -= SystemEvents_SessionSwitch;
				}
			deviceInformations = null;
			if (oDevice != null)
				{
				oDevice.Close();
				oDevice = null;
				}
			isDisposed = true;
			GC.SuppressFinalize(this);
			}

		private void FireMessageToCaller(DNDeviceMessageID Message)
			{
			// Notify the client:
			if (DeviceMessageEvent != null)
				DeviceMessageEvent(Message);
			}

		/// <summary>
		/// allows access to the device object to use, if supported
		/// </summary>
		public ILEDDevice LEDController
			{
			get
				{
				var caps = oDevice as ICapsAwareDevice;
				// A device without capability flags is trusted by its interface alone; a
				// capability-aware device can veto an interface it implements.
				if (caps == null || caps.IsLEDDevice)
					// no ICapsAwareDevice interface, or yes LED device
					return oDevice as ILEDDevice;

				// ICapsAwareDevice and caps says no LED
				return null;
				}
			}

		/// <summary>
		/// allows access to the device object to use, if supported
		/// </summary>
		public IStatefulDevice StatefulDevice
			{
			get
				{
				var caps = oDevice as ICapsAwareDevice;
				if (caps == null || caps.IsStatefulDevice)
					// no ICapsAwareDevice interface, or yes stateful device
					return oDevice as IStatefulDevice;

				// ICapsAwareDevice and caps says not stateful
				return null;
				}
			}

		/// <summary>
		/// allows access to the device object to use, if supported
		/// </summary>
		public ISpMWirelessDevice SpMWirelessDevice
			{
			get
				{
				var caps = oDevice as ICapsAwareDevice;
				if (caps == null || caps.IsSpMWirelessDevice)
					// no ICapsAwareDevice interface, or yes wireless device
					return oDevice as ISpMWirelessDevice;

				// ICapsAwareDevice and caps says not wireless
				return null;
				}
			}

		/// <summary>
		/// allows access to the device object to use, if supported
		/// </summary>
		public ISpMDockableDevice SpMDockableDevice
			{
			get
				{
				var caps = oDevice as ICapsAwareDevice;
				if (caps == null || caps.IsSpMDockableDevice)
					// no ICapsAwareDevice interface, or yes dockable device
					return oDevice as ISpMDockableDevice;

				// ICapsAwareDevice and caps says not dockable
				return null;
				}
			}

		/// <summary>
		/// allows access to the device object to use, if supported
		/// </summary>
		public ILFHNumberedDevice LFHNumberedDevice
			{
			get { return oDevice as ILFHNumberedDevice; }
			}
		

		public static EnumDevices AutoDetectOne(
			System.Predicate<EnumDevices> isAcceptable)
			{
			return HidDeviceAutoDetector
				.AutoDetect(isAcceptable)
				.DetectedDevices
				.FirstOrDefault();
			}

		public static HidDeviceAutoDetector AutoDetectAll()
			{
			return HidDeviceAutoDetector
				.AutoDetect(null);
			}

		public DeviceInformations GetDeviceInformations()
			{
			if (deviceInformations != null)
				return deviceInformations;
			else 
				return null;
			}

		private ICoreDevice GetApplicableDeviceObject(EnumDevices givenDevice, string ComPort)
			{
			try
				{
				// First throws when the number is not in the table; the catch below turns that
				// into null, which Open reports as ERROR_CANT_OPEN.
				DeviceClass dc = new List<DeviceClass>(DeviceClassList.Where(
					delegate(DeviceClass c)
						{
						return (c.DeviceNumber == givenDevice);
						}))
					.First();

				// Serial devices receive the port string instead of the table parameter; an
				// unknown device yields an empty info whose Interface is the enum default.
				if (GetDeviceInformation(givenDevice).Interface == EnumInterfaceTyp.INTERFACE_COM)
					{
					Logging.Log(Logging.Level.DetailedTracing, Logging.Topic.COMMDevice,
						"DNDevice.GetApplicableDeviceObject: Instantiating class " +
						dc.Class.Name +
						(ComPort != null ? " using COM Port \"" + ComPort + "\"" : ""));
					// Passing a null ComPort as a single argument makes Activator look for a
					// one-parameter constructor.
					return (ICoreDevice)Activator.CreateInstance(dc.Class, ComPort);
					}
				else
					{
					Logging.Log(Logging.Level.DetailedTracing, Logging.Topic.HIDDevice,
						"DNDevice.GetApplicableDeviceObject: Instantiating class " +
						dc.Class.Name);
					return (ICoreDevice)Activator.CreateInstance(dc.Class, dc.Parameter);
					}
				}
			catch
				{
				return null;
				}
			}

		public EnumErrors Open(EnumDevices device, string comPort)
			{
			// Cleared first so a session-switch reopen during this call sees no device to reopen.
			UsedDevice = EnumDevices.USB_DEVICE_NONE;
			var retVal = Open_Internal(device, comPort);
			// Interlocked.Exchange makes the handler attach at most once however often Open
			// succeeds; Close resets the flag.
			if (!retVal.HasFlag(EnumErrors.ERROR_CANT_OPEN) && EnableRDPRemoteDevices && Interlocked.Exchange(ref AttachedToSessionSwitch, 1) == 0)
				{
				SystemEvents.SessionSwitch += SystemEvents_SessionSwitch;
				}
			// Read back from the device, since with USB_DEVICE_NONE requested the opened model can
			// differ from the argument.
			UsedDevice = oDevice != null ? oDevice.UsedDevice : EnumDevices.USB_DEVICE_NONE;
			return retVal;
			}

		private EnumErrors Open_Internal(EnumDevices device, string comPort)
			{
			// these are the topics we're interested in
			Logging.Topic topic = Logging.Topic.HIDDevice | Logging.Topic.COMMDevice;
			if (EnableRDPRemoteDevices)
				topic |= Logging.Topic.RDPDevice;
			if (EnableSDK)
				topic |= Logging.Topic.SDKDevice;
			EnumErrors errors = EnumErrors.ERROR_NOERROR;
			bool isRDPSession = false;
			bool isPhilipsSDKSupported = false;
			WebConnectorServer wcs = null;

			try
				{

				//
				// close any device, if already opened (feature of this class: open just closes before a open)
				//

				if (oDevice != null)
					{
					if (Logging.Log(Logging.Level.Tracing, topic))
						Logging.Log($"DNDevice.Open: Closing {oDevice.UsedDevice} before opening {device}");
					}

				// Without remoting the full Close runs, which also detaches the session handler;
				// the remoting paths use Close_Internal to keep it attached.
				if (!EnableRDPRemoteDevices)
					{
					Close();
					}
				else
					{
					// for RDP remote sessions, we have to open the RDP only;
					// for local sessions, we have to open the local device.
					isRDPSession = RDS.IsSessionRemote();
					if (!isRDPSession) // is a normal session
						{
						Close_Internal();
						errors |= EnumErrors.OpenedLocally;
						}
					else
						{
						//
						// try to open first to check if the remote param was set to yes
						//
						RemoteDeviceServer remoteDeviceServer = RemoteDeviceServer.GetInstanceReference();
						// try to open the Web Connector - it may not be listening, so it needs a reference!
						wcs = WebConnectorServer.GetInstanceReference();

						RemoteDevice remdevice;
						try
							{
							Close_Internal();
							if (Logging.Log(Logging.Level.Tracing, topic))
								Logging.Log($"DNDevice.Open: Trying to open {device} remotely"
									+ (comPort is null ? "" : $" (using COM Port \"{comPort}\")"));
							remdevice = new RemoteDevice(device, comPort, true, EnableSDK);
							oDevice = remdevice;
							}
						finally
							{
							// Released as soon as the RemoteDevice exists, even if its constructor
							// threw.
							remoteDeviceServer.ReleaseInstance();
							}
						// check if we have opened the device on the remote server
						if (oDevice.UsedDevice == EnumDevices.USB_DEVICE_NONE)
							{
							// we couldn't open the remote device, but we _are_ in an RDP session:
							// in this case, we can safely fall-back to opening the device locally
							oDevice = null;
							// Remote open failed; clearing oDevice lets the SDK and local paths
							// below run.
							errors |= EnumErrors.OpenedLocally;
							}
						else
							{
							// bubble up the error from the Remote Device
							errors = remdevice.OpenResult;
							}
						}
					}

				if (oDevice == null && EnableSDK)
					{
					// The assignment is intended: the result is remembered for the web connector
					// fallback below.
					if (isPhilipsSDKSupported = PhilipsSDK.Supports(device))
						{
						// if the device is supported by the Philips SDK,
						// we try to open the device with the Philips SDK (recorder is plugged in)
						try
							{
							var sdkDevice = new PhilipsSDK(device);
							oDevice = sdkDevice;
							if (sdkDevice.UsedDevice == EnumDevices.USB_DEVICE_NONE)
								{
								// we could open the device, but during the call to Philips SDK
								// nothing was returned - set oDevice to null
								if (Logging.Log(Logging.Level.Basic, topic | Logging.Topic.Warning))
									Logging.Log($"DNDevice.Open: Failed to open device {device} with Philips SDK: maybe not connected.");
								oDevice = null;
								}
							}
						catch (Exception e) // cope with any exception thrown
							{
							// we couldn't open the device
							if (Logging.Log(Logging.Level.Basic, topic | Logging.Topic.Error))
								Logging.Log($"DNDevice.Open: Failed to open device with Philips SDK: {e}");
							}
						}

					// only set the bypassed SDK if no device was opened
					if (oDevice == null)
						errors |= EnumErrors.BypassedSDK;
					}

				if (oDevice == null)
					{
					//
					// if the device is not returned remote: open it the standard way local
					//
					if (Logging.Log(Logging.Level.Tracing, topic))
						Logging.Log($"DNDevice.Open: Opening {device}"
							+ (comPort is null ? "" : $" (using COM Port \"{comPort}\")"));
					oDevice = GetApplicableDeviceObject(device, comPort);
					}


				// Last resort only inside an RDP session with the SDK enabled for an SDK-supported
				// device, when nothing or the wrong model opened.
				if ((oDevice is null || oDevice.UsedDevice != device)
					&& EnableRDPRemoteDevices && isRDPSession && EnableSDK && isPhilipsSDKSupported)
					{
					if (Logging.Log(Logging.Level.Basic, topic))
						Logging.Log("DNDevice.Open: Trying to open WebConnector channel");
					try
						{
						oDevice = new WebConnectorDevice(device);
						}
					catch (Exception e)
						{
						if (Logging.Log(Logging.Level.Basic, topic | Logging.Topic.Error))
							Logging.Log($"DNDevice.Open: Failed to open WebConnector channel: {e}");
						}
					// Set even when the constructor threw; in that case oDevice is null and the
					// CANT_OPEN branch below replaces all flags.
					errors |= EnumErrors.OpenedViaWebConnector;
					}
				}
			finally
				{
				wcs?.ReleaseInstance();
				}

			//
			//  cannot open _any_
			//
			if (oDevice == null)
				{
				if (Logging.Log(Logging.Level.Basic, topic | Logging.Topic.Error))
					Logging.Log("DNDevice.Open: Failed to open device");
				// Assignment, not OR, so all other flags are dropped on failure.
				errors = EnumErrors.ERROR_CANT_OPEN;
				}
			else
				{
				if (Logging.Log(Logging.Level.Tracing, topic))
					Logging.Log("DNDevice.Open: Opened device is not null");
				//
				// store the port used for reopen on RDS reconnect event
				//
				UsedCOMPort = comPort;

				//
				// check if the device opened was the device demanded
				//
				if (oDevice.UsedDevice != device)
					{
					if (Logging.Log(Logging.Level.Basic, topic | Logging.Topic.Error))
						Logging.Log($"DNDevice.Open: Opened device {oDevice.UsedDevice} differs from device to open ({device}); calling Close");

					if (EnableRDPRemoteDevices)
						{
						Close_Internal();
						}
					else
						{
						Close();
						}

					// if device was given as unspecified then the "wrong" device is ok, else we report an error
					errors = device == EnumDevices.USB_DEVICE_NONE ? EnumErrors.ERROR_NOERROR : EnumErrors.ERROR_CANT_OPEN;
					}
				else
					{
					//
					// add Callback function to get Messages from the Thread
					//
					if (Logging.Log(Logging.Level.DetailedTracing, topic))
						Logging.Log("DNDevice.Open: Subscribing FireMessageToCaller to ThreadMessageEvent");
					// Subscribed only on a matching open; Close_Internal unsubscribes before
					// dropping the reference.
					oDevice.ThreadMessageEvent +=
						new DeviceMessageDelegate(FireMessageToCaller);
					}
				}

			//
			//  errors analysis done in caller
			//
			return errors;
			}

		public void Close()
			{
			Close_Internal();
			UsedDevice = EnumDevices.USB_DEVICE_NONE;

			if (Interlocked.Exchange(ref AttachedToSessionSwitch, 0) == 1)
				{
				SystemEvents.SessionSwitch -= SystemEvents_SessionSwitch;
				}
			}

		/// <summary>
		/// Closes and unsubscribes without touching UsedDevice or the session handler, so reopen
		/// after session switches stays possible.
		/// </summary>
		private void Close_Internal()
			{
			if (oDevice == null)
				return;
			// device might be TCP or SDK related - pick Logging.Topics accordingly
			var topic = Logging.Topic.HIDDevice | Logging.Topic.COMMDevice
				| (oDevice is RemoteDevice || oDevice is WebConnectorDevice ? Logging.Topic.RDPDevice : 0)
				| (oDevice is PhilipsSDK || oDevice is WebConnectorDevice ? Logging.Topic.SDKDevice : 0);
			if (Logging.Log(Logging.Level.Tracing, topic))
				Logging.Log("DNDevice.Close: Closing oDevice");
			oDevice.Close();
			if (Logging.Log(Logging.Level.DetailedTracing, topic))
				Logging.Log("DNDevice.Close: oDevice closed; unsubscribing FireMessageToCaller from ThreadMessageEvent");
			else if (Logging.Log(Logging.Level.DetailedTracing, topic))
				Logging.Log("DNDevice.Close: oDevice closed");
			oDevice.ThreadMessageEvent -= FireMessageToCaller;
			if (Logging.Log(Logging.Level.DetailedTracing, topic))
				Logging.Log("DNDevice.Close: FireMessageToCaller unsubscribed from ThreadMessageEvent");

			oDevice = null;
			}

		private int AttachedToSessionSwitch;
		/// <summary>
		/// this method attempts to reconnect the instance to the given device on a session changed event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
			{
			// Remoting was switched off after Open: the handler detaches itself, but the flag
			// stays 1, so a later Open will not reattach it.
			if (!EnableRDPRemoteDevices)
				{
				SystemEvents.SessionSwitch -= SystemEvents_SessionSwitch;
				return;
				}
			switch (e.Reason)
				{
				case SessionSwitchReason.RemoteConnect:
				case SessionSwitchReason.RemoteDisconnect:
					// Copied because Open_Internal does not change UsedDevice; a reopen targets
					// the last device and port used by Open.
					var device = UsedDevice;
					if (device != EnumDevices.USB_DEVICE_NONE)
						Open_Internal(device, UsedCOMPort);
					break;
				default:
					break;
				}
			}

		public string CultureName
			{
			set
				{
				// Reloads strings only on a real change; the new table replaces the static one
				// shared by all instances.
				if (FCultureName != value)
					{
					FCultureName = value;
					//re-read device related strings
					if (deviceInformations != null)
						deviceInformations = null;

					deviceInformations = new DeviceInformations(FCultureName);
					}
				}

			get
				{
				return FCultureName;
				}
			}

		/// <summary>
		/// Static because oDevice is static: reports the device opened by any instance.
		/// </summary>
		public static EnumDevices GetCurrentDevice()
			{
			return oDevice != null ? oDevice.UsedDevice : EnumDevices.USB_DEVICE_NONE;
			}

		/// <summary>
		/// Obtain information about a device. 
		/// Retreaves the DeviceInformations for the specific device
		/// </summary>
		/// <param name="DeviceID">ID of the device to find the informations for</param>
		/// <returns>DeviceInformartion structure</returns>
		public static DeviceInformartion GetDeviceInformation(EnumDevices DeviceID)
			{
			// this variable will hold the DeviceInformartion structure of a device specified by the parameter.
			// if the device is not found then an empty structure will be returned.
			DeviceInformartion DeviceInfo = new DeviceInformartion();
			// Linear search over the shared table; the first entry with a matching number wins,
			// and any exception during the search yields the empty info.
			try
				{
				if (deviceInformations != null)
					{
					foreach (DeviceInformartion di in deviceInformations.DeviceList)
						{
						//See if the key is of a device available in Infos
						if (DeviceID == di.DeviceNumber)
							{
							return di;
							}
						}//endfor, no device found

					// return empty value because no device was found
					return DeviceInfo;
					}   // return empty value because no informations are loaded
				return DeviceInfo;
				}
			catch
				{
				return DeviceInfo;
				}
			}

		/// <summary>
		/// Returns an Stream of the picture accociated with this device. 
		/// use this when you want to display it yourself
		/// </summary>
		/// <param name="DeviceResourceString"></param>
		/// <returns></returns>
		public static System.IO.Stream GetDevicePictureStream(string DeviceResourceString)
			{
			Stream TheStream;
			try
				{
				// The name is appended to a fixed resource prefix; an unknown name gives null
				// rather than an exception.
				TheStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("NorroRa.DeviceResources.Pictures." + DeviceResourceString);
				return TheStream;
				}
			catch
				{
				return null;
				}
			}

		/// <summary>
		/// Returns a picturebox with the picture. Is used to data binding. 
		/// just input the picturebox and it holds the the values
		/// </summary>
		/// <param name="DeviceResourceString"></param>
		/// <param name="control"></param>
		public static void GetDevicePicture(string DeviceResourceString, ref PictureBox control)
			{
			Stream MyStream = null;

			try
				{
				MyStream = GetDevicePictureStream(DeviceResourceString);
#pragma warning disable CA2000 // Dispose objects before losing scope
				// A null stream makes FromStream throw, which the catch turns into no image. The
				// stream is closed in finally though GDI+ images are generally documented to need
				// their stream kept open.
				control.Image = System.Drawing.Image.FromStream(MyStream);
#pragma warning restore CA2000 // Dispose objects before losing scope
				}
			catch
				{
				control.Image = null;
				}
			finally
				{
				if (MyStream != null)
					MyStream.Close();
				}
			}


		/// <summary>
		/// Shared by all instances: opening on one instance closes the device another instance
		/// opened.
		/// </summary>
		internal static ICoreDevice oDevice = null;
		}
	}
