// Stands in for RDPAddins.Common, the outside add-in framework that hosts Remote Desktop client
// add-ins (RemoteDeviceAddin). Only the types and members the add-in uses are here, written from
// its call sites; a host (such as the RDP client host stand-in) implements IChannel and IUI.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace RDPAddins.Common
{
    /// <summary>Marks an add-in class: its display name, static virtual channel name and channel options.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class AddinMetadataAttribute : Attribute
    {
        public AddinMetadataAttribute(string name, string channelName, ChannelOptions options)
        {
            Name = name;
            ChannelName = channelName;
            Options = options;
        }

        public string Name { get; }
        public string ChannelName { get; }
        public ChannelOptions Options { get; }
    }

    /// <summary>The CHANNEL_OPTION_* bits of the Remote Desktop channel definition.</summary>
    [Flags]
    public enum ChannelOptions : uint
    {
        ShowProtocol = 0x00200000,
        Compress = 0x00400000,
        PriorityHigh = 0x08000000,
    }

    /// <summary>Which part of a message a DataArrived chunk is.</summary>
    [Flags]
    public enum DataParts
    {
        First = 1,
        Last = 2,
    }

    public interface IAddin
    {
        void Initialize(IChannel channel);
    }

    public delegate void DataArrivedHandler(uint dataLength, uint totalLength, DataParts parts);

    /// <summary>The add-in's end of its static virtual channel.</summary>
    public interface IChannel
    {
        /// <summary>A chunk arrived; totalLength is the whole message's length, read with Read once Last is set.</summary>
        event DataArrivedHandler DataArrived;
        event EventHandler Disconnected;
        IUI UI { get; }
        /// <summary>Reads received data; returns 0 when nothing is left.</summary>
        int Read(byte[] buffer, int offset, int count);
        /// <summary>Writes one message.</summary>
        void Write(byte[] buffer, int offset, int count);
    }

    public delegate Menu MenuCreatingHandler(IUI ui);
    public delegate Control ControlCreatingHandler(IUI ui);
    public delegate Image IconCreatingHandler(IUI ui);
    public delegate TrayIconDefinition TrayIconCreatingHandler(IUI ui);

    /// <summary>The host's user interface: it raises the creating events to get the add-in's parts.</summary>
    public interface IUI
    {
        event MenuCreatingHandler TrayMenuCreating;
        event MenuCreatingHandler MenuCreating;
        event ControlCreatingHandler ControlCreating;
        event IconCreatingHandler IconCreating;
        event TrayIconCreatingHandler TrayIconCreating;

        void ShowBalloonTip(int timeoutMs, string title, string text, ToolTipIcon icon, EventHandler clicked);
    }

    public class TrayIconDefinition
    {
        public Icon Icon { get; set; }
        public string ToolTipText { get; set; }
    }
}
