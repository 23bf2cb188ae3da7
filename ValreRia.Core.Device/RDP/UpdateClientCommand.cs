using System;
using System.IO;
using ValreRia.Core.Device.RDP;
using System.Linq;

namespace ValreRia.Core.Device.RDP
{
	/// <summary>
	/// Data for updating the client. Must only be sent between compatible versions, or it causes a failure. The prerequisite is that the "TestCommandVersioning" command has been sent *and* responded and that both the DLL and EXE agrees on being compatible using this command.
	/// </summary>
	public class UpdateClientCommand : ServerMessage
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
		/// A unique identifier that the client has to send back in its <see cref="UpdateClientResponse"/>.
		/// </summary>
		public uint UpdateId;

		/// <summary>
		/// What types of logs the client has to log to the ValreRia Remote Log file. 
		/// </summary>
		public LogLevels LogLevels;

		/// <summary>
		/// The version number of the ValreRia Remote Device files. 
		/// </summary>
		public uint NorroRaVersion;

		/// <summary>
		/// The date of the version of the update being sent. Format: YYYYMMDD
		/// </summary>
		public uint NorroRaVersionDate;

		/// <summary>
		/// Tge version before a update is essential. Client may require an update from a version below this version, but if the client has a version number lower then this, an update is required.
		/// </summary>
		public uint UpdatingIsEssentialBeforeVersion;

		/// <summary>
		/// Info about optional components.
		/// </summary>
		public UpdateClientFlags Flags;

		/// <summary>
		/// The display version of the update being sent. For example: "1.2.4-beta2". Is null if it is the same as <see cref="NorroRaVersion"/>.
		/// </summary>
		public string NorroRaDisplayVersion;

		/// <summary>
		/// Files for the ValreRia Remote Device application. Doesn't need to be given if there is no update needed for it.
		/// </summary>
		public FileSet NorroRaFiles;

		/// <summary>
		/// Files for it that aren't a part of a product. The client will delete any files that aren't listed in this command, in <see cref="Products"/> or used by either in <see cref="NorroRaFiles"/> as this command can only have a null <see cref="FileSet.Main"/> file.
		/// </summary>
		public FileSet[] ProductlessFiles;

		/// <summary>
		/// Files for it that belong to a product. The client will delete any files that aren't listed in this command, in <see cref="ProductlessFiles"/> or used by either in <see cref="NorroRaFiles"/> as this command can only have a null <see cref="FileSet.Main"/> file. 
		/// </summary>
		public Product[] Products;

		public override ServerMessageId MessageId
		{
			get { return ServerMessageId.UpdateClient; }
		}
		protected override int DataLengthHighEstimate
		{
			get
			{
				// Sum of the fixed fields: 4 (UpdateId) + 12 (three uint versions) + 1 (Flags),
				// plus the rest as counted by LogLevels; the two 2s that follow are the
				// productless and product counts.
				return 20 + 	
					Message.EstimateDataLength(NorroRaDisplayVersion, 0) +
					2 +
					2 +
					(NorroRaFiles == null ? 2 : NorroRaFiles.EstimateDataLength()) +
					(ProductlessFiles == null ? 0 : ProductlessFiles.Sum((file) => file.EstimateDataLength())) +
					(Products == null ? 0 : Products.Sum((product) => product.EstimateDataLength()));
			}
		}

		#region Contstructors & init & internal stuff.

		public UpdateClientCommand(FileSet norroRaFiles, FileSet[] productlessFiles = null, Product[] products = null) : 
			this(norroRaFiles, productlessFiles, products, Logging.LogLevel, Logging.WarningsLogLevel, Logging.ErrorsLogLevel) { }

		public UpdateClientCommand(FileSet norroRaFiles, ValreRia.Core.Device.Logging.Level logLevel) : 
			this(norroRaFiles, null, null, logLevel, logLevel, logLevel) { }

		public UpdateClientCommand(FileSet norroRaFiles, ValreRia.Core.Device.Logging.Level logLevel, ValreRia.Core.Device.Logging.Level warningsLogLevel, ValreRia.Core.Device.Logging.Level errorsLogLevel) : 
			this(norroRaFiles, null, null, logLevel, warningsLogLevel, errorsLogLevel) { }

		public UpdateClientCommand(FileSet norroRaFiles, FileSet[] productlessFiles, ValreRia.Core.Device.Logging.Level logLevel) :
			this (norroRaFiles, productlessFiles, null, logLevel, logLevel, logLevel) { }

		public UpdateClientCommand(FileSet norroRaFiles, FileSet[] productlessFiles, ValreRia.Core.Device.Logging.Level logLevel, ValreRia.Core.Device.Logging.Level warningsLogLevel, ValreRia.Core.Device.Logging.Level errorsLogLevel) : 
			this(norroRaFiles, productlessFiles, null, logLevel, warningsLogLevel, errorsLogLevel) { }

		public UpdateClientCommand(FileSet norroRaFiles, Product[] products) : 
			this (norroRaFiles, null, products) { }

		public UpdateClientCommand(FileSet norroRaFiles, Product[] products, ValreRia.Core.Device.Logging.Level logLevel) : 
			this(norroRaFiles, null, products, logLevel, logLevel, logLevel) { }

		public UpdateClientCommand(FileSet norroRaFiles, Product[] products, ValreRia.Core.Device.Logging.Level logLevel, ValreRia.Core.Device.Logging.Level warningsLogLevel, ValreRia.Core.Device.Logging.Level errorsLogLevel) : 
			this(norroRaFiles, null, products, logLevel, warningsLogLevel, errorsLogLevel) { }

		public UpdateClientCommand(FileSet norroRaFiles, FileSet[] productlessFiles, Product[] products, ValreRia.Core.Device.Logging.Level logLevel) : 
			this(norroRaFiles, productlessFiles, products, logLevel, logLevel, logLevel) { }

		public UpdateClientCommand(FileSet norroRaFiles, FileSet[] productlessFiles, Product[] products, ValreRia.Core.Device.Logging.Level logLevel, ValreRia.Core.Device.Logging.Level warningsLogLevel, ValreRia.Core.Device.Logging.Level errorsLogLevel) : base(0, 0)
		{
			// TickCount wraps and can be negative; the cast keeps its bits, so the id is only
			// distinct between commands built at different ticks.
			UpdateId = (uint)Environment.TickCount;
			this.LogLevels = new LogLevels(logLevel, warningsLogLevel, errorsLogLevel);
			NorroRaVersion = 26;
			NorroRaVersionDate = 20231010;
			UpdatingIsEssentialBeforeVersion = 0;
			NorroRaDisplayVersion = null;
			// Always true here, so the display-version-is-null flag is set. WriteData recomputes
			// the flag anyway.
			if(NorroRaDisplayVersion == null)
				Flags = UpdateClientFlags.NorroRaDisplayVersionIsNull;
			NorroRaFiles = norroRaFiles;
			ProductlessFiles = productlessFiles;
			Products = products;
		}
		#pragma warning disable
		/// <summary>
		/// Used only by Parse, which fills every field from the stream.
		/// </summary>
		private UpdateClientCommand() : base(0, 0) { }
		#pragma warning restore

		#endregion

		/// <summary>
		/// One file entry. Optional fields are written only when their bit is set in the flags
		/// byte, so a reader must read them in the same order: hash, file version, product version,
		/// assembly version.
		/// </summary>
		public class File
		{
			//Path of a file, relative to the client's exe file.
			public string RelativePath;
			//Size in bytes.
			public uint Size;
			private FileFlags Flags;
			//A SHA1 hash of the file.
			public byte[] SHA1Hash;
			//Version info that can be included in referer.
			public string FileVersion;
			//Version info that can be included in referer.
			public string ProductVersion;
			//Version of the binary code, usually only used for DLLs.
			public Version AssemblyVersion;

			/// <summary>
			/// The 4 is Size and the 1 is the flags byte. The hash counts only when it is exactly
			/// 20 bytes, matching the rule WriteData uses to set its flag.
			/// </summary>
			public int EstimateDataLength()
			{
				return Message.EstimateDataLength(RelativePath,1) + 
					4 +
					1 +
					(SHA1Hash == null || SHA1Hash.Length != 20 ? 0 : 20) +
					Message.EstimateDataLength(FileVersion, 0) +
					Message.EstimateDataLength(ProductVersion, 0) +
					(AssemblyVersion == null ? 0 : Message.EstimateDataLength(AssemblyVersion.ToString(), 1));
			}

			public void WriteData(BinaryWriter writer)
			{
				// An empty path is written for null and turned back into null by Parse through
				// NullIfEmpty.
				writer.Write(RelativePath ?? "");
				writer.Write(Size);
				// The flags are recomputed from the current values on every write, so a stale
				// Flags field never reaches the stream. A hash that is not exactly 20 bytes is
				// dropped silently, and an empty FileVersion or ProductVersion is sent as absent,
				// so it parses back as null.
				writer.Write((byte)(Flags = (FileFlags)(
					(AssemblyVersion == null ? 0 : 4) |
					(SHA1Hash == null || SHA1Hash.Length != 20 ? 0 : 8) |
					(string.IsNullOrEmpty(FileVersion) ? 0 : 1) |
					(string.IsNullOrEmpty(ProductVersion) ? 0 : 2))));
				if(Flags.HasFlag(FileFlags.SHA1Hash))
					writer.Write(SHA1Hash);
				if(Flags.HasFlag(FileFlags.FileVersion))
					writer.Write(FileVersion);
				if(Flags.HasFlag(FileFlags.ProductVersion))
					writer.Write(ProductVersion);
				if(Flags.HasFlag(FileFlags.AssemblyVersion))
					writer.Write(AssemblyVersion.ToString());
			}

			public static File Parse(BinaryReader reader)
			{
				File file = new File()
				{
					RelativePath = Misc.NullIfEmpty(reader.ReadString()),
					Size = reader.ReadUInt32(),
					Flags = (FileFlags)reader.ReadByte()
				};
				if(file.Flags.HasFlag(FileFlags.SHA1Hash))
					file.SHA1Hash = reader.ReadBytes(20);
				if(file.Flags.HasFlag(FileFlags.FileVersion))
					file.FileVersion = reader.ReadString();
				if(file.Flags.HasFlag(FileFlags.ProductVersion))
					file.ProductVersion = reader.ReadString();
				if(file.Flags.HasFlag(FileFlags.AssemblyVersion))
					file.AssemblyVersion = Version.Parse(reader.ReadString());
				return file;
			}

			[Flags]
			enum FileFlags : byte
			{
				None = 0,
				FileVersion = 1 << 0,
				ProductVersion = 1 << 1,
				AssemblyVersion = 1 << 2,
				SHA1Hash = 1 << 3
			}
		}
		/// <summary>
		/// On the wire this is a ushort count that includes Main, followed by the files. A count of
		/// 0 means there is no Main. For example, a Main with 3 attachments is written as count 4
		/// and then 4 file entries.
		/// </summary>
		public class FileSet
		{
			//The main file, the entry point of this FileSet.
			public File Main;
			//Attachments that are given to this file.
			public File[] Attachments;

			public int EstimateDataLength()
			{
				// The attachments are not written when Main is null, so they are not counted here
				// either.
				if(Main == null)
					return 2;

				return 2 + 
					Main.EstimateDataLength() +
					(Attachments == null ? 0 : Attachments.Sum((file) => file.EstimateDataLength()));
			}

			public void WriteData(BinaryWriter writer)
			{
				if(Main == null)
				{
					writer.Write((ushort)0);
					return;
				}

				// The count includes Main. More than 65534 attachments would overflow the ushort
				// cast and corrupt the stream.
				writer.Write((ushort)(Attachments == null ? 1 : (1 + Attachments.Length)));

				Main.WriteData(writer);

				if(Attachments != null)
					foreach(File attachment in Attachments)
						attachment.WriteData(writer);
			}

			public static FileSet Parse(BinaryReader reader)
			{
				ushort totalLength = reader.ReadUInt16();
				if(totalLength == 0)
					return new FileSet();

				FileSet set = new FileSet() {Main = File.Parse(reader)};
				// The count is reused as the attachment count and then as the loop index, so it is
				// not kept.
				if((totalLength -= 1) == 0)
					return set;

				set.Attachments = new File[totalLength];
				for(totalLength = 0; totalLength < set.Attachments.Length; totalLength++)
					set.Attachments[totalLength] = File.Parse(reader);

				return set;
			}

			public override string ToString()
			{
				// Gives a comma-separated list of paths with Main first, for example
				// "a.exe,b.dll".
				return Main == null ? "" : Main.RelativePath + (Attachments == null ? "" : string.Concat(Attachments.Select((a) => "," + a.RelativePath)));
			}
		}

		public class Product
		{
			//The name of the product.
			public string Name;
			//The files in this product.
			public FileSet[] Files;

			public int EstimateDataLength()
			{
				// The 2 is the ushort FileSet count. Every FileSet is at least 2 bytes even when
				// its Main is null.
				return Message.EstimateDataLength(Name, 1) + 2 +
					(Files == null ? 0 : Files.Sum((file) => file.EstimateDataLength()));
			}

			public void WriteData(BinaryWriter writer)
			{
				writer.Write(Name ?? "");
				// Sets with a null Main are still written as 2-byte empties, so they keep their
				// position in the list.
				writer.Write((ushort)(Files == null ? 0 : Files.Length));
				if(Files != null)
					foreach(FileSet file in Files)
						file.WriteData(writer);
			}

			public static Product Parse(BinaryReader reader)
			{
				Product product = new Product() { Name = reader.ReadString() };
				ushort fileCount = reader.ReadUInt16();
				if(fileCount == 0)
					return product;

				product.Files = new FileSet[fileCount];
				for(fileCount = 0; fileCount < product.Files.Length; fileCount++)
					product.Files[fileCount] = FileSet.Parse(reader);

				return product;
			}

			public override string ToString()
			{
				string res = Files == null ? "" : string.Join(" ", Files.Where((files) => files.Main != null).Select((files) => files.ToString()));
				// An empty product gives "Name:". A product with no name gives only the file list,
				// which may be "".
				return string.IsNullOrEmpty(Name) ? res : Name + (res != "" ? ": " + res : ":");
			}
		}

		protected override void WriteData(BinaryWriter writer)
		{
			writer.Write(UpdateId);

			LogLevels.WriteData(writer);

			writer.Write(NorroRaVersion);
			writer.Write(NorroRaVersionDate);
			writer.Write(UpdatingIsEssentialBeforeVersion);

			// Only bit 0 is owned here. It is cleared and then set again from
			// NorroRaDisplayVersion, and the other bits pass through unchanged. If a null
			// string were written with the flag clear, the writer would throw.
			writer.Write((byte)(Flags = (UpdateClientFlags)(((byte)Flags & 0xFE/*111111110*/) | (NorroRaDisplayVersion == null ? 1 : 0))));
			if(!Flags.HasFlag(UpdateClientFlags.NorroRaDisplayVersionIsNull))
				writer.Write(NorroRaDisplayVersion);

			// Both counts are written before any FileSet, because Parse has to size its arrays
			// before it reads the sets. This order has to match Parse exactly.
			writer.Write((ushort)(ProductlessFiles == null ? 0 : ProductlessFiles.Length));
			writer.Write((ushort)(Products == null ? 0 : Products.Length));

			(NorroRaFiles ?? new FileSet()).WriteData(writer);
			if(ProductlessFiles != null)
				foreach(FileSet file in ProductlessFiles)
					file.WriteData(writer);
			if(Products != null)
				foreach(Product product in Products)
					product.WriteData(writer);
		}

		public static new UpdateClientCommand Parse(BinaryReader reader, ServerMessageId messageId, ushort messageVersion, ushort minimumCompatibleVersion)
		{
			// The private constructor leaves Flags unset, and Flags is read below.
			UpdateClientCommand command = new UpdateClientCommand() { MessageVersion = messageVersion, MinimumCompatibleVersion = minimumCompatibleVersion };
			command.UpdateId = reader.ReadUInt32();
			command.LogLevels = ValreRia.Core.Device.RDP.LogLevels.Parse(reader);

			command.NorroRaVersion = reader.ReadUInt32();
			command.NorroRaVersionDate = reader.ReadUInt32();
			command.UpdatingIsEssentialBeforeVersion = reader.ReadUInt32();

			command.Flags = (UpdateClientFlags)reader.ReadByte();
			if(!command.Flags.HasFlag(UpdateClientFlags.NorroRaDisplayVersionIsNull))
				command.NorroRaDisplayVersion = reader.ReadString();

			ushort numberOfProductlessFiles = reader.ReadUInt16();
			// A count of zero leaves the array null rather than empty, so a round trip turns empty
			// arrays into null.
			if(numberOfProductlessFiles > 0)
				command.ProductlessFiles = new FileSet[numberOfProductlessFiles];

			ushort productCount = reader.ReadUInt16();
			if(productCount > 0)
				command.Products = new Product[productCount];

			command.NorroRaFiles = FileSet.Parse(reader);
			// An empty NorroRaFiles set is the wire form of null, so it is mapped back to
			// null.
			if(command.NorroRaFiles.Main == null)
				command.NorroRaFiles = null;

			if(command.ProductlessFiles != null)
				for(numberOfProductlessFiles = 0; numberOfProductlessFiles < command.ProductlessFiles.Length; numberOfProductlessFiles++)
					command.ProductlessFiles[numberOfProductlessFiles] = FileSet.Parse(reader);

			if(command.Products != null)
				for(productCount = 0; productCount < command.Products.Length; productCount++)
					command.Products[productCount] = Product.Parse(reader);

			return command;
		}

		public override string ToString()
		{
			return "UpdateClientCommand(#" + UpdateId.ToString("X") + " V" + 
				(NorroRaDisplayVersion == null ? NorroRaVersion.ToString() : ("\"" + NorroRaDisplayVersion + "\"(" + NorroRaVersion.ToString() + ")")) + 
				(NorroRaVersionDate == 0 ? "" : " " + NorroRaVersionDate.ToString().Insert(6, "-").Insert(4, "-")) + (UpdatingIsEssentialBeforeVersion == 0 ? "" : " !<" + UpdatingIsEssentialBeforeVersion) +
				(NorroRaFiles == null || NorroRaFiles.Main == null ? "" : (" NorroRa: " + NorroRaFiles)) + 
				(ProductlessFiles == null ? "" : string.Concat(ProductlessFiles.Where((files) => files.Main != null).Select((files) => " " + files))) + 
				(Products == null ? "" : string.Concat(Products.Select((p) => p.ToString()).Where((product) => product != "").Select((product) => " " + product))) + ", " + LogLevels + " " + VersionsToString + ")";
		}
	}

	/// <summary>
	/// The reply to the client after it has received an update command.
	/// </summary>
	public class UpdateClientResponse : ClientMessage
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
		/// The id of the update the response is sent to.
		/// </summary>
		public uint UpdateId;
		/// <summary>
		/// How the client responded to the <see cref="UpdateClientCommand"/>.
		/// </summary>
		public UpdateClientResponseCode ResponseCode;
		/// <summary>
		/// If this is not null, and <see cref="ResponseCode"/>==RequestFiles, these are the
		/// file paths that the client is missing. The server should send an <see cref="UpdatedFilesPackage"/>
		/// to resume the update. One file. Or all of them, it is up to the server.
		/// </summary>
		public string[] RelativeFilePaths;

		/// <summary>
		/// If this is not null, and <see cref="ResponseCode"/>==Failed, this is the error message the client
		/// had when trying to update. This error message can be sent in an information message to the user, so
		/// make sure that the message is both worthy of information and non-threatening.
		/// </summary>
		public string ErrorMessage;

		public override ClientMessageId MessageId
		{
			get { return ClientMessageId.UpdateClient; }
		}
		protected override int DataLengthHighEstimate
		{
			get
			{
				// 7 = 4 (UpdateId) + 1 (code) + 2 (the path count). The estimate skips
				// ErrorMessage, even though a Failed response writes it.
				return 7 + (ResponseCode != UpdateClientResponseCode.RequestFiles || RelativeFilePaths == null ? 0 : RelativeFilePaths.Sum((path) => Message.EstimateDataLength(path, 1)));
			}
		}

		#region Init stuff
		public UpdateClientResponse(uint updateId, UpdateClientResponseCode responseCode) : this()
		{
			this.UpdateId = updateId;
			this.ResponseCode = responseCode;
		}
		public UpdateClientResponse(uint updateId, string errorMessage) : this()
		{
			this.UpdateId = updateId;
			this.ResponseCode = UpdateClientResponseCode.Failed;
			this.ErrorMessage = errorMessage;
		}
		public UpdateClientResponse(uint updateId, string[] requestFilePaths) : this()
		{
			this.UpdateId = updateId;
			this.ResponseCode = UpdateClientResponseCode.RequestFiles;
			this.RelativeFilePaths = requestFilePaths;
		}

		#pragma warning disable
		private UpdateClientResponse() : base(0, 0) { }
		#pragma warning restore
		#endregion

		protected override void WriteData(BinaryWriter writer)
		{
			writer.Write(UpdateId);
			writer.Write((byte)ResponseCode);
			// Only RequestFiles and Failed carry a payload. Every other code is just the id and
			// the code byte.
			switch(ResponseCode)
			{
				case UpdateClientResponseCode.RequestFiles:
					writer.Write((ushort)(RelativeFilePaths == null ? 0 : RelativeFilePaths.Length));
					if(RelativeFilePaths != null)
						foreach(string path in RelativeFilePaths)
							writer.Write(path);
					break;
				case UpdateClientResponseCode.Failed:
					// An empty string stands for null, and Parse turns it back into null.
					writer.Write(ErrorMessage ?? "");
					break;
			}
		}

		public static new UpdateClientResponse Parse(BinaryReader reader, ClientMessageId messageId, ushort messageVersion, ushort minimumCompatibleVersion)
		{
			UpdateClientResponse command = new UpdateClientResponse() { MessageVersion = messageVersion, MinimumCompatibleVersion = minimumCompatibleVersion };
			command.UpdateId = reader.ReadUInt32();
			command.ResponseCode = (UpdateClientResponseCode)reader.ReadByte();
			switch(command.ResponseCode)
			{
				case UpdateClientResponseCode.RequestFiles:
					ushort arrayLength = reader.ReadUInt16();
					// A count of zero parses to a null array, not an empty one.
					if(arrayLength != 0)
					{
						command.RelativeFilePaths = new string[arrayLength];
						for(arrayLength = 0; arrayLength < command.RelativeFilePaths.Length; arrayLength++)
							command.RelativeFilePaths[arrayLength] = reader.ReadString();
					}
					break;
				case UpdateClientResponseCode.Failed:
					command.ErrorMessage = Misc.NullIfEmpty(reader.ReadString());
					break;
			}
			return command;
		}

		public override string ToString()
		{
			return "UpdateClientResponse(#" + UpdateId.ToString("X") + " " + ResponseCode.ToString() +
				(ResponseCode != UpdateClientResponseCode.RequestFiles || RelativeFilePaths == null || RelativeFilePaths.Length == 0 ? "" : (": " + string.Join(" | ", RelativeFilePaths))) +
				(ResponseCode != UpdateClientResponseCode.Failed || ErrorMessage == null ? "" : (": \"" + ErrorMessage + "\"")) + " " + VersionsToString + ")";
		}
	}

	/// <summary>
	/// A package of zipped files that aren't updated, added or updated to update. Is a reply to an UpdateClient message if pieces are missing.
	/// </summary>
	public class UpdatedFilesPackage : ServerMessage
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
		/// The id of the update that this is a reply to.
		/// </summary>
		public uint UpdateId;

		/// <summary>
		/// What types of logs the client has to log to the ValreRia Remote Log file. 
		/// </summary>
		public LogLevels LogLevels;

		/// <summary>
		/// The files, zipped with GZip, are sent in this message. If null, the server thinks that the client has all the files it needs.
		/// </summary>
		public byte[] ZippedFiles;

		public override ServerMessageId MessageId
		{
			get { return ServerMessageId.UpdatedFiles; }
		}

		protected override int DataLengthHighEstimate
		{
			get
			{
				// 11 = 4 (UpdateId) + 4 (the int length), with the rest for LogLevels, plus the
				// payload bytes.
				return 11 + (ZippedFiles == null ? 0 : ZippedFiles.Length);
			}
		}

		#region Init stuff

		/// <summary>
		/// Adds zipped files to the packages.
		/// </summary>
		/// <param name="updateId"></param>
		/// <param name="zippedFiles">A zip file, GZipped.</param>
		public UpdatedFilesPackage(uint updateId, byte[] zippedFiles) : 
			this (updateId, zippedFiles, Logging.LogLevel, Logging.WarningsLogLevel, Logging.ErrorsLogLevel)
		{}
		/// <summary>
		/// Adds zipped files to the packages.
		/// </summary>
		/// <param name="updateId"></param>
		/// <param name="zippedFiles">A zip file, GZipped.</param>
		public UpdatedFilesPackage(uint updateId, byte[] zippedFiles, ValreRia.Core.Device.Logging.Level logLevel) :
			this(updateId, zippedFiles, logLevel, logLevel, logLevel) { }
		/// <summary>
		/// Adds zipped files to the packages.
		/// </summary>
		/// <param name="updateId"></param>
		/// <param name="zippedFiles">A zip file, GZipped.</param>
		public UpdatedFilesPackage(uint updateId, byte[] zippedFiles, ValreRia.Core.Device.Logging.Level logLevel, ValreRia.Core.Device.Logging.Level warningsLogLevel, ValreRia.Core.Device.Logging.Level errorsLogLevel) : this()
		{
			UpdateId = updateId;
			this.LogLevels = new LogLevels(logLevel, warningsLogLevel, errorsLogLevel);
			ZippedFiles = zippedFiles;
		}
		#pragma warning disable
		private UpdatedFilesPackage() : base(0, 0) { }
		#pragma warning restore
		#endregion

		protected override void WriteData(BinaryWriter writer)
		{
			writer.Write(UpdateId);

			LogLevels.WriteData(writer);

			// The length is a signed int, and 0 marks a null payload. Parse reads 0 back as
			// ZippedFiles staying null.
			writer.Write(ZippedFiles == null ? 0 : ZippedFiles.Length);
			if(ZippedFiles != null)
				writer.Write(ZippedFiles);
		}

		public static new UpdatedFilesPackage Parse(BinaryReader reader, ServerMessageId messageId, ushort messageVersion, ushort minimumCompatibleVersion)
		{
			UpdatedFilesPackage command = new UpdatedFilesPackage() { MessageVersion = messageVersion, MinimumCompatibleVersion = minimumCompatibleVersion };
			command.UpdateId = reader.ReadUInt32();

			command.LogLevels = ValreRia.Core.Device.RDP.LogLevels.Parse(reader);

			int length;
			// A length of zero or less means there is no payload, and ZippedFiles stays null.
			if((length = reader.ReadInt32()) <= 0)
				return command;

			Stream stream = reader.BaseStream;
			// On a seekable stream, the length is capped at the bytes left, so a length that is
			// too large cannot request a huge buffer. On a stream that cannot seek, ReadBytes
			// simply returns what it can.
			if(stream.CanSeek)
			{
				long remaining = Math.Max(0L, stream.Length - stream.Position);
				if(length > remaining)
					length = (int)remaining;
			}

			command.ZippedFiles = reader.ReadBytes(length);
			return command;
		}

		public override string ToString()
		{
			int fileSize = ZippedFiles == null ? 0 : ZippedFiles.Length;
			return "UpdatedFilesPackage(#" + UpdateId.ToString("X") + ", " + LogLevels + ", " + fileSize.ToString() + " Zip-byte" + (fileSize == 1 ? " " : "s ") + VersionsToString + ")";
		}
	}
}
