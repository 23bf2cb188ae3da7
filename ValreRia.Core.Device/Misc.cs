using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using System.Runtime.InteropServices;
using System.Runtime;
using System.Runtime.ConstrainedExecution;
using System.Security;

namespace ValreRia.Core.Device
{
    /// <summary>
    /// Stateless helpers shared by the device classes. The LED converters fill a report the caller
    /// owns, and its Bytes array must already hold hid.DataBytesSize (64) entries.
    /// </summary>
    static class Misc
    {
        /// <summary>
        /// Builds a log line that gives the full length but encodes only the first maxBytes. For
        /// example, 1000 bytes give "1000 Bytes Message: " followed by the Base64 of 768 bytes and
        /// a trailing ellipsis. Null data throws, and empty data gives "0 Bytes Message: ".
        /// </summary>
        public static string FirstBytesToBase64String(byte[] data, int maxBytes = 768)
        {
            // Clamping keeps Convert.ToBase64String inside the array, while the original length is
            // still reported.
            if (data.Length < maxBytes)
                maxBytes = data.Length;

            return data.Length.ToString() + " Byte" + (data.Length == 1 ? "" : "s") + " Message: " +
                Convert.ToBase64String(data, 0, maxBytes) + (data.Length > maxBytes ? "…" : "");
        }

        public static string NullIfEmpty(this string value)
        {
            // Only the empty string maps to null. Null passes through unchanged, and whitespace is
            // kept.
            if (value == "")
                return null;
            else
                return value;
        }

        /// <summary>
        /// Preserves the stack trace on an WinIO costum exception. Call this method instead of just simply ´throw´ the exception.
        /// </summary>
        public static Exception PreserveStackTrace(Exception ex)
        {
            // Relies on the non-public Exception.InternalPreserveStackTrace of .NET Framework;
            // where it does not exist, GetMethod yields null and the Invoke throws. Returning the
            // same instance lets callers write "throw Misc.PreserveStackTrace(ex)" without the
            // rethrow resetting the trace.
            var preserveStackTrace = typeof(Exception).GetMethod("InternalPreserveStackTrace", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            preserveStackTrace.Invoke(ex, null);
            return ex;
        }

        /// <summary>
        /// Converts LED values to LED send data, in a format required by the Air and Premium
        /// Speech Mike Air models.
        /// </summary>
        /// <param name="Color">Requested LED color.</param>
        /// <param name="Mode">Requested LED mode (that is, the state).</param>
        /// <param name="OLDLEDSendByte">Former send byte, carrying data that should be persisted
        /// over seperate send actions. If the device should not carry data over different send
        /// actions, pass in just an 8 bit variable <c>0</c>.</param>
        /// <param name="SendingData">Reference to the send data variable where the converted data
        /// should be stored.</param>
        /// <remarks>This is a port of the source code previously used in the LSpeechMikeAir and
        /// LSpeechMikePremium classes.</remarks>
        public static void GetLEDSendDataAir(EnumLEDColor Color, EnumLEDMode Mode, ref byte OLDLEDSendByte, ref hid.TReport SendingData)
        {
            int x;
            byte s;

            // The stored byte keeps green in bits 0–1 and red in bits 2–3, and Mode must cast to
            // 0..3 to stay within its field. Example: stored 0x09, green with mode 2 gives 0x09 &
            // 12 = 0x08, then 0x08 | 2 = 0x0A.
            switch (Color)
            {
                case EnumLEDColor.LEDGreen:
                    OLDLEDSendByte = (byte)(OLDLEDSendByte & 12);

                    s = (byte)(OLDLEDSendByte | ((byte)Mode));

                    break;
                case EnumLEDColor.LEDRed:
                    OLDLEDSendByte = (byte)(OLDLEDSendByte & 3); // AND binary 0011

                    s = (byte)(OLDLEDSendByte | (byte)(((byte)Mode) << 2));

                    break;
                // Any other color returns before the stored byte or the report is touched, so
                // SendingData keeps its previous content.
                default:
                    return;
            }

            OLDLEDSendByte = s;

            // Zeroing all 64 bytes first keeps fields from an earlier report out of this one.
            for (x = 0; x < hid.DataBytesSize; x++)
                SendingData.Bytes[x] = 0;

            SendingData.ReportID = 0;
            // Byte 0 carries 0x02 in every LED converter here, and the LED state follows it.
            SendingData.Bytes[0] = 0x02;
            SendingData.Bytes[1] = s;
        }

        /// <summary>
        /// Converts LED values to LED send data, in a format required by the Premium Air Speech Mike Air model.
        /// </summary>
        /// <param name="Color">Requested LED color.</param>
        /// <param name="Mode">Requested LED mode (that is, the state).</param>
        /// <param name="SendingData">Reference to the send data variable where the converted data
        /// should be stored.</param>
        /// <remarks>This is a port of the source code previously used in the LSpeechMikeAir and
        /// LSpeechMikePremium classes.</remarks>
        public static void GetLEDSendDataPremiumAir(EnumLEDColor Color, EnumLEDMode Mode, ref hid.TReport SendingData)
        {
            // No state is carried over, so each report describes both LEDs completely. Setting red
            // leaves the green bytes at zero.
            for (int x = 0; x < hid.DataBytesSize; x++)
                SendingData.Bytes[x] = 0;

            SendingData.ReportID = 0;
            SendingData.Bytes[0] = 0x02;

            // LEDOff, and any color other than green or red, sends only the 0x02 header with every
            // LED byte zero.
            if (Mode != EnumLEDMode.LEDOff)
            {
                switch (Color)
                {
                    case EnumLEDColor.LEDGreen:
                        if (Mode == EnumLEDMode.LEDOn)
                        {
                            SendingData.Bytes[6] = 0x0F;
                            SendingData.Bytes[7] = 0xF0;
                        }
                        else
                        {
                            SendingData.Bytes[6] = 0x0A;
                            SendingData.Bytes[7] = 0xa0;
                        }
                        break;
                    // Red uses only byte 6 and sends the same value for every mode other than off.
                    case EnumLEDColor.LEDRed:
                        SendingData.Bytes[6] = 0x0C;
                        break;
                }
            }

            SendingData.Bytes[2] = 0;
        }

        /// <summary>
        /// Overlays one 32-bit word with its four bytes. On little-endian Windows Array0 is the
        /// least significant byte, so 0x00080000 gives Array2 = 0x08.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 4)]
        public struct LEDSend
        {
            [FieldOffset(0)]
            public int WORD;

            [FieldOffset(0)]
            public byte Array0;

            [FieldOffset(1)]
            public byte Array1;

            [FieldOffset(2)]
            public byte Array2;

            [FieldOffset(3)]
            public byte Array3;
        }

        /// <summary>
        /// Converts LED values to LED send data, in a format required by the Air Pro, Pro Duo, and
        /// Foot Control models of Speech Mikes.
        /// </summary>
        /// <param name="LEDNr">The position number of the Foot Control LED for which data should be converted.</param>
        /// <param name="Color">Requested LED color.</param>
        /// <param name="Mode">Requested LED mode (that is, the state).</param>
        /// <param name="OLDLEDSendWORD">Former send WORD, carrying data that should be persisted
        /// over seperate send actions. If the device should not carry data over different send
        /// actions, pass in just an 8 bit variable <c>0</c>.</param>
        /// <param name="SendingData">Reference to the send data variable where the converted data
        /// should be stored.</param>
        /// <remarks>This is a port of the source code previously used in the LSpeechMikeAirPro,
        /// LSpeechMikePro, and LSpeechMikeFootControl classes.</remarks>
        public static void GetLEDSendDataSpM2(int LEDNr, EnumLEDColor Color, EnumLEDMode Mode, ref uint OLDLEDSendWORD, ref hid.TReport SendingData)
        {
            int x;
            int mask = 0;
            uint andme = 0;

            LEDSend ls;
            ls = new LEDSend();

            ls.WORD = (byte)Mode;

            // Each LED owns a 2-bit field; mask is its shift and andme clears it. LEDs 0–2 have
            // separate green and red fields (bits 20/22, 16/18, 12/14). LEDs 3–6 have one field
            // each, at bits 6, 4, 2 and 0, and ignore Color.
            switch (LEDNr)
            {
                case 0:
                    mask = 20;
                    andme = 0xFFCFFFFF;
                    if (Color == EnumLEDColor.LEDRed)
                    {
                        mask = 22;
                        andme = 0xFF3FFFFF;
                    }
                    break;
                case 1:
                    mask = 16;
                    andme = 0xFFFCFFFF;
                    if (Color == EnumLEDColor.LEDRed)
                    {
                        mask = 18;
                        andme = 0xFFF3FFFF;
                    }
                    break;
                case 2:
                    mask = 12;
                    andme = 0xFFFFCFFF;
                    if (Color == EnumLEDColor.LEDRed)
                    {
                        mask = 14;
                        andme = 0xFFFF3FFF;
                    }
                    break;
                case 3:
                    mask = 6;
                    andme = 0xFFFFFF3F;
                    break;
                case 4:
                    mask = 4;
                    andme = 0xFFFFFFCF;
                    break;
                case 5:
                    mask = 2;
                    andme = 0xFFFFFFF3;
                    break;
                case 6:
                    mask = 0;
                    andme = 0xFFFFFFFC;
                    break;
                // Any other LEDNr leaves mask and andme at 0, so the stored word is cleared down
                // to just the mode in bits 0–1.
                default:
                    break;
            }

            // Example: LEDNr 1, red, mode 2 and stored word 0 give 2 << 18 = 0x00080000. That
            // becomes the new stored word and goes out as bytes 5..8 = 00 08 00 00.
            ls.WORD = ls.WORD << mask;
            OLDLEDSendWORD = OLDLEDSendWORD & andme;
            OLDLEDSendWORD = OLDLEDSendWORD | (uint)ls.WORD;
            ls.WORD = (int)OLDLEDSendWORD;

            for (x = 0; x < hid.DataBytesSize; x++)
                SendingData.Bytes[x] = 0;

            SendingData.ReportID = 0;
            SendingData.Bytes[0] = 0x02;
            // Bytes 5..8 carry the word most significant byte first.
            SendingData.Bytes[5] = ls.Array3;
            SendingData.Bytes[6] = ls.Array2;
            SendingData.Bytes[7] = ls.Array1;
            SendingData.Bytes[8] = ls.Array0;
        }

        /// <summary>
        /// Waits until a timeout has elapsed or futher execution may go on.
        /// </summary>
        /// <param name="WaitTime">The maximum time (in ms) to wait for.</param>
        /// <param name="until">A function, which should evaluate to true as soon as the waiting should end.</param>
        public static void Wait(int WaitTime, Func<bool> until = null)
        {
            // This is a busy wait, so the calling thread is blocked and a core stays busy
            // throughout. The condition is checked before each spin, so one that is already true
            // returns at once; without a condition the call always runs past WaitTime. The timeout
            // is checked only after each SpinWait, so it can overshoot by one spin.
            Stopwatch timer = new Stopwatch();
            timer.Start();

            while (until == null || !until())
            {
                Thread.SpinWait(100000);
                if (timer.ElapsedMilliseconds > WaitTime) break;
            }

            timer.Stop();
        }
    }
}
