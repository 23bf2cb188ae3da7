/*
 * Drives one client update over the shared remote device server: it hashes the local plugin file,
 * asks the peer to compare it, and answers a file request with a zipped package. StartUpdate
 * subscribes to server events before it sends the request, and it keeps responses in
 * EarlyResponses until the returned update id is known, then replays them under IdLock. Responses,
 * the background zip task and disconnects all move Status forward, and any value from Ended on
 * signals the Finished event. Finish blocks the caller until such a final status is reached or
 * until the given timeout passes with no activity, and Dispose detaches from the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;

namespace ValreRia.Core.Device.RDP
{
    /// <summary>
    /// Holds one server reference from construction until DetachFromServer releases it. After a
    /// disconnect, a failed connection or Dispose, that reference is gone and StartUpdate throws
    /// ObjectDisposedException, so another attempt needs a new instance.
    /// </summary>
    public class ClientUpdater : IDisposable
    {
        /// <summary>
        /// The order matters: Ended and every value after it are final states, tested with &gt;=
        /// and &lt; throughout, so any new non-final state must be placed before Ended.
        /// </summary>
        public enum Progress
        {
            None,
            Started,
            Requested,
            FilesRequested,
            FilesSent,
            Ended,
            UpToDate,
            NeedMstscRestart,
            ErrorMessage,
            NoConnection,
            TimedOut,
            Failed,
        }

        //---------------------------------------------------------------------

        private Progress _status;
        /// <summary>
        /// Id returned by the server for the current request; responses that carry any other id are
        /// ignored.
        /// </summary>
        public uint UpdateId { get; private set; }
        public Progress Status 
        { 
            get => _status; 
            // Setting any final state signals Finished, which wakes a waiting Finish; after
            // Dispose the null check skips this.
            private set
            {
                _status = value;
                if (value >= Progress.Ended)
                    Finished?.Set();
            }
        }
        /// <summary>
        /// Refreshed on each step and response; Finish measures its timeout from this value, so
        /// ongoing activity extends the wait.
        /// </summary>
        public DateTime LastActivity { get; private set; }
        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Maps the relative paths sent to the peer to local full paths, ignoring case;
        /// MapFilePaths fills it and ZipAndSend looks paths up again when the peer requests files.
        /// </summary>
        private Dictionary<string, string> FullPathOf;
        /// <summary>
        /// Set only during the hashing block of StartUpdate and null otherwise.
        /// </summary>
        private SHA1 Hasher;
        private RemoteDeviceServer Server;
        private ManualResetEvent Finished;
        // Responses that arrive before the update id is known are kept here and handled once it
        // is set; null while no request is pending.
        private List<RemoteDeviceServer.MessageReceivedEventArgs<UpdateClientResponse>> EarlyResponses;
        /// <summary>
        /// Guards the switch from buffering responses to handling them, and the final-state checks;
        /// Monitor locks are reentrant, so the replay in StartUpdate can call
        /// ProcessUpdateClientResponse, which takes the same lock.
        /// </summary>
        private readonly object IdLock = new object();

        //---------------------------------------------------------------------

        public ClientUpdater()
        {
            // Acquires a reference that DetachFromServer later gives back through ReleaseInstance.
            Server = RemoteDeviceServer.GetInstanceReference();
            Finished = new ManualResetEvent(false);
        }

        //---------------------------------------------------------------------

        public bool StartUpdate()
        {
            // Returns true once the request is sent and its id is known; otherwise returns false,
            // with Status set to NoConnection when no id came back or to Failed when an exception
            // occurred.
            if (Finished == null || Server == null)
                throw new ObjectDisposedException(nameof(ClientUpdater));

            try
            {
                // Cleared so that a signal from an earlier run does not end the next Finish at
                // once.
                Finished.Reset();
                Status = Progress.Started;
                LastActivity = DateTime.Now;
                FullPathOf = new Dictionary<string, string>(1, StringComparer.OrdinalIgnoreCase);
                UpdateClientCommand.FileSet FileSet;
                // The hash covers the whole file, read from its start; Hasher is nulled afterwards
                // because the using block has already disposed it.
                using (Hasher = SHA1.Create())
                {
                    // MapFilePaths must run before DetermineSizeAndHash, which looks up the full
                    // path in FullPathOf; the running assembly's own file is announced under the
                    // relative path given.
                    FileSet = new UpdateClientCommand.FileSet
                    {
                        Main = DetermineSizeAndHash(
                            MapFilePaths(
                                @"Plugins\NorroRa.dll",
                                Assembly.GetExecutingAssembly().Location)),
                    };
                }
                Hasher = null;
                LastActivity = DateTime.Now;

                // The buffer exists before the handlers are attached, so any response that arrives
                // before ConnectAndUpdateClient returns is kept instead of being compared against
                // a stale UpdateId.
                EarlyResponses = new List<RemoteDeviceServer.MessageReceivedEventArgs<UpdateClientResponse>>();
                Server.UpdateClientResponse += ProcessUpdateClientResponse;
                Server.Disconnected += Server_Disconnected;
                var UpdateId = Server.ConnectAndUpdateClient(FileSet, null, null);

                // A null id means no request went out, so the buffer is dropped and the handlers
                // are removed.
                if (UpdateId == null)
                {
                    lock (IdLock)
                        EarlyResponses = null;
                    DetachFromServer();
                    Status = Progress.NoConnection;
                    return false;
                }

                else
                {
                    // Setting the id and ending buffering under one lock means a concurrent
                    // response is either in the list replayed here or checked against the new id.
                    lock (IdLock)
                    {
                        this.UpdateId = UpdateId.Value;
                        var early = EarlyResponses;
                        EarlyResponses = null;
                        // A disconnect handled in the meantime may already have set a final state,
                        // which must not be lowered back to Requested.
                        if (Status < Progress.Ended)
                            Status = Progress.Requested;
                        LastActivity = DateTime.Now;
                        // Replayed in arrival order after Requested is set, so their results
                        // overwrite it.
                        if (early != null)
                            foreach (var response in early)
                                ProcessUpdateClientResponse(Server, response);
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                // A failure while hashing or sending the request ends here as Failed, for example
                // a missing file or one larger than UInt32.MaxValue bytes.
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdater.StartUpdate: " + ex);
                Status = Progress.Failed;
                return false;
            }
        }

        //---------------------------------------------------------------------

        public Progress Finish(TimeSpan timeOut)
        {
            try
            {
                // The timeout runs from LastActivity, not from this call: with timeOut 30 s and
                // the last activity 20 s ago, the wait is 10 s, and the loop recomputes it after
                // each wake, so new activity extends it.
                while (Status < Progress.Ended)
                {
                    TimeSpan timeToWait = LastActivity + timeOut - DateTime.Now;
                    if (timeToWait <= TimeSpan.Zero)
                    {
                        // Assigning TimedOut also signals Finished, because it is a final state.
                        return Status = Progress.TimedOut;
                    }
                    // After Dispose the event is gone, so the current non-final status is
                    // returned.
                    if (Finished == null)
                        return Status;
                    Finished.WaitOne(timeToWait);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdater.Finish: " + ex);
            }
            return Status;
        }
        //---------------------------------------------------------------------

        public void Dispose()
        {
            // Finished doubles as the disposed flag, so repeated calls do nothing.
            if (Finished != null)
            {
                try
                {
                    DetachFromServer();
                    Finished.Dispose();
                }
                catch (Exception ex)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdater.Dispose: " + ex);
                }
                // With Finished null, the Status setter skips signalling and StartUpdate throws.
                Finished = null;
            }
        }

        //---------------------------------------------------------------------

        private UpdateClientCommand.File MapFilePaths(string relativePath, string fullPath)
        {
            // Overwrites any earlier mapping for the same path; the returned entry carries only
            // the relative path, and DetermineSizeAndHash fills in size and hash.
            FullPathOf[relativePath] = fullPath;
            return new UpdateClientCommand.File { RelativePath = relativePath };
        }

        //---------------------------------------------------------------------

        private UpdateClientCommand.File DetermineSizeAndHash(UpdateClientCommand.File file)
        {
            if (!FullPathOf.TryGetValue(file.RelativePath, out string fullPath))
                throw new ArgumentException($"UpdateClientCommand.File.RelativePath \"{file.RelativePath}\" is missing in {nameof(FullPathOf)} Dictionary.", nameof(file));
            using (FileStream fileStream = new FileStream(fullPath, FileMode.Open, FileAccess.Read))
            {
                // The size is sent as a UInt32, so larger files are rejected rather than
                // truncated.
                if (fileStream.Length > UInt32.MaxValue)
                    throw new NotSupportedException($"File size of \"{file.RelativePath}\" (\"{fullPath}\") is greater than {UInt32.MaxValue}: {fileStream.Length}");
                file.Size = (UInt32)fileStream.Length;
                // Needs Hasher to be set, which is true only inside StartUpdate's using block.
                file.SHA1Hash = Hasher.ComputeHash(fileStream);
                return file;
            }
        }

        //---------------------------------------------------------------------

        private void ProcessUpdateClientResponse(object sender, RemoteDeviceServer.MessageReceivedEventArgs<UpdateClientResponse> e)
        {
            try
            {
                // While StartUpdate still waits for the id, the response is only queued, and the
                // replay handles it later.
                lock (IdLock)
                {
                    if (EarlyResponses != null)
                    {
                        EarlyResponses.Add(e);
                        return;
                    }
                }
                // Responses for any other update id are dropped without touching LastActivity.
                if (e.Message.UpdateId != UpdateId)
                    return;
                LastActivity = DateTime.Now;

                // Response codes without a case leave Status unchanged.
                switch (e.Message.ResponseCode)
                {
                    case UpdateClientResponseCode.UpToDate:               Status = Progress.UpToDate;         break;
                    case UpdateClientResponseCode.NeedMstscRestart:       Status = Progress.NeedMstscRestart; break;
                    case UpdateClientResponseCode.Failed:
                        ErrorMessage = e.Message.ErrorMessage;
                        // A Failed response with no text becomes Failed and is logged; with text
                        // it becomes ErrorMessage, and the text stays readable in the ErrorMessage
                        // property.
                        if (ErrorMessage == null)
                        { 
                            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "ClientUpdater.ProcessUpdateClientResponse: Received ResponseCode Failed without ErrorMessage.");
                            Status = Progress.Failed;
                        }
                        else
                            Status                                        = Progress.ErrorMessage;
                        break;
                    case UpdateClientResponseCode.RequestFiles:
                        Status = Progress.FilesRequested;
                        var RelativeFilePaths = e.Message.RelativeFilePaths;
                        // Zipping runs on the thread pool, so the server's event thread returns at
                        // once; the path list is captured from a local.
                        Task.Run(() =>
                        {
                            ZipAndSend(RelativeFilePaths);
                        });
                        break;

                    // no default case: new ResponseCodes are ignored
                    // this ensures compatibility
                }
            }
            catch (Exception ex)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdater.ProcessUpdateClientResponse: " + ex);
                Status = Progress.Failed;
            }
            LastActivity = DateTime.Now;
        }

        //---------------------------------------------------------------------

        private void ZipAndSend(IEnumerable<string> relativeFilePaths)
        {
            // Server may already be null if a disconnect or Dispose detached it while the task was
            // queued.
            if (Server == null)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdater.ZipAndSend: Failed because RemoteDeviceServer is null.");
                Status = Progress.Failed;
                return ;
            }

            try
            {
                // GetTempFileName creates an empty file; DeleteOnClose removes it when this stream
                // closes, and FileShare.Delete permits that while the file is open.
                using (FileStream zipFile = new FileStream(Path.GetTempFileName(), FileMode.Open, FileAccess.ReadWrite, FileShare.Read | FileShare.Delete, 4096, FileOptions.DeleteOnClose))
                {
                    // Create the zip content into the temp-file

                    using (ZipArchive zipArchive = new ZipArchive(zipFile, ZipArchiveMode.Create, leaveOpen: true))
                    {
                        // A null list yields an empty archive, which is still sent.
                        if (relativeFilePaths != null)
                        {
                            // Repeated requests for the same file, in any letter case, give a
                            // single entry; a path missing from FullPathOf throws
                            // KeyNotFoundException and ends in Failed.
                            foreach (var relativePath in relativeFilePaths.Distinct(StringComparer.OrdinalIgnoreCase))
                            {
                                using (FileStream fileStream = new FileStream(FullPathOf[relativePath], FileMode.Open, FileAccess.Read))
                                using (Stream entry = zipArchive.CreateEntry(relativePath, CompressionLevel.Fastest).Open())
                                {
                                    fileStream.CopyTo(entry);
                                    LastActivity = DateTime.Now;
                                }
                            }
                        }
                    }

                    // Send collected data of temp-file

                    zipFile.Position = 0;
                    // The archive writes its central directory when disposed, and leaveOpen kept
                    // the temp stream usable, so the finished zip is read back into memory in one
                    // piece.
                    byte[] data = new byte[zipFile.Length];
                    zipFile.Read(data, 0, data.Length);
                    // Checked again because a disconnect on another thread may have detached the
                    // server during zipping.
                    if (Server == null)
                    {
                        Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdater.ZipAndSend: Failed because RemoteDeviceServer is null (after zipping).");
                        Status = Progress.Failed;
                    }
                    else
                    {
                        LastActivity = DateTime.Now;
                        Server.SendUpdatedFilesPackage(UpdateId, data);
                        // The peer may have answered already; its final state is kept.
                        lock (IdLock)
                        {
                            if (Status < Progress.Ended)
                                Status = Progress.FilesSent;
                        }
                    }

                    // zipFile will be deleted by deleteOnClose flag
                }
            }
            catch (Exception ex)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "ClientUpdater.ZipAndSend: " + ex);
                Status = Progress.Failed;
            }
            // Also refreshed after a failure, so Finish measures the next timeout from the end of
            // this task.
            LastActivity = DateTime.Now;
        }

        //---------------------------------------------------------------------

        private void Server_Disconnected(object sender, DisconnectedEventArgs e)
        {
            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "ClientUpdater.Server_Disconnected: (" + Status + ")");
            lock (IdLock)
            {
                // Only a non-final state becomes Failed; a completed update keeps its result.
                if (Status < Progress.Ended)
                    Status = Progress.Failed;
            }
            DetachFromServer();
        }

        //---------------------------------------------------------------------

        private void DetachFromServer()
        {
            // The null check makes detaching idempotent, since Dispose, the disconnect handler and
            // a failed start may each call it.
            if (Server == null)
                return;
            Server.Disconnected -= Server_Disconnected;
            Server.UpdateClientResponse -= ProcessUpdateClientResponse;
            Server.ReleaseInstance();
            Server = null;
        }

        //---------------------------------------------------------------------
    }
}
