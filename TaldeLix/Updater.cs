/*
 * Runs one step of a client update as a separate process and reports the outcome as an integer of
 * combined flags. Main reads "name=value" switches into static fields, and can load the
 * ValreRia.Core.Device assembly from a given DLL path before logging is set up. Start then loads
 * the update XML, checks its id against the one passed in, and moves a temporary XML file into
 * place. It then runs the requested step (unzip, replace or undo), saves the XML back, and adds a
 * flag if that save fails.
 */
using ValreRia.Core.Device;
using ValreRia.Core.Device.RDP;
using System;
using System.Globalization;
using System.IO;
using File = System.IO.File;
using System.Linq;
using System.Reflection;
using static ValreRia.Core.Device.Logging;
using static ValreRia.Core.Device.RDP.ClientUpdate;
using static TaldeLix.Updater;

namespace TaldeLix
    {
    public class Updater
        {
        /// <summary>
        /// Process-level bits that are ORed into the exit code on top of the Result value;
        /// FailureFlag occupies the sign bit, so any failure makes the exit code negative.
        /// </summary>
        enum UpdaterResult
            {
            Undefined=0,
            DllNotFound=1,
            FailureFlag=unchecked((int)0x80000000),
            NoLoggingFlag=0x08000000
            }

        /// <summary>
        /// The step selected by the command line; when several step switches are given, the last
        /// one wins.
        /// </summary>
        enum UpdateOperation
            {
            None,
            Unzip,
            Replace,
            Undo,
            Finish
            }

        /// <summary>
        /// Stays null unless a valid hex "id=" argument arrives, and Start refuses to proceed
        /// without it.
        /// </summary>
        static uint? UpdateId= null;
        static UpdateOperation StartWith= UpdateOperation.None;
        static string TempUpdateXmlPath= null;
        static string TempZipPath= null;
        static string LogFilePath= null;
        static string LoggingValue= null;
        /// <summary>
        /// Path to the assembly used for DNFramework, NorroRa and ValreRia.Core.Device when the
        /// runtime cannot find them itself.
        /// </summary>
        static string DllPath= null;

        public static int Main (string[] args)
            {
            // Hooked before InitLogging so that the Logging types it uses can be resolved from
            // DllPath.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            ParseArguments (args);

            bool loggingInitialized;

            try
                {
                // If none of the three assemblies can be found, the runtime reports it as a
                // FileNotFoundException at this call.
                loggingInitialized= InitLogging();
                }
            catch (FileNotFoundException)
                {
                // With no assembly there is no logging, so the exit code only combines
                // FailureFlag, NoLoggingFlag and DllNotFound, giving 0x88000001 read as a negative
                // int.
                return unchecked((int)((uint)UpdaterResult.FailureFlag | (uint)UpdaterResult.NoLoggingFlag | (uint)UpdaterResult.DllNotFound));
                }

            // Detached after the logging step, so the handler only serves assembly loads up to
            // this point.
            AppDomain.CurrentDomain.AssemblyResolve -= CurrentDomain_AssemblyResolve;

            return Start (loggingInitialized);
            }

        /// <summary>
        /// Each argument is split at its first '=' only, so a value may itself contain '='; switch
        /// names are case-insensitive, and unknown switches are ignored.
        /// </summary>
        static void ParseArguments (string[] args)
            {
            foreach (var arg in args)
                {
                string[] splits= arg.Split (new char[] { '=' }, 2);
                string switcher= splits[0];
                string value= splits.Length > 1 ? splits[1] : null;

                switch (switcher.ToLowerInvariant())
                    {
                    case "id":
                        {
                        uint id;
                        // The id is parsed as bare hex without a "0x" prefix; for example "id=1A"
                        // gives 26, while a malformed value leaves UpdateId unchanged.
                        if (value == null
                            || !uint.TryParse (value, NumberStyles.AllowHexSpecifier, NumberFormatInfo.InvariantInfo, out id))
                            continue;

                        UpdateId= id;
                        break;
                        }
                    case "xml":
                        {
                        if (value == null)
                            continue;

                        TempUpdateXmlPath= value;
                        break;
                        }
                    case "unzip":
                        {
                        // Unzip is selected even without a value; TempZipPath then stays null, and
                        // the zip is read from the path stored in the update.
                        StartWith= UpdateOperation.Unzip;

                        if (value == null)
                            continue;

                        TempZipPath= value;
                        break;
                        }
                    case "replace":
                        {
                        StartWith= UpdateOperation.Replace;
                        break;
                        }

                    case "undo":
                        {
                        StartWith= UpdateOperation.Undo;
                        break;
                        }

                    case "finish":
                        {
                        // No case in Start handles Finish, so it falls to the default branch there
                        // and yields FailureFlag.
                        StartWith= UpdateOperation.Finish;
                        break;
                        }

                    case "log":
                        {
                        if (value == null)
                            continue;

                        LogFilePath= value;
                        break;
                        }
                    case "logging":
                        {
                        if (value == null)
                            continue;

                        LoggingValue= value;
                        break;
                        }
                    case "dll":
                        {
                        if (value == null)
                            continue;

                        DllPath= value;
                        break;
                        }
                    }
                }
            }

        /// <summary>
        /// Serves only the three listed simple names, and only when DllPath points to an existing
        /// file; the requested version is not checked.
        /// </summary>
        static Assembly CurrentDomain_AssemblyResolve (object sender, ResolveEventArgs args)
            {
            AssemblyName asmName= new AssemblyName (args.Name);

            if (new[] { "DNFramework",
                        "NorroRa",
                        "ValreRia.Core.Device" }.Contains (asmName.Name)
                && File.Exists (DllPath))
                return Assembly.LoadFile (DllPath);

            // Not handled
            return null;
            }

        /// <summary>
        /// Expects LoggingValue in the form "DDD-H...": three decimal digits, each a defined Level,
        /// then a dash, then a hex topic mask. For example "123-1F" gives levels 1, 2 and 3 and
        /// topics 0x1F = 31.
        /// </summary>
        static bool InitLogging()
            {
            // Length of at least 5 ensures at least one hex digit follows the dash at index 3.
            if (LogFilePath == null || LoggingValue == null || LoggingValue.Length < 5 || LoggingValue[3] != '-')
                return false;

            var levels= new Level[3];

            for (int l= 0; l < 3; l++)
                {
                byte value;
                // NumberStyles.None accepts only a plain digit, so signs and spaces are rejected.
                if (byte.TryParse (LoggingValue.Substring (l, 1), NumberStyles.None, NumberFormatInfo.InvariantInfo, out value)
                    && Enum.IsDefined (typeof(Level), value))
                    {
                    levels[l]= (Level)value;
                    continue;
                    }

                return false;
                }

            int topics;
            if (!int.TryParse (LoggingValue.Substring (4), NumberStyles.AllowHexSpecifier, NumberFormatInfo.InvariantInfo, out topics))
                return false;

            // The first digit is passed as the main level, and the other two go in the last two
            // parameters.
            SetLogging (null, LogFilePath, levels[0], (Topic)topics, levels[1], levels[2]);
            return true;
            }

        static int Start (bool loggingInitialized)
            {
            // Adds NoLoggingFlag to the step result when logging could not be set up, so the
            // caller can tell that no log was written.
            return (int)Start() | (loggingInitialized ? 0 : unchecked((int)(uint)UpdaterResult.NoLoggingFlag));
            }

        static Result Start()
            {
            if (!UpdateId.HasValue)
                {
                Log (Level.Basic, Topic.RDPDevice | Topic.Error, $"Updater.{MethodBase.GetCurrentMethod().Name}: Argument with UpdateId is missing.");
                // Returns before any file is touched, because every later step depends on the id.
                return unchecked((Result)((uint)Result.FailureFlag | (uint)Result.WrongUpdateId));
                }

            Log (Level.Basic, Topic.RDPDevice, $"Updater.{MethodBase.GetCurrentMethod().Name}: #{UpdateId.Value.ToString ("X")} {StartWith}{(TempZipPath == null ? "" : " with temporary Zip file")}{(TempUpdateXmlPath == null ? "" : ", with temporary XML file")}");
            Log (Level.Basic, Topic.RDPDevice, $"Updater.{MethodBase.GetCurrentMethod().Name}: Own NorroRa version: {GetNorroRaVersionString()}");

            ClientUpdate update;

            try
                {
                // Loads the XML from the temporary path when one was given, and otherwise from the
                // default location.
                update= LoadFromXml (false, TempUpdateXmlPath);
                }
            catch (Exception exc)
                {
                Log (Level.Basic, Topic.RDPDevice | Topic.Error, $"Updater.{MethodBase.GetCurrentMethod().Name}: Error loading Update.xml{(TempUpdateXmlPath == null ? "" : " from " + TempUpdateXmlPath)}: {exc}");
                return unchecked((Result)((uint)Result.FailureFlag | (uint)Result.LoadXmlFailed));
                }

            // A null update gives a null id here, which never equals the non-null UpdateId, so it
            // is also treated as a mismatch.
            if (update?.UpdateId != UpdateId)
                {
                Log (Level.Basic, Topic.RDPDevice | Topic.Error, $"Updater.{MethodBase.GetCurrentMethod().Name}: Abort because UpdateIds do not match: arg:#{UpdateId.Value.ToString ("X")} XML:#{update?.UpdateId.ToString ("X")}");
                return unchecked((Result)((uint)Result.FailureFlag | (uint)Result.WrongUpdateId));
                }

            // Starts as true so that an exception during the move still counts as a failed move.
            bool moveXmlFileFailed= true;

            try
                {
                // No temporary XML means nothing to move, which counts as success.
                moveXmlFileFailed= TempUpdateXmlPath != null
                     && !MoveOrDelete (TempUpdateXmlPath, update.UpdateXmlFilePath);
                }
            catch (Exception exc1)
                {
                Log (Level.Basic, Topic.RDPDevice | Topic.Error, $"Updater.{MethodBase.GetCurrentMethod().Name}: Error moving Update.xml from {TempUpdateXmlPath}: {exc1}");
                }

            Result result;

            switch (StartWith)
                {
                default:
                    result= Result.FailureFlag;
                    break;

                case UpdateOperation.None:
                        // With no step requested, the run only relocates the XML and exits without
                        // saving it again.
                        return moveXmlFileFailed ? unchecked((Result)((uint)Result.FailureFlag | (uint)Result.SaveXmlFailedFlag)) : Result.Undefined;

                case UpdateOperation.Unzip:
                    result= StartWithUnzip (update);
                    break;

                case UpdateOperation.Replace:
                    result= StartWithReplace (update);
                    break;

                case UpdateOperation.Undo:
                    result= StartWithUndo (update);
                    break;
                }

            // Saves the update state, including any ErrorMessage set by the step, even when the
            // step failed.
            try
                {
                update.SaveToXml();
                }
            catch
                {
                return result | Result.SaveXmlFailedFlag;
                }

            // A successful save clears any SaveXmlFailedFlag that the step result might contain.
            return result & ~Result.SaveXmlFailedFlag;
            }

        static Result StartWithUnzip (ClientUpdate update)
            {
            Result result= Result.Undefined;
            // Records when moving the temporary zip failed, so a timestamped note can be added to
            // ErrorMessage at the end.
            DateTime? moveDateFailure= null;

            try
                {
                string zipPath= update.UpdatedFilesZipFilePath;
                byte[] zipData= null;

                // The whole zip is read into memory first, so the temporary file can then be moved
                // over zipPath while its data is still available.
                try
                    {
                    using (FileStream zipFileStream= new FileStream (TempZipPath ?? zipPath, FileMode.Open, FileAccess.Read))
                        {
                        zipData= new byte[zipFileStream.Length];
                        zipFileStream.Read (zipData, 0, zipData.Length);
                        }
                    }
                catch (Exception exc)
                    {
                    Log (Level.Basic, Topic.RDPDevice | Topic.Error, $"Updater.StartWithUnzip: Error reading zip file {TempZipPath ?? zipPath}: {exc}");
                    // The escaped format keeps '-', ':' and '.' literal, so timestamps do not
                    // depend on the culture's separators.
                    update.ErrorMessage= DateTime.Now.ToString (@"yyyy\-MM\-dd\ HH\:mm\:ss\.fff") + ": Error reading " + (TempZipPath == null ? "" : "(temporary) ") + "zip file (as admin).";
                    result= unchecked((Result)((uint)Result.FailureFlag | (uint)Result.UnzipFailed));
                    }

                if (TempZipPath != null)
                    {
                    try
                        {
                        // Clearing TempZipPath marks that the zip now lives at zipPath, which
                        // allows it to be deleted after a clean unzip below.
                        if (MoveOrDelete (TempZipPath, zipPath))
                            TempZipPath= null;
                        else
                            moveDateFailure= DateTime.Now;
                        }
                    catch (Exception exc)
                        {
                        moveDateFailure= DateTime.Now;
                        Log (Level.Basic, Topic.RDPDevice | Topic.Error, $"Updater.StartWithUnzip: Error moving UpdatedFiles.zip from {TempZipPath}: {exc}");
                        }
                    }

                // Unzip and Execute run only if the read succeeded; a failed move alone does not
                // stop them.
                if (result == Result.Undefined)
                    {
                    string errMsg= update.UnzipReceivedFiles (zipData);

                    // The zip is deleted only when every file unpacked and the copy at zipPath is
                    // the one that was read; failing to delete it is ignored.
                    if (errMsg == null && TempZipPath == null)
                        {
                        if (Log (Level.Tracing, Topic.RDPDevice))
                            Log ($"Updater.StartWithUnzip: All files unzipped successfully; deleting \"{zipPath}\".");

                        try
                            {
                            File.Delete (zipPath);
                            }
                        catch {}
                        }


                    try
                        {
                        result= update.Execute();
                        if (update.FilesToDownload != null)
                            Log (Level.Basic, Topic.RDPDevice | Topic.Error, $"Updater.StartWithUnzip: Update aborted because some files are still missing: {string.Join (", ", update.FilesToDownload.Select (file => $"\"{file}\""))}");

                        // On failure, the unzip message is placed before Execute's own message.
                        if (result.HasFlag (Result.FailureFlag))
                            update.ErrorMessage= (errMsg == null ? "" : errMsg + Environment.NewLine) + update.ErrorMessage;
                        else if (update.FilesToDownload != null)
                            {
                            update.ErrorMessage= errMsg ?? $"Update aborted because {update.FilesToDownload.Count} file{(update.FilesToDownload.Count == 1 ? " is" : "s are")} still missing.";
                            result|= Result.FailureFlag;
                            }
                        }
                    catch (Exception exc)
                        {
                        if (update.ErrorMessage == null)
                            update.ErrorMessage= DateTime.Now.ToString (@"yyyy\-MM\-dd\ HH\:mm\:ss\.fff") + ": " + exc.GetType ().Name + " while executing update: " + exc.Message;

                        Log (Level.Basic, Topic.RDPDevice | Topic.Error, $"Updater.StartWithUnzip (Execute): {exc}");
                        result= unchecked((Result)((uint)Result.FailureFlag | (uint)Result.UnzipFailed));
                        }
                    }
                }
            catch (Exception exc)
                {
                if (update.ErrorMessage == null)
                    update.ErrorMessage= DateTime.Now.ToString (@"yyyy\-MM\-dd\ HH\:mm\:ss\.fff") + ": " + exc.GetType ().Name + " while unzipping: " + exc.Message;

                Log (Level.Basic, Topic.RDPDevice | Topic.Error, $"Updater.StartWithUnzip (UnzipReceivedFiles): {exc}");
                result= unchecked((Result)((uint)Result.FailureFlag | (uint)Result.UnzipFailed));
                }

            // A failed move is reported even when unzip and execute succeeded, by adding
            // SaveZipFailedFlag and appending a timestamped line.
            if (moveDateFailure.HasValue)
                {
                try
                    {
                    update.ErrorMessage= update.ErrorMessage + (update.ErrorMessage == null ? "" : Environment.NewLine)
                                         + moveDateFailure.Value.ToString (@"yyyy\-MM\-dd\ HH\:mm\:ss\.fff")
                                         + ": Error saving received updated files to UpdatedFiles.zip";
                    }
                catch {}

                result|= Result.SaveZipFailedFlag;
                }

            return result;
            }

        /// <summary>
        /// Wraps ReplaceFiles so an exception becomes a timestamped ErrorMessage, unless one is
        /// already set, and a ReplaceAndUndoFailed result.
        /// </summary>
        static Result StartWithReplace (ClientUpdate update)
            {
            try
                {
                return update.ReplaceFiles();
                }
            catch (Exception exc)
                {
                if (update.ErrorMessage == null)
                    update.ErrorMessage= DateTime.Now.ToString (@"yyyy\-MM\-dd\ HH\:mm\:ss\.fff") + ": " + exc.GetType ().Name + " while replacing: " + exc.Message;

                Log (Level.Basic, Topic.RDPDevice | Topic.Error, $"Updater.StartWithReplace: {exc}");
                return unchecked((Result)((uint)Result.FailureFlag | (uint)Result.ReplaceAndUndoFailed));
                }
            }

        /// <summary>
        /// Same handling as StartWithReplace, applied to UndoReplacements; both share the
        /// ReplaceAndUndoFailed code.
        /// </summary>
        static Result StartWithUndo (ClientUpdate update)
            {
            try
                {
                return update.UndoReplacements();
                }
            catch (Exception exc)
                {
                if (update.ErrorMessage == null)
                    update.ErrorMessage= DateTime.Now.ToString (@"yyyy\-MM\-dd\ HH\:mm\:ss\.fff") + ": " + exc.GetType ().Name + " while undoing replacements: " + exc.Message;

                Log (Level.Basic, Topic.RDPDevice | Topic.Error, $"Updater.StartWithUndo: {exc}");
                return unchecked((Result)((uint)Result.FailureFlag | (uint)Result.ReplaceAndUndoFailed));
                }
            }
        }
    }
