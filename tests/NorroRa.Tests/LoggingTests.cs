/*
 * Points the process-wide logger at a fresh temporary file with one level and one topic. It then
 * checks, through Log's return value and the file's text, that only a call matching both is
 * written.
 */
using System;
using System.IO;
using ValreRia.Core.Device;
using Xunit;

// Logging, the device table and the stand-in folder are process-wide state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorroRa.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void WritesOnlyLevelsAndTopicsItIsSetTo()
        {
            string folder = Path.Combine(Path.GetTempPath(), "NorroRaLogTest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // With Basic and HIDDevice set, a Tracing call is more detailed than the level and an
            // RDPDevice call falls outside the topic, so both return false and write nothing.
            Logging.SetLogging(folder, "test.log", Logging.Level.Basic, Logging.Topic.HIDDevice);

            Assert.True(Logging.Log(Logging.Level.Basic, Logging.Topic.HIDDevice, "wanted line"));
            Assert.False(Logging.Log(Logging.Level.Tracing, Logging.Topic.HIDDevice, "too detailed"));
            Assert.False(Logging.Log(Logging.Level.Basic, Logging.Topic.RDPDevice, "other topic"));

            string text = File.ReadAllText(Path.Combine(folder, "test.log"));
            Assert.Contains(" <HID>: wanted line", text);
            Assert.DoesNotContain("too detailed", text);
            Assert.DoesNotContain("other topic", text);
            Logging.SetLogging(null, null, Logging.Level.Off, Logging.Topic.None);
        }
    }
}
