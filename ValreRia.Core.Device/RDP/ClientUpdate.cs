/*
 * Works out which files a server update command really needs on this client, records the update's
 * progress in Update.xml, unpacks received files and swaps them into place with backups. When a
 * step fails, it undoes replacements, and when access is denied it can hand the step to an
 * elevated copy of the embedded TaldeLix.exe. CullUpToDateFiles builds Files and Products from the
 * command. Execute then marks what still has to be downloaded, saves the XML and replaces files
 * either in-process (ReplaceFiles, which falls back to UndoReplacements) or through
 * RunUpdaterAsAdmin. Disk work for culling, download checks, unzipping and replacement is queued
 * on one background Dispatcher thread, so those operations run one at a time. That thread stops
 * itself after a second of inactivity and is recreated on next use. Static state shared across
 * instances is that worker, its operation counter, the single UnsavedUpdate slot and
 * RestartPending.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Serialization;

using System.IO.Compression;
using System.Threading.Tasks;

namespace ValreRia.Core.Device.RDP
{
    public partial class ClientUpdate
    {
        /// <summary>Semantic NorroRa version number</summary>
        public const uint NorroRaVersion = 26u;
        /// <summary>Optional user-friendly version number, for display purposes</summary>
        public const string NorroRaDisplayVersion = null;
        /// <summary>Yyyymmdd version build date, for display/tracking purposes; 0 means unspecified</summary>
        public const uint NorroRaVersionDate = 20231010u;
        public const uint UpdatingIsEssentialBeforeVersion = 0u;

        //--------------------------------------------------

        #region Server protocol – not set here: UpdateClientCommand

        /// <summary>Identifies the update, e.g. to check whether Update.xml belongs to it</summary>
        [XmlIgnore] public uint UpdateId;
        /// <summary>Time the update command was received</summary>
        [XmlIgnore] public DateTime Started;

        #endregion Server protocol

        //--------------------------------------------------

        #region Properties only set by the update functions

        [XmlElement("FromVersion")]
        public string FromVersionString;
        /// <summary>
        /// Both version strings are display text from GetNorroRaVersionString: FromVersion comes
        /// from this build's constants and ToVersion from the version fields of the server command,
        /// e.g. "V26 (2023-10-10)".
        /// </summary>
        [XmlElement("ToVersion")]
        public string ToVersionString;

        /// <summary>The directory that contains the Plugins directory with the NorroRa.dll file</summary>
        public string TargetDirectory;

        /// <summary>Files to update that belong to no product</summary>
        /// <remarks>NULL or empty means the files are up-to-date</remarks>
        [XmlElement("File")]
        public File[] Files;

        /// <summary>Products with files to update</summary>
        /// <remarks>NULL or empty means the products are up-to-date</remarks>
        [XmlElement("Product")]
        public Product[] Products;

        /// <summary>
        /// Messages written here start with a timestamp in DateTimeFormat. The field is serialized,
        /// which lets RunUpdaterAsAdmin read back the message that the elevated updater stored in
        /// Update.xml and adopt it as its own.
        /// </summary>
        public string ErrorMessage;

        // Process-associated state, but not tied to ClientUpdate:
        [XmlIgnore] public bool RetryAsAdminEnabled;
        /// <summary>
        /// Holds relative paths of files whose copy in the Files subdirectory is missing or fails
        /// verification; DetermineFilesToDownload sets it to null instead of an empty list, so
        /// callers test for null.
        /// </summary>
        [XmlIgnore] public List<string> FilesToDownload;

        #endregion Properties only set by the update functions

        //--------------------------------------------------

        #region Policies

        public const bool Policy_UpdateIfServerVersionLower = false;

        #endregion Policies

        //--------------------------------------------------

        #region Constants

        public const int MaxFileOperationAttempts = 3;

        /// <summary>
        /// Relative to TargetDirectory; the Files and Backup subdirectories below are nested inside
        /// this directory, so CleanUpdateDirectory can delete its top-level files (Update.xml is
        /// moved first) without touching them.
        /// </summary>
        public const string UpdateSubdirectory = @"NorroRa Update";
        public const string UpdateXmlFilename = @"Update.xml";
        public const string UpdatedFilesZipFilename = @"UpdatedFiles.zip";
        /// <summary>
        /// Downloaded or unzipped files wait here under their relative paths until ReplaceFiles
        /// moves them into TargetDirectory.
        /// </summary>
        public const string UpdateFilesSubdirectory = @"NorroRa Update\Files";
        /// <summary>
        /// ReplaceFile keeps the previous versions here under the same relative path, and
        /// CleanUpdateDirectory also moves the last Update.xml here; DeleteBackups empties it.
        /// </summary>
        public const string UpdateBackupSubdirectory = @"NorroRa Update\Backup";

        /// <summary>
        /// Name of the embedded updater that RunUpdaterAsAdmin copies to the temp directory and
        /// starts elevated; the manifest resource name is built from it.
        /// </summary>
        public const string UpdaterExeFilename = @"TaldeLix.exe";

        /// <summary>Time/date string format, intended for string comparisons; e.g. "2019-09-29 15:19:42"</summary>
        public const string DateTimeXmlFormatString = @"yyyy\-MM\-dd\ HH\:mm\:ss";
        /// <summary>
        /// Both formats add milliseconds for messages and logs, e.g. "15:19:42.123" and "2019-09-29
        /// 15:19:42.123"; FormatDateTimeInterval uses the time-only form for the end of a same-day
        /// interval.
        /// </summary>
        public const string TimeFormat = @"HH\:mm\:ss\.fff";
        public const string DateTimeFormat = @"yyyy\-MM\-dd\ HH\:mm\:ss\.fff";

        #endregion Constants

        //--------------------------------------------------

        public enum FileProgress
        {
            /// <summary>
            /// The stages are compared by order (Progress &lt; Downloaded, &lt;= Downloaded, &gt;
            /// Downloaded and &lt; FinishedAndBackupDeleted), so a new stage has to be inserted
            /// where it belongs in that sequence.
            /// </summary>
            DownloadPending,
            /// <summary>
            /// Set once the copy in the Files subdirectory has passed VerifyFile, or when
            /// UndoReplacements puts the new version back there.
            /// </summary>
            Downloaded,
            /// <summary>
            /// The target did not exist, so the file was moved in without a backup; undoing moves
            /// it back to the Files subdirectory.
            /// </summary>
            Moved,
            /// <summary>
            /// The old target was kept in the Backup subdirectory by File.Replace; undoing restores
            /// it from there.
            /// </summary>
            ReplacedAndBackedUp,
            /// <summary>
            /// UndoReplacements leaves files in this stage alone, as their backup is no longer
            /// expected.
            /// </summary>
            FinishedAndBackupDeleted
        }

        /// <summary>
        /// One outcome value in the low bits plus optional flags in the high bits; the same numbers
        /// travel as the elevated updater's process exit code, e.g. NeedDownload | FailureFlag |
        /// SaveXmlFailedFlag is 0xA0000003, and WithoutFlags turns it back into NeedDownload.
        /// </summary>
        public enum Result
        {
            Undefined = 0,
            DllNotFound = 1,
            Success = 2,
            NeedDownload = 3,
            LoadXmlFailed = 4,
            WrongUpdateId = 5,
            UnzipFailed = 6,
            ReplaceFailedAndUndone = 7,
            ReplaceAndUndoFailed = 8,
            FinishFailed = 9,
            /// <summary>
            /// 0x80000000 does not fit in int, so unchecked wraps it to int.MinValue, the sign bit;
            /// any result carrying this flag is negative as an int.
            /// </summary>
            FailureFlag = unchecked((int)0x80000000),
            SaveZipFailedFlag = 0x40000000,
            SaveXmlFailedFlag = 0x20000000,
            /// <summary>
            /// RunUpdaterAsAdmin reads this flag as "the updater could not write its own log" and
            /// then logs the updater's load and ID failures itself.
            /// </summary>
            NoLoggingFlag = 0x08000000,
            /// <summary>
            /// Equals 0xE8000000; masking with it keeps only the flags, masking with its complement
            /// keeps only the outcome.
            /// </summary>
            FlagsMask = FailureFlag | SaveZipFailedFlag | SaveXmlFailedFlag | NoLoggingFlag
        }

        /// <summary>
        /// The operation's name is passed to the updater as a command-line argument; only Unzip can
        /// carry a file path with it.
        /// </summary>
        public enum UpdaterOperation
        {
            /// <summary>
            /// None adds no operation argument at all.
            /// </summary>
            None, Unzip, Replace, Undo, Finish
        }

        /// <summary>
        /// Outcome of one pass of ReplaceFiles or UndoReplacements on the worker thread, which the
        /// caller maps to a Result.
        /// </summary>
        private enum ReplacementsResult
        {
            Failure,
            ErrorSavingToXml,
            /// <summary>
            /// Returned when access is denied and RetryAsAdminEnabled is set, or when SaveToXml
            /// could only write a temporary file; the caller then runs the elevated updater.
            /// </summary>
            RetryAsAdmin,
            Success
        }

        /// <summary>
        /// Update IDs are stored in Update.xml as uppercase hexadecimal without prefix or leading
        /// zeros, e.g. 26 becomes "1A".
        /// </summary>
        [XmlAttribute("UpdateId")]
        public string UpdateId_XmlValue
        {
            get
            {
                return UpdateId.ToString("X");
            }
            set
            {
                // AllowHexSpecifier rejects a "0x" prefix, so "0x1A" fails; any unparsable text
                // leaves the ID at 0.
                if (!uint.TryParse(value, NumberStyles.AllowHexSpecifier, NumberFormatInfo.InvariantInfo, out UpdateId))
                {
                    UpdateId = 0U;
                }
            }
        }

        /// <summary>
        /// Stored as local time in DateTimeXmlFormatString, which has second precision, so
        /// milliseconds are lost on a round trip.
        /// </summary>
        [XmlAttribute("Started")]
        public string Started_XmlValue
        {
            get
            {
                // A null value makes XmlSerializer omit the attribute, so an unset time never
                // appears in the file.
                if (Started == default(DateTime))
                {
                    return null;
                }

                // The getter converts a UTC value to local time and stores it back, so the text
                // matches the AssumeLocal parsing in the setter.
                if (Started.Kind == DateTimeKind.Utc)
                {
                    Started = Started.ToLocalTime();
                }

                return Started.ToString(DateTimeXmlFormatString);
            }
            set
            {
                // Parsing is exact to the format; e.g. "2019-09-29 15:19:42" succeeds, while
                // "2019-09-29T15:19:42" fails and resets Started to default.
                if (!DateTime.TryParseExact(value, DateTimeXmlFormatString, DateTimeFormatInfo.InvariantInfo, DateTimeStyles.AssumeLocal, out Started))
                {
                    Started = default(DateTime);
                }
            }
        }

        /// <summary>
        /// True when both Files and Products are null or empty, which is how CullUpToDateFiles
        /// leaves them when nothing needs updating.
        /// </summary>
        [XmlIgnore]
        public bool AllUpToDate
        {
            get { return (Files == null || Files.Length == 0) && (Products == null || Products.Length == 0); }
        }

        /// <summary>
        /// Both paths depend on TargetDirectory, so Path.Combine throws if it was never set.
        /// </summary>
        [XmlIgnore]
        public string UpdateXmlFilePath { get { return Path.Combine(TargetDirectory, UpdateSubdirectory, UpdateXmlFilename); } }

        [XmlIgnore]
        public string UpdatedFilesZipFilePath { get { return Path.Combine(TargetDirectory, UpdateSubdirectory, UpdatedFilesZipFilename); } }

        /// <summary>Whether NorroRa needs to be re-started after files have been replaced</summary>
        public static bool RestartPending { get; private set; }

        //--------------------------------------------------

        #region File-system helpers

        /// <summary>Synchronous software-queue for file-system operations</summary>
        private static Dispatcher FileSystemWorker
        {
            // Returns the running worker or starts one; the worker can disappear after idling, so
            // code reads this property for each use instead of keeping the Dispatcher.
            get { return _fileSystemWorker ?? CreateFileSystemWorker(); }
            set { _fileSystemWorker = value; }
        }

        /// <summary>
        /// Published by CreateFileSystemWorker and cleared by FileSystemWorker_Inactive, both with
        /// Interlocked.CompareExchange, so a newer worker is never overwritten or cleared by an
        /// older one.
        /// </summary>
        private static Dispatcher _fileSystemWorker;

        // Number of operations since last inactivity
        private static uint FileSystemOperationsCount;

        #endregion File-system helpers

        //--------------------------------------------------

        private CancellationTokenSource Canceller;

        /// <summary>
        /// Only exists while CullUpToDateFiles runs; StartCullingUpToDateFiles and
        /// StartCullingUpToDateAttachments add their queued worker tasks to it, and it is waited on
        /// and cleared before the results are read.
        /// </summary>
        private List<Task> FileSystemTasks;

        /// <summary>
        /// Set at the start of each operation that reads the Files subdirectory; null means the
        /// directory does not exist, which makes NeedsDownload report every file as missing.
        /// </summary>
        private string UpdateFilesDirectory;

        /// <summary>
        /// Single process-wide slot for an update whose progress could not be written to
        /// Update.xml; RetrieveUnsavedUpdate empties it on every read.
        /// </summary>
        private static ClientUpdate UnsavedUpdate;

        #region Construction

        /// <summary>
        /// Needed by XmlSerializer, which creates instances through the parameterless constructor
        /// and then fills the public fields.
        /// </summary>
        public ClientUpdate()
        {
        }

        /// <summary>Used by CullUpToDateFiles()</summary>
        private ClientUpdate(uint updateId, DateTime started, string toVersionString)
        {
            // Throws DirectoryNotFoundException when the executing assembly is not inside a
            // Plugins directory, so no update object is built in that case.
            TargetDirectory = GetTargetDirectory();
            UpdateId = updateId;
            Started = started;
            // The starting version is this build's own version, while the target version is built
            // by the caller from the server command.
            FromVersionString = GetNorroRaVersionString();
            ToVersionString = toVersionString;
        }

        /// <summary>
        /// With the current constants, no display version, 26 and 20231010, this returns "V26
        /// (2023-10-10)".
        /// </summary>
        public static string GetNorroRaVersionString()
        {
            return GetNorroRaVersionString(NorroRaVersion, NorroRaDisplayVersion, NorroRaVersionDate);
        }

        /// <summary>
        /// The first part becomes the main text and the rest go in parentheses, e.g. display "2.1",
        /// version 26 and date 20231010 give "2.1 (V26, 2023-10-10)", while version 26 alone gives
        /// "V26".
        /// </summary>
        public static string GetNorroRaVersionString(uint norroRaVersion, string norroRaDisplayVersion, uint norroRaVersionDate)
        {
            List<string> versionParts = new List<string>(3);

            if (norroRaDisplayVersion != null)
            {
                versionParts.Add(norroRaDisplayVersion);
            }

            // The numeric version is always present, so the list is never empty.
            versionParts.Add("V" + norroRaVersion);

            // Inserting at index 6 before index 4 keeps the second index valid: "20231010" becomes
            // "202310-10" and then "2023-10-10". A date with fewer than six digits makes Insert
            // throw.
            if (norroRaVersionDate != 0u)
            {
                // yyyymmdd -> yyyy-mm-dd
                versionParts.Add(norroRaVersionDate.ToString().Insert(6, "-").Insert(4, "-"));
            }

            // Exactly one part means neither a display version nor a date was given, so no
            // parentheses are added.
            if (versionParts.Count != 1)
            {
                return versionParts[0] + " (" + string.Join(", ", versionParts.Skip(1)) + ")";
            }

            return versionParts[0];
        }

        /// <summary>
        /// The target is the parent of the Plugins directory, e.g. an assembly at
        /// "D:\App\Plugins\x.dll" gives "D:\App".
        /// </summary>
        private static string GetTargetDirectory()
        {
            string assemblyPath = Path.GetFullPath(Assembly.GetExecutingAssembly().Location);
            string pluginsDirectory = Path.GetDirectoryName(assemblyPath);

            // The directory name is compared case-insensitively, so "plugins" is accepted too.
            if (!Path.GetFileName(pluginsDirectory).Equals("Plugins", StringComparison.OrdinalIgnoreCase))
            {
                throw new DirectoryNotFoundException("RDPAddins\\Plugins directory not found; executing assembly = \"" + assemblyPath + "\", entry assembly = \"" + Assembly.GetEntryAssembly().Location + "\"");
            }

            // The result has no trailing separator, which IsInDirectory relies on when it appends
            // one.
            return Path.GetDirectoryName(pluginsDirectory);
        }

        #endregion Construction

        //--------------------------------------------------

        #region Protocol code

        internal static ClientUpdate CullUpToDateFiles(UpdateClientCommand command, DateTime received)
        {
            // A fresh Canceller is attached before culling because NeedsUpdate checks it between
            // steps and the catch in the instance method cancels it on failure.
            ClientUpdate update = new ClientUpdate(command.UpdateId, received, GetNorroRaVersionString(command.NorroRaVersion, command.NorroRaDisplayVersion, command.NorroRaVersionDate)) { Canceller = new CancellationTokenSource() };

            update.CullUpToDateFiles(command);

            return update;
        }

        private void CullUpToDateFiles(UpdateClientCommand command)
        {
            try
            {
                // The capacity counts the NorroRa file set, the productless sets and every
                // product's sets, i.e. all main files and attachments that may get a worker task.
                FileSystemTasks = new List<Task>(EstimateFileCount(new UpdateClientCommand.FileSet[] { command.NorroRaFiles }.Concat(command.ProductlessFiles ?? new UpdateClientCommand.FileSet[0]).Concat((command.Products ?? new UpdateClientCommand.Product[0]).Where(p => p?.Files != null).SelectMany(p => p.Files))));

                // Sized only for the NorroRa set, which holds the DLL and its attachments.
                List<File> norroRaFiles = new List<File>(EstimateFileCount(new UpdateClientCommand.FileSet[] { command.NorroRaFiles }));

                // The DLL is queued only when the server's version number is strictly higher; an
                // equal version queues nothing for it.
                bool dllUpdate = command.NorroRaVersion > ClientUpdate.NorroRaVersion;
                // A lower server version only produces a warning, and dllUpdate stays false in
                // that case.
                if (command.NorroRaVersion < ClientUpdate.NorroRaVersion)
                {
                    dllUpdate = false;
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "ClientUpdate.CullUpToDateFiles: Current server version of NorroRa is older than present client version: " + command.NorroRaVersion + " < " + ClientUpdate.NorroRaVersion + ", " + (dllUpdate ? "performing" : "skipping") + " update");
                }

                // The DLL itself is queued on the version number alone, without calling
                // NeedsUpdate on the installed file.
                if (dllUpdate)
                {
                    // Without a Main entry in the command, a placeholder with DownloadPending and
                    // the fixed path Plugins\NorroRa.dll is queued so the DLL still gets
                    // requested.
                    norroRaFiles.Add(command.NorroRaFiles == null || command.NorroRaFiles.Main == null ? new File { Progress = FileProgress.DownloadPending, RelativePath = @"Plugins\NorroRa.dll" } : new File(command.NorroRaFiles.Main));
                }

                // Without a Main entry, the NorroRa attachments are not examined at all.
                if (command.NorroRaFiles == null || command.NorroRaFiles.Main == null)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.Warning, "ClientUpdate.CullUpToDateFiles: Received UpdateClientCommand does not include information about NorroRa.dll and attachments: " + command);
                }
                else
                {
                    // The DLL decision is already known, so a completed task stands in for the
                    // main file's result; when it is false, attachments are added only if they are
                    // missing on disk.
                    StartCullingUpToDateAttachments(command.NorroRaFiles.Attachments, norroRaFiles, Task.FromResult(dllUpdate));
                }

                // The returned list is still being filled on the worker thread and must not be
                // read before the Task.WaitAll below.
                List<File> productlessFiles = StartCullingUpToDateFiles(command.ProductlessFiles);

                // One extra slot because the NorroRa files are stored as the first product.
                List<Tuple<string/*productName*/, List<File>>> productFiles = new List<Tuple<string, List<File>>>(command.Products == null ? 1 : 1 + command.Products.Length);
                // NorroRa's own files are reported as a product named "NorroRa", so Products can
                // contain that entry even if the command had no products.
                productFiles.Add(Tuple.Create("NorroRa", norroRaFiles));
                if (command.Products != null)
                {
                    foreach (UpdateClientCommand.Product product in command.Products)
                    {
                        if (product != null && product.Files != null)
                        {
                            productFiles.Add(Tuple.Create(product.Name, StartCullingUpToDateFiles(product.Files)));
                        }
                    }
                }

                // All worker callbacks that add to the result lists have to finish before those
                // lists are filtered; a failed task makes WaitAll throw, which reaches the catch
                // below.
                Task.WaitAll(FileSystemTasks.ToArray());
                FileSystemTasks = null;

                // Files ends up as an array that may be empty but not null.
                Files = productlessFiles.Where(file => file != null).ToArray();
                // Products without any file left are dropped, so a fully up-to-date command yields
                // empty arrays and AllUpToDate becomes true.
                Products = productFiles
                    .Select(product => new { product, productFiles = product.Item2.Where(file => file != null) })
                    .Where(a => a.productFiles.Any())
                    .Select(a => new Product { Name = a.product.Item1, Files = a.productFiles.ToArray() })
                    .ToArray();
            }
            catch
            {
                // Queued callbacks still run after an exception, but NeedsUpdate then returns
                // false immediately, so they stop touching the disk before the exception is
                // rethrown.
                Canceller.Cancel();
                throw;
            }
        }

        /// <summary>
        /// Counts each set with a named main file as 1 plus its attachments with non-empty paths,
        /// e.g. a set with attachments ["a.cfg", null, ""] counts 2; used only as a list capacity.
        /// </summary>
        private static int EstimateFileCount(IEnumerable<UpdateClientCommand.FileSet> fileSets)
        {
            return fileSets.Where(fileSet => fileSet != null && fileSet.Main != null && !string.IsNullOrEmpty(fileSet.Main.RelativePath)).Sum(fileSet => 1 + (fileSet.Attachments == null ? 0 : fileSet.Attachments.Count(file => file != null && !string.IsNullOrEmpty(file.RelativePath))));
        }

        /// <summary>
        /// Returns at once with an empty list that worker callbacks fill later; callers have to
        /// wait on FileSystemTasks before reading it. A null array gives an empty list without
        /// queuing anything.
        /// </summary>
        private List<File> StartCullingUpToDateFiles(UpdateClientCommand.FileSet[] fileSets)
        {
            if (fileSets == null)
            {
                return new List<File>(0);
            }

            List<File> results = new List<File>(EstimateFileCount(fileSets));

            foreach (UpdateClientCommand.FileSet fileSet in fileSets)
            {
                // Sets without a named main file are skipped together with their attachments.
                if (fileSet != null && fileSet.Main != null && !string.IsNullOrEmpty(fileSet.Main.RelativePath))
                {
                    // Paths are validated on the calling thread, so a rooted or escaping path
                    // throws here and aborts the whole culling instead of failing inside a worker
                    // task.
                    string filePath = CheckFilePath(fileSet.Main.RelativePath);

                    // Queued on the single worker thread; the attachment callbacks queued after it
                    // read this task's result, which tells them whether to compare contents.
                    var task = FileSystemWorker.InvokeAsync(() =>
                    {
                        if (NeedsUpdate(fileSet.Main, filePath))
                        {
                            results.Add(new File(fileSet.Main));

                            return true;
                        }

                        return false;
                    }).Task;
                    FileSystemTasks.Add(task);

                    // Attachments are compared by contents only if the main file needs an update
                    StartCullingUpToDateAttachments(fileSet.Attachments, results, task);
                }
            }

            return results;
        }

        /// <summary>
        /// Attachments never compare versions; they need an update when missing or, if the
        /// determinant is true, when their size or SHA-1 differs.
        /// </summary>
        private void StartCullingUpToDateAttachments(UpdateClientCommand.File[] attachments, List<File> results, Task<bool> compareContentsDeterminant)
        {
            if (attachments != null)
            {
                foreach (UpdateClientCommand.File attachment in attachments)
                {
                    // Null attachments and ones without a path are skipped and never reach the
                    // result list.
                    if (attachment != null && !string.IsNullOrEmpty(attachment.RelativePath))
                    {
                        // Validated on the caller's thread for the same reason as the main file: a
                        // bad path throws before anything is queued.
                        string attachmentPath = CheckFilePath(attachment.RelativePath);

                        FileSystemTasks.Add(FileSystemWorker.InvokeAsync(() =>
                        {
                            // Reading Result blocks the worker thread until the main file's check
                            // is done; that check was queued earlier on the same thread.
                            if (NeedsUpdate(attachment, attachmentPath, false, compareContentsDeterminant.Result))
                            {
                                results.Add(new File(attachment));
                            }
                        }).Task);
                    }
                }
            }
        }

        /// <summary>
        /// Rooted paths are rejected outright; relative ones are resolved, so "Plugins\..\..\x.dll"
        /// resolves above TargetDirectory and throws NotSupportedException.
        /// </summary>
        private string CheckFilePath(string relativePath)
        {
            if (Path.IsPathRooted(relativePath))
            {
                throw new NotSupportedException("Rooted/absolute paths are not supported in paths of files to update: \"" + relativePath + "\"");
            }

            // Prepend the target directory
            string filePath = Path.GetFullPath(Path.Combine(TargetDirectory, relativePath));
            // The check is done on the normalized path, so ".." segments cannot escape the target
            // directory.
            if (!IsInDirectory(filePath, TargetDirectory))
            {
                throw new NotSupportedException("Paths leaving the target directory are not supported in paths of files to update: \"" + relativePath + "\"");
            }

            return filePath;
        }

        /// <summary>
        /// A separator is appended before the prefix test, so "D:\App2\x" is not treated as inside
        /// "D:\App"; the directory itself is not inside either, and case is ignored.
        /// </summary>
        private static bool IsInDirectory(string fullPath, string directory)
        {
            return fullPath.StartsWith(Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Checks run in this order: cancellation, missing file, versions, then contents. A false
        /// result during cancellation means "do not add", not "up to date".
        /// </summary>
        private bool NeedsUpdate(UpdateClientCommand.File fileUpdate, string filePath, bool compareVersions = true, bool compareContents = true)
        {
            if (Canceller.IsCancellationRequested)
            {
                return false;
            }

            // A missing file always needs to be downloaded
            if (!System.IO.File.Exists(filePath))
            {
                return true;
            }

            if (Canceller.IsCancellationRequested)
            {
                return false;
            }

            // Client versions may be newer than what the server supports, in which case the file does not get downgraded
            if (compareVersions)
            {
                // Collects version checks where the client is newer, which are logged together and
                // then suppress the update.
                List<string> olderVersions = new List<string>(3);

                #region Check File- and ProductVersion

                // FileVersionInfo is read only when the server supplies a file or product version.
                if (fileUpdate.FileVersion != null || fileUpdate.ProductVersion != null)
                {
                    FileVersionInfo versionInfo;
                    try
                    {
                        versionInfo = FileVersionInfo.GetVersionInfo(filePath);
                    }
                    catch (Exception ex)
                    {
                        Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "ClientUpdate.NeedsUpdate: Error getting VersionInfo for previously existing file \"" + filePath + "\": " + ex);
                        // A file whose version information cannot be read is treated as needing an
                        // update.
                        return true;
                    }

                    if (Canceller.IsCancellationRequested)
                    {
                        return false;
                    }

                    if ((fileUpdate.FileVersion    != null && RequiresUpdate(CompareVersions(fileUpdate.FileVersion   , versionInfo   .FileVersion   ), () => olderVersions.Add("FileVersion "    + fileUpdate.FileVersion    + " < " + versionInfo   .FileVersion   ))) ||
                        (fileUpdate.ProductVersion != null && RequiresUpdate(CompareVersions(fileUpdate.ProductVersion, versionInfo.ProductVersion), () => olderVersions.Add("ProductVersion " + fileUpdate.ProductVersion + " < " + versionInfo.ProductVersion))))
                    {
                        return true;
                    }
                }

                #endregion Check File- and ProductVersion

                #region Check AssemblyVersion

                if (fileUpdate.AssemblyVersion != null)
                {
                    Version assemblyVersion;
                    try
                    {
                        // Throws for files that are not managed assemblies, which the catch turns
                        // into "needs update".
                        assemblyVersion = AssemblyName.GetAssemblyName(filePath).Version;
                    }
                    catch (Exception ex)
                    {
                        Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "ClientUpdate.NeedsUpdate: Error getting AssemblyVersion for previously existing file \"" + filePath + "\": " + ex);
                        return true;
                    }

                    if (Canceller.IsCancellationRequested)
                    {
                        return false;
                    }

                    if (RequiresUpdate(fileUpdate.AssemblyVersion.CompareTo(assemblyVersion), () => olderVersions.Add("AssemblyVersion " + fileUpdate.AssemblyVersion + " < " + assemblyVersion)))
                    {
                        return true;
                    }
                }

                #endregion Check AssemblyVersion

                // If any version check found the client newer and none required an update, the
                // file is kept even if its contents differ.
                if (olderVersions.Count > 0)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "ClientUpdate.NeedsUpdate: Current server version is older than present client version of \"" + filePath + "\": " + string.Join(", ", olderVersions) + ", skipping update");
                    return false;
                }
            }

            // Only reached when no version check required an update; attachments skip this step
            // when their main file was up to date.
            if (compareContents)
            {
                try
                {
                    FileInfo fileInfo = new FileInfo(filePath);

                    if (Canceller.IsCancellationRequested)
                    {
                        return false;
                    }

                    // A size mismatch is enough; the hash is computed only for files of the
                    // expected size.
                    if (fileUpdate.Size != fileInfo.Length)
                    {
                        return true;
                    }

                    if (Canceller.IsCancellationRequested)
                    {
                        return false;
                    }

                    // Only a 20-byte value counts as a SHA-1 hash; without one, a file of the
                    // right size is treated as up to date.
                    if (fileUpdate.SHA1Hash != null && fileUpdate.SHA1Hash.Length == 20)
                    {
                        // FileShare.ReadWrite lets the installed file be hashed even while another
                        // process has it open for writing.
                        using (FileStream stream = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        using (SHA1 sha1 = SHA1.Create())
                        {
                            if (!fileUpdate.SHA1Hash.SequenceEqual(sha1.ComputeHash(stream)))
                            {
                                return true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "ClientUpdate.NeedsUpdate: Error accessing previously existing file \"" + filePath + "\": " + ex);
                    // Any error while reading the installed file makes it count as needing an
                    // update.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true for a newer server version or when no comparison was possible; equal
        /// versions return false quietly, and client-newer ones call ifOlder before returning
        /// false.
        /// </summary>
        private static bool RequiresUpdate(int? comparison, Action ifOlder)
        {
            // > 0 : the server's version is newer
            // NULL: a version is not specified or cannot be parsed
            if (comparison == null || comparison > 0)
            {
                return true;
            }

            // < 0 : the client's version is newer
            if (comparison < 0)
            {
                ifOlder?.Invoke();
            }

            return false;
        }

        /// <summary>
        /// Compares dot-separated numbers part by part, e.g. "1.10" against "1.9" gives 1. When one
        /// string is a prefix of the other, the shorter counts as older, so "1.2" against "1.2.0"
        /// gives -1.
        /// </summary>
        private static int? CompareVersions(string versionA, string versionB)
        {
            // Identical strings, including two nulls or the same unparsable text, are equal
            // without parsing.
            if (versionA == versionB)
            {
                return 0;
            }

            if (versionA == null || versionB == null)
            {
                return null;
            }

            ulong[] partsA = ParseVersion(versionA);
            if (partsA == null)
            {
                return null;
            }

            ulong[] partsB = ParseVersion(versionB);
            if (partsB == null)
            {
                return null;
            }

            // The first differing part decides; numbers are compared as values, so leading zeros
            // do not matter: "1.02" equals "1.2".
            for (int i = 0; i < partsA.Length && i < partsB.Length; ++i)
            {
                if (partsA[i] != partsB[i])
                {
                    return partsA[i] > partsB[i] ? 1 : -1;
                }
            }

            // Reached only when all shared parts are equal, so the part count decides.
            return partsA.Length.CompareTo(partsB.Length);
        }

        /// <summary>
        /// Returns null when any part is not a plain decimal number, e.g. "1.2-beta", "1..2" or "
        /// 1.2".
        /// </summary>
        private static ulong[] ParseVersion(string version)
        {
            string[] versionParts = version.Split(new char[] { '.' });
            ulong[] versionPartNumbers = new ulong[versionParts.Length];

            for (int i = 0; i < versionParts.Length; ++i)
            {
                // NumberStyles.None allows digits only, with no sign or whitespace; a part larger
                // than ulong.MaxValue also fails.
                if (!ulong.TryParse(versionParts[i], NumberStyles.None, NumberFormatInfo.InvariantInfo, out versionPartNumbers[i]))
                {
                    return null;
                }
            }

            return versionPartNumbers;
        }

        /// <summary>
        /// Execute returns NeedDownload while files are missing, otherwise the replacement result;
        /// a bare-flags result is turned into Success plus those flags.
        /// </summary>
        public Result Execute()
        {
            // Download states are settled first so that the XML written next records which files
            // are still pending.
            DetermineFilesToDownload();

            string tempXmlPath = null;
            DateTime? saveXmlFailed = null;

            try
            {
                // Returns null after a normal write, or a temporary file path when access was
                // denied and RetryAsAdminEnabled is set; failures throw.
                tempXmlPath = SaveToXml();
            }
            catch
            {
                saveXmlFailed = DateTime.Now;

                // When a save fails and nothing needs downloading, execution continues and the
                // failure is reported after replacement.
                if (FilesToDownload != null)
                {
                    ErrorMessage = saveXmlFailed.Value.ToString(DateTimeFormat) + ": Error saving update progress to Update.xml when " + FilesToDownload.Count + " file" + (FilesToDownload.Count == 1 ? " is" : "s are") + " missing and need" + (FilesToDownload.Count == 1 ? "s" : "") + " to be downloaded.";

                    // Cannot proceed because if the client-plugin were to restart, it would not find the Update-ID of the current update:
                    return Result.NeedDownload | Result.FailureFlag | Result.SaveXmlFailedFlag;
                }
            }

            if (FilesToDownload != null)
            {
                // The progress exists only in the temporary file, so that file is deleted and the
                // update is kept in memory instead of starting the elevated updater now.
                if (tempXmlPath != null)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "ClientUpdate.Execute: Continuing update by requesting missing file" + (FilesToDownload.Count == 1 ? "" : "s") + " despite not being able to save the progress to Update.xml, deleting " + tempXmlPath + ".");

                    // Keep the update in memory, to be retrieved by RetrieveUnsavedUpdate()
                    UnsavedUpdate = this;

                    try
                    {
                        System.IO.File.Delete(tempXmlPath);
                    }
                    catch (Exception ex)
                    {
                        Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.Execute: Error deleting temporary Update.xml from " + tempXmlPath + ": " + ex);
                    }
                }

                // No failure flag is set, so the same update is expected to run again once the
                // files are available.
                return Result.NeedDownload;
            }

            Result result;
            // A temporary XML path means the Update directory is not writable here, so the
            // elevated updater performs the replacement using the saved progress.
            if (tempXmlPath != null)
            {
                result = RunUpdaterAsAdmin(UpdaterOperation.Replace, tempXmlPath);
            }
            else
            {
                // ReplaceFiles may still switch to the elevated updater itself when it hits access
                // errors.
                result = ReplaceFiles();

                // Undefined means nothing needed replacing; with an earlier save failure this
                // becomes 0xA0000002, Success with FailureFlag and SaveXmlFailedFlag, so the save
                // error is still reported.
                if (result == Result.Undefined && saveXmlFailed != null)
                {
                    ErrorMessage = saveXmlFailed.Value.ToString(DateTimeFormat) + ": Error saving update progress to Update.xml.";
                    result = Result.Success | Result.FailureFlag | Result.SaveXmlFailedFlag;
                }
            }

            // A restart is recorded for any result without FailureFlag, whether the replacement
            // ran here or in the elevated updater.
            if (!result.HasFlag(Result.FailureFlag))
            {
                RestartPending = true;
            }

            // A result with an outcome value is passed on unchanged; a flags-only result such as
            // FailureFlag (0x80000000) from RunUpdaterAsAdmin becomes Success | FailureFlag
            // (0x80000002).
            if (WithoutFlags(result) != Result.Undefined)
            {
                return result;
            }

            return Result.Success | (result & Result.FlagsMask);
        }

        /// <summary>
        /// Runs the check synchronously on the worker, so it does not overlap with other queued
        /// file operations; afterwards FilesToDownload is null when everything is present.
        /// </summary>
        private void DetermineFilesToDownload()
        {
            UpdateFilesDirectory = Path.Combine(TargetDirectory, UpdateFilesSubdirectory); // Set to NULL by the worker if the directory does not exist

            FilesToDownload = new List<string>((Files == null ? 0 : Files.Length) + (Products == null ? 0 : Products.Sum(p => p.Files.Length)));

            // Invoke blocks until the worker has finished, so FilesToDownload is complete when the
            // count is tested below.
            FileSystemWorker.Invoke(() =>
            {
                if (!Directory.Exists(UpdateFilesDirectory))
                {
                    // Clearing the field makes NeedsDownload report every file as missing without
                    // touching the disk.
                    UpdateFilesDirectory = null;
                }

                if (Products != null)
                {
                    foreach (ClientUpdate.Product product in Products)
                    {
                        DetermineFilesToDownload(product.Files);
                    }
                }

                if (Files != null)
                {
                    DetermineFilesToDownload(Files);
                }
            });

            // An empty list becomes null, matching the null checks in Execute.
            if (FilesToDownload.Count == 0)
            {
                FilesToDownload = null;
            }
        }

        /// <summary>
        /// A file whose copy is missing or fails verification goes back to DownloadPending,
        /// whatever stage it had reached before.
        /// </summary>
        private void DetermineFilesToDownload(IEnumerable<ClientUpdate.File> files)
        {
            foreach (File file in files)
            {
                // Corrupt copies are deleted so the next download writes a fresh file.
                if (NeedsDownload(file, deleteCorruptFile: true))
                {
                    file.Progress = FileProgress.DownloadPending;

                    FilesToDownload.Add(file.RelativePath);
                }
                else if (file.Progress < FileProgress.Downloaded)
                {
                    file.Progress = FileProgress.Downloaded;
                }
            }
        }

        /// <summary>
        /// Verification here requires a 20-byte SHA-1 hash, so a file without one always counts as
        /// needing a download, and its existing copy is deleted when deleteCorruptFile is true.
        /// </summary>
        private bool NeedsDownload(File file, bool deleteCorruptFile = true)
        {
            if (UpdateFilesDirectory == null)
            {
                return true;
            }

            try
            {
                FileInfo fileInfo = new FileInfo(Path.Combine(UpdateFilesDirectory, file.RelativePath));
                if (!fileInfo.Exists)
                {
                    return true;
                }

                // The hash is mandatory here, not optional.
                if (VerifyFile(file, fileInfo, hashComparisonIsOptional: false))
                {
                    return false;
                }

                if (deleteCorruptFile)
                {
                    try
                    {
                        // A failed delete is ignored; the file is reported as needing a download
                        // anyway.
                        fileInfo.Delete();
                    }
                    catch { }
                }

                return true;
            }
            catch (Exception ex)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.NeedsDownload: " + ex);
                return true;
            }
        }

        /// <summary>
        /// The size has to match in all cases. With hashComparisonIsOptional false, a missing or
        /// wrong-length hash fails; with it true, such a hash lets a file of the right size pass.
        /// </summary>
        private static bool VerifyFile(File file, FileInfo fileInfo, bool hashComparisonIsOptional)
        {
            bool hashUnspecified = file.SHA1Hash == null || file.SHA1Hash.Length != 20;
            // The && binds tighter than ||, so this reads as (hash required and missing) or size
            // differs.
            if (!hashComparisonIsOptional && hashUnspecified || file.Size != fileInfo.Length)
            {
                return false;
            }

            // Only reached when the size matched.
            if (hashComparisonIsOptional && hashUnspecified)
            {
                return true;
            }

            using (FileStream stream = fileInfo.Open(FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (SHA1 sha1 = SHA1.Create())
            {
                return file.SHA1Hash.SequenceEqual(sha1.ComputeHash(stream));
            }
        }

        /// <summary>Saves ClientUpdate to Update.xml</summary>
        /// <returns>Path to a temporary file, if the standard path is not accessible; otherwise NULL</returns>
        public string SaveToXml()
        {
            // Marks that the final failure has already been logged in detail, so the outer catch
            // does not log it again.
            bool errorLogged = false; // False, until unsuccessful in a try-operation before it

            try
            {
                // Serializes every public field and property not marked XmlIgnore, including
                // TargetDirectory, ErrorMessage, Files, Products, the version strings and the
                // UpdateId and Started attributes.
                XmlSerializer xs = new XmlSerializer(typeof(ClientUpdate));

                using (MemoryStream xmlData = new MemoryStream()) // Serialize in memory first, so that retries need not serialize again
                {
                    xs.Serialize(new StreamWriter(xmlData), this);
                    // Rewound so that each copy below starts at the beginning of the serialized
                    // data.
                    xmlData.Position = 0;

                    string xmlPath = UpdateXmlFilePath;

                    // Keeps the exception from every attempt so LogErrors can report the distinct
                    // ones after the last attempt.
                    List<Exception> exs = new List<Exception>(MaxFileOperationAttempts);

                    // Up to MaxFileOperationAttempts (3) writes, 20 ms apart.
                    for (int attempt = 1; attempt <= MaxFileOperationAttempts; ++attempt)
                    {
                        try
                        {
                            try
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(xmlPath));
                                // FileMode.Create truncates an existing Update.xml, so no stale
                                // tail remains.
                                using (FileStream xmlFile = new FileStream(xmlPath, FileMode.Create, FileAccess.Write))
                                {
                                    xmlData.CopyTo(xmlFile);
                                }
                                return null; // No fallback needed
                            }
                            catch (UnauthorizedAccessException ex) when (RetryAsAdminEnabled) // If getting 'Access denied', write in a temp-file and have an elevated updater replace the existing XML
                            {
                                // GetTempFileName creates an empty, uniquely named file; the
                                // caller becomes responsible for it, and RunUpdaterAsAdmin deletes
                                // it when done.
                                string relayFilePath = Path.GetTempFileName();
                                try
                                {
                                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "ClientUpdate.SaveToXml: " + ex.GetType().Name + " writing to \"" + xmlPath + "\"; writing to \"" + relayFilePath + "\" instead for retry as admin: " + ex.Message);
                                    using (FileStream relayFile = new FileStream(relayFilePath, FileMode.Create, FileAccess.Write))
                                    {
                                        xmlData.CopyTo(relayFile);
                                    }
                                }
                                catch
                                {
                                    // A relay file that could not be written is deleted before
                                    // rethrowing, so the outer catch retries with a new temporary
                                    // file.
                                    try
                                    {
                                        System.IO.File.Delete(relayFilePath);
                                    }
                                    catch (Exception ex2)
                                    {
                                        Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.SaveToXml: Error deleting temporary Update.xml from " + relayFilePath + ": " + ex2);
                                    }

                                    throw;
                                }
                                // The path is handed to RunUpdaterAsAdmin, which passes it to the
                                // updater and deletes it afterwards.
                                return relayFilePath;
                            }
                        }
                        catch (Exception ex)
                        {
                            exs.Add(ex);

                            // Rewinding here readies the stream both for the next attempt and for
                            // dumping the XML text to the log after the last one.
                            xmlData.Position = 0;

                            // After the last attempt the serialized XML is written to the log so
                            // the update's state can be rebuilt from there.
                            if (attempt >= MaxFileOperationAttempts)
                            {
                                errorLogged = true; // Will be logged in detail now
                                // Used as a condition, so the XML is read into a string only when
                                // this call returns true.
                                if (Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError))
                                {
                                    // Log the XML contents, so the update's state can be retrieved from the log
                                    LogErrors("ClientUpdate.SaveToXml" + (RetryAsAdminEnabled ? "" : " (admin mode)") + ": Writing Update.xml failed after attempt " + attempt + ":" + Environment.NewLine + new StreamReader(xmlData).ReadToEnd(), exs, false);
                                }
                                // Rethrown to the outer catch, which skips its own log because
                                // errorLogged is already set.
                                throw;
                            }

                            Thread.Sleep(20);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (!errorLogged)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.SaveToXml: " + ex);
                }
                throw;
            }

            // (Should be unreachable)
            return null;
        }

        /// <summary>
        /// Hands out the in-memory update once. Stored ID 0x1A requested as 0x1A returns it, while
        /// a request for 0x1B logs a warning and returns null; in both cases the slot is emptied.
        /// </summary>
        public static ClientUpdate RetrieveUnsavedUpdate(uint updateId)
        {
            try
            {
                // An empty slot returns null without logging.
                if (UnsavedUpdate == null || UnsavedUpdate.UpdateId == updateId)
                {
                    return UnsavedUpdate;
                }

                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "ClientUpdate.RetrieveUnsavedUpdate: Removed unsaved update from memory as its UpdateId #" + UnsavedUpdate.UpdateId_XmlValue + " does not match the expected #" + updateId.ToString("X"));
                return null;
            }
            finally
            {
                // Can never be retrieved a 2nd time
                UnsavedUpdate = null;
            }
        }

        /// <summary>
        /// Returns null when Update.xml does not exist; opening is retried up to 3 times, but a
        /// deserialization error is logged and thrown without retry.
        /// </summary>
        public static ClientUpdate LoadFromXml(bool enableRetryAsAdmin, string xmlPath = null)
        {
            bool errorLogged = false; // False, until unsuccessful in a try-operation before it

            try
            {
                XmlSerializer xs = new XmlSerializer(typeof(ClientUpdate));
                if (xmlPath == null)
                {
                    // The default location is resolved from the executing assembly, which throws
                    // if it is not inside a Plugins directory.
                    xmlPath = Path.Combine(GetTargetDirectory(), ClientUpdate.UpdateSubdirectory, ClientUpdate.UpdateXmlFilename);
                }

                // Not-exists is an expected outcome for a normal start
                if (!System.IO.File.Exists(xmlPath))
                {
                    return null;
                }

                List<Exception> exs = new List<Exception>(MaxFileOperationAttempts);

                FileStream xmlFile;
                // No loop condition: the loop ends either with break after a successful open or
                // with a throw after the last attempt.
                for (int attempt = 1; ; ++attempt)
                {
                    try
                    {
                        xmlFile = new FileStream(xmlPath, FileMode.Open, FileAccess.Read);
                        break;
                    }
                    catch (Exception ex)
                    {
                        exs.Add(ex);

                        if (attempt >= MaxFileOperationAttempts)
                        {
                            errorLogged = true; // Will be logged in detail now
                            if (Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError))
                            {
                                LogErrors("ClientUpdate.LoadFromXml: Loading Update.xml failed after attempt " + attempt + ":", exs, false);
                            }
                            throw;
                        }

                        Thread.Sleep(20);
                    }
                }

                using (xmlFile)
                {
                    ClientUpdate update = (ClientUpdate)xs.Deserialize(xmlFile);
                    // RetryAsAdminEnabled is not serialized, so each loaded instance takes it from
                    // the caller.
                    update.RetryAsAdminEnabled = enableRetryAsAdmin;
                    return update;
                }
            }
            catch (Exception ex)
            {
                if (!errorLogged)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.LoadFromXml: " + ex);
                }
                throw;
            }
        }

        /// <returns>Path to a temporary file, if the standard path is not accessible; otherwise NULL</returns>
        internal string SaveZip(byte[] zippedData, string zipPath)
        {
            // Same pattern as SaveToXml: up to 3 attempts 20 ms apart, with a temp-file relay when
            // access is denied and RetryAsAdminEnabled is set.
            List<Exception> exs = new List<Exception>(MaxFileOperationAttempts);

            for (int attempt = 1; attempt <= MaxFileOperationAttempts; ++attempt)
            {
                try
                {
                    try
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(zipPath));
                        // WriteAllBytes overwrites an existing zip of the same name.
                        System.IO.File.WriteAllBytes(zipPath, zippedData);

                        return null;
                    }
                    catch (UnauthorizedAccessException ex) when (RetryAsAdminEnabled) // If getting 'Access denied', write in a temp-file and have an elevated updater use it
                    {
                        // The relay file lives in the user's temp directory, which needs no
                        // elevation.
                        string relayFilePath = Path.GetTempFileName();

                        try
                        {
                            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "ClientUpdate.SaveZip: " + ex.GetType().Name + " writing to \"" + zipPath + "\"; writing to \"" + relayFilePath + "\" instead for retry as admin: " + ex.Message);
                            System.IO.File.WriteAllBytes(relayFilePath, zippedData);
                        }
                        catch
                        {
                            try
                            {
                                System.IO.File.Delete(relayFilePath);
                            }
                            catch (Exception ex2)
                            {
                                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.SaveToXml: Error deleting temporary UpdatedFiles.zip from " + relayFilePath + ": " + ex2);
                            }

                            throw;
                        }

                        // RunUpdaterAsAdmin accepts such a path as tempZipFilePath and deletes it
                        // after the updater exits.
                        return relayFilePath;
                    }
                }
                catch (Exception ex)
                {
                    exs.Add(ex);

                    if (attempt >= MaxFileOperationAttempts)
                    {
                        if (Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError))
                        {
                            LogErrors("ClientUpdate.SaveZip" + (RetryAsAdminEnabled ? "" : " (admin mode)") + ": Writing UpdatedFiles.zip failed after attempt " + attempt + ":", exs, false);
                        }
                        throw;
                    }

                    Thread.Sleep(20);
                }
            }

            // (Should be unreachable)
            return null;
        }

        /// <returns>NULL on success, an empty string when retrying as admin is required, an error message otherwise</returns>
        public string UnzipReceivedFiles(byte[] zippedData)
        {
            ZipArchive archive = null;
            try
            {
                // leaveOpen false ties the MemoryStream's lifetime to the archive, so disposing
                // the archive in finally releases both.
                archive = new ZipArchive(new MemoryStream(zippedData), ZipArchiveMode.Read, /*leaveOpen:*/false);

                // One entry per archive member, keyed by its FullName; slots are set to null as
                // entries are written.
                FileToUnzip[] filesToUnzip = archive.Entries.Select(entry => new FileToUnzip(entry.FullName)).ToArray();

                UpdateFilesDirectory = Path.Combine(TargetDirectory, UpdateFilesSubdirectory); // Evaluated up-front, for use by CheckZippedFilePath()

                List<Task<bool?>> unzipTasks = new List<Task<bool?>>(archive.Entries.Count);

                // A new Canceller replaces any earlier one; an access error in one entry cancels
                // every entry still queued in this pass.
                Canceller = new CancellationTokenSource();

                // The first and last failure times become the time span at the head of the error
                // message.
                DateTime? firstFailure = null;
                DateTime? lastFailure = null;

                // Up to 3 passes; each pass handles only entries whose slot is still non-null and
                // whose path was valid.
                for (int attempt = 1; attempt <= MaxFileOperationAttempts; ++attempt)
                {
                    DateTime startTime = DateTime.Now;

                    for (int j = 0; j < filesToUnzip.Length; ++j)
                    {
                        if (filesToUnzip[j] == null || filesToUnzip[j].PathIsInvalid) // Skip/already processed
                        {
                            continue;
                        }

                        try
                        {
                            if (filesToUnzip[j].FullFilePath == null) // Assign only on first use
                            {
                                filesToUnzip[j].FullFilePath = CheckZippedFilePath(filesToUnzip[j].RelativePath);
                            }
                        }
                        catch (Exception ex)
                        {
                            // A path that fails CheckZippedFilePath is permanent: the entry is
                            // marked invalid, never gets a task and is skipped in later passes.
                            DateTime now = DateTime.Now;

                            if (firstFailure == null)
                            {
                                firstFailure = now;
                            }
                            else
                            {
                                lastFailure = now;
                            }

                            filesToUnzip[j].AddException(now, ex);
                            filesToUnzip[j].PathIsInvalid = true;
                            continue;
                        }

                        // The for-loop variable is shared by all iterations, so the closure needs
                        // its own copy of the index.
                        int iRef = j;

                        // All entries are read and written on the single worker thread, so the
                        // shared ZipArchive is never used from two threads at once.
                        unzipTasks.Add(FileSystemWorker.InvokeAsync(() =>
                        {
                            if (Canceller.IsCancellationRequested)
                            {
                                return null; // Skip the remaining tasks
                            }

                            try
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(filesToUnzip[iRef].FullFilePath));

                                if (Canceller.IsCancellationRequested)
                                {
                                    return null;
                                }

                                // FileMode.Create overwrites any partial file left by an earlier
                                // failed pass.
                                using (FileStream destFile = new FileStream(filesToUnzip[iRef].FullFilePath, FileMode.Create, FileAccess.Write))
                                using (Stream sourceData = archive.GetEntry(filesToUnzip[iRef].RelativePath).Open())
                                {
                                    sourceData.CopyTo(destFile);
                                }

                                // Clearing the slot removes the entry from retries and from the
                                // failed count.
                                filesToUnzip[iRef] = null;
                                return (bool?)true;
                            }
                            catch (Exception ex)
                            {
                                // An access error with RetryAsAdminEnabled set does not count as a
                                // failure; it cancels the rest of the pass and signals the
                                // elevated retry with a null result.
                                if (RetryAsAdminEnabled && ex is UnauthorizedAccessException)
                                {
                                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "ClientUpdate.UnzipReceivedFiles: " + ex.GetType().Name + " unzipping \"" + filesToUnzip[iRef].RelativePath + "\"; retrying as admin: " + ex.Message);
                                    Canceller.Cancel(); // Skip the remaining tasks
                                    return null;
                                }

                                DateTime now = DateTime.Now;

                                if (firstFailure == null)
                                {
                                    firstFailure = now;
                                }
                                else
                                {
                                    lastFailure = now;
                                }

                                // The slot stays filled, so the entry is retried in the next pass
                                // and its exceptions are logged if it keeps failing.
                                filesToUnzip[iRef].AddException(now, ex);
                                return (bool?)false;
                            }
                        }).Task);
                    }

                    Task[] unzipJobs = unzipTasks.ToArray();
                    Task.WaitAll(unzipJobs);

                    if (unzipTasks.Any(task => task.Result == null)) // An unzipping operation failed with an access problem
                    {
                        return String.Empty; // Continue with retrying as admin
                    }

                    // Only tasks queued in this pass are checked.
                    if (unzipTasks.All(task => task.Result == true))
                    {
                        break;
                    }

                    // After the last pass, the count covers every slot still filled. Two failures
                    // at 10:00:00.100 and 10:00:00.350 on the same day give "...
                    // 10:00:00.100–10:00:00.350: Errors – 2 files not unzipped."
                    if (attempt >= MaxFileOperationAttempts)
                    {
                        if (Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError))
                        {
                            LogErrors("ClientUpdate.UnzipReceivedFiles" + (RetryAsAdminEnabled ? "" : " (admin mode)") + ": Unzipping failed after attempt " + attempt + ". (UnzipDir=\"" + UpdateFilesDirectory + "\")", filesToUnzip, false);
                        }

                        int failedCount = filesToUnzip.Count(file => file != null);
                        // Unlike ReplaceFiles, this method returns the message instead of storing
                        // it in ErrorMessage.
                        return FormatDateTimeInterval(firstFailure, lastFailure) + "Errors – " + failedCount + " file" + (failedCount == 1 ? "" : "s") + " not unzipped.";
                    }

                    // Else, retry the failed files
                    unzipTasks.Clear();

                    DateTime endTime = DateTime.Now;
                    // E.g. a pass that took 30 ms is followed by a 70 ms pause, and one that took
                    // 150 ms by none.
                    Thread.Sleep(Math.Max(100 - (int)(endTime - startTime).TotalMilliseconds, 0)); // For a total of 100 ms spacing between attempts
                }
            }
            finally
            {
                archive?.Dispose();
            }

            // Success
            return null;
        }

        /// <summary>
        /// Same checks as CheckFilePath but against UpdateFilesDirectory, which has to be set
        /// beforehand, as UnzipReceivedFiles does.
        /// </summary>
        private string CheckZippedFilePath(string relativePath)
        {
            if (Path.IsPathRooted(relativePath))
            {
                throw new NotSupportedException("Rooted/absolute paths are not supported in paths of zipped files to update: \"" + relativePath + "\"");
            }

            // Prepend the directory where the update files are stored
            string filePath = Path.GetFullPath(Path.Combine(UpdateFilesDirectory, relativePath));
            if (!IsInDirectory(filePath, UpdateFilesDirectory))
            {
                throw new NotSupportedException("Paths leaving the update files' directory are not supported in paths of zipped files to update: \"" + relativePath + "\"");
            }

            return filePath;
        }

        /// <returns>Result.Undefined when scanning up-front finds that nothing needs to be replaced, success or (partial) failure otherwise</returns>
        public Result ReplaceFiles()
        {
            // Files listed under several products share one entry per relative path
            // (case-sensitive), so each path is moved or replaced once; a path qualifies when any
            // of its files is at Downloaded or earlier.
            FileToReplace[] filesToReplace = GroupFilesByPath(file => file.Progress <= FileProgress.Downloaded); // Downloaded and unzipped

            // Undefined tells Execute that nothing was replaced.
            if (filesToReplace.Length == 0)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "ClientUpdate.ReplaceFiles: No files to update.");

                return Result.Undefined;
            }

            string sourceDirectory = Path.Combine(TargetDirectory, UpdateFilesSubdirectory);
            string backupDirectory = Path.Combine(TargetDirectory, UpdateBackupSubdirectory);

            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice, "ClientUpdate.ReplaceFiles: Starting to move/replace " + filesToReplace.Length + " file" + (filesToReplace.Length == 1 ? "" : "s") + " from \"" + sourceDirectory + "\" to \"" + TargetDirectory + "\", with backups in \"" + backupDirectory + "\"");

            DateTime? firstFailure = null;
            DateTime? lastFailure = null;

            // Up to 3 passes, at least 100 ms apart; finished entries are set to null and skipped
            // in later passes.
            for (int attempt = 1; attempt <= MaxFileOperationAttempts; ++attempt)
            {
                string saveXmlFailedPath = null;

                DateTime startTime = DateTime.Now;

                // The whole pass runs synchronously on the worker thread, and Invoke returns its
                // ReplacementsResult.
                ReplacementsResult result = FileSystemWorker.Invoke(() =>
                {
                    bool success = true;

                    for (int i = 0; i < filesToReplace.Length; ++i)
                    {
                        if (filesToReplace[i] == null) // Skip already processed files
                        {
                            continue;
                        }

                        try
                        {
                            string srcFilePath = Path.Combine(sourceDirectory,  filesToReplace[i].RelativePath);
                            // The destination is validated against TargetDirectory, so a bad path
                            // throws and is handled like any other per-file error.
                            string dstFilePath = CheckFilePath(filesToReplace[i].RelativePath);

                            // An existing target is swapped with a backup; a missing one is simply
                            // moved in, so there is nothing to restore for it later.
                            if (System.IO.File.Exists(dstFilePath))
                            {
                                string bakFilePath = Path.Combine(backupDirectory,  filesToReplace[i].RelativePath);

                                // After File.Replace the source is gone from the Files
                                // subdirectory and the old target sits in the Backup subdirectory.
                                ReplaceFile(srcFilePath, dstFilePath, bakFilePath);
                                filesToReplace[i].Progress = FileProgress.ReplacedAndBackedUp;

                                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice, "ClientUpdate.ReplaceFiles: Replaced \"" + filesToReplace[i].RelativePath + "\", with backup.");
                            }
                            else
                            {
                                Directory.CreateDirectory(Path.GetDirectoryName(dstFilePath));

                                // File.Move does not overwrite, but the target was just found to
                                // be missing.
                                System.IO.File.Move(srcFilePath, dstFilePath);
                                filesToReplace[i].Progress = FileProgress.Moved;

                                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice, "ClientUpdate.ReplaceFiles: Moved \"" + filesToReplace[i].RelativePath + "\"");
                            }

                            // Record the progress as each file is replaced:
                            try
                            {
                                // A temporary path means Update.xml itself is not writable here,
                                // so the rest of the work goes to the elevated updater with that
                                // file. A thrown save stops the pass with this file already
                                // replaced but still counted as not done.
                                saveXmlFailedPath = SaveToXml();
                                if (saveXmlFailedPath != null)
                                {
                                    return ReplacementsResult.RetryAsAdmin;
                                }
                            }
                            catch
                            {
                                return ReplacementsResult.ErrorSavingToXml;
                            }

                            filesToReplace[i] = null; // Don't process again in case of any retry
                        }
                        catch (Exception ex)
                        {
                            // An access error with RetryAsAdminEnabled set ends the pass at once,
                            // leaving the remaining files to the elevated updater.
                            if (RetryAsAdminEnabled && ex is UnauthorizedAccessException)
                            {
                                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning,
                                    "ClientUpdate.ReplaceFiles: " + ex.GetType().Name + " moving/replacing \"" + filesToReplace[i].RelativePath + "\"; retrying as admin: " + ex.Message);
                                return ReplacementsResult.RetryAsAdmin;
                            }

                            DateTime now = DateTime.Now;

                            if (firstFailure == null)
                            {
                                firstFailure = now;
                            }
                            else
                            {
                                lastFailure = now;
                            }
                            filesToReplace[i].AddException(now, ex);

                            // In the last pass the first failing file ends the pass, so later
                            // files are not tried; earlier passes carry on with the remaining
                            // files.
                            if (attempt >= MaxFileOperationAttempts)
                            {
                                return ReplacementsResult.Failure;
                            }

                            success = false;
                        }
                    }

                    if (!success)
                    {
                        return ReplacementsResult.Failure;
                    }

                    return ReplacementsResult.Success;
                });

                switch (result)
                {
                    case ReplacementsResult.Success:
                        Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice, "ClientUpdate.ReplaceFiles" + (RetryAsAdminEnabled ? "" : " (admin mode)") + ": Successfully completed.");
                        return Result.Success;

                    case ReplacementsResult.Failure:
                        // Before the last attempt a failed pass falls through to the pause and a
                        // retry of the unfinished files.
                        if (attempt >= MaxFileOperationAttempts)
                        {
                            if (Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError))
                            {
                                LogErrors("ClientUpdate.ReplaceFiles" + (RetryAsAdminEnabled ? "" : " (admin mode)") + ": Update failed in attempt " + attempt + "; undoing successful replacements. (SourceDir=\"" + sourceDirectory + "\" TargetDir=\"" + TargetDirectory + "\" BackupDir=\"" + backupDirectory + "\")", filesToReplace, false);
                            }

                            // Rolls back every path that reached Moved or ReplacedAndBackedUp;
                            // Undefined means there was nothing to roll back.
                            Result undoResult = UndoReplacements();

                            int failedCount = filesToReplace.Count(file => file != null);
                            // The new text is put before any existing message, e.g. a message from
                            // a previous run.
                            ErrorMessage = FormatDateTimeInterval(firstFailure, lastFailure) + "Errors – " + failedCount + " file" + (failedCount == 1 ? "" : "s") + " not moved/replaced." + (string.IsNullOrEmpty(ErrorMessage) ? "" : Environment.NewLine + ErrorMessage);

                            if (undoResult != Result.Undefined)
                            {
                                return undoResult;
                            }

                            return Result.FailureFlag | Result.ReplaceFailedAndUndone;
                        }
                        break;

                    // A save failure is not retried; the files already replaced are rolled back
                    // right away.
                    case ReplacementsResult.ErrorSavingToXml:
                        DateTime saveXmlFailed = DateTime.Now;

                        if (Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError))
                        {
                            LogErrors("ClientUpdate.ReplaceFiles" + (RetryAsAdminEnabled ? "" : " (admin mode)") + ": Update failed because Update.xml could not be saved; undoing successful replacements. (SourceDir=\"" + sourceDirectory + "\" TargetDir=\"" + TargetDirectory + "\" BackupDir=\"" + backupDirectory + "\")", filesToReplace, false);
                        }

                        Result undoResult2 = UndoReplacements();

                        int failedCount2 = filesToReplace.Count(file => file != null);
                        // The extra "Error saving" line is added only when UndoReplacements
                        // returned Undefined.
                        ErrorMessage = saveXmlFailed.ToString(DateTimeFormat) + ": Aborted because of error saving update progress to Update.xml, " + failedCount2 + " file" + (failedCount2 == 1 ? "" : "s") + " not moved/replaced." + (string.IsNullOrEmpty(ErrorMessage) ? "" : Environment.NewLine + ErrorMessage) + (undoResult2 == Result.Undefined ? Environment.NewLine + saveXmlFailed.ToString(DateTimeFormat) + ": Error saving update progress to Update.xml." : "");

                        if (undoResult2 != Result.Undefined)
                        {
                            return undoResult2;
                        }

                        return Result.FailureFlag | Result.SaveXmlFailedFlag | Result.ReplaceFailedAndUndone;

                    case ReplacementsResult.RetryAsAdmin:
                        // The temporary XML already records the progress made so far, so the
                        // elevated updater continues from there.
                        return RunUpdaterAsAdmin(UpdaterOperation.Replace, saveXmlFailedPath);
                }

                DateTime endTime = DateTime.Now;
                // Same spacing rule as in UnzipReceivedFiles: a 30 ms pass is followed by a 70 ms
                // pause.
                Thread.Sleep(Math.Max(100 - (int)(endTime - startTime).TotalMilliseconds, 0)); // For a total of 100 ms spacing between attempts
            }

            // (Should be unreachable)
            return Result.Undefined;
        }

        /// <returns>Result.Undefined when nothing needs to be undone, success or (partial) failure otherwise</returns>
        public Result UndoReplacements()
        {
            // Selects paths where any file is Moved or ReplacedAndBackedUp.
            FileToReplace[] filesToUnreplace = GroupFilesByPath(file => file.Progress > FileProgress.Downloaded && file.Progress < FileProgress.FinishedAndBackupDeleted); // Moved or replaced

            if (filesToUnreplace.Length == 0)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice, "ClientUpdate.UndoReplacements: No replacements to undo.");

                return Result.Undefined;
            }

            string sourceDirectory = Path.Combine(TargetDirectory, UpdateFilesSubdirectory);
            string backupDirectory = Path.Combine(TargetDirectory, UpdateBackupSubdirectory);

            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice, "ClientUpdate.UndoReplacements: Starting to (un-)move/replace " + filesToUnreplace.Length + " file" + (filesToUnreplace.Length == 1 ? "" : "s") + " from \"" + TargetDirectory + "\" to \"" + sourceDirectory + "\", restoring backups from \"" + backupDirectory + "\"");

            DateTime? saveXmlFailed = null;
            DateTime? firstFailure = null;
            DateTime? lastFailure = null;

            for (int attempt = 1; attempt <= MaxFileOperationAttempts; ++attempt)
            {
                string saveXmlFailedPath = null;

                DateTime startTime = DateTime.Now;

                // The pass runs synchronously on the worker thread; its result selects the case
                // below.
                switch (FileSystemWorker.Invoke(() =>
                {
                    bool success = true;

                    for (int i = 0; i < filesToUnreplace.Length; ++i)
                    {
                        // if file was null, it is already done
                        if (filesToUnreplace[i] == null)
                        {
                            continue;
                        }

                        try
                        {
                            string srcFilePath = Path.Combine(sourceDirectory,  filesToUnreplace[i].RelativePath);
                            string dstFilePath = CheckFilePath(filesToUnreplace[i].RelativePath);
                            string bakFilePath = Path.Combine(backupDirectory,  filesToUnreplace[i].RelativePath);

                            // A backup is restored only for a replaced file whose backup still
                            // exists; otherwise the file is treated as moved, even after
                            // DeleteBackups.
                            if (filesToUnreplace[i].Files.Any(file => file.Progress == FileProgress.ReplacedAndBackedUp) && System.IO.File.Exists(bakFilePath))
                            {
                                if (System.IO.File.Exists(dstFilePath))
                                {
                                    // Swapping the backup back in also returns the new version to
                                    // the Files subdirectory, so the file counts as Downloaded
                                    // again and can be reused by a later ReplaceFiles.
                                    ReplaceFile(bakFilePath, dstFilePath, srcFilePath);
                                    filesToUnreplace[i].Progress = FileProgress.Downloaded;

                                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice, "ClientUpdate.UndoReplacements: (Un-)Replaced \"" + filesToUnreplace[i].RelativePath + "\"");
                                }
                                else
                                {
                                    // With the target gone, the backup simply moves back; no new
                                    // copy remains, so the file returns to DownloadPending.
                                    Directory.CreateDirectory(Path.GetDirectoryName(dstFilePath));
                                    System.IO.File.Move(bakFilePath, dstFilePath);
                                    filesToUnreplace[i].Progress = FileProgress.DownloadPending;

                                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice, "ClientUpdate.UndoReplacements: Restored/undeleted \"" + filesToUnreplace[i].RelativePath + "\" from backup");
                                }
                            }
                            else
                            {
                                // The moved-in file goes back to the Files subdirectory, replacing
                                // any copy there; File.Delete does not throw when that copy is
                                // absent.
                                Directory.CreateDirectory(Path.GetDirectoryName(srcFilePath));
                                System.IO.File.Delete(srcFilePath);
                                System.IO.File.Move(dstFilePath, srcFilePath);
                                filesToUnreplace[i].Progress = FileProgress.Downloaded;

                                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice, "ClientUpdate.UndoReplacements: (Un-)Moved \"" + filesToUnreplace[i].RelativePath + "\"");
                            }

                            try
                            {
                                // Unlike ReplaceFiles, a failed save does not stop the undo; only
                                // a save failure that is not followed by a successful one is
                                // reported.
                                saveXmlFailedPath = SaveToXml();
                                if (saveXmlFailedPath != null)
                                {
                                    return ReplacementsResult.RetryAsAdmin;
                                }
                                saveXmlFailed = null;
                            }
                            catch
                            {
                                saveXmlFailed = DateTime.Now;
                            }

                            filesToUnreplace[i] = null; // Don't process again, in this method, or by any possible retry
                        }
                        catch (Exception ex)
                        {
                            if (RetryAsAdminEnabled && ex is UnauthorizedAccessException)
                            {
                                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "ClientUpdate.UndoReplacements: " + ex.GetType().Name + " (un-)moving/replacing \"" + filesToUnreplace[i].RelativePath + "\"; retrying as admin: " + ex.Message);
                                return ReplacementsResult.RetryAsAdmin;
                            }

                            DateTime now = DateTime.Now;

                            if (firstFailure == null)
                            {
                                firstFailure = now;
                            }
                            else
                            {
                                lastFailure = now;
                            }
                            filesToUnreplace[i].AddException(now, ex);

                            // Other files are still tried in the same pass, so one locked file
                            // does not block the rest of the rollback.
                            success = false;
                        }
                    }

                    if (!success)
                    {
                        return ReplacementsResult.Failure;
                    }

                    return ReplacementsResult.Success;
                }))
                {
                    case ReplacementsResult.Success:
                        // Even a complete rollback is reported as a failed update; with a lost
                        // final save it is 0xA0000007.
                        if (saveXmlFailed != null)
                        {
                            ErrorMessage = saveXmlFailed.Value.ToString(DateTimeFormat) + ": Error saving update progress to Update.xml.";
                            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.UndoReplacements" + (RetryAsAdminEnabled ? "" : " (admin mode)") + ": Final Update.xml was not saved (" + saveXmlFailed.Value.ToString(DateTimeFormat) + ").");
                            return Result.FailureFlag | Result.SaveXmlFailedFlag | Result.ReplaceFailedAndUndone;
                        }

                        Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice, "ClientUpdate.UndoReplacements" + (RetryAsAdminEnabled ? "" : " (admin mode)") + ": Successfully completed.");
                        // FailureFlag | ReplaceFailedAndUndone is 0x80000007: the update failed,
                        // but the old files are back.
                        return Result.FailureFlag | Result.ReplaceFailedAndUndone;

                    case ReplacementsResult.Failure:
                        // After the last attempt, files still not rolled back give
                        // ReplaceAndUndoFailed, e.g. 0x80000008, or 0xA0000008 when the last save
                        // also failed.
                        if (attempt >= MaxFileOperationAttempts)
                        {
                            int failedCount = filesToUnreplace.Count(file => file != null);
                            ErrorMessage = FormatDateTimeInterval(firstFailure, lastFailure) + "Errors – Replacements of " + failedCount + " file" + (failedCount == 1 ? "" : "s") + " not undone.";

                            if (saveXmlFailed != null)
                            {
                                ErrorMessage += Environment.NewLine + saveXmlFailed.Value.ToString(DateTimeFormat) + ": Error saving update progress to Update.xml.";
                                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.UndoReplacements" + (RetryAsAdminEnabled ? "" : " (admin mode)") + ": Final Update.xml was not saved.");
                            }

                            if (Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError))
                            {
                                LogErrors("ClientUpdate.UndoReplacements" + (RetryAsAdminEnabled ? "" : " (admin mode)") + ": Undoing update failed after attempt " + attempt + ". (BackupDir=\"" + backupDirectory + "\" TargetDir=\"" + TargetDirectory + "\" SourceDir=\"" + sourceDirectory + "\")", filesToUnreplace, false);
                            }

                            // Result.Undefined is zero, so the first term adds nothing.
                            return Result.Undefined | Result.FailureFlag | Result.ReplaceAndUndoFailed | (saveXmlFailed == null ? Result.Undefined : Result.SaveXmlFailedFlag);
                        }
                        break;

                    case ReplacementsResult.RetryAsAdmin:
                        return RunUpdaterAsAdmin(UpdaterOperation.Undo, saveXmlFailedPath);
                }

                DateTime endTime = DateTime.Now;
                Thread.Sleep(Math.Max(100 - (int)(endTime - startTime).TotalMilliseconds, 0)); // For a total of 100 ms spacing between attempts
            }

            // (Should be unreachable)
            return Result.Undefined;
        }

        /// <summary>
        /// Without a filter every path gets a group; with one, a whole group is kept when any of
        /// its files matches.
        /// </summary>
        private FileToReplace[] GroupFilesByPath(Predicate<File> groupFilter = null)
        {
            IEnumerable<File> files = Files == null ? new File[0] : Files.ToArray();

            IEnumerable<File> productFiles = Products == null ? new File[0] : Products.SelectMany(product => product.Files);

            // Grouping uses ordinary case-sensitive string keys, so "Plugins\A.dll" and
            // "plugins\a.dll" form two groups.
            return files.Concat(productFiles).GroupBy(file => file.RelativePath).Where(byPath => groupFilter == null || byPath.Any(file => groupFilter(file))).Select(byPath => new FileToReplace(byPath)).ToArray();
        }

        /// <summary>
        /// Swaps sourcePath into targetPath and keeps the old target at backupPath; the source file
        /// no longer exists afterwards.
        /// </summary>
        private void ReplaceFile(string sourcePath, string targetPath, string backupPath)
        {
            // File.Replace does not create the backup's directory, so it is created first.
            Directory.CreateDirectory(Path.GetDirectoryName(backupPath));

            try
            {
                // The last argument ignores metadata errors, such as failing to copy attributes or
                // ACLs, during the swap.
                System.IO.File.Replace(sourcePath, targetPath, backupPath, true);
            }
            catch (IOException ex)
            {
                // For the two listed HRESULTs, a throwaway file at the backup path is created and
                // deleted to probe access. An UnauthorizedAccessException from the probe replaces
                // the IOException so the callers switch to the elevated updater; any other probe
                // error is ignored and the IOException is rethrown.
                if (RetryAsAdminEnabled)
                {
                    uint hresult = unchecked((uint)ex.HResult);
                    if (hresult == 0x800700CB || hresult == 0x80070497)
                    {
                        try
                        {
                            new FileStream(backupPath, FileMode.Create, FileAccess.ReadWrite, FileShare.Read, 4096, FileOptions.DeleteOnClose).Dispose();
                        }
                        catch (UnauthorizedAccessException)
                        {
                            throw;
                        }
                        catch { }
                    }
                }
                throw;
            }
        }

        /// <returns>NULL when a file is still pending or its download is missing or corrupt; FALSE when downloaded files are complete; TRUE when no file is left in the downloaded state</returns>
        internal bool? GetFinishedOrReadyStatus()
        {
            UpdateFilesDirectory = Path.Combine(TargetDirectory, UpdateFilesSubdirectory); // Set to NULL by the worker if the directory does not exist

            // Starts true and becomes false as soon as one file at Downloaded passes verification.
            bool finishedAndNotReady = true;

            return FileSystemWorker.Invoke<bool?>(() =>
            {
                if (!Directory.Exists(UpdateFilesDirectory))
                {
                    UpdateFilesDirectory = null;
                }

                File[] productlessFiles = Files ?? new File[0];

                IEnumerable<File> productFiles = Products == null ? new File[0] : Products.SelectMany(product => product.Files);

                foreach (File file in productlessFiles.Concat(productFiles))
                {
                    // Examples: any DownloadPending file gives null; all files Moved or
                    // ReplacedAndBackedUp give true; one verified Downloaded file among them gives
                    // false.
                    if (file.Progress < FileProgress.Downloaded)
                    {
                        // Download still pending:
                        return null;
                    }

                    // Only Downloaded files are verified, without deleting a bad copy, as this is
                    // a status check.
                    if (file.Progress == FileProgress.Downloaded)
                    {
                        if (NeedsDownload(file, deleteCorruptFile: false))
                        {
                            // Downloaded file missing or corrupt:
                            return null;
                        }

                        finishedAndNotReady = false;
                    }
                }

                return finishedAndNotReady;
            });
        }

        #endregion Protocol code

        #region Cleanup

        /// <summary>
        /// Keeps the last Update.xml in the Backup subdirectory, then deletes the other top-level
        /// files of the Update directory and everything in the Files subdirectory; the Backup
        /// subdirectory is kept, and every error is logged, never thrown.
        /// </summary>
        internal void CleanUpdateDirectory()
        {
            try
            {
                string updateDirectoryPath = Path.Combine(TargetDirectory, UpdateSubdirectory);

                if (!Directory.Exists(updateDirectoryPath))
                {
                    return;
                }

                // The XML is moved before the file sweep below, which would otherwise delete it.
                string xmlPath = UpdateXmlFilePath;
                if (System.IO.File.Exists(xmlPath))
                {
                    try
                    {
                        string backupDirectory = Path.Combine(TargetDirectory, UpdateBackupSubdirectory);
                        string backupPath = Path.Combine(backupDirectory, UpdateXmlFilename);

                        try
                        {
                            Directory.CreateDirectory(backupDirectory);
                            // File.Move cannot overwrite, so an older backup of Update.xml is
                            // removed first; File.Delete does not throw when it is absent.
                            System.IO.File.Delete(backupPath); // Must discard the previous one
                            System.IO.File.Move(xmlPath, backupPath);
                        }
                        catch (Exception ex)
                        {
                            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.CleanUpdateDirectory: Error moving " + xmlPath + " to " + backupPath + ": " + ex);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.CleanUpdateDirectory: Error determining backup directory path (for moving " + xmlPath + "): " + ex);
                    }
                }

                try
                {
                    List<string> deletedFiles = new List<string>(10);
                    // Only files directly in the Update directory are deleted here; the Files and
                    // Backup subdirectories are left alone.
                    foreach (string filePath in Directory.EnumerateFiles(updateDirectoryPath))
                    {
                        try
                        {
                            System.IO.File.Delete(filePath);
                            deletedFiles.Add(filePath);
                        }
                        catch (Exception ex)
                        {
                            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.CleanUpdateDirectory: Error deleting file " + filePath + ": " + ex);
                        }
                    }

                    if (deletedFiles.Count > 0 && Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice))
                    {
                        Logging.Log("ClientUpdate.CleanUpdateDirectory: Deleted " + string.Join(" | ", deletedFiles));
                    }
                }
                catch (Exception ex)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.CleanUpdateDirectory: Error accessing update directory " + updateDirectoryPath + ": " + ex);
                }

                // The Files subdirectory is emptied but not removed.
                DirectoryInfo updateFilesDirectory = new DirectoryInfo(Path.Combine(TargetDirectory, UpdateFilesSubdirectory));
                if (!updateFilesDirectory.Exists)
                {
                    return;
                }

                // The callback logs a header only when the directory has entries; Any starts its
                // own pass over the lazy enumeration.
                DeleteDirectoryContents(updateFilesDirectory, dirEnum =>
                {
                    if (dirEnum.Any() && Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice))
                    {
                        Logging.Log("ClientUpdate.CleanUpdateDirectory: Deleting updates' files from " + updateFilesDirectory.FullName);
                    }
                });
            }
            catch (Exception ex)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.CleanUpdateDirectory: Error: " + ex);
            }
        }

        /// <summary>
        /// After this, UndoReplacements no longer finds a backup file for any path and takes its
        /// un-move branch.
        /// </summary>
        internal void DeleteBackups()
        {
            DirectoryInfo backupDirectory = new DirectoryInfo(Path.Combine(TargetDirectory, UpdateBackupSubdirectory));
            if (!backupDirectory.Exists)
            {
                return;
            }

            DeleteDirectoryContents(backupDirectory, dirEnum =>
            {
                if (dirEnum.Any() && Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice))
                {
                    Logging.Log("ClientUpdate.DeleteBackups: Deleting backups from " + backupDirectory.FullName);
                }
            });
        }

        /// <summary>
        /// Deletes every entry inside the directory but not the directory itself; a failed entry is
        /// logged and the rest are still tried.
        /// </summary>
        private void DeleteDirectoryContents(DirectoryInfo directory, Action<IEnumerable<FileSystemInfo>> beforeDeletions = null)
        {
            try
            {
                // The enumeration is lazy, so the callback and the loop below each enumerate it
                // separately.
                IEnumerable<FileSystemInfo> dirEnum = directory.EnumerateFileSystemInfos();

                beforeDeletions?.Invoke(dirEnum);

                List<string> deletedPaths = new List<string>(10);
                foreach (FileSystemInfo fileSystemObject in dirEnum)
                {
                    try
                    {
                        string filePath = fileSystemObject.FullName;

                        // Directories are deleted recursively, as they may not be empty
                        if (fileSystemObject is DirectoryInfo)
                        {
                            ((DirectoryInfo)fileSystemObject).Delete(true);
                        }
                        else
                        {
                            fileSystemObject.Delete();
                        }

                        deletedPaths.Add(filePath);
                    }
                    catch (Exception ex)
                    {
                        // The nested try covers logging that itself fails, e.g. on reading
                        // FullName, and then logs both exceptions without the path.
                        try
                        {
                            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.DeleteDirectoryContents: Error deleting " + fileSystemObject.FullName + ": " + ex);
                        }
                        catch (Exception ex2)
                        {
                            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.DeleteDirectoryContents: Error deleting a file-system-entry: " + ex);
                            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.DeleteDirectoryContents: Error getting the path of the aforementioned file system entry: " + ex2);
                        }
                    }
                }

                if (deletedPaths.Count > 0 && Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice))
                {
                    Logging.Log("ClientUpdate.DeleteDirectoryContents: Deleted " + string.Join(" | ", deletedPaths));
                }
            }
            catch (Exception ex)
            {
                // Same fallback as above, for failures that reach the whole directory.
                try
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.DeleteDirectoryContents: Error accessing directory " + directory.FullName + ": " + ex);
                }
                catch (Exception ex2)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.DeleteDirectoryContents: Error accessing directory: " + ex);
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.DeleteDirectoryContents: Error getting the path of the directory: " + ex2);
                }
            }
        }

        #endregion Cleanup

        #region Utilities

        /// <summary>
        /// Copies the embedded updater to the temp directory, starts it elevated with the update ID
        /// and paths, waits for its exit code and reads its error message back from Update.xml. The
        /// temporary exe, XML and zip files are deleted on every exit path.
        /// </summary>
        internal Result RunUpdaterAsAdmin(UpdaterOperation operation, string tempXmlFilePath = null, string tempZipFilePath = null)
        {
            // Stays null until the temporary file exists, so the finally block knows whether there
            // is anything to delete.
            string tempExePath = null;

            try
            {
                try
                {
                    // Copy the embedded updater to a temporary file, so that it can be run as administrator
                    using (FileStream destFile = CreateTempFile(UpdaterExeFilename, FileAccess.Write, FileShare.Read))
                    {
                        // Recorded as soon as the file is created, so it is deleted even if
                        // copying the resource fails.
                        tempExePath = destFile.Name;
                        // GetManifestResourceStream returns null when the resource is missing; the
                        // resulting exception is caught below and reported as FailureFlag.
                        using (Stream assemblyStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("NorroRa.RDP." + UpdaterExeFilename))
                        {
                            assemblyStream.CopyTo(destFile);
                        }
                    }
                }
                catch (Exception ex)
                {
                    ErrorMessage = DateTime.Now.ToString(DateTimeFormat) + ": Error creating temporary " + UpdaterExeFilename + " for Run-as-administrator.";
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.RunUpdaterAsAdmin: Error creating temporary " + UpdaterExeFilename + (tempExePath == null ? "" : " as " + tempExePath) + ": " + ex);
                    // A flags-only result; Execute turns it into Success | FailureFlag.
                    return Result.FailureFlag;
                }

                // The updater receives the path of this assembly so it can load it.
                string dnRDPRemoteDeviceDllFilePath = Assembly.GetExecutingAssembly().Location;

                // Time of the updater's start, to detect whether it wrote Update.xml
                DateTime updatedLastWriteTime = DateTime.Now;

                Result result;
                try
                {
                    try
                    {
                        // Empty entries leave extra spaces in the command line. An example result
                        // is Id=1A xml="...tmp" Replace Log="..." Logging=211-3F dll="...", where
                        // Logging joins the three levels as decimal digits and appends the topics
                        // in hex.
                        string arguments = string.Join(" ", new string[] {
                            "Id=" + UpdateId_XmlValue,
                            tempXmlFilePath == null                       ? "" : "xml=\"" + tempXmlFilePath + "\"",
                            operation == UpdaterOperation.None            ? "" : operation + (operation == UpdaterOperation.Unzip && tempZipFilePath != null ? "=\"" + tempZipFilePath + "\"" : ""),
                            "Log=\"" + Logging.LogFilePath + "\"",
                            "Logging=" + (byte)Logging.LogLevel + (byte)Logging.WarningsLogLevel + (byte)Logging.ErrorsLogLevel + "-" + ((int)Logging.LogTopics).ToString("X"),
                            "dll=\"" + dnRDPRemoteDeviceDllFilePath + "\""
                        });
                        // Verb "runas" with UseShellExecute asks Windows for elevation; declining
                        // the prompt makes Process.Start throw Win32Exception, which ends up as
                        // FailureFlag.
                        Process runUpdater = Process.Start(new ProcessStartInfo(tempExePath, arguments) { UseShellExecute = true, Verb = "runas" });
                        Logging.Log(Logging.Level.Tracing, Logging.Topic.RDPDevice, "ClientUpdate.RunUpdaterAsAdmin: Updater started as admin with arguments: " + arguments);
                        runUpdater.WaitForExit();
                        // The exit code is read as a Result with flags, exactly as the updater set
                        // it.
                        result = (Result)runUpdater.ExitCode;
                    }
                    finally
                    {
                        ErrorMessage = DateTime.Now.ToString(DateTimeFormat) + ": Error running temporary " + UpdaterExeFilename + " as administrator.";
                    }
                }
                catch (Exception ex)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.RunUpdaterAsAdmin: Error running temporary " + UpdaterExeFilename + (tempExePath == null ? "" : " (" + tempExePath + ")") + " as administrator: " + ex);
                    return Result.FailureFlag;
                }

                Result resultWithoutFlags = WithoutFlags(result);

                // Flag names are listed without their "Flag" suffix in Enum.GetValues order, e.g.
                // 0xA0000007 is logged as "0xA0000007 (ReplaceFailedAndUndone + SaveXmlFailed +
                // Failure)".
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice, "ClientUpdate.RunUpdaterAsAdmin: Updater run as admin; exit code = 0x" + result.ToString("X") + " (" + resultWithoutFlags + string.Concat(((Result[])Enum.GetValues(typeof(Result)))
                    .Where(r => r != Result.Undefined && r != Result.FlagsMask && Result.FlagsMask.HasFlag(r) && result.HasFlag(r))
                    .Select(r => r.ToString())
                    .Select(name => " + " + (name.EndsWith("Flag", StringComparison.Ordinal) ? name.Remove(name.Length - 4) : name))) + ")");

                // A DLL that could not be loaded means the updater did nothing useful, so
                // Update.xml is not read.
                if (resultWithoutFlags == Result.DllNotFound)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.RunUpdaterAsAdmin: Updater failed because loading the DLL failed: " + dnRDPRemoteDeviceDllFilePath);
                    return result;
                }

                // The updater could not log, so this process records its notable outcomes; the
                // start time is shown as time only when it was today.
                if (result.HasFlag(Result.NoLoggingFlag))
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "ClientUpdate.RunUpdaterAsAdmin: Updater finished without Logging ability since " + updatedLastWriteTime.ToString(updatedLastWriteTime.Date == DateTime.Today ? TimeFormat : DateTimeFormat) + ".");

                    if (resultWithoutFlags == Result.LoadXmlFailed)
                    {
                        Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.RunUpdaterAsAdmin: Updater failed because loading " + (tempXmlFilePath == null ? "" : "temporary ") + "Update.xml failed" + (tempXmlFilePath == null ? "" : ": Deleting " + tempXmlFilePath));
                        return result;
                    }

                    if (resultWithoutFlags == Result.WrongUpdateId)
                    {
                        Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.RunUpdaterAsAdmin: Updater failed because " + (tempXmlFilePath == null ? "" : "temporary ") + "Update.xml had an UpdateId different from #" + UpdateId_XmlValue + (tempXmlFilePath == null ? "" : ": Deleting " + tempXmlFilePath));
                        return result;
                    }

                    if (result.HasFlag(Result.SaveXmlFailedFlag))
                    {
                        Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.RunUpdaterAsAdmin: Updater failed to save Update.xml");
                    }
                }
                else if (resultWithoutFlags == Result.LoadXmlFailed || resultWithoutFlags == Result.WrongUpdateId)
                {
                    return result;
                }

                string xmlPath = UpdateXmlFilePath;
                // If the updater reports a failed save and Update.xml has not been written since
                // it started, the file cannot hold the updater's message, so a generic one is used
                // instead.
                if (result.HasFlag(Result.SaveXmlFailedFlag) && System.IO.File.GetLastWriteTime(xmlPath) <= updatedLastWriteTime)
                {
                    ErrorMessage = DateTime.Now.ToString(DateTimeFormat) + ": " + UpdaterExeFilename + ", running as administrator, failed to save the correct error message to Update.xml";
                }
                else
                {
                    try
                    {
                        // Reads the file even when SaveXmlFailedFlag is set, as long as it was
                        // written after the updater started.
                        ClientUpdate ownXml = LoadFromXml(RetryAsAdminEnabled, xmlPath);
                        try
                        {
                            // Check whether Update.xml still belongs to this update:
                            if (ownXml.UpdateId != UpdateId)
                            {
                                ErrorMessage = DateTime.Now.ToString(DateTimeFormat) + ": Unable to load correct error message from apparently already overwritten Update.xml after running temporary " + UpdaterExeFilename + " as administrator.";
                                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.RunUpdaterAsAdmin: Error loading updated ErrorMessage for Update #" + UpdateId_XmlValue + " from Update.xml with #" + ownXml.UpdateId_XmlValue);
                                // An Update.xml with another ID is treated as not saved for this
                                // update.
                                return result | Result.SaveXmlFailedFlag;
                            }

                            // Take over the error message written by the updater
                            ErrorMessage = ownXml.ErrorMessage;

                            if (result.HasFlag(Result.SaveXmlFailedFlag))
                            {
                                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "ClientUpdate.RunUpdaterAsAdmin: Contents of Update.xml used despite Updater finishing without saving it.");
                            }
                        }
                        catch (Exception ex)
                        {
                            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.RunUpdaterAsAdmin: Error loading updated ErrorMessage from Update.xml: " + ex);
                            throw;
                        }
                    }
                    catch
                    {
                        ErrorMessage = DateTime.Now.ToString(DateTimeFormat) + ": Error loading correct error message from Update.xml after running temporary " + UpdaterExeFilename + " as administrator.";
                    }
                }

                return result;
            }
            finally
            {
                // Every temporary path passed in, or created here, is deleted on every return
                // path, so callers must not use them after this call.
                if (tempExePath != null)
                {
                    try
                    {
                        System.IO.File.Delete(tempExePath);
                    }
                    catch (Exception ex)
                    {
                        Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.RunUpdaterAsAdmin: Error deleting temporary " + UpdaterExeFilename + " from " + tempExePath + ": " + ex);
                    }
                }

                if (tempXmlFilePath != null)
                {
                    try
                    {
                        System.IO.File.Delete(tempXmlFilePath);
                    }
                    catch (Exception ex)
                    {
                        Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.RunUpdaterAsAdmin: Error deleting temporary Update.xml from " + tempXmlFilePath + ": " + ex);
                    }
                }

                if (tempZipFilePath != null)
                {
                    try
                    {
                        System.IO.File.Delete(tempZipFilePath);
                    }
                    catch (Exception ex)
                    {
                        Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdate.RunUpdaterAsAdmin: Error deleting temporary UpdatedFiles.zip from " + tempZipFilePath + ": " + ex);
                    }
                }
            }
        }

        /// <summary>
        /// Tries the plain name first, e.g. "TaldeLix.exe" in the temp directory; if that fails, it
        /// appends a space and four Base64 characters, or eight when the base name is empty, and
        /// repeats until FileMode.CreateNew succeeds.
        /// </summary>
        public static FileStream CreateTempFile(string baseFilename = ".tmp", FileAccess access = FileAccess.ReadWrite, FileShare share = FileShare.Read)
        {
            // Separate the name and extension, or add those when not given:
            string name = "";
            string extension;
            if (string.IsNullOrWhiteSpace(baseFilename))
            {
                extension = ".tmp";
            }
            else
            {
                // The last dot splits name and extension, e.g. "a.b.exe" gives "a.b" and ".exe",
                // and the default ".tmp" gives an empty name.
                int dotIndex = baseFilename.LastIndexOf('.');
                if (dotIndex == -1)
                {
                    name = baseFilename;
                    extension = ".tmp";
                }
                else
                {
                    name = baseFilename.Remove(dotIndex);
                    extension = baseFilename.Substring(dotIndex);
                }
            }

            // Get a temporary directory path which doesn't need any UAC privileges:
            string tempDir = Path.GetTempPath();

            // Try a non-random file name first:
            FileStream result;
            try
            {
                // CreateNew fails when the file already exists, including a copy still locked by
                // an earlier run.
                result = new FileStream(Path.Combine(tempDir, name + extension), FileMode.CreateNew, access, share);
            }
            catch
            {
                // Generate random file names until an unused one is found:
                Random random = new Random();
                // 3 random bytes encode to 4 Base64 characters without padding, 6 bytes to 8.
                byte[] rndBytes = new byte[string.IsNullOrWhiteSpace(name) ? 6 : 3];

                // Separate the name and the random suffix:
                if (!string.IsNullOrWhiteSpace(name))
                {
                    name += ' ';
                }

                while (true)
                {
                    try
                    {
                        // '/' is not allowed in file names
                        random.NextBytes(rndBytes);
                        // Base64 can contain '/', which is not allowed in file names, so it is
                        // replaced with '='.
                        result = new FileStream(Path.Combine(tempDir, name + Convert.ToBase64String(rndBytes).Replace('/', '=') + extension), FileMode.CreateNew, access, share);
                        break;
                    }
                    catch { } // Repeat, with new random number
                }
            }
            return result;
        }

        /// <summary>
        /// Tries 3 times to move the source over the destination, then up to 3 times to delete the
        /// source. Returns true only when the move succeeded, so a false result means the source
        /// was deleted or could not be removed.
        /// </summary>
        public static bool MoveOrDelete(string sourceFilePath, string destFilePath)
        {
            List<Exception> exs = new List<Exception>(MaxFileOperationAttempts);

            // Return true when moved, false otherwise
            for (int attempt = 1; attempt <= MaxFileOperationAttempts; ++attempt)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(destFilePath));
                    System.IO.File.Delete(destFilePath);                            // File.Move() doesn't support overwriting
                    System.IO.File.Move(sourceFilePath, destFilePath);
                    return true;
                }
                catch (Exception ex)
                {
                    exs.Add(ex);

                    if (attempt >= MaxFileOperationAttempts)
                    {
                        if (Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError))
                        {
                            LogErrors("ClientUpdate.MoveOrDelete: Moving file from " + sourceFilePath + " to " + destFilePath + " failed after attempt " + attempt + ":", exs, false);
                        }

                        break;
                    }

                    Thread.Sleep(20);
                }
            }

            // The list is reused so the delete attempts log only their own exceptions.
            exs.Clear();

            // If moving failed, at least try to delete the source file
            for (int attempt = 1; attempt <= MaxFileOperationAttempts; ++attempt)
            {
                try
                {
                    System.IO.File.Delete(sourceFilePath);
                    return false;
                }
                catch (Exception ex)
                {
                    exs.Add(ex);

                    if (attempt >= MaxFileOperationAttempts)
                    {
                        if (Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError))
                        {
                            LogErrors("ClientUpdate.MoveOrDelete: Deleting source file " + sourceFilePath + " failed after attempt " + attempt + ":", exs, false);
                        }

                        break;
                    }

                    Thread.Sleep(20);
                }
            }

            return false;
        }

        /// <summary>
        /// Examples: start only gives "2019-09-29 15:19:42.123: ", the same day gives "2019-09-29
        /// 15:19:42.123–15:19:43.456: ", and different days put spaces around the dash; with
        /// neither, the result is empty.
        /// </summary>
        private static string FormatDateTimeInterval(DateTime? start, DateTime? end)
        {
            if (start != null)
            {
                if (end == null || start.Value == end.Value)
                {
                    return start.Value.ToString(DateTimeFormat) + ": ";
                }
                if (start.Value.Date == end.Value.Date)
                {
                    return start.Value.ToString(DateTimeFormat) + "–" + end.Value.ToString(TimeFormat) + ": ";
                }
                // The end is still shown as a time only, without its date.
                return start.Value.ToString(DateTimeFormat) + " – " + end.Value.ToString(TimeFormat) + ": ";
            }
            if (end != null)
            {
                return end.Value.ToString(DateTimeFormat) + ": ";
            }
            return "";
        }

        /// <summary>
        /// Logs each distinct (type, HResult) pair once, using its last occurrence and keeping
        /// chronological order, e.g. [IO t1, Access t2, IO t3] logs Access t2 and then IO t3.
        /// </summary>
        private static void LogErrors(string preamble, IEnumerable<Exception> exceptions, bool logAsWarnings = false)
        {
            Logging.Log(Logging.Level.Basic, logAsWarnings ? Logging.Topic.RDPDeviceWarning : Logging.Topic.RDPDeviceError, preamble);

            // The first Reverse lets GroupBy keep the last occurrence; the second restores
            // chronological order.
            foreach (Exception ex in exceptions.Reverse().GroupBy(ex => new { type = ex.GetType(), hresult = ex.HResult }).Select(g => g.First()).Reverse())
            {
                Logging.Log(Logging.Level.Basic, logAsWarnings ? Logging.Topic.RDPDeviceWarning : Logging.Topic.RDPDeviceError, "  [HResult=" + (ex.HResult == 0 ? "0" : "0x" + ex.HResult.ToString("X")) + "] " + ex); // This contains ex.GetType().Name and ex.Message and the stack trace
            }
        }

        /// <summary>
        /// Same de-duplication, applied to each file's timed exceptions.
        /// </summary>
        private static void LogErrors(string preamble, IEnumerable<FileToReplace> filesToReplace, bool logAsWarnings = false)
        {
            Logging.Log(Logging.Level.Basic, logAsWarnings ? Logging.Topic.RDPDeviceWarning : Logging.Topic.RDPDeviceError, preamble);

            foreach (FileToReplace file in filesToReplace)
            {
                if (file == null || !file.Exceptions.Any())
                {
                    continue;
                }

                foreach (TimedException tEx in file.Exceptions.AsEnumerable().Reverse().GroupBy(tEx => new { type = tEx.Exception.GetType(), hresult = tEx.Exception.HResult }).Select(g => g.First()).Reverse())
                {
                    // A path shared by several product entries is marked with their count, e.g.
                    // "<2×>".
                    Logging.Log(Logging.Level.Basic, logAsWarnings ? Logging.Topic.RDPDeviceWarning : Logging.Topic.RDPDeviceError, "  " + file.RelativePath + (file.Files.Skip(1).Any() ? " <" + file.Files.Count() + "×>" : "") + ": " + tEx.Time.ToString(TimeFormat) + ": [HResult=" + (tEx.Exception.HResult == 0 ? "0" : "0x" + tEx.Exception.HResult.ToString("X")) + "] " + tEx.Exception); // This contains ex.GetType().Name and ex.Message and the stack trace
                }
            }
        }

        /// <summary>
        /// Same de-duplication, applied to the exceptions of each entry that has not been unzipped.
        /// </summary>
        private static void LogErrors(string preamble, IEnumerable<FileToUnzip> filesToUnzip, bool logAsWarnings = false)
        {
            Logging.Log(Logging.Level.Basic, logAsWarnings ? Logging.Topic.RDPDeviceWarning : Logging.Topic.RDPDeviceError, preamble);

            foreach (var file in filesToUnzip)
            {
                if (file == null || !file.Exceptions.Any())
                {
                    continue;
                }

                foreach (TimedException tEx in file.Exceptions.AsEnumerable().Reverse().GroupBy(tEx => new { type = tEx.Exception.GetType(), hresult = tEx.Exception.HResult }).Select(g => g.First()).Reverse())
                {
                    // PathIsInvalid identifies failures from path validation, which are labelled
                    // as reading from the zip; all others happened while writing to disk.
                    Logging.Log(Logging.Level.Basic, logAsWarnings ? Logging.Topic.RDPDeviceWarning : Logging.Topic.RDPDeviceError, "  " + file.RelativePath + ": " + tEx.Time.ToString(TimeFormat) + " when " + (file.PathIsInvalid ? "reading from Zip" : "writing to disk") + ": [HResult=" + (tEx.Exception.HResult == 0 ? "0" : "0x" + tEx.Exception.HResult.ToString("X")) + "] " + tEx.Exception); // This contains the exception's type name, message and stack trace
                }
            }
        }

        /// <summary>
        /// Starts a background thread whose Dispatcher becomes the shared worker; if another worker
        /// was published first, the new thread exits and the existing Dispatcher is returned. The
        /// caller waits until the result has been set.
        /// </summary>
        private static Dispatcher CreateFileSystemWorker()
        {
            Dispatcher result = null;

            using (ManualResetEventSlim dispatcherReady = new ManualResetEventSlim())
            {
                new Thread(new ThreadStart(() =>
                {
                    Dispatcher fileSystemWorker = Dispatcher.CurrentDispatcher;

                    // Publishes the Dispatcher only if no worker is set, so concurrent callers end
                    // up sharing a single worker.
                    Dispatcher actualResult = Interlocked.CompareExchange(ref _fileSystemWorker, fileSystemWorker, null);
                    result = actualResult ?? fileSystemWorker;

                    dispatcherReady.Set();

                    // Set happens before this check, so the caller is released with the existing
                    // worker while this thread ends.
                    if (actualResult != null)
                    {
                        return; // Some other file-system worker has started in the meantime
                    }

                    // The counter lets FileSystemWorker_Inactive tell whether any work arrived
                    // during its waiting period.
                    fileSystemWorker.Hooks.OperationStarted += (s, e) => ++FileSystemOperationsCount;
                    fileSystemWorker.Hooks.DispatcherInactive += FileSystemWorker_Inactive;

                    Dispatcher.Run();
                })){IsBackground = true, Name = "FileSystemWorker"}.Start();
                dispatcherReady.Wait();
            }

            return result;
        }

        /// <summary>
        /// On each idle moment, waits one second; if the operation counter is unchanged, the worker
        /// is unpublished and shut down 100 ms later. E.g. the counter is 5 when idle, a new
        /// operation makes it 6, and the worker stays.
        /// </summary>
        private static void FileSystemWorker_Inactive(object sender, EventArgs e)
        {
            uint previousCount = FileSystemOperationsCount;

            Task.Run(async () =>
            {
                await Task.Delay(1000);

                // Shut the worker down only if no file-system operation was run in the meantime
                if (FileSystemOperationsCount == previousCount)
                {
                    Dispatcher fileSystemWorker = sender as Dispatcher;
                    // Clears the shared field only if it still points to this worker, so a newer
                    // worker is never dropped.
                    Interlocked.CompareExchange(ref _fileSystemWorker, null, fileSystemWorker);
                    fileSystemWorker.Hooks.DispatcherInactive -= FileSystemWorker_Inactive;

                    await Task.Delay(100);

                    // InvokeShutdown ends Dispatcher.Run, letting the background thread finish;
                    // the next FileSystemWorker access starts a new one.
                    fileSystemWorker.InvokeShutdown();
                }
            });
        }

        /// <summary>
        /// Strips all four flag bits, e.g. 0xA0000003 becomes NeedDownload and FailureFlag alone
        /// becomes Undefined.
        /// </summary>
        public static Result WithoutFlags(Result value) { return value & ~Result.FlagsMask; }

        #endregion Utilities
    }
}
