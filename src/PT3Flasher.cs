using System;
using System.ComponentModel;

/// <summary>
/// The program's own flasher: it keeps the PT3Device* in its first field (Module1.PT3FlasherCtor
/// and PT3FlasherSetDevice) and reaches the tap's flash and EEPROM through Module1.PT3DeviceTransfer.
/// </summary>
public unsafe struct PT3Flasher
{
    public PT3Device* device;

    public static void PT3ClearConfig(PT3Features* features)
    {
        throw new NotImplementedException("issue 5: tap settings");
    }

    public static void PT3SaveConfig(PT3Features* features)
    {
        throw new NotImplementedException("issue 5: tap settings");
    }

    public static void PT3UpdateFeatureEEPROM(PT3Features* features, int value)
    {
        throw new NotImplementedException("issue 5: tap settings");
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
