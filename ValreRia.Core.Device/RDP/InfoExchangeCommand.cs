using System;
using System.IO;
using ValreRia.Core.Device.RDP;

namespace ValreRia.Core.Device.RDP
{
	/// <summary>
	/// Version information of the ValreRia Remote Device that is exchanged with the client.
	/// </summary>
	public class InfoExchangeCommand : ServerMessage
	{
		/// <summary>
		/// The current version of the message.
		/// </summary>
		public const ushort CurrentVersion = 0;

		/// <summary>
		/// The oldest version that this version of the class is compatible with. 
		/// </summary>
		/// <remarks>
		/// <para>-1 = This message is not compatible with any (released) message. This is illegal.</para>
		/// <para> 0 = This message is only compatible with a message from the same version of the ValreRia Remote Device.</para>
		/// <para> 1 = This message is currently not compatible with any other version of this message in any version of the ValreRia Remote Device.</para>
		/// <para> 2+ = This message is compatible with any version of this message in any version of the ValreRia Remote Device starting from the version of ValreRia Remote Device that supports the version of the message that is sent in the message.</para>
		/// </remarks>
		public const ushort CompatibleFromVersion = 0;


		/// <summary>
		/// A unique identifier that the client has to send back in its response to the <see cref="InfoExchangeCommand"/>, if any.
		/// </summary>
		public uint RequestId;
		/// <summary>
		/// The version number of the ValreRia Remote Device files. 
		/// </summary>
		public uint NorroRaVersion;
		/// <summary>
		/// The date of the version of the ValreRia Remote Device update being sent. Format: YYYYMMDD
		/// </summary>
		public uint NorroRaVersionDate;
		/// <summary>
		/// Tge version before a update is essential. Client may require an update from a version below this version, but if the client has a version number lower then this, an update is required.
		/// </summary>
		public uint UpdatingIsEssentialBeforeVersion;
		/// <summary>
		/// Info about optional components.
		/// </summary>
		public InfoExchangeFlags Flags;
		/// <summary>
		/// The display version of the ValreRia Remote Device. For example: "1.2.4-beta2". Is null if it is the same as <see cref="NorroRaVersion"/>.
		/// </summary>
		public string NorroRaDisplayVersion;

		public override ServerMessageId MessageId
		{
			get { return ServerMessageId.InfoExchange; }
		}

		protected override int DataLengthHighEstimate
		{
			get
			{
				// 17 = 4 (RequestId) + 12 (three uint versions) + 1 (Flags), plus the optional
				// display version.
				return 17 + Message.EstimateDataLength(NorroRaDisplayVersion,0);
			}
		}
		#region Constructors
		public InfoExchangeCommand():base(0,0)
		{
			// TickCount wraps and can be negative. The cast keeps its bits as the request id.
			RequestId = (uint)Environment.TickCount;
			NorroRaVersion = 26;
			NorroRaVersionDate = 20231010;
			UpdatingIsEssentialBeforeVersion = 0;
			NorroRaDisplayVersion = null;
			// Always true here, so the display-version-is-null flag is set. WriteData recomputes
			// it anyway.
			if(NorroRaDisplayVersion == null)
				Flags = InfoExchangeFlags.NorroRaDisplayVersionIsNull;
		}
		#endregion
		protected override void WriteData(BinaryWriter writer)
		{
			writer.Write(RequestId);

			writer.Write(NorroRaVersion);
			writer.Write(NorroRaVersionDate);
			writer.Write(UpdatingIsEssentialBeforeVersion);

			// Bit 0 is rebuilt from NorroRaDisplayVersion, and the other bits are kept.
			// This has to match the read order in Parse.
			writer.Write((byte)(Flags = (InfoExchangeFlags)(((byte)Flags & 0xFE/*111111110*/) | (NorroRaDisplayVersion == null ? 1 : 0))));
			if(!Flags.HasFlag(InfoExchangeFlags.NorroRaDisplayVersionIsNull))
				writer.Write(NorroRaDisplayVersion);

		}

		public static new InfoExchangeCommand Parse(BinaryReader reader, ServerMessageId messageId, ushort messageVersion, ushort minimumCompatibleVersion)
		{
			// This uses the public constructor, whose defaults, including a new RequestId, are all
			// overwritten by the values read below.
			InfoExchangeCommand command = new InfoExchangeCommand() { MessageVersion = messageVersion, MinimumCompatibleVersion = minimumCompatibleVersion };
			command.RequestId = reader.ReadUInt32();

			command.NorroRaVersion = reader.ReadUInt32();
			command.NorroRaVersionDate = reader.ReadUInt32();
			command.UpdatingIsEssentialBeforeVersion = reader.ReadUInt32();

			command.Flags = (InfoExchangeFlags)reader.ReadByte();
			if(!command.Flags.HasFlag(InfoExchangeFlags.NorroRaDisplayVersionIsNull))
				command.NorroRaDisplayVersion = reader.ReadString();

			return command;
		}

		public override string ToString()
		{
			return "InfoExchangeCommand(#" + RequestId.ToString("X") + ", V" +
				(NorroRaDisplayVersion == null ? NorroRaVersion.ToString() : ("\"" + NorroRaDisplayVersion + "\"(" + NorroRaVersion.ToString() + ")")) +
				(NorroRaVersionDate == 0 ? "" : " " + NorroRaVersionDate.ToString().Insert(6, "-").Insert(4, "-")) + (UpdatingIsEssentialBeforeVersion == 0 ? "" : " !<" + UpdatingIsEssentialBeforeVersion) + " " + VersionsToString + ")";
		}
	}

	/// <summary>
	/// The reply of the client to an <see cref="InfoExchangeCommand"/>.
	/// </summary>
	public class InfoExchangeResponse : ClientMessage
	{
		/// <summary>
		/// The current version of the message.
		/// </summary>
		public const ushort CurrentVersion = 0;

		/// <summary>
		/// The oldest version that this version of the class is compatible with. See <see cref="InfoExchangeCommand.CompatibleFromVersion"/>.
		/// </summary>
		public const ushort CompatibleFromVersion = 0;

		/// <summary>
		/// The <see cref="InfoExchangeCommand.RequestId"/> of the command answered.
		/// </summary>
		public uint RequestId;

		public override ClientMessageId MessageId
		{
			get { return ClientMessageId.InfoExchange; }
		}

		protected override int DataLengthHighEstimate
		{
			get { return 4; }
		}

		public InfoExchangeResponse(uint requestId):base(CurrentVersion, CompatibleFromVersion)
		{
			RequestId = requestId;
		}

		protected override void WriteData(BinaryWriter writer)
		{
			writer.Write(RequestId);
		}

		public static new InfoExchangeResponse Parse(BinaryReader reader, ClientMessageId messageId, ushort messageVersion, ushort minimumCompatibleVersion)
		{
			return new InfoExchangeResponse(reader.ReadUInt32()) { MessageVersion = messageVersion, MinimumCompatibleVersion = minimumCompatibleVersion };
		}

		public override string ToString()
		{
			return "InfoExchangeResponse(#" + RequestId.ToString("X") + " " + VersionsToString + ")";
		}
	}
}
