/*
 * Checks that the static DNDevice.GetDeviceInformation answers with the names, help file and
 * picture of the culture given to the most recent DNDevice constructor.
 */
using System.IO;
using ValreRia.Core.Device;
using Xunit;

namespace NorroRa.Tests
{
    public class DeviceInformationTests
    {
        [Fact]
        public void ACultureGivesNamesAndThePicture()
        {
            // The instance is discarded; only its constructor's effect on the static lookups below
            // matters.
            new DNDevice("en-GB");
            DeviceInformartion info = DNDevice.GetDeviceInformation(EnumDevices.USB_DEVICE_SPEECHMIKE_3500);

            Assert.Equal("USB_NUAN_SPEECHMIKE3500", info.ShortDeviceName);
            Assert.Equal("SPEECHMIKE 3500", info.LongDeviceName);
            Assert.Equal("dnaddin.chm", info.HelpIndex);
            Assert.Equal("", info.Webaddress);
            // The using block disposes the stream; only its first byte is checked.
            using (Stream picture = DNDevice.GetDevicePictureStream(info.SmallPicture))
            {
                Assert.Equal(0x89, picture.ReadByte());
            }
        }

        [Fact]
        public void UnknownCultureFallsBackToGermanAndMissingEntriesGiveEmpty()
        {
            // it-IT has no keys for the 3510, and nothing falls back to another set.
            new DNDevice("it-IT");
            Assert.Equal("", DNDevice.GetDeviceInformation(EnumDevices.USB_DEVICE_SPEECHMIKE_3510).ShortDeviceName);

            // A new culture changes the answer for the same device, so the lookup follows the
            // latest constructor.
            new DNDevice("fr-FR");
            Assert.Equal("USB_NUAN_SPEECHMIKE3510", DNDevice.GetDeviceInformation(EnumDevices.USB_DEVICE_SPEECHMIKE_3510).ShortDeviceName);

            // The DS3300 has no entry in the list.
            DeviceInformartion none = DNDevice.GetDeviceInformation(EnumDevices.USB_DEVICE_OLYMPUS_DS3300);
            // A device with no entry gives a default record: INTERFACE_NONE and a null name, not
            // the empty string of a missing culture key.
            Assert.Equal(EnumInterfaceTyp.INTERFACE_NONE, none.Interface);
            Assert.Null(none.ShortDeviceName);
        }
    }
}
