using System;
using System.ComponentModel;

/// <summary>
/// The program's own flasher: it keeps the PT3Device* in its first field (Module1.PT3FlasherCtor
/// and PT3FlasherSetDevice) and reaches the tap's flash and EEPROM through Module1.PT3DeviceTransfer.
/// </summary>
public unsafe struct PT3Flasher
{
    public PT3Device* device;

    // The EEPROM config (stubs/pt3dev/pt3dev.h): u32 magic "PT3C" at 0, u32 feature mask at 4,
    // u32 timestamp mode at 8. Clearing drops the magic and the mask; the timestamp mode stays.
    public static void PT3ClearConfig(PT3Features* features)
    {
        ulong zero = 0;
        Module1.PT3DeviceTransfer(features->device, 0x01000000UL, (byte*)&zero, 8, null, 0);
    }

    public static void PT3SaveConfig(PT3Features* features)
    {
        uint* config = stackalloc uint[2];
        config[0] = 0x43335450;
        Module1.PT3FeaturesGetEnabled(features, &config[1]);
        Module1.PT3DeviceTransfer(features->device, 0x01000000UL, (byte*)config, 8, null, 0);
    }

    // The timestamp mode (0: off) is written to the EEPROM at once; the tap shows it as the
    // TIMESTAMP_CHECKBOX feature, set here too and again from the EEPROM when it is opened.
    public static void PT3UpdateFeatureEEPROM(PT3Features* features, int value)
    {
        if (value != 0)
            Module1.PT3FeaturesEnable(features, PT3Features.Features.TIMESTAMP_CHECKBOX);
        else
            Module1.PT3FeaturesDisable(features, PT3Features.Features.TIMESTAMP_CHECKBOX);
        Module1.PT3DeviceTransfer(features->device, 0x01000008UL, (byte*)&value, 4, null, 0);
    }

    /// <summary>
    /// Image layout (stubs/pt3dev/pt3dev.h): u32 type id, the firmware, u32 CRC-32 of all bytes
    /// before it. The whole image is written at the start of the flash, in 4 KiB chunks.
    /// </summary>
    public static int PT3FlashFirmware(PT3Flasher* flasher, string fileName, int force, BackgroundWorker worker)
    {
        if (flasher == null || flasher->device == null)
        {
            return -3;
        }
        byte[] image;
        try
        {
            image = System.IO.File.ReadAllBytes(fileName);
        }
        catch (Exception)
        {
            return -1;
        }
        if (image.Length < 8)
        {
            return -2;
        }
        fixed (byte* data = image)
        {
            CRC32Generator* crc = Module1.CRC32GeneratorCtor((CRC32Generator*)Module1.@new((uint)sizeof(CRC32Generator)));
            uint sum = Module1.CRC32Compute(crc, (sbyte*)data, (uint)(image.Length - 4));
            Module1.delete(crc);
            if (sum != *(uint*)(data + image.Length - 4))
            {
                return -2;
            }
            if (force == 0 && *(uint*)data != Module1.PT3DeviceTypeGetId(Module1.PT3DeviceGetType(flasher->device)))
            {
                return -2;
            }
            for (int offset = 0; offset < image.Length; offset += 4096)
            {
                int length = Math.Min(4096, image.Length - offset);
                // An image larger than the flash is refused by the tap: it is not one for this tap.
                if (Module1.PT3DeviceTransfer(flasher->device, 0x02000000UL + (ulong)offset, data + offset, length, null, 0) != 0)
                {
                    return -2;
                }
                worker.ReportProgress((int)((long)(offset + length) * 100 / image.Length));
            }
        }
        return 0;
    }
}
