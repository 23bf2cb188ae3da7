/*
 * Finds a matching HID device and runs a background thread that reads its input reports, while
 * giving subclasses a way to send output reports and query the device's LFH number. A subclass
 * supplies Matches, DeviceThreadName and HandleData. The first constructor walks the HID devices,
 * starts the thread on the first match and only then calls InitDevice. Execute copies each
 * complete input report into ReceiveData and calls HandleData on the device thread; HandleData may
 * set LFHNumber, which ReadLFHNumber is waiting for on the calling thread. Close must run before
 * the object is dropped: it calls DeInitDevice, stops the thread, then disposes the device and the
 * controller.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace ValreRia.Core.Device {
    internal abstract class HidDeviceBase : ICoreDevice {
        /// <summary>
        /// Set once in the first constructor from the argument or EnableTracingGlobally; the second
        /// constructor does not set it, so it stays false there and tracing is off for that path.
        /// </summary>
        public bool TracingEnabled;

        /// <summary>
        /// Read only when an instance is constructed, so changing it does not affect instances that
        /// already exist.
        /// </summary>
        public static bool EnableTracingGlobally = false;

        internal int OldState;

        public EnumDevices UsedDevice { get; set; }

        /// <summary>
        /// Reading returns the cached number, or queries the device once; a subclass's HandleData
        /// reports a received number through the setter, which updates the cached number and
        /// fills the value ReadLFHNumber is waiting for.
        /// </summary>
        public int LFHNumber {
            get => _LFHNumber ?? ReadLFHNumber();
            // The chained assignment makes the cached number and the value polled by ReadLFHNumber
            // the same, so one report from HandleData both ends the wait and fills the cache.
            protected set => _LFHNumber = _LastReceivedLfhNumber = value;
        }
        /// <summary>
        /// Null means the number has not been queried yet; after the first query it holds the
        /// result even when that is 0, so a failed query is not repeated by later reads of
        /// LFHNumber.
        /// </summary>
        int? _LFHNumber;
        /// <summary>
        /// Reset to 0 at the start of each query; a nonzero value is how ReadLFHNumber tells that a
        /// reply arrived.
        /// </summary>
        int _LastReceivedLfhNumber;

        //	A HID device sometimes becomes unresponsive, but the application/thread cannot be terminated since that would cause the threadIsReading
        //	member to some invalid value and some 'if (threadIsReading)' statements to constantly fail. If unfortunately the thread is terminated while
        //	it waits for the next ReadAsync to finish (i.e. while threadIsReading == 1), the app will crash. Hopefully a timeout can solve this.
        protected int ThreadWaitTime = 20;

        /// <summary>
        /// Set before the device thread starts so Execute always sees it; null when no device was
        /// found, which SendCommandToDevice and Close check for.
        /// </summary>
        protected THidDevice Dev;

        /// <summary>
        /// Stays null when the second constructor is used and is disposed and nulled in the first
        /// constructor when no device matches, so Close checks for null before disposing it.
        /// </summary>
        THidDeviceController MyHidDeviceController;

        /// <summary>
        /// Overwritten by the device thread just before each HandleData call; subclasses read the
        /// latest input report from it inside HandleData.
        /// </summary>
        protected hid.TReport ReceiveData;

        /// <summary>
        /// Callers fill this and then call SendCommandToDevice, which takes a snapshot of its
        /// current contents for each write.
        /// </summary>
        protected hid.TReport SendingData = new hid.TReport(true);

        Thread DeviceTrd;

        /// <summary>
        /// Set by Close, or by Execute when a read returns 0 bytes; Execute checks it between reads
        /// and while waiting on a read.
        /// </summary>
        private volatile bool terminateMyThread;
        /// <summary>
        /// True whenever no device thread is running; Close polls it, so each path that starts no
        /// thread must leave it true or Close would wait forever.
        /// </summary>
        private volatile bool threadIsDown;
        /// <summary>
        /// True while a read is pending; ReadLFHNumber waits on it so its first command goes out
        /// only once the thread is listening.
        /// </summary>
        protected volatile bool threadIsReading;

        /// <summary>
        /// Handlers run on the thread that calls OnThreadMessageEvent, which for calls made from
        /// HandleData is the device thread.
        /// </summary>
        public event DNDevice.DeviceMessageDelegate ThreadMessageEvent;

        protected abstract string DeviceThreadName {
            get;
        }

        /// <summary>
        /// Decides which enumerated HID device this instance uses; the first device for which it
        /// returns true wins, so it must reject every other device.
        /// </summary>
        protected abstract bool Matches( THidDevice hidDevice );


        /// <summary>
        /// InitDevice is virtual and runs inside this constructor, so a subclass override runs
        /// before the subclass constructor body and must not depend on fields set there.
        /// </summary>
        protected HidDeviceBase( EnumDevices useDevice, bool enableTracing = false ) {
            TracingEnabled = enableTracing || EnableTracingGlobally;

            if ( TracingEnabled && Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                Logging.Log( "HidDeviceBase constructor: Creating MyHidDeviceController" );
            MyHidDeviceController = new THidDeviceController();
            if ( TracingEnabled && Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                Logging.Log( "HidDeviceBase constructor: MyHidDeviceController created; searching for device " + useDevice.ToString() );
            // HidDeviceCheck has already started the reading thread when it returns true, so
            // InitDevice can exchange reports with the device.
            if ( HidDeviceCheck( useDevice ) ) {
                UsedDevice = useDevice;
                if ( TracingEnabled && Logging.Log( Logging.Level.Tracing, Logging.Topic.HIDDevice ) )
                    Logging.Log( "HidDeviceBase constructor: Device " + useDevice.ToString() + " found; calling InitDevice" );
                InitDevice();
                if ( TracingEnabled && Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                    Logging.Log( "HidDeviceBase constructor: InitDevice done" );
            }
            else {
                Logging.Log( Logging.Level.Basic, Logging.Topic.HIDDeviceWarning, "HidDeviceBase constructor: Device " + useDevice.ToString() + " not found, maybe not connected" );
                // Marks the instance as having no device; Dev stays null and threadIsDown stays
                // true, so a later Close returns without waiting.
                UsedDevice = EnumDevices.USB_DEVICE_NONE;
                if ( TracingEnabled && Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                    Logging.Log( "HidDeviceBase constructor: Disposing MyHidDeviceController" );
                MyHidDeviceController.Dispose();
                MyHidDeviceController = null;
                if ( TracingEnabled && Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                    Logging.Log( "HidDeviceBase constructor: MyHidDeviceController disposed" );
            }
        }

        //	Constructor for (THidDevice) hidDevice and (EnumDevices) useDevice
        protected HidDeviceBase( THidDevice hidDevice, EnumDevices useDevice ) {
            // Set before starting the thread so that the flag holds a defined value;
            // StartDeviceThread sets it false once the thread is started.
            threadIsDown = true;
            StartDeviceThread( hidDevice );
            UsedDevice = useDevice;
            // The thread is already running here, as in the other constructor, so InitDevice may
            // send commands and receive replies.
            InitDevice();
        }

        /// <summary>
        /// The steps run in this order so DeInitDevice can still talk to the device while the
        /// reading thread is alive, and the device is disposed only after the thread has closed its
        /// read handle. Each step has its own catch so a failure in one is logged and the later
        /// steps still run.
        /// </summary>
        public void Close() {
            if ( TracingEnabled && Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                Logging.Log( "HidDeviceBase.Close: Calling DeInitDevice" );
            try {
                DeInitDevice();
            }
            catch ( Exception e ) {
                Logging.Log( Logging.Level.Basic, Logging.Topic.HIDDeviceError, "HidDeviceBase.Close – DeInitDevice: " + e );
            }

            if ( TracingEnabled && Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                Logging.Log( "HidDeviceBase.Close: DeInitDevice done; ending Thread" );
            // Execute sees this between read waits, cancels any pending read and leaves its loop,
            // after which it sets threadIsDown.
            terminateMyThread = true;
            try {
                // Polls every 10 ms with no upper limit; returns at once when no thread was
                // started, because the constructors leave threadIsDown true in that case.
                while ( !threadIsDown )
                    Thread.Sleep( 10 );
            }
            catch ( Exception e ) {
                Logging.Log( Logging.Level.Basic, Logging.Topic.HIDDeviceError, "HidDeviceBase.Close – Thread: " + e );
            }

            if ( Dev != null ) {
                if ( TracingEnabled && Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                    Logging.Log( "HidDeviceBase.Close: Thread ended; disposing (THidDevice) Dev" );
                else if ( TracingEnabled && Logging.Log( Logging.Level.Tracing, Logging.Topic.HIDDevice ) )
                    Logging.Log( "HidDeviceBase.Close: Thread ended" );
                try {
                    Dev.Dispose();
                }
                catch ( Exception e ) {
                    Logging.Log( Logging.Level.Basic, Logging.Topic.HIDDeviceError, "HidDeviceBase.Close – Dev: " + e );
                }
                if ( TracingEnabled && Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                    Logging.Log( "HidDeviceBase.Close: (THidDevice) Dev disposed; disposing MyHidDeviceController" );
            }
            else {
                if ( TracingEnabled && Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                    Logging.Log( "HidDeviceBase.Close: Thread ended; Dev=<null>, disposing MyHidDeviceController" );
                else if ( TracingEnabled && Logging.Log( Logging.Level.Tracing, Logging.Topic.HIDDevice ) )
                    Logging.Log( "HidDeviceBase.Close: Thread ended" );
            }
            if ( MyHidDeviceController != null ) {
                try {
                    MyHidDeviceController.Dispose();
                }
                catch ( Exception e ) {
                    Logging.Log( Logging.Level.Basic, Logging.Topic.HIDDeviceError, "HidDeviceBase.Close – MyHidDeviceController: " + e );
                }
            }
            MyHidDeviceController = null;
            // Drops the finished thread reference; Dev itself is disposed but not cleared.
            DeviceTrd = null;
            if ( TracingEnabled && Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                Logging.Log( "HidDeviceBase.Close: MyHidDeviceController disposed" );
        }

        protected virtual void InitDevice() { }
        protected virtual void DeInitDevice() { }
        /// <summary>
        /// Called on the device thread after each complete input report is copied into ReceiveData;
        /// an exception thrown here is logged by Execute and reading goes on with the next report.
        /// </summary>
        protected abstract void HandleData();

        /// <summary>
        /// Filters out the None message so handlers only see real events; every other value is
        /// forwarded to OnThreadMessageEvent.
        /// </summary>
        protected virtual void SendMessageToCaller( DNDeviceMessageID message ) {
            if ( message != DNDeviceMessageID.None )
                OnThreadMessageEvent( message );
            else {
                if ( TracingEnabled && Logging.Log( Logging.Level.Tracing, Logging.Topic.HIDDevice ) )
                    Logging.Log( "HidDeviceBase.SendMessageToCaller: Skipping message " + message.ToString() );
            }
        }

        protected virtual void OnThreadMessageEvent( DNDeviceMessageID message ) {
            if ( TracingEnabled && Logging.Log( Logging.Level.Tracing, Logging.Topic.HIDDevice ) )
                Logging.Log( "HidDeviceBase.OnThreadMessageEvent: Sending message " + message.ToString() );
            // Copies the delegate to a local first so that a handler unsubscribing on another
            // thread between the null check and the call cannot turn the call into a null
            // dereference.
            DNDevice.DeviceMessageDelegate threadMessageEvent = ThreadMessageEvent;
            if ( threadMessageEvent != null )
                threadMessageEvent( message );
        }

        /// <summary>
        /// Asks the controller for HID-class devices one at a time through the ref argument and
        /// starts the reading thread on the first one Matches accepts. Returns false when the
        /// enumeration ends without a match or throws; the exception is only logged.
        /// </summary>
        private bool HidDeviceCheck( EnumDevices useDevice ) {
            THidDevice hidDev = null;
            // Keeps threadIsDown true unless a thread is actually started, which is what lets
            // Close return at once for an instance without a device.
            threadIsDown = true;
            try {
                while ( MyHidDeviceController.CheckOutByClass( ref hidDev, "HIDClass" ) ) {
                    if ( Matches( hidDev ) ) {
                        if ( TracingEnabled && Logging.Log( Logging.Level.Tracing, Logging.Topic.HIDDevice ) )
                            Logging.Log( "HidDeviceBase.HidDeviceCheck: Device " + useDevice.ToString() + " found; starting device thread" );
                        StartDeviceThread( hidDev );
                        if ( TracingEnabled && Logging.Log( Logging.Level.Tracing, Logging.Topic.HIDDevice ) )
                            Logging.Log( "HidDeviceBase.HidDeviceCheck: Device thread \"" + DeviceTrd.Name + "\" started" );
                        return true;
                    }
                }
            }
            catch ( Exception e ) {
                Logging.Log( Logging.Level.Basic, Logging.Topic.HIDDeviceError, "HidDeviceBase.HidDeviceCheck: " + e );
            }
            return false;
        }

        /// <summary>
        /// Dev is assigned before Start so the new thread never reads it as null. The thread is a
        /// background thread, so it does not keep the process alive if Close is never called.
        /// </summary>
        private void StartDeviceThread( THidDevice hidDev ) {
            DeviceTrd = new Thread( Execute ) {
                Priority = ThreadPriority.AboveNormal,
                Name = DeviceThreadName,
                IsBackground = true
            };
            Dev = hidDev;
            Dev.TracingEnabled = TracingEnabled;
            DeviceTrd.Start();
            // Set after Start, while Execute also clears it on entry, so both orders of these two
            // writes leave the flag false while the thread runs.
            threadIsDown = false;
        }

        /// <summary>
        /// Runs on the device thread until terminateMyThread is set. Each pass opens the read
        /// stream if needed, reads exactly one input report, copies it into ReceiveData and calls
        /// HandleData. Any exception inside a pass is logged and the loop starts again, so a single
        /// failing pass does not end the thread.
        /// </summary>
        void Execute() {
            //	Main loop
            threadIsDown = threadIsReading = false;
            Thread.Sleep( 200 );            // Was balanced to work with Dictamike 2 initialization
            if ( TracingEnabled && Logging.Log( Logging.Level.Tracing, Logging.Topic.HIDDevice ) )
                Logging.Log( "HidDeviceBase.Execute: Device thread running" );


            // The unmanaged report is the staging area for turning received bytes into the report
            // structure; the using block frees it after the loop ends.
            using ( hid.SafeUnmanagedTReport receiveUnmanaged = new hid.SafeUnmanagedTReport( ReceiveData ) ) {
                System.IO.FileStream fstreamReceive = null;
                // Sized to the whole report structure, which can be longer than one input report;
                // bytes past the report length keep whatever was left from earlier reads or the
                // initial zeros.
                var receiveManagedBuffer = new byte[Marshal.SizeOf( receiveUnmanaged.StructureType )];
                try {
                    while ( !terminateMyThread ) {
                        try {
                            // Opening is retried on every pass until it succeeds, sleeping
                            // ThreadWaitTime between attempts; once open, the stream is reused for
                            // all later reads.
                            if ( fstreamReceive == null && Dev.OpenFileEx( hid.TOpenExMode.omRead ) )
                                fstreamReceive = new System.IO.FileStream( Dev.HidOverlappedRead, System.IO.FileAccess.Read, (int)Dev.Caps.InputReportByteLength, true );
                            if ( fstreamReceive == null ) {
                                Thread.Sleep( ThreadWaitTime );
                                continue;
                            }
                            // Reads exactly InputReportByteLength bytes, looping over partial
                            // reads: with a length of 9 where the first read returns 5, the second
                            // asks for 4 bytes at offset 5.
                            var bufferOffset = 0;
                            int totalBytesToRead = Dev.Caps.InputReportByteLength;
                            var bytesRead = 0;

                            while ( !terminateMyThread && totalBytesToRead > 0 ) {
                                if ( Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                                    Logging.Log( "HidDeviceBase.Execute: Starting readTask" );
                                var readTask = fstreamReceive.ReadAsync( receiveManagedBuffer, bufferOffset, totalBytesToRead );
                                threadIsReading = true;

                                if ( Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                                    Logging.Log( "HidDeviceBase.Execute: readTask started; waiting" );

                                // Waits in ThreadWaitTime slices rather than blocking
                                // indefinitely, so a request to stop is noticed within about one
                                // slice even when the device sends nothing.
                                while ( !readTask.Wait( ThreadWaitTime ) ) {
                                    if ( terminateMyThread ) {
                                        //	No cleanup has to be done. Wait must not be interrupted, that causes unmanaged exceptions.
                                        //	The unfinished ReadAsync call is closed by hid.CancelIO()

                                        threadIsReading = false;
                                        // Cancelling the pending overlapped read completes the
                                        // task, so the Result access below returns or throws
                                        // instead of hanging.
                                        hid.CancelIO( Dev.HidOverlappedRead );
                                        if ( Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                                            Logging.Log( "HidDeviceBase.Execute: Thread terminating; overlapped read operation (ReadAsync) canceled" );
                                        break;
                                    }
                                }

                                try {
                                    bytesRead = readTask.Result;
                                }
                                catch ( AggregateException ae ) {
                                    // A cancellation is expected only while stopping; any other
                                    // exception, or a cancellation that occurs while not stopping,
                                    // is rethrown to the catch at the end of the pass, which logs
                                    // it and starts a new pass.
                                    if ( !terminateMyThread || !( ae.Flatten().InnerExceptions.FirstOrDefault() is OperationCanceledException ) )
                                        throw;

                                    //	The application is now closed, so ignore the read task. Set bytesRead = 0 to avoid an endless loop while the task is executed.
                                    bytesRead = 0;
                                }

                                // A read of 0 bytes, either at end of stream or after the
                                // cancellation above, ends the thread; without this the loop would
                                // retry the same read endlessly.
                                if ( bytesRead == 0 )
                                    terminateMyThread = true;
                                if ( Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                                    Logging.Log( "HidDeviceBase.Execute: Read " + bytesRead + " Bytes at offset=" + bufferOffset + " count=" + totalBytesToRead );
                                bufferOffset += bytesRead;
                                totalBytesToRead -= bytesRead;
                            }

                            // Only a report that was read in full reaches HandleData; a report cut
                            // short by stopping is dropped.
                            if ( !terminateMyThread ) {
                                // The whole managed buffer, at structure size, is copied into
                                // unmanaged memory and read back as the report structure, so
                                // ReceiveData always holds a complete structure value.
                                Marshal.Copy( receiveManagedBuffer, 0, receiveUnmanaged.DangerousGetHandle(), receiveManagedBuffer.Length );
                                ReceiveData = receiveUnmanaged.Value;
                                if ( TracingEnabled && Logging.Log( Logging.Level.Tracing, Logging.Topic.HIDDevice ) )
                                    Logging.Log( "HidDeviceBase.Execute: Received data; calling HandleData: " + THidDevice.TReportToString( ReceiveData, (int)Dev.Caps.InputReportByteLength ) );
                                HandleData();
                            }
                        }
                        catch ( Exception e ) {
                            Logging.Log( Logging.Level.Basic, Logging.Topic.HIDDeviceError, "HidDeviceBase.Execute (loop): " + e );
                        }
                    }
                }
                finally {
                    // The read handle is closed on the device thread itself, before Close disposes
                    // Dev.
                    threadIsReading = false;
                    try {
                        if ( TracingEnabled && Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                            Logging.Log( "HidDeviceBase.Execute: Loop concluded; closing file" );
                        Dev.CloseFileEx( hid.TOpenExMode.omRead );
                    }
                    catch ( Exception e ) {
                        Logging.Log( Logging.Level.Basic, Logging.Topic.HIDDeviceError, "HidDeviceBase.Execute (cleanup): " + e );
                    }
                }
            }
            if ( TracingEnabled && Logging.Log( Logging.Level.Tracing, Logging.Topic.HIDDevice ) )
                Logging.Log( "HidDeviceBase.Execute: Device thread finished" );
            // Set last, after the read file is closed, so Close does not dispose the device while
            // this thread still uses it.
            threadIsDown = true;
        }

        /// <summary>
        /// Only logs the completion values; a subclass may override it to act on them.
        /// </summary>
        protected virtual void SendCallback( uint nErrorCode, uint nNumberOfBytesTransfered, ref hid.OVERLAPPED lpOverlapped ) {
            if ( TracingEnabled && Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                Logging.Log( "HidRecorderDeviceBase.SendCallback: nErrorCode=" + nErrorCode.ToString() + " nNumberOfBytesTransfered=" + nNumberOfBytesTransfered.ToString() + " lpOverlapped:" + THidDevice.OverlappedToString( lpOverlapped ) );
        }

        /// <summary>
        /// Blocks the calling thread until the write finishes. Dev is copied to a local so a
        /// concurrent change cannot produce a null between the check and its use. Returns silently
        /// when there is no device or the write handle cannot be opened.
        /// </summary>
        protected void SendCommandToDevice() {
            THidDevice hidDevice = Dev;
            if ( hidDevice == null )
                return;

            using ( hid.SafeUnmanagedTReport sendt = new hid.SafeUnmanagedTReport( SendingData ) ) {
                // The structure is copied into a managed buffer of full structure size, but only
                // OutputReportByteLength bytes of it are written.
                byte[] sendm = new byte[Marshal.SizeOf( sendt.StructureType )];
                if ( !hidDevice.OpenFileEx( hid.TOpenExMode.omWrite ) )
                    return;
                Marshal.Copy( sendt.DangerousGetHandle(), sendm, 0, sendm.Length );
                if ( TracingEnabled && Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) ) {
                    Logging.Log( "HidRecorderDeviceBase.SendCommandToDevice: Sending data, calling WriteAsync: Buffer=" + THidDevice.SafeTReportToString( sendt, (int)hidDevice.Caps.OutputReportByteLength ) );
                }
                hidDevice.OverlappedWriteStream.WriteAsync( sendm, 0, (int)hidDevice.Caps.OutputReportByteLength ).Wait();
                if ( TracingEnabled && Logging.Log( Logging.Level.DetailedTracing, Logging.Topic.HIDDevice ) )
                    Logging.Log( "HidRecorderDeviceBase.SendCommandToDevice: Async write operation finished" );
            }
        }


        /// <summary>
        /// Runs on the calling thread and depends on the device thread: HandleData must set
        /// LFHNumber when a reply arrives, and that write is what the waits below detect. Three
        /// commands are tried in turn and the search stops at the first reply; if the second
        /// command gets a reply of 1234, the third is skipped and 1234 is cached. With no reply at
        /// all, 0 is returned and cached.
        /// </summary>
        private int ReadLFHNumber() {
            _LastReceivedLfhNumber = 0;

            // One or two attempts fail after or soon after older Dictation Devices have been connected.
            // Wait at the beginning to mitigate this.
            Misc.Wait( 200, () => threadIsReading );

            SendingData.ReportID = 0;
            // Each command starts from a zeroed report so bytes left from an earlier command do
            // not reach the device.
            Array.Clear( SendingData.Bytes, 0, SendingData.Bytes.Length );
            SendingData.Bytes[0] = 0x8B;    // CMD_READ_LFH_NUMBER
            SendCommandToDevice();

            Misc.Wait( 200, () => _LastReceivedLfhNumber != 0 );

            // Each fallback command is sent only when every earlier command got no nonzero reply.
            if ( _LastReceivedLfhNumber == 0 ) {
                SendingData.ReportID = 0;
                Array.Clear( SendingData.Bytes, 0, SendingData.Bytes.Length );
                SendingData.Bytes[0] = 0x87;    // READ_LFH_NUMBER_OLD
                SendCommandToDevice();
                Misc.Wait( 200, () => _LastReceivedLfhNumber != 0 );
            }

            if ( _LastReceivedLfhNumber == 0 ) {
                SendingData.ReportID = 0;
                Array.Clear( SendingData.Bytes, 0, SendingData.Bytes.Length );
                SendingData.Bytes[0] = 0x82;    // CMD_BOOT_READ_LFH_NUMBER
                SendCommandToDevice();
                Misc.Wait( 200, () => _LastReceivedLfhNumber != 0 );
            }

            // Caches the result even when it is 0, so the LFHNumber getter will not query again.
            _LFHNumber = _LastReceivedLfhNumber;
            return _LastReceivedLfhNumber;
        }

        #region Matches device

        protected static bool MatchesD_DictaMike( THidDevice hidDevice ) {
            // Accepts either of two vendor and product ID pairs, matching by exact ID comparison.
            return ( hidDevice.Attributes.VendorID == VendorId.ValreriaDM1 && hidDevice.Attributes.ProductID == ProductId.DictaMike1 )
                   || ( hidDevice.Attributes.VendorID == VendorId.ValreriaDM2 && hidDevice.Attributes.ProductID == ProductId.DictaMike2 );
        }

        protected static bool MatchesD_ValreRiaInfinityFS( THidDevice hidDevice ) {
            // Accepts two product IDs under one vendor ID, plus a single product of another
            // vendor.
            return ( hidDevice.Attributes.VendorID == VendorId.InfinityValreria && ( hidDevice.Attributes.ProductID == ProductId.InfinityValreriaUSBFS || hidDevice.Attributes.ProductID == ProductId.InfinityValreriaUSBFS2 ) )
                   || ( hidDevice.Attributes.VendorID == VendorId.GRUNDIG && hidDevice.Attributes.ProductID == ProductId.G538 );
        }

        #region Grundig

        protected static bool MatchesG_CordEx( THidDevice hidDevice ) {
            // The matchers below pass false for the extra caps check unless the device needs it;
            // those passing true reject a device that has matching IDs but reports no output
            // report bytes.
            return MatchesGrundig( hidDevice, false, ProductId.CordEx );
        }

        protected static bool MatchesG_Digta415_420( THidDevice hidDevice ) {
            return MatchesGrundig( hidDevice, false, ProductId.DIGTA_415, ProductId.DIGTA_420 );
        }

        protected static bool MatchesG_Digta7( THidDevice hidDevice ) {
            return MatchesGrundig( hidDevice, false, ProductId.DIGTA_7 );
        }

        protected static bool MatchesG_Digta7Push( THidDevice hidDevice ) {
            return MatchesGrundig( hidDevice, false, ProductId.DIGTA_7_Push );
        }

        protected static bool MatchesG_Digta7US( THidDevice hidDevice ) {
            return MatchesGrundig( hidDevice, false, ProductId.DIGTA_7_US );
        }

        protected static bool MatchesG_FS540( THidDevice hidDevice ) {
            return MatchesGrundig( hidDevice, false, ProductId.G540 );
        }

        protected static bool MatchesG_SB820( THidDevice hidDevice ) {
            return MatchesGrundig( hidDevice, false, ProductId.Soundbox_820 );
        }

        protected static bool MatchesG_SB830( THidDevice hidDevice ) {
            return MatchesGrundig( hidDevice, false, ProductId.Soundbox_830 );
        }

        protected static bool MatchesG_SonicMic2( THidDevice hidDevice ) {
            // Here the caps check is on, so a device with these IDs but an output report length of
            // 0 is not accepted.
            return MatchesGrundig( hidDevice, true, ProductId.SonicMicII );
        }

        protected static bool MatchesG_SonicMic2Classic( THidDevice hidDevice ) {
            return MatchesGrundig( hidDevice, true, ProductId.SonicMicII_Classic );
        }

        protected static bool MatchesG_SonicMic3( THidDevice hidDevice ) {
            return MatchesGrundig( hidDevice, true, ProductId.SonicMicIII );
        }

        /// <summary>
        /// The product ID must be one of the listed values, and with the flag set the device must
        /// also report an output report length above 0; for a length of 0 the result is false
        /// whatever the IDs are.
        /// </summary>
        static bool MatchesGrundig( THidDevice hidDevice, bool checkOutputReportByteLength, params ProductId[] productIds ) {
            return hidDevice.Attributes.VendorID == VendorId.GRUNDIG
                   && productIds.Contains( hidDevice.Attributes.ProductID )
                   && ( !checkOutputReportByteLength || hidDevice.Caps.OutputReportByteLength > 0 );
        }

        #endregion

        #region Nuance

        protected static bool MatchesN_PowerMic3( THidDevice hidDevice ) {
            return hidDevice.Attributes.VendorID == VendorId.Nuance
                   && hidDevice.Attributes.ProductID == ProductId.PowerMic3;
        }

        #endregion

        #region Olympus

        protected static bool MatchesO_DR1000_2000( THidDevice hidDevice ) {
            return MatchesOlympus( hidDevice, false, ProductId.DR_1000_2000 );
        }

        protected static bool MatchesO_DR1200( THidDevice hidDevice ) {
            return MatchesOlympus( hidDevice, false, ProductId.DR_1200 );
        }

        protected static bool MatchesO_DR2100_2300( THidDevice hidDevice ) {
            return MatchesOlympus( hidDevice, false, ProductId.DR_2100, ProductId.DR_2200, ProductId.DR_2300 );
        }

        protected static bool MatchesO_DS2400_3400_3500( THidDevice hidDevice ) {
            return MatchesOlympus( hidDevice, false, ProductId.DS_2400, ProductId.DS_3400, ProductId.DS_3500 );
        }

        protected static bool MatchesO_DS5x00_9x00( THidDevice hidDevice ) {
            return MatchesOlympus( hidDevice, false, ProductId.DS_5000, ProductId.DS_5000A, ProductId.DS_5000B, ProductId.DS_5500, ProductId.DS_7000, ProductId.DS_9000, ProductId.DS_9500 );
        }

        protected static bool MatchesO_RM401xP( THidDevice hidDevice ) {
            // With the flag on, a device with these IDs but no output value caps is rejected.
            return MatchesOlympus( hidDevice, true, ProductId.RM4010P, ProductId.RM4015P );
        }

        protected static bool MatchesO_RM4110S( THidDevice hidDevice ) {
            return MatchesOlympus( hidDevice, true, ProductId.RM4110S );
        }

        protected static bool MatchesO_RS28FS( THidDevice hidDevice ) {
            return MatchesOlympus( hidDevice, false, ProductId.RS_28_FS );
        }

        protected static bool MatchesO_RS31FS( THidDevice hidDevice ) {
            return MatchesOlympus( hidDevice, false, ProductId.RS_31_FS );
        }

        /// <summary>
        /// The same shape as the helper above, but the optional check is on the number of output
        /// value caps being nonzero rather than on the output report length.
        /// </summary>
        static bool MatchesOlympus( THidDevice hidDevice, bool checkNumberOutputValueCaps, params ProductId[] productIds ) {
            return hidDevice.Attributes.VendorID == VendorId.OLYMPUS
                   && productIds.Contains( hidDevice.Attributes.ProductID )
                   && ( !checkNumberOutputValueCaps || hidDevice.Caps.NumberOutputValueCaps != 0 );
        }

        #endregion

        #region Philips

        protected static bool MatchesP_DPM6x00_8x00( THidDevice hidDevice ) {
            // With the caps check on, the device must report both output value caps and output
            // data indices to match.
            return MatchesPhilips( hidDevice, true, ProductId.DPM_6x00_8x00 );
        }

        protected static bool MatchesP_DPM9400_9450( THidDevice hidDevice ) {
            return MatchesPhilips( hidDevice, true, ProductId.DPM_9400, ProductId.DPM_9450 );
        }

        protected static bool MatchesP_DPM9400_52( THidDevice hidDevice ) {
            return MatchesPhilips( hidDevice, true, ProductId.DPM_9451 );
        }

        protected static bool MatchesP_DPM95x0_96x0( THidDevice hidDevice ) {
            return MatchesPhilips( hidDevice, true, ProductId.DPM_9375_95x0, ProductId.DPM_96x0 );
        }

        protected static bool MatchesP_LFH6220Box( THidDevice hidDevice ) {
            return MatchesPhilips( hidDevice, false, ProductId.LFH_6220 );
        }

        protected static bool MatchesP_FS2310( THidDevice hidDevice ) {
            // The first product ID here is also listed by the next two matchers and by
            // MatchesP_LFH6212, so a device with that ID is accepted by each of them; which
            // subclass claims it depends on which one searches first.
            return MatchesPhilips( hidDevice, false, ProductId.LFH_6212, ProductId.LFH_2310 );
        }

        protected static bool MatchesP_ACC2320( THidDevice hidDevice ) {
            return MatchesPhilips( hidDevice, false, ProductId.LFH_6212, ProductId.ACC_2320 );
        }

        protected static bool MatchesP_FS2330( THidDevice hidDevice ) {
            return MatchesPhilips( hidDevice, false, ProductId.LFH_6212, ProductId.LFH_2330 );
        }

        protected static bool MatchesP_LFH6212( THidDevice hidDevice ) {
            return MatchesPhilips( hidDevice, false, ProductId.LFH_6212 );
        }

        protected static bool MatchesP_SpM30x0( THidDevice hidDevice ) {
            return MatchesPhilips( hidDevice, true, ProductId.SpeechMikeAir_30x0 );
        }

        protected static bool MatchesP_SpM32x0_38x0( THidDevice hidDevice ) {
            return MatchesPhilips( hidDevice, true, ProductId.SpeechMike_32x0_38x0 );
        }

        protected static bool MatchesP_SpeechOne( THidDevice hidDevice ) {
            return MatchesPhilips( hidDevice, true, ProductId.SpeechOne );
        }

        protected static bool MatchesP_SpM40x0( THidDevice hidDevice ) {
            return MatchesPhilips( hidDevice, true, ProductId.SpeechMikeAir_40x0 );
        }

        protected static bool MatchesP_SpM526x_SpM527x( THidDevice hidDevice ) {
            return MatchesPhilips( hidDevice, true, ProductId.SpeechMike_526x_527x );
        }

        protected static bool MatchesP_SpM5272_5282( THidDevice hidDevice ) {
            return MatchesPhilips( hidDevice, true, ProductId.SpeechMike_526x_527x, ProductId.SpeechMike_5284 );
        }

        protected static bool MatchesP_SpM6264( THidDevice hidDevice ) {
            return MatchesPhilips( hidDevice, true, ProductId.SpeechMike_6264 );
        }

        protected static bool MatchesP_SpeechMikeProUSB( THidDevice hidDevice ) {
            // Matches by vendor ID and a case-insensitive product name prefix instead of a product
            // ID, so every product name that starts with this text matches.
            return hidDevice.Attributes.VendorID == VendorId.Philips
                   && hidDevice.ProductName.StartsWith( "SpeechMike Pro USB", StringComparison.OrdinalIgnoreCase );
        }

        /// <summary>
        /// With checkCaps set, both output value caps and output data indices must be nonzero;
        /// either one being 0 rejects the device.
        /// </summary>
        static bool MatchesPhilips( THidDevice hidDevice, bool checkCaps, params ProductId[] productIds ) {
            return hidDevice.Attributes.VendorID == VendorId.Philips
                   && productIds.Contains( hidDevice.Attributes.ProductID )
                   && ( !checkCaps || ( hidDevice.Caps.NumberOutputValueCaps != 0 && hidDevice.Caps.NumberOutputDataIndices != 0 ) );
        }

        #endregion
        
        #endregion // Matches device
    }
}
