/*
 * Declares the memory layouts and native imports through which the program reaches the tap's
 * driver library. PT3Features, PT3Version and PT3DiskDumper each start with a PT3Device*, so a
 * pointer to any of them also leads to the device. The imported functions take these structs by
 * pointer and are looked up in the pt3dev library on their first call. CRC32Generator pairs a
 * 256-entry lookup table, filled by Module1.CRC32FillTable, with a running CRC.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// The tap's driver library objects. The library owns PT3Device; the program allocates the others
/// with Module1.@new and keeps, after Attach, the PT3Device* in their first pointer-sized field.
/// The layouts match stubs/pt3dev/pt3dev.h.
/// </summary>
public unsafe struct PT3Device
{
    public enum PT3DeviceType : uint { }

    public struct POEStatus
    {
        public uint status;
    }

    /// <summary>
    /// Cdecl import. SetLastError keeps the native last-error code for Marshal.GetLastWin32Error,
    /// and SuppressUnmanagedCodeSecurity skips the security stack walk on each call.
    /// </summary>
    [DllImport("pt3dev", CallingConvention=CallingConvention.Cdecl, EntryPoint="PT3DevLock", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3DevLock(PT3Device* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.Cdecl, EntryPoint="PT3DevUnlock", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3DevUnlock(PT3Device* p0);
}

public unsafe struct PT3Features
{
    public PT3Device* device;

    /// <summary>
    /// Indices run unbroken from 0 to 28. PT3Flasher.PT3UpdateFeatureEEPROM enables or disables
    /// TIMESTAMP_CHECKBOX (28) to match the timestamp mode it writes to the EEPROM.
    /// </summary>
    public enum Features : uint
    {
        UWCONFIG_CHECKBOX = 0,
        UANYMIXCONFIG_CHECKBOX = 1,
        MEDIA_AN_CHECKBOX = 2,
        MEDIA_1000FD_CHECKBOX = 3,
        MEDIA_100FD_CHECKBOX = 4,
        MEDIA_100HD_CHECKBOX = 5,
        MEDIA_10FD_CHECKBOX = 6,
        MEDIA_10HD_CHECKBOX = 7,
        MEDIA_PAUSE_CHECKBOX = 8,
        MEDIA_APAUSE_CHECKBOX = 9,
        MEDIA_FORCE_MS_CHECKBOX = 10,
        MEDIA_MASTER_CHECKBOX = 11,
        MEDIA_AN_1_CHECKBOX = 12,
        MEDIA_1000FD_1_CHECKBOX = 13,
        MEDIA_100FD_1_CHECKBOX = 14,
        MEDIA_100HD_1_CHECKBOX = 15,
        MEDIA_10FD_1_CHECKBOX = 16,
        MEDIA_10HD_1_CHECKBOX = 17,
        MEDIA_PAUSE_1_CHECKBOX = 18,
        MEDIA_APAUSE_1_CHECKBOX = 19,
        MEDIA_FORCE_MS_1_CHECKBOX = 20,
        MEDIA_MASTER_1_CHECKBOX = 21,
        PACKET_SLICING_CHECKBOX = 22,
        DISABLE_PORT_A_CHECKBOX = 23,
        DISABLE_PORT_B_CHECKBOX = 24,
        USB_DUMP_CHECKBOX = 25,
        KEEP_CRC32_CHECKBOX = 26,
        TRANSMIT_CRC_ERRORS_CHECKBOX = 27,
        TIMESTAMP_CHECKBOX = 28
    }

    /// <summary>
    /// With sequential layout, data fills bytes 0 to 31, mask sits at 32 and length at 36, for 40
    /// bytes in all.
    /// </summary>
    public struct Filters
    {
        public fixed byte data[32];
        public uint mask;
        public int length;
    }

    /// <summary>
    /// The byte buffers need no alignment, so mask is at 0, flags at 4, mask8 at 5, dstMAC at 11,
    /// srcMAC at 17, dstIP at 23, srcIP at 39, dstPort at 55 and srcPort at 57. The uint field pads
    /// the size from 59 to 60.
    /// </summary>
    public struct SimpleFilter
    {
        public uint mask;
        public byte flags;
        public fixed byte mask8[6];
        public fixed byte dstMAC[6];
        public fixed byte srcMAC[6];
        public fixed byte dstIP[16];
        public fixed byte srcIP[16];
        public fixed byte dstPort[2];
        public fixed byte srcPort[2];
    }

    /// <summary>
    /// Each member is a single bit, so they combine with |: DST_IP | SRC_IP is 12.
    /// </summary>
    public enum FilterMasks : uint
    {
        DST_MAC = 1,
        SRC_MAC = 2,
        DST_IP = 4,
        SRC_IP = 8,
        DST_PORT = 16,
        SRC_PORT = 32,
        IPV6 = 64
    }

    public enum FilterFlags : byte
    {
        MAC_OR = 1,
        IP_OR = 2,
        PORT_OR = 4
    }

    /// <summary>
    /// ThisCall passes the PT3Features* as the C++ this pointer. MarshalAs U1 reads the result as a
    /// one-byte bool, not a four-byte Win32 BOOL.
    /// </summary>
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesSaveConfigFilters", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool PT3FeaturesSaveConfigFilters(PT3Features* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesSaveConfigSimpleFilters", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool PT3FeaturesSaveConfigSimpleFilters(PT3Features* p0);
}

public unsafe struct PT3Version
{
    public PT3Device* device;

    public struct PTVersions
    {
        public uint appMajor;
        public uint appMinor;
    }

    public struct CounterV2Native
    {
        public ulong* counters;
        public PT3Stats.CounterV2* rules;
    }

    public struct SFPInfo
    {
        public fixed byte data[64];
    }
}

public unsafe struct PT3CtrlDevEnum
{
    public void* devices;
}

public unsafe struct PT3DiskDumper
{
    public PT3Device* device;
    public void* capture;

    /// <summary>
    /// The three sizes sit at 0, 8 and 16 and running at 24. Ulong alignment pads the size from 28
    /// to 32.
    /// </summary>
    public struct DiskDumpStatus
    {
        public ulong writtenSize;
        public ulong droppedSize;
        public ulong usedCacheSize;
        public int running;
    }
}

/// <summary>
/// 256 four-byte table entries at offsets 0 to 1020 and the running CRC at 1024.
/// </summary>
public unsafe struct CRC32Generator
{
    /// <summary>
    /// Entry i is i after eight reflected shift steps. For 128 (0x80), seven shifts leave 1, and
    /// the eighth shifts it out and XORs in the polynomial, so table[128] is 0xEDB88320.
    /// </summary>
    public fixed uint table[256];
    public uint crc;
}
