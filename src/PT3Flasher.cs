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

    public static int PT3FlashFirmware(PT3Flasher* flasher, string fileName, int force, BackgroundWorker worker)
    {
        throw new NotImplementedException("issue 8: firmware update");
    }
}
