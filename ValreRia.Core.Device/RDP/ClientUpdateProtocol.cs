/*
 * Defines the XML-serializable records of a client update manifest: products that hold files, each
 * file with a relative path, size, SHA-1 hash, version strings and a progress state. File pairs
 * its typed hash and Version fields, which the serializer ignores, with string properties that the
 * serializer reads and writes in their place. FileToReplace wraps a grouping of File entries keyed
 * by path, so that one progress value can be set on all of them at once. FileToReplace and
 * FileToUnzip both collect TimedException records for failed attempts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValreRia.Core.Device.RDP
{
    public partial class ClientUpdate
    {
        public class Product
        {
            [System.Xml.Serialization.XmlAttribute] public string Name;

            [System.Xml.Serialization.XmlElement("File")] public File[] Files;
        }

        public class File
        {
            [System.Xml.Serialization.XmlAttribute] public FileProgress Progress;

            /// <example>RDPAddins.dll</example>
            [System.Xml.Serialization.XmlAttribute("Path")] public string RelativePath;

            [System.Xml.Serialization.XmlAttribute] public uint Size;

            [System.Xml.Serialization.XmlAttribute("SHA1")]
            public string SHA1_XmlValue
            {
                get
                {
                    // Only a hash of exactly 20 bytes is written out, as 40 lowercase hex
                    // characters; for example, the bytes 0x0A, 0xFF give "0aff". Any other length
                    // yields null.
                    if (SHA1Hash != null && SHA1Hash.Length == 20)
                    {
                        return string.Concat(System.Linq.Enumerable.Select(SHA1Hash, b => b.ToString("x2")));
                    }

                    return null;
                }
                set
                {
                    // Only a string of exactly 40 characters is parsed; null or any other length
                    // clears the hash.
                    if (value == null || value.Length != 20 * 2)
                    {
                        SHA1Hash = null;
                        return;
                    }

                    // An existing 20-byte array is reused and overwritten in place, and a new one
                    // is made only when the field is null or the wrong size.
                    if (SHA1Hash == null || SHA1Hash.Length != 20)
                    {
                        SHA1Hash = new byte[20];
                    }

                    for (int i = 0; i < 20; ++i)
                    {
                        // Character pair i starts at offset 2*i, so i = 3 reads characters 6 and
                        // 7. AllowHexSpecifier parses the pair as hex digits with no prefix.
                        if (byte.TryParse(value.Substring(i << 1, 2), System.Globalization.NumberStyles.AllowHexSpecifier, System.Globalization.NumberFormatInfo.InvariantInfo, out byte b))
                        {
                            SHA1Hash[i] = b;
                        }

                        else
                        {
                            // One unparsable pair drops the whole hash rather than keeping the
                            // bytes already written.
                            SHA1Hash = null;
                            break;
                        }
                    }
                }
            }

            /// <summary>
            /// This field is read and written through SHA1_XmlValue, which stands in for it in the
            /// XML.
            /// </summary>
            [System.Xml.Serialization.XmlIgnore] public byte[] SHA1Hash;

            [System.Xml.Serialization.XmlAttribute("AssemblyVersion")]
            public string AssemblyVersion_XmlValue
            {
                get { return AssemblyVersion == null ? null : AssemblyVersion.ToString(); }
                set
                {
                    // TryParse writes straight into the field. Null or malformed text ends with a
                    // null version, which the getter then returns as null.
                    if (!System.Version.TryParse(value, out AssemblyVersion))
                    {
                        AssemblyVersion = null;
                    }
                }
            }
            /// <summary>NULL for native code</summary>
            /// <example>1.0.0.0</example>
            [System.Xml.Serialization.XmlIgnore] public Version AssemblyVersion;

            public string ProductVersion;

            public string FileVersion;

            public File() { }

            /// <summary>
            /// Builds a manifest entry from a command's file description and starts it at
            /// DownloadPending.
            /// </summary>
            public File(UpdateClientCommand.File file)
            {
                Progress          = FileProgress.DownloadPending;

                RelativePath      = file.RelativePath;
                Size              = file.Size;
                SHA1Hash          = file.SHA1Hash;

                AssemblyVersion   = file.AssemblyVersion;
                ProductVersion    = file.ProductVersion;
                FileVersion       = file.FileVersion;
            }
        }

        /// <summary>For internal use, for grouping files by path incl. from different products, and tracking their timed failures &amp; replacement progress</summary>
        private class FileToReplace
        {
            /// <summary>NULL if no files exist in the group</summary>
            public string RelativePath => (Files == null ? null : Files.Key);

            /// <remarks>NULL when no files exist</remarks>
            public System.Linq.IGrouping<string, File> Files { get; private set; }

            /// <summary>
            /// The setter is write-only and stamps the value onto every File in the group, so all
            /// entries sharing this path end up in the same state. A null group makes the call do
            /// nothing.
            /// </summary>
            public FileProgress Progress {
                                           set
                                           {
                                               if (Files != null)
                                               {
                                                   // Set the Progress value for the whole group
                                                   foreach (File file in Files)
                                                   {
                                                       file.Progress = value;
                                                   }
                                               }
                                           }
            }

            /// <summary>
            /// Starts with capacity for three entries, and the list grows if more failures are
            /// recorded.
            /// </summary>
            public List<TimedException> Exceptions = new List<TimedException>(3);

            public FileToReplace(System.Linq.IGrouping<string, File> files)
            {
                Files = files;
            }

            public void AddException(DateTime time, Exception exception)
            {
                Exceptions.Add(new TimedException() { Time = time, Exception = exception });
            }
        }

        public class FileToUnzip
        {
            public string RelativePath;

            /// <summary>NULL until the path has been checked</summary>
            public string FullFilePath;

            /// <summary>TRUE for an entry whose path could not be used for unzipping</summary>
            public bool PathIsInvalid;

            public List<TimedException> Exceptions = new List<TimedException>(3);

            public FileToUnzip(string relativePath)
            {
                RelativePath = relativePath;
            }

            public void AddException(System.DateTime time, Exception exception)
            {
                Exceptions.Add(new TimedException() { Time = time, Exception = exception });
            }

            public override string ToString()
            {
                // Only the most recent failure is described, and the result is null when nothing
                // has been recorded.
                TimedException ex = Exceptions.LastOrDefault();
                // The wording depends on PathIsInvalid; for example, an IOException on a valid
                // path gives "IOException while unzipping <path>: <message>".
                return ex == null ? null : ex.Exception.GetType().Name + " while " + (PathIsInvalid ? "trying to unzip " : "unzipping ") + RelativePath + ": " + ex.Exception.Message;
            }
        }

        /// <summary>
        /// Pairs a caught exception with the time the caller gives, so that repeated failures for
        /// one file can be told apart by when they happened.
        /// </summary>
        public class TimedException
        {
            public DateTime Time;
            public Exception Exception;
        }
    }
}
