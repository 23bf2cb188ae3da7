/*
 * Turns raw HID reports from a three-pedal footswitch into device press and release messages.
 * InitDevice sets which message each pedal sends and starts a high-resolution timer. HandleData
 * then reads the first report byte, drops reports that arrive too soon, and sends a message.
 * Between reports it keeps the previous byte (OldState), the timer start (BeginVal) and the last
 * accepted interval (LastTime).
 */
using System;
namespace ValreRia.Core.Device
{
    /// <summary>
    /// USB/HID火牛
    /// </summary>
    internal class ValreRiaUSBFS : HidFootswitchBase
    {
        #region private fields

        //状态常量
        const Int32 fsFF = 1,
                    fsListen = 2,
                    fsRew = 4,
                    fsKeyRelease = 0,
                    PRELLTIME = 200;

        /// <summary>
        /// Performance-counter frequency and tick readings; BeginVal is taken again after every
        /// accepted report.
        /// </summary>
        private long frequency,
                     BeginVal,
                     EndVal;

        private double FactorCountSpeed;

        private long TimeInMilliSec;
        private long LastTime;
        #endregion private fields

        #region Properties

        protected override string DeviceThreadName { get { return "DNUSBFS-DeviceThread"; } }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="givenDevice">指定HID设备类型（必须是火牛）</param>
        public ValreRiaUSBFS(EnumDevices givenDevice)
            : base(givenDevice, false)
        {
        }
        #endregion Constructor

        protected override bool Matches(THidDevice hidDevice)
        {
            return MatchesD_ValreRiaInfinityFS(hidDevice);
        }

        #region HID Device Communication

        protected override void InitDevice()
        {
            SubstKeyLeftMessage = DNDeviceMessageID.FF_On;
            SubstKeyCenterMessage = DNDeviceMessageID.Listen_On;
            SubstKeyRightMessage = DNDeviceMessageID.Rew_On;

            Win32.QueryPerformanceFrequency(out frequency);
            FactorCountSpeed = (Double)frequency / (Double)1000000;

            Win32.QueryPerformanceCounter(out BeginVal);
        }

        protected override void HandleData()
        {

            DNDeviceMessageID MsgToSend = DNDeviceMessageID.None;
            Win32.QueryPerformanceCounter(out EndVal);

            // Ticks are divided by ticks per millisecond. With a 10,000,000 Hz counter the factor
            // is 10, so 3,000,000 ticks become 3,000,000 / 10,000 = 300 ms.
            TimeInMilliSec = Convert.ToInt64(Math.Round(((Double)(EndVal - BeginVal)) / (FactorCountSpeed * 1000)));

            // A report is dropped when the previous accepted interval plus this one is under 200
            // ms. BeginVal and OldState are left as they were, so the next report is timed from
            // the same start.
            if (LastTime + TimeInMilliSec < PRELLTIME)
                return;

            LastTime = TimeInMilliSec;

            switch (ReceiveData.Bytes[0])
            {
                case fsRew:
                    MsgToSend = SubstKeyRightMessage;
                    break;
                case fsFF:
                    MsgToSend = SubstKeyLeftMessage;
                    break;
                case fsListen:
                    MsgToSend = SubstKeyCenterMessage;
                    break;
                // A release byte names no pedal, so OldState picks the pedal; its release message
                // is that pedal's press message value plus one.
                case fsKeyRelease:
                    if (OldState == fsRew)
                        MsgToSend = (DNDeviceMessageID)((UInt16)SubstKeyRightMessage + 1);
                    if (OldState == fsFF)
                        MsgToSend = (DNDeviceMessageID)((UInt16)SubstKeyLeftMessage + 1);
                    if (OldState == fsListen)
                        MsgToSend = (DNDeviceMessageID)((UInt16)SubstKeyCenterMessage + 1);
                    break;
                // For other bytes MsgToSend stays None, and that None is still sent below.
                default:
                    break;
            }


            // Kept so the next release byte can be matched to this pedal.
            OldState = ReceiveData.Bytes[0];
            Win32.QueryPerformanceCounter(out BeginVal);
            SendMessageToCaller(MsgToSend);

        }

        #endregion HID Device Communication
    }
}
