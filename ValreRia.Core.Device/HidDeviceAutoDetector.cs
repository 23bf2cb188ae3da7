/*
 * Scans the HID-class devices offered by a THidDeviceController and maps each device's vendor and
 * product ID to one or more EnumDevices candidates. For some Philips models the mapping also uses
 * the device's capabilities, product name or reported LFH number. Candidates are sorted into
 * detected, unopenable and rejected lists. The static AutoDetect creates an instance, runs the
 * scan once and returns it, and the caller then reads its result arrays. The vendor helpers all
 * read the shared HidDevice field, which the loop replaces for each device, and AddDetected and
 * CanOpen share UsedUpIds so that devices grouped under one representative ID are counted only
 * once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValreRia.Core.Device
{
	/// <summary>
	/// Needed for detecting USB devices.
	/// </summary>
	public class HidDeviceAutoDetector
	{
		/// <summary>
		/// Optional caller filter. When it is set, the scan also stops once something has been
		/// accepted (see StoppedAfterFirstDetected).
		/// </summary>
		private Predicate<EnumDevices> IsAcceptable;
		/// <summary>
		/// Combined IDs (see CombineIds) already claimed by an earlier device. A later device whose
		/// representative ID is in this set goes to CantOpen instead of Detected.
		/// </summary>
		private HashSet<int> UsedUpIds;
		/// <summary>
		/// The device most recently checked out by the controller. It is passed by ref so
		/// CheckOutByClass can replace it, and every AutoDetect* and CheckCaps* helper reads it
		/// implicitly.
		/// </summary>
		private THidDevice HidDevice;
		/// <summary>
		/// Working lists that exist only while AutoDetect runs. Their contents are copied into the
		/// public arrays, and then the lists are set to null.
		/// </summary>
		private List<EnumDevices> Detected;
		private List<EnumDevices> CantOpen;
		private List<EnumDevices> Rejected;
		/// <summary>
		/// One tuple per successful LFH number read: the device used for the read, the raw number
		/// and the mapped value. DetectByLfhNumber appends to it.
		/// </summary>
		private List<Tuple<EnumDevices, int, EnumDevices>> Lfhs;

		/// <summary>
		/// The detected <see cref="ValreRia.Core.Device.EnumDevices"/> values.
		/// Empty (but never <code>null</code>) if none were found.
		/// </summary>
		public EnumDevices[] DetectedDevices { get; private set; }
		/// <summary>
		/// The detected <see cref="ValreRia.Core.Device.EnumDevices"/> values that couldn't be opened.
		/// Empty (but never <code>null</code>) if none were found or all detected devices could be opened.
		/// </summary>
		public EnumDevices[] DetectedButCantOpen { get; private set; }
		/// <summary>
		/// The detected <see cref="ValreRia.Core.Device.EnumDevices"/> values filtered out (rejected) by
		/// a user callback filter. Empty (but never <code>null</code>) if none were found or none were
		/// rejected by a user callback.
		/// </summary>
		public EnumDevices[] DetectedButRejected { get; private set; }
		/// <summary>
		/// The results of the LFH number requests: the device used for the request, the reported
		/// LFH number and the <see cref="ValreRia.Core.Device.EnumDevices"/> value derived from it.
		/// Never <code>null</code>, containing an empty array if no LFH number requests were made.
		/// </summary>
		public Tuple<EnumDevices, int, EnumDevices>[] LfhDetections { get; private set; }
		/// <summary>True if this search stops after the first device was detected and accepted.</summary>
		public bool StoppedAfterFirstDetected => IsAcceptable != null;

		/// <summary>
		/// Private, so instances only come from the static AutoDetect, and each object holds the
		/// results of one completed scan.
		/// </summary>
		private HidDeviceAutoDetector(Predicate<EnumDevices> isAcceptable)
		{
			IsAcceptable = isAcceptable;
		}

		/// <summary>
		/// Autodetects all supported USB HID devices currently available.
		/// </summary>
		/// <param name="isAcceptable">
		/// Optional. Called for every detected device. Return <code>false</code> to reject
		/// an <see cref="EnumDevices"/> to be returned in the result maps, but for it still to
		/// consume its product ID for logical detection.
		/// </param>
		internal static HidDeviceAutoDetector AutoDetect(Predicate<EnumDevices> isAcceptable = null)
		{
			var adt = new HidDeviceAutoDetector(isAcceptable);
			// The scan runs synchronously before the instance is returned, so the result
			// properties are already filled when the caller sees them.
			adt.AutoDetect();
			return adt;
		}

		private void AutoDetect()
		{
			try
			{
				using (var c = new THidDeviceController())
				{
					// A fresh set and lists for each scan. The capacities only pre-size the lists,
					// which still grow when one device yields several candidates.
					UsedUpIds = new HashSet<int>();
					Detected = new List<EnumDevices>(c.FList.Count);
					CantOpen = new List<EnumDevices>(c.FList.Count);
					// Without a filter nothing can be rejected, so no capacity is reserved for
					// this list.
					Rejected = new List<EnumDevices>(IsAcceptable == null ? 0 : c.FList.Count);
					Lfhs = new List<Tuple<EnumDevices, int, EnumDevices>>(c.FList.Count);

					try
					{
						// Without a filter, the loop runs until the controller has no more
						// HID-class devices. With a filter, it stops once Detected has an entry;
						// Rejected and CantOpen entries don't count. Example: the filter accepts
						// only SPEECHMIKE_3200, the first device yields a rejected DictaMike, so
						// the scan continues; the next device yields an accepted 3200, and the
						// loop ends after that iteration.
						while ((!StoppedAfterFirstDetected || Detected.Count == 0) && c.CheckOutByClass(ref HidDevice, "HIDClass"))
						{
							// Vendor IDs that aren't listed fall to default and are ignored
							// without consuming any ID.
							switch (HidDevice.Attributes.VendorID)
							{
								case VendorId.ValreriaDM1:
									if (HidDevice.Attributes.ProductID == ProductId.DictaMike1)
										AddDetected(HidDevice.Attributes.VendorID, HidDevice.Attributes.ProductID,
											EnumDevices.USB_DEVICE_DICTAMIKE);
									break;

								case VendorId.ValreriaDM2:
									if (HidDevice.Attributes.ProductID == ProductId.DictaMike2)
										AddDetected(HidDevice.Attributes.VendorID, HidDevice.Attributes.ProductID,
											EnumDevices.USB_DEVICE_DICTAMIKE);
									break;

								// Either product ID yields the same three candidates, which this
								// code can't tell apart, so all three are added.
								case VendorId.InfinityValreria:
									if (HidDevice.Attributes.ProductID == ProductId.InfinityValreriaUSBFS
										|| HidDevice.Attributes.ProductID == ProductId.InfinityValreriaUSBFS2)
										AddDetected(HidDevice.Attributes.VendorID, HidDevice.Attributes.ProductID,
											EnumDevices.USB_DEVICE_VALRERIA_FS, EnumDevices.USB_DEVICE_INFINITY_FS,
											EnumDevices.USB_DEVICE_VALRERIA_FS_WR);
									break;

								case VendorId.GRUNDIG:
									// NONE means an unknown product or a SonicMic without output
									// reports. Such a device is skipped and consumes no ID.
									var grundig = AutoDetectGrundig();
									if (grundig != EnumDevices.USB_DEVICE_NONE)
										AddDetected(HidDevice.Attributes.VendorID, HidDevice.Attributes.ProductID, grundig);
									break;

								case VendorId.Nuance:
									if (HidDevice.Attributes.ProductID == ProductId.PowerMic3)
										AddDetected(HidDevice.Attributes.VendorID, HidDevice.Attributes.ProductID,
											EnumDevices.USB_DEVICE_NUANCE_POWERMIC3);
									break;

								// The Olympus and Philips helpers return arrays that may be empty.
								// AddDetected ignores an empty array, so nothing is consumed for
								// it.
								case VendorId.OLYMPUS:
									AddDetected(HidDevice.Attributes.VendorID, HidDevice.Attributes.ProductID,
										AutoDetectOlympus());
									break;

								case VendorId.Philips:
									AddDetected(HidDevice.Attributes.VendorID, HidDevice.Attributes.ProductID,
										AutoDetectPhilips());
									break;

								default:
									break;
							}
						}
					}
					catch (Exception fatal)
					{
						// An exception from enumeration or from a helper ends the whole loop, not
						// just the current device. Whatever was collected before it is still
						// published below.
						Logging.Log(Logging.Level.Basic, Logging.Topic.HIDDevice,
							"HidDeviceAutoDetector.AutoDetect: " + fatal);
					}

					//The arrays are either 0-length or have real entries. nulls are to be avoided
					DetectedDevices = Detected.ToArray();
					DetectedButCantOpen = CantOpen.ToArray();
					DetectedButRejected = Rejected.ToArray();
					LfhDetections = Lfhs.ToArray();
				}
			}
			catch (Exception fatal)
			{
				// Reached when creating or disposing the controller throws, in which case some or
				// all of the result arrays may still be unset.
				Logging.Log(Logging.Level.Basic, Logging.Topic.HIDDevice,
					"HidDeviceAutoDetector.AutoDetect: " + fatal);
			}

			// Fixes as much as possible in case of a crash above
			if (LfhDetections == null)
			{
				// The properties are assigned in the order DetectedDevices, CantOpen, Rejected,
				// Lfh, so the checks run in reverse: a non-null LfhDetections means the earlier
				// three are set too. Sharing one zero-length array among several properties is
				// harmless because it has no elements to change.
				LfhDetections = new Tuple<EnumDevices, int, EnumDevices>[0];
				if (DetectedButRejected == null)
				{
					DetectedButRejected = new EnumDevices[0];
					if (DetectedButCantOpen == null)
					{
						DetectedButCantOpen = DetectedButRejected;
						if (DetectedDevices == null)
							DetectedDevices = DetectedButRejected;
					}
				}
			}

			// The working state is dropped here. The public arrays are separate copies made by
			// ToArray, so they stay intact.
			Detected = CantOpen = Rejected = null;
			UsedUpIds = null;
			Lfhs = null;
		}

		/// <summary>
		/// Maps a Grundig product ID to a single value, or to NONE if the ID is unknown. G538 is
		/// reported as the Valreria foot switch value, not a Grundig one.
		/// </summary>
		private EnumDevices AutoDetectGrundig()
		{
			switch (HidDevice.Attributes.ProductID)
			{
				case ProductId.CordEx:
					return EnumDevices.USB_DEVICE_GRUNDIG_CORDEX;

				case ProductId.DIGTA_415:
					return EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_415;

				case ProductId.DIGTA_420:
					return EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_420;

				case ProductId.DIGTA_7:
					return EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_7;

				case ProductId.DIGTA_7_Push:
					return EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_7_PUSH;

				case ProductId.DIGTA_7_US:
					return EnumDevices.USB_DEVICE_GRUNDIG_DIGTA_7_US;

				case ProductId.G538:
					return EnumDevices.USB_DEVICE_VALRERIA_FS;

				case ProductId.G540:
					return EnumDevices.USB_DEVICE_GRUNDIG_G540_FS;

				case ProductId.Soundbox_830:
					return EnumDevices.USB_DEVICE_GRUNDIG_FS536_830;

				case ProductId.SonicMicII:
					return CheckCapsGrundig(EnumDevices.USB_DEVICE_GRUNDIG_SONICMIC_II);

				case ProductId.SonicMicII_Classic:
					return CheckCapsGrundig(EnumDevices.USB_DEVICE_GRUNDIG_SONICMIC_II_CLASSIC);

				case ProductId.SonicMicIII:
					return CheckCapsGrundig(EnumDevices.USB_DEVICE_GRUNDIG_SONICMIC_III);

				default:
					return EnumDevices.USB_DEVICE_NONE;
			}
		}

		private EnumDevices CheckCapsGrundig(EnumDevices result)
		{
			// A SonicMic model only counts if the device exposes an output report of nonzero
			// length. Otherwise NONE is returned and the loop skips the device.
			return HidDevice.Caps.OutputReportByteLength > 0 ? result : EnumDevices.USB_DEVICE_NONE;
		}

		/// <summary>
		/// Returns an empty array for unknown products. DR_1000_2000 yields two candidates, and all
		/// three DS_5000 product IDs yield the same DS5000 value.
		/// </summary>
		private EnumDevices[] AutoDetectOlympus()
		{
			switch (HidDevice.Attributes.ProductID)
			{
				case ProductId.DR_1000_2000:
					return new[] { EnumDevices.USB_DEVICE_OLYMPUS_DR1000, EnumDevices.USB_DEVICE_OLYMPUS_DR2000 };

				case ProductId.DR_1200:
					return new[] { EnumDevices.USB_DEVICE_OLYMPUS_DR1200 };

				case ProductId.DR_2100:
					return new[] { EnumDevices.USB_DEVICE_OLYMPUS_DR2100 };

				case ProductId.DR_2200:
					return new[] { EnumDevices.USB_DEVICE_OLYMPUS_DR2200 };

				case ProductId.DR_2300:
					return new[] { EnumDevices.USB_DEVICE_OLYMPUS_DR2300 };

				case ProductId.DS_2400:
					return new[] { EnumDevices.USB_DEVICE_OLYMPUS_DS2400 };

				case ProductId.DS_3400:
					return new[] { EnumDevices.USB_DEVICE_OLYMPUS_DS3400 };

				case ProductId.DS_3500:
					return new[] { EnumDevices.USB_DEVICE_OLYMPUS_DS3500 };

				case ProductId.DS_5000:
				case ProductId.DS_5000A:
				case ProductId.DS_5000B:
					return new[] { EnumDevices.USB_DEVICE_OLYMPUS_DS5000 };

				case ProductId.DS_5500:
					return new[] { EnumDevices.USB_DEVICE_OLYMPUS_DS5500 };

				case ProductId.DS_7000:
					return new[] { EnumDevices.USB_DEVICE_OLYMPUS_DS7000 };

				case ProductId.DS_9000:
					return new[] { EnumDevices.USB_DEVICE_OLYMPUS_DS9000 };

				case ProductId.DS_9500:
					return new[] { EnumDevices.USB_DEVICE_OLYMPUS_DS9500 };

				case ProductId.RM4010P:
					return CheckCapsOlympus(EnumDevices.USB_DEVICE_OLYMPUS_RM4010P);

				case ProductId.RM4015P:
					return CheckCapsOlympus(EnumDevices.USB_DEVICE_OLYMPUS_RM4015P);

				case ProductId.RM4110S:
					return CheckCapsOlympus(EnumDevices.USB_DEVICE_OLYMPUS_RM4110S);

				case ProductId.RS_28_FS:
					return new[] { EnumDevices.USB_DEVICE_OLYMPUS_RS28_FS };

				case ProductId.RS_31_FS:
					return new[] { EnumDevices.USB_DEVICE_OLYMPUS_RS31_FS };

				default:
					return new EnumDevices[0];
			}
		}

		private EnumDevices[] CheckCapsOlympus(params EnumDevices[] result)
		{
			// Keeps the RM4010P/RM4015P/RM4110S result only if the device reports at least one
			// output value capability; otherwise it returns an empty array.
			return HidDevice.Caps.NumberOutputValueCaps == 0 ? new EnumDevices[0] : result;
		}

		/// <summary>
		/// The fixed-ID Philips foot switches are matched first. Every other product ID must pass
		/// the capability check below before any further test.
		/// </summary>
		private EnumDevices[] AutoDetectPhilips()
		{
			switch (HidDevice.Attributes.ProductID)
			{
				case ProductId.LFH_6220:
					return new[]
						{ EnumDevices.USB_DEVICE_PHILIPS_LFH2210_FS_A, EnumDevices.USB_DEVICE_PHILIPS_LFH210_FS_A };

				case ProductId.LFH_2310:
					return new[] { EnumDevices.USB_DEVICE_PHILIPS_LFH2310_FS, EnumDevices.USB_DEVICE_PHILIPS_ACC2310_FS };

				case ProductId.ACC_2320:
					return new[] { EnumDevices.USB_DEVICE_PHILIPS_ACC2320_FS };

				case ProductId.LFH_2330:
					return new[] { EnumDevices.USB_DEVICE_PHILIPS_LFH2330_FS, EnumDevices.USB_DEVICE_PHILIPS_ACC2330_FS };

				case ProductId.LFH_6212:
					return new[]
					{
						EnumDevices.USB_DEVICE_PHILIPS_LFH6212_FS, EnumDevices.USB_DEVICE_PHILIPS_LFH2310_FS,
						EnumDevices.USB_DEVICE_PHILIPS_ACC2310_FS, EnumDevices.USB_DEVICE_PHILIPS_ACC2320_FS,
						EnumDevices.USB_DEVICE_PHILIPS_LFH2330_FS, EnumDevices.USB_DEVICE_PHILIPS_ACC2330_FS
					};

				default:
					// Both capability counts must be nonzero. If either is zero, an empty array is
					// returned before any LFH query or product name check.
					if (HidDevice.Caps.NumberOutputValueCaps == 0 || HidDevice.Caps.NumberOutputDataIndices == 0)
						return new EnumDevices[0];
					switch (HidDevice.Attributes.ProductID)
					{
						case ProductId.DPM_6x00_8x00:
							// For families that share one product ID, a device wrapper is built
							// over HidDevice and asked for its LFH number, which narrows the
							// candidate list when possible.
							return DetectByLfhNumber(new DPM6000(HidDevice),
								EnumDevices.USB_DEVICE_PHILIPS_DPM6000, EnumDevices.USB_DEVICE_PHILIPS_DPM7000,
								EnumDevices.USB_DEVICE_PHILIPS_DPM7200, EnumDevices.USB_DEVICE_PHILIPS_DPM8000,
								EnumDevices.USB_DEVICE_PHILIPS_DPM8200, EnumDevices.USB_DEVICE_PHILIPS_DPM8300,
								EnumDevices.USB_DEVICE_PHILIPS_DPM8500);

						case ProductId.DPM_9400:
							return new[] { EnumDevices.USB_DEVICE_PHILIPS_DPM9400 };

						case ProductId.DPM_9450:
							return new[] { EnumDevices.USB_DEVICE_PHILIPS_DPM9450 };

						case ProductId.DPM_9451:
							return new[] { EnumDevices.USB_DEVICE_PHILIPS_DPM9450_52 };

						case ProductId.DPM_9375_95x0:
							return new[] { EnumDevices.USB_DEVICE_PHILIPS_DPM9500, EnumDevices.USB_DEVICE_PHILIPS_DPM9520 };

						case ProductId.DPM_96x0:
							return new[] { EnumDevices.USB_DEVICE_PHILIPS_DPM9600, EnumDevices.USB_DEVICE_PHILIPS_DPM9620 };

						case ProductId.SpeechMikeAir_30x0:
							return DetectByLfhNumber(new SpM3000(HidDevice),
								EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3000, EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3010,
								EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3020);

						case ProductId.SpeechMike_32x0_38x0:
							return DetectByLfhNumber(new SpM3200_3300(HidDevice, EnumDevices.USB_DEVICE_SPEECHMIKE_3200),
								EnumDevices.USB_DEVICE_SPEECHMIKE_3200, EnumDevices.USB_DEVICE_SPEECHMIKE_3210,
								EnumDevices.USB_DEVICE_SPEECHMIKE_3220, EnumDevices.USB_DEVICE_SPEECHMIKE_3300,
								EnumDevices.USB_DEVICE_SPEECHMIKE_3310, EnumDevices.USB_DEVICE_SPEECHMIKE_3500,
								EnumDevices.USB_DEVICE_SPEECHMIKE_3510, EnumDevices.USB_DEVICE_SPEECHMIKE_3520,
								EnumDevices.USB_DEVICE_SPEECHMIKE_3610, EnumDevices.USB_DEVICE_SPEECHMIKE_3700,
								EnumDevices.USB_DEVICE_SPEECHMIKE_3710, EnumDevices.USB_DEVICE_SPEECHMIKE_3800,
								EnumDevices.USB_DEVICE_SPEECHMIKE_3810);

						case ProductId.SpeechMikeAir_40x0:
							return DetectByLfhNumber(new SpM4000(HidDevice),
								EnumDevices.USB_DEVICE_SPEECHMIKE_SMP4000, EnumDevices.USB_DEVICE_SPEECHMIKE_SMP4010);

						case ProductId.SpeechOne:
							return DetectByLfhNumber(new SpeechOne(HidDevice),
								EnumDevices.USB_DEVICE_PHILIPS_SPEECH_ONE);

						case ProductId.SpeechMike_526x_527x:
							return DetectByLfhNumber(new SpM5260(HidDevice),
								EnumDevices.USB_DEVICE_SPEECHMIKE_5260, EnumDevices.USB_DEVICE_SPEECHMIKE_5262,
								EnumDevices.USB_DEVICE_SPEECHMIKE_5274, EnumDevices.USB_DEVICE_SPEECHMIKE_5276,
								EnumDevices.USB_DEVICE_SPEECHMIKE_5272, EnumDevices.USB_DEVICE_SPEECHMIKE_5282);

						case ProductId.SpeechMike_5284:
							return DetectByLfhNumber(
								new SpM5272_5282(HidDevice, EnumDevices.USB_DEVICE_SPEECHMIKE_5272),
								EnumDevices.USB_DEVICE_SPEECHMIKE_5272, EnumDevices.USB_DEVICE_SPEECHMIKE_5282);

						case ProductId.SpeechMike_6264:
							return new[] { EnumDevices.USB_DEVICE_SPEECHMIKE_6264 };

						case ProductId.SpeechMike_6274:
							// The product name must start with the prefix, compared
							// case-insensitively. Otherwise the result is empty and no ID is
							// consumed.
							return HidDevice.ProductName.StartsWith("SpeechMike Pro USB", StringComparison.OrdinalIgnoreCase) ?
								new[] { EnumDevices.USB_DEVICE_SPEECHMIKE_6274 } : new EnumDevices[0];

						case ProductId.SpeechMike_6284:
							return HidDevice.ProductName.StartsWith("SpeechMike Pro USB", StringComparison.OrdinalIgnoreCase) ?
								new[] { EnumDevices.USB_DEVICE_SPEECHMIKE_6284 } : new EnumDevices[0];

						default:
							// && binds tighter than ||, so the ID test is "6200 to 6299 or 9400 to
							// 9499", and the name test applies to both ranges. Example: product ID
							// 6250 with the name "SpeechMike Pro USB II" yields both 6274 and
							// 6284, while 6300, or a different name, yields an empty array.
							return ((int)HidDevice.Attributes.ProductID >= 6200
									&& (int)HidDevice.Attributes.ProductID < 6300
									|| (int)HidDevice.Attributes.ProductID >= 9400
									&& (int)HidDevice.Attributes.ProductID < 9500)
									&& HidDevice.ProductName.StartsWith("SpeechMike Pro USB", StringComparison.OrdinalIgnoreCase) ?
								new[] { EnumDevices.USB_DEVICE_SPEECHMIKE_6274, EnumDevices.USB_DEVICE_SPEECHMIKE_6284 } :
								new EnumDevices[0];
					}
			}
		}

		/// <summary>
		/// Narrows a candidate list using the number the wrapper reports. The table below maps
		/// numbers from every family, not just the family of the wrapper.
		/// </summary>
		private EnumDevices[] DetectByLfhNumber(HidDeviceBase device, params EnumDevices[] candidates)
		{
			try
			{
				EnumDevices lfhCandidate = EnumDevices.USB_DEVICE_NONE;

				switch (device.LFHNumber)
				{
					case 3000:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3000;
						break;

					case 3010:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3010;
						break;

					case 3020:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_AIR_3020;
						break;

					case 3200:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_3200;
						break;

					case 3210:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_3210;
						break;

					case 3220:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_3220;
						break;

					case 3300:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_3300;
						break;

					case 3310:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_3310;
						break;

					case 3500:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_3500;
						break;

					case 3510:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_3510;
						break;

					case 3520:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_3520;
						break;

					case 3610:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_3610;
						break;

					case 3700:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_3700;
						break;

					case 3710:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_3710;
						break;

					case 3800:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_3800;
						break;

					case 3810:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_3810;
						break;

					case 4000:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_SMP4000;
						break;

					case 4010:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_SMP4010;
						break;

					case 5260:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_5260;
						break;

					case 5262:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_5262;
						break;

					case 5272:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_5272;
						break;

					case 5274:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_5274;
						break;

					case 5276:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_5276;
						break;

					case 5282:
						lfhCandidate = EnumDevices.USB_DEVICE_SPEECHMIKE_5282;
						break;

					case 6000:
						lfhCandidate = EnumDevices.USB_DEVICE_PHILIPS_DPM6000;
						break;

					case 7000:
						lfhCandidate = EnumDevices.USB_DEVICE_PHILIPS_DPM7000;
						break;

					case 7200:
						lfhCandidate = EnumDevices.USB_DEVICE_PHILIPS_DPM7200;
						break;

					case 8000:
						lfhCandidate = EnumDevices.USB_DEVICE_PHILIPS_DPM8000;
						break;

					case 8200:
						lfhCandidate = EnumDevices.USB_DEVICE_PHILIPS_DPM8200;
						break;

					case 8300:
						lfhCandidate = EnumDevices.USB_DEVICE_PHILIPS_DPM8300;
						break;

					case 8500:
						lfhCandidate = EnumDevices.USB_DEVICE_PHILIPS_DPM8500;
						break;
				}

				// A tuple is recorded for every number read, including unmapped ones stored as
				// NONE. If reading LFHNumber throws, nothing is recorded, finally still closes the
				// wrapper, and the exception ends the scan loop in AutoDetect.
				Lfhs.Add(Tuple.Create(device.UsedDevice, device.LFHNumber, lfhCandidate));
				// There are three outcomes: an unmapped number returns all candidates; a mapped
				// number found in the list returns just that value; a mapped number not in the
				// list logs a warning and returns all candidates. Example: a DPM6000 wrapper
				// reporting 4000 maps to SMP4000, which isn't among the seven DPM values, so those
				// seven are returned.
				if (lfhCandidate == EnumDevices.USB_DEVICE_NONE)
					return candidates;
				if (candidates.Contains(lfhCandidate))
					return new[] { lfhCandidate };
				Logging.Log(Logging.Level.Basic, Logging.Topic.HIDDeviceWarning,
					$"{nameof(HidDeviceBase)}.{nameof(DetectByLfhNumber)}: Detected device {lfhCandidate} (by {device.UsedDevice}) does not match pre-determined candidates: {string.Join(", ", candidates)}");
				return candidates;
			}
			finally
			{
				// The wrapper is created only for this query and is closed on every path,
				// including exceptions.
				device.Close();
			}
		}

		/// <summary>
		/// An empty array returns before the ID check, so it consumes nothing. Otherwise all
		/// candidates of one device share the open decision: all go to CantOpen, or each goes
		/// through the filter.
		/// </summary>
		private void AddDetected(VendorId vendorId, ProductId productId, params EnumDevices[] detected)
		{
			if (detected.Length == 0)
				return;
			int combinedId;
			if (CanOpen(vendorId, productId, out combinedId))
			{
				// Each candidate is judged separately, so one device can end up with some values
				// in Detected and others in Rejected.
				var accept = IsAcceptable;
				if (accept == null)
					Detected.AddRange(detected);
				else
					foreach (var device in detected)
						(accept(device) ? Detected : Rejected).Add(device);
				// The ID is consumed even when every candidate was rejected, so a later device
				// with the same representative ID still goes to CantOpen.
				UsedUpIds.Add(combinedId);
			}
			else
				CantOpen.AddRange(detected);
		}

		/// <summary>
		/// Opens no hardware; the answer comes only from UsedUpIds. The out parameter hands the
		/// representative ID back so AddDetected can record it.
		/// </summary>
		private bool CanOpen(VendorId vendorId, ProductId productId, out int combinedId)
		{
			combinedId = GetRepresentativeId(vendorId, productId);

			// Legacy product IDs can't be opened once the product ID that covers them has been consumed.
			if (vendorId == VendorId.Philips)
				switch (productId)
				{
					case ProductId.LFH_2310:
					case ProductId.ACC_2320:
					case ProductId.LFH_2330:
						// Example: once an LFH_6212 device has consumed its ID, a later LFH_2310
						// device lands in CantOpen even though its own representative ID is
						// unused.
						if (UsedUpIds.Contains(CombineIds(vendorId, ProductId.LFH_6212)))
							return false;
						break;

					case ProductId.SpeechMike_5284:
						if (UsedUpIds.Contains(CombineIds(vendorId, ProductId.SpeechMike_526x_527x)))
							return false;
						break;
				}

			return !UsedUpIds.Contains(combinedId);
		}

		/// <summary>
		/// Maps product IDs that should count as one device to one combined ID. Example: an Olympus
		/// DS_7000 seen after a DS_5000 gets the same ID, so it goes to CantOpen.
		/// </summary>
		private int GetRepresentativeId(VendorId vendorId, ProductId productId)
		{
			switch (vendorId)
			{
				case VendorId.ValreriaDM2:
					return productId == ProductId.DictaMike2
						? CombineIds(VendorId.ValreriaDM1, ProductId.DictaMike1) // Consuming this ID turns DictaMike-like devices into DictaMikes
						: CombineIds(vendorId, productId);

				case VendorId.GRUNDIG:
					// DIGTA_420 shares its representative ID with DIGTA_415, and every other
					// Grundig product keeps its own.
					return CombineIds(vendorId, productId == ProductId.DIGTA_420 ? ProductId.DIGTA_415 : productId);

				case VendorId.OLYMPUS:
					switch (productId)
					{
						case ProductId.DR_2200:
						case ProductId.DR_2300:
							return CombineIds(vendorId, ProductId.DR_2100);

						case ProductId.DS_3400:
						case ProductId.DS_3500:
							return CombineIds(vendorId, ProductId.DS_2400);

						case ProductId.DS_5000B:
						case ProductId.DS_5000A:
						case ProductId.DS_7000:
						case ProductId.DS_5500:
						case ProductId.DS_9500:
							// Five product IDs fall back onto the DS_5000 ID, so at most one
							// device of this group can be opened in one scan.
							return CombineIds(vendorId, ProductId.DS_5000);

						case ProductId.RM4015P:
							return CombineIds(vendorId, ProductId.RM4010P);

						default:
							return CombineIds(vendorId, productId);
					}

				case VendorId.Philips:
					// DPM 9400 and DPM 9450 share one representative ID
					return CombineIds(vendorId, productId == ProductId.DPM_9450 ? ProductId.DPM_9400 : productId);

				default:
					return CombineIds(vendorId, productId);
			}
		}

		private int CombineIds(VendorId vendorId, ProductId productId)
		{
			// The vendor ID goes in the upper 16 bits and the product ID in the lower 16. Example:
			// vendor 0x0001 and product 0x0002 give 0x00010002, so the same product ID under two
			// vendors yields two different keys.
			return ((int)vendorId << 16) | (int)productId;
		}
	}
}
