using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Threading;

namespace ValreRia.Core.Device
{
    public static class Logging
    {
        /// <summary>
        /// Topics of log messages. The values are flags and may be combined; each topic has an error and a
        /// warning variant.
        /// </summary>
        [Flags]
        public enum Topic
        {
            /// <summary>
            /// Topic not specified - all comers rule.
            /// </summary>
            None                    = 0x00000000,

            /// <summary>
            /// Error messages.
            /// </summary>
            Error                   = 0x00000001,

            /// <summary>
            /// Warning messages.
            /// </summary>
            Warning                 = 0x00000002,


            /// <summary>
            /// Each topic owns one bit; its Error and Warning variants add bit 0x1 or 0x2, e.g.
            /// 0x10 | 0x01 = 0x11.
            /// </summary>
            Miscellaneous           = 0x00000010,
            MiscellaneousError      = 0x00000011,
            MiscellaneousWarning    = 0x00000012,


            Executable              = 0x00000020,
            ExecutableError         = 0x00000021,
            ExecutableWarning       = 0x00000022,


            HIDDevice               = 0x00000100,
            HIDDeviceError          = 0x00000101,
            HIDDeviceWarning        = 0x00000102,


            COMMDevice              = 0x00000200,
            COMMDeviceError         = 0x00000201,
            COMMDeviceWarning       = 0x00000202,


            RDPDevice               = 0x00000400,
            RDPDeviceError          = 0x00000401,
            RDPDeviceWarning        = 0x00000402,


            SDKDevice               = 0x00000800,
            SDKDeviceError          = 0x00000801,
            SDKDeviceWarning        = 0x00000802,


            RecordingDevice         = 0x00001000,
            RecordingDeviceError    = 0x00001001,
            RecordingDeviceWarning  = 0x00001002,


            PlaybackDevice          = 0x00002000,
            PlaybackDeviceError     = 0x00002001,
            PlaybackDeviceWarning   = 0x00002002,


            ImportDevice            = 0x00010000,
            ImportDeviceError       = 0x00010001,
            ImportDeviceWarning     = 0x00010002,


            HardwareTestUI          = 0x00100000,
            HardwareTestUIError     = 0x00100001,
            HardwareTestUIWarning   = 0x00100002,


            /// <summary>
            /// ~0 sets every bit, including bits no topic uses.
            /// </summary>
            AllAndWarnings          = ~0,                   // all bits set, including Error and Warning.
            AllAndErrors            = ~Warning,             // All and Errors; negation of Warning includes Error.
            /// <summary>
            /// Clearing the two low bits leaves every topic bit, so topics &amp; All tests whether
            /// any topic is present.
            /// </summary>
            All                     = ~(Error | Warning)    // All topics without the Error and Warning bits.
        }

        /// <summary>
        /// Indicates the logging level to be applied to the corresponding LogTopic values.
        /// </summary>
        public enum Level : byte
        {
            Off,
            StartAndEnd,
            Basic,
            Tracing,
            DetailedTracing
        }

        /// <summary>
        /// Indicates the <see cref="Logging.LogTopics"/> to be logged to file.
        /// Defaulted to: None.
        /// All is a wildcard for all flags.
        /// </summary>
        public static Logging.Topic LogTopics { get; set; }


        private static Logging.Level _logLevel;
        /// <summary>
        /// Indicates the level of detail to be logged to file for the following logging topics:
        /// <code>Device, Recording, HID, RDP, Misc</code>
        /// Defaulted to: <see cref="Level.Off"/>
        /// </summary>
        public static Logging.Level LogLevel
        {
            get
            {
                return _logLevel;
            }
            set
            {
                _logLevel = value;
                // Raising the warnings level cascades into the errors level, keeping
                // ErrorsLogLevel >= WarningsLogLevel >= LogLevel.
                if (value > WarningsLogLevel)
                    WarningsLogLevel = value;
            }
        }

        private static Logging.Level _warningsLogLevel;
        /// <summary>
        /// Indicates the level of detail, higher than <see cref="LogLevel"/>, to be logged to file if the log topics include warnings:
        /// <code>Device, Recording, HID, RDP, Misc</code>
        /// A value lower than <see cref="LogLevel"/> is raised to <see cref="LogLevel"/>.
        /// Default: Off
        /// </summary>
        /// <remarks>Don't forget to assure  ErrorsLogLevel &gt;= WarningsLogLevel &gt;= LogLevel.</remarks>
        public static Logging.Level WarningsLogLevel
        {
            get
            {
                return _warningsLogLevel;
            }
            set
            {
                // A lower value is silently raised rather than rejected.
                if (value < LogLevel)
                    value = LogLevel;
                _warningsLogLevel = value;
                if (value > ErrorsLogLevel)
                    ErrorsLogLevel = value;
            }
        }

        
        private static Logging.Level _errorsLogLevel;
        /// <summary>
        /// Indicates the level of detail to be logged to file if the log topics include errors:
        /// <code>Device, Recording, HID, RDP, Misc</code>
        /// A value lower than <see cref="WarningsLogLevel"/> is raised to <see cref="WarningsLogLevel"/>.
        /// Default: Off
        /// </summary>
        /// <remarks>Don't forget to assure  ErrorsLogLevel &gt;= WarningsLogLevel &gt;= LogLevel.</remarks>
        public static Logging.Level ErrorsLogLevel
        {
            get
            {
                return _errorsLogLevel;
            }
            set
            {
                if (value < WarningsLogLevel)
                    value = WarningsLogLevel;
                _errorsLogLevel = value;
            }
        }

        private static string? _logFileName = null;
        /// <summary>
        /// Indicates the log file filename of a log file to receive logging messages.
        /// The setting option allows a full path to be specified, which also sets <see cref="LogFolderPath"/>.
        /// Defaulted to: 
        /// <code>"DeviceLogfile.txt"</code>
        /// </summary>
        public static string LogFileName
        {
            get
            {
                // Lazily defaults to the file name only; the folder comes from LogFolderPath.
                return _logFileName ?? (_logFileName = "DeviceLogfile.txt");
            }
            set
            {
                // A value ending in a separator has no file name part and is rejected.
                string f = Path.GetFileName(value);
                if (string.IsNullOrEmpty(f))
                    throw new ArgumentException("Filename must not be empty");
                if (value != f)
                    LogFolderPath = value.Remove(value.Length - f.Length);
                _logFileName = f;
                // Clears the cached full path so it is rebuilt from the new parts.
                _logFilePath = null;
            }
        }

        private static string? _logFolderPath = null;
        /// <summary>
        /// Folder of the log file; defaults to the temp folder.
        /// </summary>
        public static string LogFolderPath
        {
            get
            {
                return _logFolderPath ?? (_logFolderPath = Path.GetTempPath());
            }
            set
            {
                // Path.Combine with one argument returns it unchanged; a null value throws here.
                _logFolderPath = Path.Combine(value);
                _logFilePath = null;
            }
        }

        private static string? _logFilePath = null;
        public static string LogFilePath
        {
            get
            {
                return _logFilePath ?? (_logFilePath = Path.Combine(LogFolderPath, LogFileName));
            }
            set
            {
                // Setting the full path goes through LogFileName, which splits it into folder and
                // file name.
                LogFileName = value;
            }
        }

        public static void SetLogging(string? logFolderPath, string? logFileName, Level logLevel, Topic logTopics, Level? warningsLogLevel = null, Level? errorsLogLevel = null)
        {
            // Null or empty arguments keep the current folder and file name.
            if (!string.IsNullOrEmpty(logFolderPath))
                LogFolderPath = logFolderPath;
            if (!string.IsNullOrEmpty(logFileName))
                LogFileName = logFileName;
            // LogLevel is set first because it may raise the other two; explicit values given
            // after it can still raise them further.
            LogLevel = logLevel;
            LogTopics = logTopics;
            if (warningsLogLevel.HasValue)
                WarningsLogLevel = warningsLogLevel.Value;
            if (errorsLogLevel.HasValue)
                ErrorsLogLevel = errorsLogLevel.Value;
        }

        /// <summary>
        /// Enumerable flag values in the order of their ancestry.
        /// </summary>
        [Flags]
        private enum EnumerableTopics
        {
            /// <summary>
            /// Lists only the single bits of Topic, so enumerating it yields each flag once and
            /// never a combined Error or Warning variant.
            /// </summary>
            Error                   = 0x00000001,
            Warning                 = 0x00000002,
            Miscellaneous           = 0x00000010,
            Executable              = 0x00000020,
            HIDDevice               = 0x00000100,
            COMMDevice              = 0x00000200,
            RDPDevice               = 0x00000400,
            SDKDevice               = 0x00000800,
            RecordingDevice         = 0x00001000,
            PlaybackDevice          = 0x00002000,
            ImportDevice            = 0x00010000,
            HardwareTestUI          = 0x00100000
        }


        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <param name="level">Minimal level of detail for the message.</param>
        /// <param name="topics">Defined topics for the message.</param>
        /// <param name="text">The text to be logged.</param>
        /// <returns>True, if the text was logged.</returns>
        public static bool Log(Level level, Topic topics, string text)
        {
            return HaveToLog(level, topics) && WriteToLog(level, topics, text);
        }

        /// <summary>
        /// Logs a message with default topic <see cref="Topic.None"/>.
        /// </summary>
        /// <param name="level">Minimal detail level (off, begin/end, basic, detailed, very detailed) of the message.</param>
        /// <param name="text">The text to be logged.</param>
        /// <returns>True, if the text was logged.</returns>
        public static bool Log(Level level, string text)
        {
            return Log(level, Topic.None, text);
        }

        /// <summary>
        /// Stores a planned message in the instance variables and checks if it is to be logged.
        /// <para>
        /// This allows code to check for logging (which is what changes the logging state)
        /// without recomputing a (possibly time consuming) message and minimizes analysis
        /// of whether to log by first code. Actual logging is then performed by calling
        /// a <see cref="Log(string)"/> function.
        /// Misuse, however, may create confusing or wrong behaviour in other code that call
        /// the logging system without first checking for logging necessity.
        /// </para>
        /// <example>
        /// <code>
        /// if (Log(Level.Tracing, Topic.Miscellaneous))
        ///     Log(TimeSpentProcessingTask().ToString());
        /// </code>
        /// </example>
        /// </summary>
        /// <param name="level">Minimal detail level (off, begin/end, basic, detailed, very detailed) of the message.</param>
        /// <param name="topics">Defined topics for the message.</param>
        /// <returns>True, if the result is to be logged in logging instance variable.</returns>
        /// <seealso cref="Log(string)"/>
        public static bool Log(Level level, Topic topics = Topic.None)
        {
            // This state is shared static data, so interleaved calls from several threads can pair
            // a text with another caller's level and topics.
            lastLevel = level;
            lastTopics = topics;
            lastLogCall = HaveToLog(level, topics);
            return lastLogCall;
        }

        /// <summary>
        /// Logs a message.
        /// </summary>
        /// <remarks>
        /// To be used in conjunction with the previous Log methods.
        /// </remarks>
        /// <param name="text"></param>
        /// <returns>True if the text was logged.</returns>
        /// <seealso cref="Log(Level, Topic, string)"/>
        public static bool Log(string text)
        {
            // Writes only when the last Log(level, topics) check said so; without a prior check
            // lastLogCall is false and nothing is written.
            return lastLogCall && WriteToLog(lastLevel, lastTopics, text);
        }

        /// <summary>
        /// Starts a new part of a message, such as a list below its heading.
        /// </summary>
        public static readonly string Separator = Environment.NewLine;

        /// <summary>
        /// A list the action fills, one indented item per line.
        /// </summary>
        public static class Detailed
        {
            public static string List(Action<List<string>> fill) => string.Join(Separator, Items(fill).Select(item => "\t" + item));
        }

        /// <summary>
        /// A list the action fills, on one line separated by commas.
        /// </summary>
        public static class Simple
        {
            public static string List(Action<List<string>> fill) => string.Join(", ", Items(fill));
        }

        static List<string> Items(Action<List<string>> fill)
        {
            var items = new List<string>();
            fill(items);
            return items;
        }

        /// <summary>
        /// Issues a logging notice about the logging parameters currently set.
        /// </summary>
        /// <returns>True, if the information was logged</returns>
        public static bool LogLoggingState(string prefix, string suffix)
        {
            // The values are cast to Topic so HasFlag compares them with LogTopics; Error and
            // Warning appear too when those bits are set.
            var enumerableTopics = Enum.GetValues(typeof(EnumerableTopics)).Cast<Topic>()
                .Where(topic => LogTopics.HasFlag(topic)).Select(topic => topic.ToString());
            // Level.Off always passes the level check, so this notice is written whenever the
            // topic check passes.
            Log(Level.Off
              , prefix + "Logging activated at Level " + LogLevel.ToString()
                + (WarningsLogLevel == LogLevel && ErrorsLogLevel == LogLevel ? "" : " (" +
                (WarningsLogLevel == LogLevel ? "" : ("Warnings:" + WarningsLogLevel.ToString() + (ErrorsLogLevel == LogLevel ? "" : ", "))) +
                (ErrorsLogLevel == LogLevel ? "" : "Errors:" + ErrorsLogLevel.ToString()) + ")") 
                + " for Topic" + (enumerableTopics.Count() == 1 ? "" : "s") + " " + String.Join(", ", enumerableTopics) + suffix);
            return true;
        }

        /// <summary>
        /// Deletes the current log file (if any).
        /// </summary>
        /// <returns>False, if an exception occurred.</returns>
        public static bool DeleteLogFile()
        {
            try
            {
                // File.Delete does not throw when the file is absent, so a missing file also
                // returns true.
                File.Delete(LogFilePath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static string? RenameLogFileToArchive()
        {
            try
            {
                // generate a new filename, adding the weekday number to the existing filename
                var srcName = LogFilePath;
                // if the file does not exist: do nothing
                if (!File.Exists(srcName))
                    return null;
                // only perform the rotation if the file was not written during the current day
                DateTime lastWriteTime = File.GetLastWriteTime(srcName);
                // The file is archived only once it was last written before today, so at most one
                // rotation happens per day.
                if (lastWriteTime >= DateTime.Now.Date)
                    return null;
                // take the day of the week from the time of the last change of the existing file
                DayOfWeek dayOfWeek = lastWriteTime.DayOfWeek;
                int dayOfWeekNumber = (int)dayOfWeek;
                // numbering runs from Monday (1) to Sunday (7)
                if (dayOfWeekNumber == 0) dayOfWeekNumber = 7;
                // Example: "C:\\Temp\\DeviceLogfile.txt" last written on a Sunday becomes
                // "C:\\Temp\\DeviceLogfile-7.txt", so at most seven archives exist.
                String destName = Path.ChangeExtension(srcName, null) + "-" + dayOfWeekNumber + Path.GetExtension(srcName);
                // if the archived version already exists, delete it first
                File.Delete(destName);
                // rename the original log file
                File.Move(srcName, destName);
                return destName;
            }
            catch
            {
                return null;
            }
        }

        static Level lastLevel;
        static Topic lastTopics;
        static bool lastLogCall = false;


        /// <summary>
        /// A message passes the level check through LogLevel or, when flagged, through the error or
        /// warning level; a message with no topic bits always passes the topic check.
        /// </summary>
        static bool HaveToLog(Level level, Topic topics) =>
            (level <= LogLevel || (topics.HasFlag(Topic.Error) && level <= ErrorsLogLevel || topics.HasFlag(Topic.Warning) && level <= WarningsLogLevel)) &&
            ((topics & Topic.All) == 0 || (topics & LogTopics) != 0);


        static bool WriteToLog(Level level, Topic topics, string text)
        {
            try
            {
                DateTime timestamp = DateTime.Now;
                using StreamWriter logWriter = new StreamWriter(WaitAndOpenFile(LogFilePath, FileMode.Append, FileAccess.Write,
                    timeOut: TimeSpan.FromSeconds(2), msWaitBetweenTries: 10));
                // Milliseconds and the thread name are added only when the applicable level is
                // Tracing or higher.
                bool displayMs = LogLevel >= Level.Tracing || (topics.HasFlag(Topic.Error) && ErrorsLogLevel >= Level.Tracing) 
                                                           || (topics.HasFlag(Topic.Warning) && WarningsLogLevel >= Level.Tracing);
                string timeStr = timestamp.ToString(@"yyyy\-MM\-dd\ HH\:mm\:ss" + (displayMs ? ".fff" : ""));
                string tTpcs = " <"+TopicsToString(topics)+">";
                string thrdName = (displayMs ? " T" + GetCurrentThreadDisplayName() : "");
                // A null text is written as <null> and an empty one as "" so blank entries stay
                // visible.
                logWriter.WriteLine(timeStr + tTpcs + thrdName + ":" + (text == null ? "<null>" : (text == "" ? "\"\"" : " " + text)));
                return true;
            }
            catch
            {
                // Logging failures are swallowed and reported only through the return value.
                return false;
            }
        }


        /// <summary>
        /// Opens a file with a given access and sharing mode, possibly waiting and retrying until a maximum specified
        /// time if the file is named in use by another process currently, in which case an execption occurs normally.
        /// </summary>
        /// <param name="path">Path and filename of the file to open.</param>
        /// <param name="mode">See <see cref="FileMode"/>.</param>
        /// <param name="access">See <see cref="FileAccess"/>.</param>
        /// <param name="share">See <see cref="FileShare"/>.</param>
        /// <param name="timeOut">Optional: maximum time to wait and retry if the file is in use. Defaults to null,
        ///     retrying without a time limit.</param>
        /// <param name="maxAttempts">Defaults to <see cref="uint.MaxValue"/>.</param>
        /// <param name="msWaitBetweenTries">Optional: milliseconds to wait before retrying. Default is 0.</param>
        /// <returns></returns>
        /// <exception cref="UnauthorizedAccessException">The caller does not have the required permission.</exception>
        /// <exception cref="SecurityException">The caller does not have the required permission.</exception>
        /// <exception cref="FileNotFoundException">The file is not found.</exception>
        /// <exception cref="ArgumentException">Some of the arguments are invalid.</exception>
        /// <exception cref="PathTooLongException">The specified path, file name, or both exceed the system-defined 
        ///     maximum length. For example, for file I/O on Windows, paths must be less than 248 characters, and file 
        ///     names must be less than 260 characters.</exception>
        private static FileStream WaitAndOpenFile(string path, FileMode mode, FileAccess access
                , FileShare share = FileShare.Read | FileShare.Delete
                , TimeSpan? timeOut = null, uint maxAttempts = uint.MaxValue, int msWaitBetweenTries = 0)
        {
            // Timeout.Infinite (-1) is kept, making each retry sleep forever; other negative
            // values become 0.
            if (msWaitBetweenTries < 0 && msWaitBetweenTries != Timeout.Infinite)
                msWaitBetweenTries = 0;

            // The deadline is shortened by one wait interval so the last retry does not sleep past
            // the timeout.
            DateTime? start = timeOut == null ? null : DateTime.Now + ((TimeSpan)timeOut).Duration() - TimeSpan.FromMilliseconds(msWaitBetweenTries);
            System.Reflection.PropertyInfo? piHResult = null;
            uint count = 1;
            while (true)
            {
                try
                {
                    return new FileStream(path, mode, access, share);
                }
                catch (IOException exc)         // most common base class of the exceptions we expect may occur here
                {
                    // Null timeout with the default maxAttempts means retrying for as long as the
                    // file stays locked.
                    if (count >= maxAttempts || start != null && DateTime.Now > start)
                        throw;

                    Type excType = exc.GetType();
                    // Derived types such as FileNotFoundException are rethrown at once; only a
                    // plain IOException may be a sharing violation.
                    if (excType != typeof(IOException))
                        throw;              // All of the exceptions we do care about have been checked for their type above

                    // Check if exception message indicates that we've been trying to open a file locked by another process.,
                    if (piHResult == null)
                    {
                        // The property lookup is cached for later retries; the exception type is
                        // always IOException here.
                        piHResult = excType.GetProperty("HResult", System.Reflection.BindingFlags.Instance |
                            System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)!;
                    }
                    object result = piHResult.GetValue(exc, null)!;
                    // 0x80070020 is the HRESULT of ERROR_SHARING_VIOLATION; any other code is
                    // rethrown.
                    if (result is not int intResult || intResult != unchecked((int)0x80070020))     // ERROR_SHARING_VIOLATION
                        throw;          // Different exception that we can't handle

                    // Exception indicates that the file is in use - wait before retry
                    Thread.Sleep(msWaitBetweenTries);
                }
                ++count;
            }
        }


        /// <summary>
        /// Provides a human readable descrption of the current <see cref="Thread"/>.
        /// </summary>
        /// <returns>The short string representation of the current thread of execution</returns>
        private static string GetCurrentThreadDisplayName()
        {
            Thread thrd = Thread.CurrentThread;
            string? name = thrd.Name;
            if (name != null)
                name = "\"" + name + "\"";
            else
                name = "";
            int managedThreadId = thrd.ManagedThreadId;
            // IDs under 100 print in decimal, e.g. 7 gives "#7", larger ones as eight hex digits,
            // e.g. 255 gives "#000000FF".
            return name + "#" + (managedThreadId < 100 ? managedThreadId.ToString() : managedThreadId.ToString("X8"));
        }


        #region LogTopicValues ToString

        /// <summary>
        /// Provides a human readable display string for the given <see cref="Topic"/> value.
        /// </summary>
        /// <param name="topics">The <see cref="Topic"/> value to convert into a human-readable form.</param>
        /// <returns>The short string representation of the given <see cref="Topic"/> value
        /// as shown e.g. in the logging file.</returns>
        static string TopicsToString(Topic topics)
        {
            // None has no bits to list, and the final substring below would fail on an empty
            // builder.
            if (topics == Topic.None)
                return "0";

            StringBuilder sbTpcs = new ();
            
            foreach (Topic tlv in Enum.GetValues(typeof(EnumerableTopics)).Cast<Topic>())
            {
                if (topics.HasFlag(tlv))
                {
                    switch (tlv)
                    {
                        case Topic.Error: case Topic.Executable: case Topic.HIDDevice: case Topic.COMMDevice:
                        case Topic.RDPDevice: case Topic.SDKDevice: case Topic.RecordingDevice: case Topic.ImportDevice:
                            // These names are shortened to their first three letters, e.g.
                            // "RecordingDevice" becomes "Rec".
                            sbTpcs.Append(",").Append(tlv.ToString().Remove(3));
                            break;
                        case Topic.Warning:
                            sbTpcs.Append(",").Append("Wrn");
                            break;
                        case Topic.Miscellaneous:
                            sbTpcs.Append(",").Append("Msc");
                            break;
                        case Topic.PlaybackDevice:
                            sbTpcs.Append(",").Append("Ply");
                            break;
                        case Topic.HardwareTestUI:
                            sbTpcs.Append(",").Append("HWT");
                            break;
                        default:
                            sbTpcs.Append(",").Append(tlv);
                            break;
                    }
                }
            }
            
            // Drops the leading comma that each entry starts with.
            return sbTpcs.ToString(1, sbTpcs.Length - 1);
        }
        #endregion
    }
}
