/*
 * Runs one information exchange with the peer through the shared remote device server and keeps
 * the matching response. Start attaches handlers before it sends the request, keeps responses in
 * EarlyResponses until the request id is known, then replays them and arms a one-shot timer for
 * the absolute deadline. A response, a disconnect, the timer or Finish moves Status to a final
 * value, which raises Finished and signals FinishedEvent. Finish blocks until that happens or the
 * deadline passes.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Threading;
using System.Timers;

namespace ValreRia.Core.Device.RDP
{
    public class InfoExchanger : IDisposable
    {
        /// <summary>
        /// Ended and every later value are final; Success comes after Ended, so a received response
        /// counts as final.
        /// </summary>
        public enum Progress
        {
            None,
            Started,
            Requested,
            Ended,
            Success,
            NoRemoteSession,
            NoConnection,
            TimedOut,
            Failed,
        }

        //---------------------------------------------------------------------

        private Progress _status;
        public uint RequestId { get; private set; }
        /// <summary>
        /// Absolute deadline that both the timer and Finish use.
        /// </summary>
        public DateTime TimeOut { get; private set; }
        public Progress Status 
        {
            get => _status;
            // Each assignment of a final value through this setter raises Finished and signals the
            // wait handle.
            private set
            {
                _status = value;
                if (value >= Progress.Ended)
                { 
                    Finished?.Invoke(this, Status);
                    if (FinishedEvent != null)
                        FinishedEvent.Set();
                }
            }
        }
        public InfoExchangeResponse Response { get; private set; }
        public event EventHandler<Progress> Finished;
        private RemoteDeviceServer Server;
        private ManualResetEvent FinishedEvent;
        private System.Timers.Timer TimeOutTimer;
        // Responses that arrive before the request id is known are kept here and handled once it
        // is set; null while no request is pending.
        private List<RemoteDeviceServer.MessageReceivedEventArgs<InfoExchangeResponse>> EarlyResponses;
        /// <summary>
        /// Guards the change from buffering to handling responses; Monitor locks are reentrant, so
        /// the replay in Start can call ProcessInfoExchangeResponse, which takes the same lock.
        /// </summary>
        private readonly object IdLock = new object();

        //---------------------------------------------------------------------

        public InfoExchanger()
        {
            Server = RemoteDeviceServer.GetInstanceReference();
            FinishedEvent = new ManualResetEvent(false);
        }

        //---------------------------------------------------------------------

        public bool Start()                 => Start(TimeSpan.FromSeconds(1));
        /// <summary>
        /// The relative timeout becomes an absolute deadline at call time; the parameterless
        /// overload uses one second.
        /// </summary>
        public bool Start(TimeSpan timeOut) => Start(DateTime.Now + timeOut);

        public bool Start(DateTime timeOut)
        {
            // After a disconnect, a failed connection or Dispose, the server reference is gone, so
            // another exchange needs a new instance.
            if (FinishedEvent == null || Server == null)
                throw new ObjectDisposedException(nameof(InfoExchanger));

            try
            {
                FinishedEvent.Reset();
                TimeOut = timeOut;
                Status = Progress.Started;

                // The buffer exists before the handlers are attached and the request is sent, so a
                // response that arrives before the id is returned is kept instead of being
                // compared with a stale RequestId.
                EarlyResponses = new List<RemoteDeviceServer.MessageReceivedEventArgs<InfoExchangeResponse>>();
                Server.InfoExchangeResponse += ProcessInfoExchangeResponse;
                Server.Disconnected += Server_Disconnected;
                var RequestId = Server.ConnectAndExchangeInfo();

                if (RequestId == null)
                {
                    lock (IdLock)
                        EarlyResponses = null;
                    DetachFromServer();
                    // Separates a session that is not remote from a remote session whose server
                    // connection failed.
                    Status = RDS.IsSessionRemote() ? Progress.NoConnection : Progress.NoRemoteSession;
                    return false;
                }

                else
                {
                    // Setting the id and ending buffering under one lock means each concurrent
                    // response is either in the replayed list or checked against the new id.
                    lock (IdLock)
                    {
                        this.RequestId = RequestId.Value;
                        var early = EarlyResponses;
                        EarlyResponses = null;
                        if (Status < Progress.Ended)
                            Status = Progress.Requested;
                        foreach (var response in early)
                            ProcessInfoExchangeResponse(Server, response);
                    }
                    if (TimeOutTimer != null)
                        TimeOutTimer.Dispose();
                    // The interval is the time left until the deadline; if that is zero or
                    // negative, the Timer constructor throws ArgumentException and the catch
                    // reports Failed.
                    TimeOutTimer = new System.Timers.Timer((timeOut - DateTime.Now).TotalMilliseconds) { AutoReset = false };
                    // Fires once on a pool thread and times out only a request that has not yet
                    // ended.
                    TimeOutTimer.Elapsed += (s, e) => { if (Status < Progress.Ended) Status = Progress.TimedOut; };
                    TimeOutTimer.Start();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "InfoExchanger.Start: " + ex);
                Status = Progress.Failed;
                return false;
            }
        }

        //---------------------------------------------------------------------

        public Progress Finish()
        {
            try
            {
                while (Status < Progress.Ended)
                {
                    // The deadline is fixed, so activity does not extend the wait.
                    TimeSpan timeToWait = TimeOut - DateTime.Now;
                    if (timeToWait <= TimeSpan.Zero)
                    {
                        return Status = Progress.TimedOut;
                    }
                    if (FinishedEvent == null)
                        return Status;
                    // Waits for the remaining time; on waking, the loop checks both the status and
                    // the deadline again.
                    FinishedEvent.WaitOne(timeToWait);
                }
            }
            catch (Exception ex)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "InfoExchanger.Finish: " + ex);
            }
            return Status;
        }
        //---------------------------------------------------------------------

        public void Dispose()
        {
            // Disposed first so it cannot time out the request after the handlers are gone.
            if (TimeOutTimer != null)
            {
                TimeOutTimer.Dispose();
                TimeOutTimer = null;
            }
            if (FinishedEvent != null)
            {
                try
                {
                    DetachFromServer();
                    FinishedEvent.Dispose();
                }
                catch (Exception ex)
                {
                    Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "InfoExchanger.Dispose: " + ex);
                }
                FinishedEvent = null;
            }
        }

        //---------------------------------------------------------------------

        private void ProcessInfoExchangeResponse(object sender, RemoteDeviceServer.MessageReceivedEventArgs<InfoExchangeResponse> e)
        {
            try
            {
                lock (IdLock)
                {
                    // While Start still waits for the id, the response is only queued, and the
                    // replay handles it later.
                    if (EarlyResponses != null)
                    {
                        EarlyResponses.Add(e);
                        return;
                    }
                }
                if (e.Message.RequestId != RequestId)
                    return;

                // Stored before the status changes, so a Finished handler can already read it.
                Response = e.Message;

                // A late response after a timeout or failure still turns the status into Success,
                // but it writes the field directly, so Finished is not raised again.
                if (Status < Progress.Ended)
                    Status = Progress.Success;
                else
                    _status = Progress.Success;
            }
            catch (Exception ex)
            {
                Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceError, "InfoExchanger.ProcessInfoExchangeResponse: " + ex);
                Status = Progress.Failed;
            }
        }

        //---------------------------------------------------------------------
        
        private void Server_Disconnected(object sender, DisconnectedEventArgs e)
        {
            Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDeviceWarning, "InfoExchanger.Server_Disconnected: (" + Status + ")");
            lock (IdLock)
            {
                // Only a non-final state becomes Failed; a finished exchange keeps its result.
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
            Server.InfoExchangeResponse -= ProcessInfoExchangeResponse;
            Server.ReleaseInstance();
            Server = null;
        }
    }
}
