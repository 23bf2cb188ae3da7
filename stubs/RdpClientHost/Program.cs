// Stands in for the Remote Desktop client host of RDPAddins add-ins (the add-in framework's process
// inside the RDP client). It does only the host's part for one add-in: it loads the add-in dll, finds
// the IAddin class carrying AddinMetadataAttribute, listens on the Unix SOCK_SEQPACKET socket
// $WINDOWS_STANDIN_DIR/rds/<channel name> (the static virtual channel; the server side connects to it
// through the Windows API stand-in's WTSVirtualChannelOpenEx; one packet is one server write), hands
// the add-in an IChannel over it, raises the UI creation events once, prints what comes back and runs
// until the channel closes. With SHOW_PROTOCOL in the add-in's options, its writes go to the server
// as CHANNEL_PDU_HEADER packet + data packet per chunk of at most 1600 bytes.
// Usage: mono RdpClientHost.exe <path to NorroRa.dll>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using RDPAddins.Common;

namespace RdpClientHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: mono RdpClientHost.exe <path to NorroRa.dll>");
                return 2;
            }
            Type[] types;
            try { types = Assembly.LoadFrom(Path.GetFullPath(args[0])).GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            Type addinType = types.FirstOrDefault(t => t.GetCustomAttribute<AddinMetadataAttribute>() != null && t.GetInterfaces().Contains(typeof(IAddin)));
            if (addinType == null)
            {
                Console.Error.WriteLine("No IAddin class with AddinMetadata in " + args[0]);
                return 1;
            }
            IAddin addin;
            try { addin = (IAddin)Activator.CreateInstance(addinType); }
            catch (Exception e) // e.g. a field type from an assembly this runtime lacks
            {
                Console.Error.WriteLine("Cannot create " + addinType.FullName + ": " + ((e as TargetInvocationException)?.InnerException ?? e).Message);
                return 1;
            }
            var metadata = addinType.GetCustomAttribute<AddinMetadataAttribute>();
            string dir = Environment.GetEnvironmentVariable("WINDOWS_STANDIN_DIR");
            if (string.IsNullOrEmpty(dir))
            {
                Console.Error.WriteLine("WINDOWS_STANDIN_DIR is not set");
                return 2;
            }
            string path = Path.Combine(dir, "rds", metadata.ChannelName);
            var channel = new Channel(path, metadata.Options.HasFlag(ChannelOptions.ShowProtocol));
            Console.WriteLine("Add-in " + addinType.FullName + " \"" + metadata.Name + "\", channel " + metadata.ChannelName +
                ", options 0x" + ((uint)metadata.Options).ToString("X8") + "; listening on " + path);

            addin.Initialize(channel);
            var ui = channel.Ui;
            Raise("TrayMenuCreating", () => ui.Raise(ui.TrayMenuHandlers));
            Raise("MenuCreating", () => ui.Raise(ui.MenuHandlers));
            Raise("ControlCreating", () => ui.Raise(ui.ControlHandlers));
            Raise("IconCreating", () => ui.Raise(ui.IconHandlers));
            Raise("TrayIconCreating", () => ui.Raise(ui.TrayIconHandlers));

            channel.Run();
            Console.WriteLine("Channel closed; host ends.");
            Environment.Exit(0);
            return 0;
        }

        private static void Raise(string name, Func<object> raise)
        {
            try { Console.WriteLine(name + " returned " + Describe(raise())); }
            catch (Exception e)
            {
                e = (e as TargetInvocationException)?.InnerException ?? e;
                Console.WriteLine(name + " threw " + e.GetType().Name + ": " + e.Message);
            }
        }

        private static string Describe(object part)
        {
            switch (part)
            {
                case null: return "null";
                case string text: return text;
                case Menu menu:
                    return (menu is MenuItem item ? "\"" + item.Text + "\"" : menu.GetType().Name) +
                        (menu.MenuItems.Count == 0 ? "" : " [" + string.Join(", ", menu.MenuItems.Cast<Menu>().Select(Describe)) + "]");
                case System.Drawing.Image image: return image.GetType().Name + " " + image.Width + "x" + image.Height;
                case TrayIconDefinition tray:
                    return "TrayIconDefinition(Icon " + (tray.Icon == null ? "null" : tray.Icon.Width + "x" + tray.Icon.Height) + ", \"" + tray.ToolTipText + "\")";
                default: return part.GetType().FullName;
            }
        }
    }

    /// <summary>The add-in's end of the channel, over the accepted socket.</summary>
    internal sealed class Channel : IChannel
    {
        private const int ChunkLength = 1600;
        private readonly string path;
        private readonly bool pduHeaders;
        private readonly List<byte> received = new List<byte>();
        private readonly object writeLock = new object();
        private int listener = -1, peer = -1;

        public Channel(string path, bool pduHeaders)
        {
            this.path = path;
            this.pduHeaders = pduHeaders;
            var addr = new byte[110]; // sockaddr_un: sa_family_t AF_UNIX, char sun_path[108]
            addr[0] = 1;
            byte[] name = Encoding.UTF8.GetBytes(path);
            if (name.Length >= 108)
                throw new PathTooLongException(path);
            name.CopyTo(addr, 2);
            unlink(path);
            if ((listener = socket(1, 5, 0)) < 0 || bind(listener, addr, addr.Length) != 0 || listen(listener, 1) != 0)
                throw new IOException("Cannot listen on " + path + ": errno " + Marshal.GetLastWin32Error());
        }

        public event DataArrivedHandler DataArrived;
        public event EventHandler Disconnected;
        public IUI UI => Ui;
        public readonly HostUI Ui = new HostUI();

        /// <summary>Accepts the server's connection, then raises DataArrived per packet until the peer closes.</summary>
        public void Run()
        {
            while ((peer = accept(listener, IntPtr.Zero, IntPtr.Zero)) < 0 && Marshal.GetLastWin32Error() == 4 /*EINTR*/) { }
            close(listener);
            unlink(path);
            if (peer < 0)
                throw new IOException("accept failed: errno " + Marshal.GetLastWin32Error());
            Console.WriteLine("Server connected.");
            var peek = new byte[1];
            for (;;)
            {
                int length = Recv(peek, 0x22 /*MSG_PEEK|MSG_TRUNC: the whole packet's length*/);
                if (length <= 0)
                    break;
                var packet = new byte[length];
                Recv(packet, 0);
                Console.WriteLine("Received packet of " + length + " bytes: " + BitConverter.ToString(packet, 0, Math.Min(length, 32)) + (length > 32 ? "..." : ""));
                for (int pos = 0; pos < length; pos += ChunkLength)
                {
                    int n = Math.Min(ChunkLength, length - pos);
                    lock (received)
                        received.AddRange(packet.Skip(pos).Take(n));
                    DataArrived?.Invoke((uint)n, (uint)length, (pos == 0 ? DataParts.First : 0) | (pos + n == length ? DataParts.Last : 0));
                }
            }
            Console.WriteLine("Server closed the channel.");
            try { Disconnected?.Invoke(this, EventArgs.Empty); }
            catch (Exception e) { Console.WriteLine("Disconnected handler threw " + e.GetType().Name + ": " + e.Message); }
            close(peer);
        }

        private int Recv(byte[] buffer, int flags)
        {
            int n;
            while ((n = (int)recv(peer, buffer, (IntPtr)buffer.Length, flags)) < 0 && Marshal.GetLastWin32Error() == 4 /*EINTR*/) { }
            return n;
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            lock (received)
            {
                count = Math.Min(count, received.Count);
                received.CopyTo(0, buffer, offset, count);
                received.RemoveRange(0, count);
                return count;
            }
        }

        /// <summary>
        /// One packet per write. With SHOW_PROTOCOL each chunk of at most 1600 bytes goes as a
        /// CHANNEL_PDU_HEADER packet followed by a packet of the chunk's data: the server reads the
        /// header and the data with separate unbuffered reads, and a read shorter than a packet would
        /// drop the packet's rest.
        /// </summary>
        public void Write(byte[] buffer, int offset, int count)
        {
            lock (writeLock)
            {
                if (!pduHeaders)
                {
                    Send(buffer.Skip(offset).Take(count).ToArray());
                    return;
                }
                int pos = 0;
                do
                {
                    int n = Math.Min(ChunkLength, count - pos);
                    // CHANNEL_PDU_HEADER { length = total message length, flags }: FIRST 1, LAST 2, SHOW_PROTOCOL 0x10
                    uint flags = 0x10u | (pos == 0 ? 1u : 0u) | (pos + n == count ? 2u : 0u);
                    Send(BitConverter.GetBytes((uint)count).Concat(BitConverter.GetBytes(flags)).ToArray());
                    if (n > 0)
                        Send(buffer.Skip(offset + pos).Take(n).ToArray());
                    pos += n;
                } while (pos < count);
            }
        }

        private void Send(byte[] packet)
        {
            Console.WriteLine("Sending packet of " + packet.Length + " bytes: " + BitConverter.ToString(packet, 0, Math.Min(packet.Length, 32)) + (packet.Length > 32 ? "..." : ""));
            int n;
            while ((n = (int)send(peer, packet, (IntPtr)packet.Length, 0x4000 /*MSG_NOSIGNAL*/)) < 0 && Marshal.GetLastWin32Error() == 4 /*EINTR*/) { }
            if (n != packet.Length)
                throw new IOException("send failed: errno " + Marshal.GetLastWin32Error());
        }

        [DllImport("libc", SetLastError = true)] private static extern int socket(int domain, int type, int protocol);
        [DllImport("libc", SetLastError = true)] private static extern int bind(int fd, byte[] addr, int length);
        [DllImport("libc", SetLastError = true)] private static extern int listen(int fd, int backlog);
        [DllImport("libc", SetLastError = true)] private static extern int accept(int fd, IntPtr addr, IntPtr length);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr recv(int fd, byte[] buffer, IntPtr length, int flags);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr send(int fd, byte[] buffer, IntPtr length, int flags);
        [DllImport("libc")] private static extern int close(int fd);
        [DllImport("libc")] private static extern int unlink(string path);
    }

    /// <summary>The host's UI: the add-in's parts are printed, not shown.</summary>
    internal sealed class HostUI : IUI
    {
        public MenuCreatingHandler TrayMenuHandlers, MenuHandlers;
        public ControlCreatingHandler ControlHandlers;
        public IconCreatingHandler IconHandlers;
        public TrayIconCreatingHandler TrayIconHandlers;

        public event MenuCreatingHandler TrayMenuCreating { add => TrayMenuHandlers += value; remove => TrayMenuHandlers -= value; }
        public event MenuCreatingHandler MenuCreating { add => MenuHandlers += value; remove => MenuHandlers -= value; }
        public event ControlCreatingHandler ControlCreating { add => ControlHandlers += value; remove => ControlHandlers -= value; }
        public event IconCreatingHandler IconCreating { add => IconHandlers += value; remove => IconHandlers -= value; }
        public event TrayIconCreatingHandler TrayIconCreating { add => TrayIconHandlers += value; remove => TrayIconHandlers -= value; }

        /// <summary>Raises a creating event; "(no handler)" when none is attached.</summary>
        public object Raise(Delegate handlers) => handlers == null ? "(no handler)" : handlers.DynamicInvoke(this);

        public void ShowBalloonTip(int timeoutMs, string title, string text, ToolTipIcon icon, EventHandler clicked)
        {
            Console.WriteLine("Balloon tip (" + icon + ", " + timeoutMs + " ms): " + title + ": " + text);
        }
    }
}
