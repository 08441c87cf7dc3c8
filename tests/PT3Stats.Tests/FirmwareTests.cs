/*
 * Tests firmware flashing on simulated taps, each of which keeps its flash contents in a flash.bin
 * file under its own folder in Tap.StateFolder. Image builds a test image, and Crc computes its
 * checksum with the program's native CRC-32 generator. Flash drives the flasher the way the form's
 * worker does, while the first test goes through the form itself on the second of two taps. Result
 * codes are checked for missing, corrupt, wrong-type and too-short images, and for a flasher with
 * no device.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PT3Stats;
using Xunit;

public unsafe class FirmwareTests
{
    // An image as pt3dev.h lays it out: type id, firmware bytes, CRC-32 of all before it.
    static byte[] Image(uint typeId, int firmwareLength)
    {
        byte[] image = new byte[firmwareLength + 8];
        // Seeding Random with the length makes every image of a given length hold the same bytes.
        // The type id and the checksum then overwrite the first and last four.
        new Random(firmwareLength).NextBytes(image);
        BitConverter.GetBytes(typeId).CopyTo(image, 0);
        BitConverter.GetBytes(Crc(image, image.Length - 4)).CopyTo(image, image.Length - 4);
        return image;
    }

    static uint Crc(byte[] data, int length)
    {
        // The generator is native: allocated with Module1's new, built by its constructor, and
        // freed with delete once the sum is taken.
        CRC32Generator* crc = Module1.CRC32GeneratorCtor((CRC32Generator*)Module1.@new((uint)sizeof(CRC32Generator)));
        fixed (byte* p = data)
        {
            uint sum = Module1.CRC32Compute(crc, (sbyte*)p, (uint)length);
            Module1.delete(crc);
            return sum;
        }
    }

    static int Flash(PT3Device* dev, string file, int force)
    {
        // As Form1.fwUpdateWorker_DoWork: the device locked, a flasher made for it.
        PT3Flasher* flasher = Module1.PT3FlasherCtor((PT3Flasher*)Module1.@new((uint)sizeof(PT3Flasher)));
        Module1.PT3FlasherSetDevice(flasher, dev);
        // The device lock is held for the whole flash and released before the flasher is freed.
        // The return value is the flasher's code, 0 on success.
        PT3Device.PT3DevLock(dev);
        int result = PT3Flasher.PT3FlashFirmware(flasher, file, force, new BackgroundWorker { WorkerReportsProgress = true });
        PT3Device.PT3DevUnlock(dev);
        Module1.delete(flasher);
        return result;
    }

    /// <summary>
    /// The first tap's flash file; only a successful flash creates it.
    /// </summary>
    static string FlashFile => Path.Combine(Tap.StateFolder, "PT3SIM0001", "flash.bin");

    static object Field(Form1 form, string name)
    {
        return typeof(Form1).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    static void Pump(Func<bool> until)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        while (DateTime.Now < end && !until())
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    // Two taps (PT3DEV_COUNT, tests.runsettings), the second selected: Update flashes it alone.
    [Fact]
    public void AnImageForTheSelectedTapIsWrittenWholeIntoItsFlash()
    {
        PT3Device* dev = Tap.Open();
        byte[] image = Image(Module1.PT3DeviceTypeGetId(Module1.PT3DeviceGetType(dev)), 10000);
        string file = Path.Combine(Tap.StateFolder, "fw.bin");
        File.WriteAllBytes(file, image);
        using (Form1 form = new Form1())
        {
            form.Show();
            ComboBox devices = (ComboBox)Field(form, "devicesList");
            // Waits until both taps are listed and one is online before picking the second.
            Pump(() => devices.Items.Count == 2 && (int)Field(form, "isOnline") == 1);
            devices.SelectedIndex = 1;
            Assert.Equal(1, (int)Field(form, "isOnline"));
            ((TabControl)Field(form, "tabControl1")).SelectedTab = (TabPage)Field(form, "tabPage5");
            ((TextBox)Field(form, "textBox2")).Text = file;
            ((Button)Field(form, "button6")).PerformClick();
            Pump(() => ((ProgressBar)Field(form, "fwFlashProgress")).Value == 100);
        }

        // The second tap's flash holds exactly the image, and the first tap's was never written.
        Assert.Equal(image, File.ReadAllBytes(Path.Combine(Tap.StateFolder, "PT3SIM0002", "flash.bin")));
        Assert.False(File.Exists(FlashFile));
    }

    [Theory]
    [InlineData("123456789", 0xCBF43926u)]
    [InlineData("\u00ff", 0xFF000000u)]   // a byte with its top bit set
    [InlineData("", 0u)]
    public void Crc32MatchesTheStandardCheckValues(string text, uint expected)
    {
        byte[] data = Encoding.GetEncoding("iso-8859-1").GetBytes(text);
        Assert.Equal(expected, Crc(data, data.Length));
    }

    [Theory]
    [InlineData("missing", 0, -1)]
    [InlineData("badcrc", 0, -2)]
    [InlineData("badcrc", 1, -2)]      // force skips only the type check
    [InlineData("othertype", 0, -2)]
    [InlineData("othertype", 1, 0)]
    [InlineData("short", 1, -2)]       // no room for a type id and a CRC
    public void OnlyAValidImageIsFlashed(string kind, int force, int expected)
    {
        PT3Device* dev = Tap.Open();
        uint id = Module1.PT3DeviceTypeGetId(Module1.PT3DeviceGetType(dev));
        byte[] image = kind == "othertype" ? Image(id + 1, 100) : kind == "short" ? new byte[4] : Image(id, 100);
        if (kind == "badcrc")
        {
            // Flips one bit inside the firmware bytes, so the stored checksum no longer matches.
            image[50] ^= 1;
        }
        string file = Path.Combine(Tap.StateFolder, "fw.bin");
        if (kind != "missing")
        {
            File.WriteAllBytes(file, image);
        }

        // The codes are -1 for a missing file and -2 for a bad checksum, a wrong type id without
        // force, or a 4-byte file. Force lets a wrong type through but not a bad checksum.
        Assert.Equal(expected, Flash(dev, file, force));
        Assert.Equal(expected == 0, File.Exists(FlashFile));
    }

    [Fact]
    public void AFlasherWithoutATapIsRefused()
    {
        PT3Flasher* flasher = Module1.PT3FlasherCtor((PT3Flasher*)Module1.@new((uint)sizeof(PT3Flasher)));
        // With no device set, the flasher returns -3.
        Assert.Equal(-3, PT3Flasher.PT3FlashFirmware(flasher, "fw.bin", 1, new BackgroundWorker { WorkerReportsProgress = true }));
        Module1.delete(flasher);
    }
}
