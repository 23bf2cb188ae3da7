using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using TaldeLix;
using ValreRia.Core.Device;
using ValreRia.Core.Device.RDP;
using Xunit;

namespace NorroRa.Tests
{
    // TaldeLix.exe's Main, run on an Update.xml the test writes through ClientUpdate.SaveToXml.
    public class UpdaterTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "UpdaterTests-" + Guid.NewGuid().ToString("N"));

        public UpdaterTests() { Directory.CreateDirectory(dir); }

        public void Dispose()
        {
            Logging.SetLogging(null, null, Logging.Level.Off, Logging.Topic.None);
            Directory.Delete(dir, true);
        }

        // Update.xml for UpdateId 0x1A with TargetDirectory = dir, at dir/NorroRa Update/Update.xml
        ClientUpdate SaveUpdateXml()
        {
            var update = new ClientUpdate { UpdateId = 0x1A, TargetDirectory = dir };
            update.SaveToXml();
            return update;
        }

        int Run(params string[] args)
        {
            // Main keeps the switches in static fields; each run starts from their initial values
            foreach (var field in typeof(Updater).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            return Updater.Main(args);
        }

        string[] Args(string id, string xml, string logging) => new[] {
            id == null ? "" : "id=" + id, "xml=" + xml, "log=" + Path.Combine(dir, "u.log"), "logging=" + logging,
            "dll=" + typeof(ClientUpdate).Assembly.Location };

        [Fact]
        public void TempXmlIsMovedIntoPlace()
        {
            string xmlPath = SaveUpdateXml().UpdateXmlFilePath, temp = Path.Combine(dir, "temp.xml");
            File.Move(xmlPath, temp);

            Assert.Equal(0, Run(Args("1A", temp, "222-FFFFFFFF")));
            Assert.False(File.Exists(temp));
            Assert.Equal(0x1Au, ClientUpdate.LoadFromXml(false, xmlPath).UpdateId);
            Assert.Contains("Updater.Start: #1A None, with temporary XML file", File.ReadAllText(Path.Combine(dir, "u.log")));
        }

        [Theory]
        [InlineData(null, "temp.xml", "222-FFFFFFFF", 0x80000005u)]     // no id=: WrongUpdateId
        [InlineData("1B", "temp.xml", "222-FFFFFFFF", 0x80000005u)]     // UpdateId differs
        [InlineData("1A", "corrupt.xml", "222-FFFFFFFF", 0x80000004u)]  // XML can't be loaded: LoadXmlFailed
        [InlineData("1A", "missing.xml", "222-FFFFFFFF", 0x80000005u)]  // no XML: no UpdateId to match
        [InlineData("1A", "temp.xml", "2x2-FF", 0x08000000u)]           // logging unparsed: NoLoggingFlag only
        public void ErrorPathsGiveTheirCodes(string id, string xmlName, string logging, uint expected)
        {
            File.Move(SaveUpdateXml().UpdateXmlFilePath, Path.Combine(dir, "temp.xml"));
            File.WriteAllText(Path.Combine(dir, "corrupt.xml"), "<ClientUpdate");

            Assert.Equal(expected, unchecked((uint)Run(Args(id, Path.Combine(dir, xmlName), logging))));
        }

        // A separate process, as a user starts it: NorroRa.dll from dll=, Update.xml found beside its Plugins folder.
        // Unix keeps the exit code's low byte only: 0x88000001 (DllNotFound, no logging) arrives as 1.
        [Theory]
        [InlineData(true, 0)]
        [InlineData(false, 1)]
        public void ProcessLoadsNorroRaFromDllSwitch(bool dllPresent, int expected)
        {
            SaveUpdateXml();
            string exe = Path.Combine(dir, "bin", "TaldeLix.exe"), dll = Path.Combine(dir, "Plugins", "NorroRa.dll");
            Directory.CreateDirectory(Path.GetDirectoryName(exe));
            File.Copy(typeof(Updater).Assembly.Location, exe);
            if (dllPresent)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(dll));
                File.Copy(typeof(ClientUpdate).Assembly.Location, dll);
            }

            using (var process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" id=1A \"dll={dll}\"") { UseShellExecute = false }))
            {
                process.WaitForExit();
                Assert.Equal(expected, process.ExitCode);
            }
        }
    }
}
