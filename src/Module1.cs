/*
 * Declares the program's native interop and runs its start-up and shutdown: P/Invoke entries for
 * the PT3 device library, the C runtime and the C++ standard library, and pointer-level versions
 * of small standard-library pieces such as strings, file buffers, error codes and facet
 * registration. It also holds a CRC-32 generator and IP address mask parsing and formatting, and
 * Main runs PT3Stats.Form1 as the application window. Native objects are handled as raw pointers
 * whose fields are read at fixed byte offsets as 32-bit ints, so every layout assumes 4-byte
 * pointers. Module teardown shares static state: initializedCount, the once-flag counter, a lazily
 * created lock object tracked by callDepth, and exit-callback lists whose begin and end pointers
 * are kept encoded with EncodePointer.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using System.Threading;
using System.Windows.Forms;

internal partial class Module1 {
    /// <summary>
    /// DomainUnload swaps counter to 1 with Interlocked.Exchange, so its cleanup body runs at most
    /// once until ResetCounter sets it back to 0. FixedAddressValueType keeps each of these statics
    /// at one address for the life of the process, so native code holding a pointer to one stays
    /// valid.
    /// </summary>
    [FixedAddressValueType]
    internal static int counter;
    /// <summary>
    /// progressR, progressW, progressU and progressV each have a Reset method that puts them back
    /// to b.Progress.State.__unloaded.
    /// </summary>
    [FixedAddressValueType]
    internal static b.Progress.State progressR;
    [FixedAddressValueType]
    internal static bool dontChange;
    [FixedAddressValueType]
    internal static b.Progress.State progressW;
    /// <summary>
    /// DomainUnload does nothing while sUnlock is 0, and ResetUnlock puts it back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int sUnlock;
    [FixedAddressValueType]
    internal static b.Progress.State progressU;
    [FixedAddressValueType]
    internal static b.Progress.State progressV;
    /// <summary>
    /// Capacity of the app-domain exit list counted in entries, not bytes: _initatexit_app_domain
    /// starts it at 32 and _atexit_helper raises it when the list fills.
    /// </summary>
    [FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;
    /// <summary>
    /// The begin and end pointers are stored encoded, so they must go through DecodePointer before
    /// use; end minus begin in bytes, divided by 4, is the number of registered callbacks.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;
    [FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;
    /// <summary>
    /// Raw GCHandle value for the lock object; null means no lock object, and GetLockHandle
    /// rebuilds the handle from it.
    /// </summary>
    [FixedAddressValueType]
    internal static unsafe void* lockHandle;
    /// <summary>
    /// Nesting depth of EnterScope calls; LeaveScope frees the lock object when it drops back to 0.
    /// </summary>
    [FixedAddressValueType]
    internal static int callDepth;
    /// <summary>
    /// EncodePointer and DecodePointer are inverses; the exit-list begin and end pointers are kept
    /// encoded and are decoded before any arithmetic on them.
    /// </summary>
    [DllImport("KERNEL32.dll", EntryPoint="DecodePointer"), SecurityCritical, SuppressUnmanagedCodeSecurity, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    public static extern unsafe void* DecodePointer(void* Ptr);
    [DllImport("KERNEL32.dll", EntryPoint="EncodePointer"), SuppressUnmanagedCodeSecurity, ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success), SecurityCritical]
    public static extern unsafe void* EncodePointer(void* Ptr);
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="__ExceptionPtrCopy", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="LockitCtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std._Lockit* LockitCtor(std._Lockit* p0, int p1);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="LockitDtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void LockitDtor(std._Lockit* p0);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="malloc", SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* @new(uint p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity, DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="free", SetLastError=true)]
    internal static extern unsafe void delete(void* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity, DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="isprint", SetLastError=true)]
    internal static extern int isprint(int p0);
    [SuppressUnmanagedCodeSecurity, DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="malloc", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* malloc(uint p0);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged), DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="free", SetLastError=true)]
    internal static extern unsafe void free(void* p0);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged), DllImport("kernel32", CallingConvention=CallingConvention.StdCall, EntryPoint="GetTickCount64", SetLastError=true)]
    internal static extern ulong GetTickCount64();
    [SuppressUnmanagedCodeSecurity, DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="__CxxQueryExceptionSize", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern int __CxxQueryExceptionSize();
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="__CxxDetectRethrow", SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);
    /// <summary>
    /// pt3dev entries declared ThisCall are C++ member functions whose first pointer is the object
    /// they act on, passed as this; the Cdecl ones, such as PT3DeviceTypeGetValue and
    /// PT3DeviceTypeGetId, are free functions that take the value itself.
    /// </summary>
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DeviceGetType", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe PT3Device.PT3DeviceType PT3DeviceGetType(PT3Device* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.Cdecl, EntryPoint="PT3DeviceTypeGetValue", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern ulong PT3DeviceTypeGetValue(PT3Device.PT3DeviceType p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DeviceIsPOE", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool PT3DeviceIsPOE(PT3Device* p0, PT3Device.POEStatus* p1);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged), DllImport("vcruntime140", CallingConvention=CallingConvention.StdCall, EntryPoint="_CxxThrowException", SetLastError=true)]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesGetCapabilities", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3FeaturesGetCapabilities(PT3Features* p0, uint* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3VersionGetFPGAFirmwareVersion", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe byte PT3VersionGetFPGAFirmwareVersion(PT3Version* p0, byte* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3VersionGetSoftwareVersion", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PT3VersionGetSoftwareVersion(PT3Version* p0, byte* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3VersionGetHardwareVersion", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PT3VersionGetHardwareVersion(PT3Version* p0, byte* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3VersionGetFPGAVerSN", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PT3VersionGetFPGAVerSN(PT3Version* p0, ulong* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3VersionGetFPGAVer", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PT3VersionGetFPGAVer(PT3Version* p0, ushort* p1);
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="__CxxUnregisterExceptionObject", SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="__CxxExceptionFilter", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="ExceptionCatchGuard", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ExceptionCatchGuard(void* p0);
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="__CxxRegisterExceptionObject", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="memmove", SetLastError=true), SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged)]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);
    [DllImport("msvcp140", CallingConvention=CallingConvention.Cdecl, EntryPoint="ThrowLengthError", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowLengthError(sbyte* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.Cdecl, EntryPoint="ThrowOutOfRange", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowOutOfRange(sbyte* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="ExceptionCopyCtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.exception* ExceptionCopyCtor(std.exception* p0, std.exception* p1);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="ExceptionDtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ExceptionDtor(std.exception* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.Cdecl, EntryPoint="ThrowBadArrayNewLength", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void ThrowBadArrayNewLength();
    [DllImport("msvcp140", CallingConvention=CallingConvention.Cdecl, EntryPoint="GetErrorString", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* GetErrorString(int p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.Cdecl, EntryPoint="GetSystemErrorString", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* GetSystemErrorString(int p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DeviceGetName", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PT3DeviceGetName(PT3Device* p0, byte* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DeviceClose", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3DeviceClose(PT3Device* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DeviceOpen", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3DeviceOpen(PT3Device* p0);
    [DllImport("user32", CallingConvention=CallingConvention.StdCall, EntryPoint="LoadImageW", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* LoadImageW(HINSTANCE__* p0, char* p1, uint p2, int p3, int p4, uint p5);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesCtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe PT3Features* PT3FeaturesCtor(PT3Features* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesEnable", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3FeaturesEnable(PT3Features* p0, PT3Features.Features p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesSetMode", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3FeaturesSetMode(PT3Features* p0, byte p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesDisable", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3FeaturesDisable(PT3Features* p0, PT3Features.Features p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesAttach", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3FeaturesAttach(PT3Features* p0, PT3Device* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesDtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3FeaturesDtor(PT3Features* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesGetEnabled", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool PT3FeaturesGetEnabled(PT3Features* p0, uint* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesSetRange", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool PT3FeaturesSetRange(PT3Features* p0, uint p1, uint p2);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesApply", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool PT3FeaturesApply(PT3Features* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesGetSupported", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool PT3FeaturesGetSupported(PT3Features* p0, uint* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesGetFilters", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool PT3FeaturesGetFilters(PT3Features* p0, PT3Features.Filters* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesSetFilters", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool PT3FeaturesSetFilters(PT3Features* p0, PT3Features.Filters* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesClearFilters", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool PT3FeaturesClearFilters(PT3Features* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesGetSimpleFilters", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool PT3FeaturesGetSimpleFilters(PT3Features* p0, PT3Features.SimpleFilter* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesSetSimpleFilters", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool PT3FeaturesSetSimpleFilters(PT3Features* p0, PT3Features.SimpleFilter* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3FeaturesClearSimpleFilters", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool PT3FeaturesClearSimpleFilters(PT3Features* p0);
    [DllImport("kernel32", CallingConvention=CallingConvention.StdCall, EntryPoint="GlobalMemoryStatusEx", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GlobalMemoryStatusEx(_MEMORYSTATUSEX* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3VersionCtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe PT3Version* PT3VersionCtor(PT3Version* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3VersionGetPTVersions", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3VersionGetPTVersions(PT3Version* p0, PT3Version.PTVersions* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3VersionAttach", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3VersionAttach(PT3Version* p0, PT3Device* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3VersionGetText", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3VersionGetText(PT3Version* p0, byte* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3VersionGetCounters", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PT3VersionGetCounters(PT3Version* p0, PT3Version.CounterV2Native p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3VersionGetSFPInfo", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PT3VersionGetSFPInfo(PT3Version* p0, PT3Version.SFPInfo* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3CtrlDevEnumCtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe PT3CtrlDevEnum* PT3CtrlDevEnumCtor(PT3CtrlDevEnum* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3CtrlDevEnumRelease", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3CtrlDevEnumRelease(PT3CtrlDevEnum* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3CtrlDevEnumGetDevice", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe PT3Device* PT3CtrlDevEnumGetDevice(PT3CtrlDevEnum* p0, int p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3CtrlDevEnumGetDevCnt", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PT3CtrlDevEnumGetDevCnt(PT3CtrlDevEnum* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3CtrlDevEnumInit", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PT3CtrlDevEnumInit(PT3CtrlDevEnum* p0);
    [MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity, DllImport("user32", CallingConvention=CallingConvention.StdCall, EntryPoint="LoadIconW", SetLastError=true)]
    internal static extern unsafe HICON__* LoadIconW(HINSTANCE__* p0, char* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DiskDumperCtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe PT3DiskDumper* PT3DiskDumperCtor(PT3DiskDumper* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DiskDumperDtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3DiskDumperDtor(PT3DiskDumper* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DiskDumperClose", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3DiskDumperClose(PT3DiskDumper* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DiskDumperDownload", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3DiskDumperDownload(PT3DiskDumper* p0, ulong p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DiskDumperFormat", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3DiskDumperFormat(PT3DiskDumper* p0, char* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DiskDumperGetStatus", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe PT3DiskDumper.DiskDumpStatus* PT3DiskDumperGetStatus(PT3DiskDumper* p0);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DiskDumperSetFanoutSW", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3DiskDumperSetFanoutSW(PT3DiskDumper* p0, byte p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DiskDumperSetInitBLKNum", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3DiskDumperSetInitBLKNum(PT3DiskDumper* p0, uint p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DiskDumperOpen", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3DiskDumperOpen(PT3DiskDumper* p0, PT3Device* p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DiskDumperUpload", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3DiskDumperUpload(PT3DiskDumper* p0, ulong p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DiskDumperSetUploadFanoutSW", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3DiskDumperSetUploadFanoutSW(PT3DiskDumper* p0, byte p1);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DiskDumperSetUploadInitBLKNum", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void PT3DiskDumperSetUploadInitBLKNum(PT3DiskDumper* p0, uint p1);
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged), DllImport("kernel32", CallingConvention=CallingConvention.StdCall, EntryPoint="GetModuleHandleW", SetLastError=true)]
    internal static extern unsafe HINSTANCE__* GetModuleHandleW(char* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="LocaleIdGetIndex", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint LocaleIdGetIndex(std.locale.id* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="CodecvtAlwaysNoconv", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern unsafe bool CodecvtAlwaysNoconv(std.codecvt_base* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreambufDtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StreambufDtor(std.basic_streambuf* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="IosDtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void IosDtor(std.basic_ios* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="IosSetstate", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void IosSetstate(std.basic_ios* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreamFlush", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StreamFlush(std.basic_ostream* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreamDtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StreamDtor(std.basic_ostream* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreamWrite", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.basic_ostream* StreamWrite(std.basic_ostream* p0, sbyte* p1, long p2);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreamSeek", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.basic_ostream* StreamSeek(std.basic_ostream* p0, long p1, int p2);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreamTell", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.fpos* StreamTell(std.basic_ostream* p0, std.fpos* p1);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="CodecvtIn", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CodecvtIn(std.codecvt* p0, int* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte* p5, sbyte* p6, sbyte** p7);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="CodecvtOut", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CodecvtOut(std.codecvt* p0, int* p1, sbyte* p2, sbyte* p3, sbyte** p4, sbyte* p5, sbyte* p6, sbyte** p7);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreambufEback", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* StreambufEback(std.basic_streambuf* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreambufGptr", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* StreambufGptr(std.basic_streambuf* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreambufPbase", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* StreambufPbase(std.basic_streambuf* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreambufEgptr", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* StreambufEgptr(std.basic_streambuf* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreambufPptr", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* StreambufPptr(std.basic_streambuf* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreambufGndec", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* StreambufGndec(std.basic_streambuf* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreambufEpptr", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* StreambufEpptr(std.basic_streambuf* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreambufGninc", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* StreambufGninc(std.basic_streambuf* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="IosClear", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void IosClear(std.basic_ios* p0, int p1, [MarshalAs(UnmanagedType.U1)] bool p2);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="IosCtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.basic_ios* IosCtor(std.basic_ios* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreamCtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.basic_ostream* StreamCtor(std.basic_ostream* p0, std.basic_streambuf* p1, [MarshalAs(UnmanagedType.U1)] bool p2, int p3);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="CodecvtUnshift", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CodecvtUnshift(std.codecvt* p0, int* p1, sbyte* p2, sbyte* p3, sbyte** p4);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreambufCtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.basic_streambuf* StreambufCtor(std.basic_streambuf* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreambufGetloc", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.locale* StreambufGetloc(std.basic_streambuf* p0, std.locale* p1);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreambufSetg", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StreambufSetg(std.basic_streambuf* p0, sbyte* p1, sbyte* p2, sbyte* p3);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreambufInit", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StreambufInit(std.basic_streambuf* p0);
    /// <summary>
    /// Two overloads share the StreambufInit entry point; the seven-argument form binds the get and
    /// put areas to caller-supplied pointer and count cells, which is how FilebufInit points a
    /// stream at a FILE's buffer.
    /// </summary>
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StreambufInit", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StreambufInit(std.basic_streambuf* p0, sbyte** p1, sbyte** p2, int* p3, sbyte** p4, sbyte** p5, int* p6);
    [DllImport("msvcp140", CallingConvention=CallingConvention.Cdecl, EntryPoint="CodecvtGetcat", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint CodecvtGetcat(std.locale.facet** p0, std.locale* p1);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="fclose", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fclose(_iobuf* p0);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="wcscpy_s", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wcscpy_s(char* p0, uint p1, char* p2);
    [DllImport("pt3dev", CallingConvention=CallingConvention.ThisCall, EntryPoint="PT3DeviceTransfer", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int PT3DeviceTransfer(PT3Device* p0, ulong p1, byte* p2, int p3, byte* p4, int p5);
    [DllImport("pt3dev", CallingConvention=CallingConvention.Cdecl, EntryPoint="PT3DeviceTypeGetId", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern uint PT3DeviceTypeGetId(PT3Device.PT3DeviceType p0);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="fwrite", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint fwrite(void* p0, uint p1, uint p2, _iobuf* p3);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="memcpy_s", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int memcpy_s(void* p0, uint p1, void* p2, uint p3);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="_lock_file", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _lock_file(_iobuf* p0);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="setvbuf", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int setvbuf(_iobuf* p0, sbyte* p1, int p2, uint p3);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="fsetpos", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fsetpos(_iobuf* p0, long* p1);
    [DllImport("kernel32", CallingConvention=CallingConvention.StdCall, EntryPoint="Sleep", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="fgetc", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fgetc(_iobuf* p0);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="fflush", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fflush(_iobuf* p0);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="_fseeki64", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _fseeki64(_iobuf* p0, long p1, int p2);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="fgetpos", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fgetpos(_iobuf* p0, long* p1);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="ungetc", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ungetc(int p0, _iobuf* p1);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="_unlock_file", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _unlock_file(_iobuf* p0);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="_fsopen", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe _iobuf* fsopen(char* p0, int p1, int p2);
    [DllImport("msvcp140", CallingConvention=CallingConvention.Cdecl, EntryPoint="LocaleInit", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.locale._Locimp* LocaleInit();
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="_Init_thread_header", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void InitThreadHeader(int p0);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="_Init_thread_footer", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void InitThreadFooter(int p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="BadCastCtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.bad_cast* BadCastCtor(std.bad_cast* p0, sbyte* p1);
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="fputc", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int fputc(int p0, _iobuf* p1);
    [DllImport("kernel32", CallingConvention=CallingConvention.StdCall, EntryPoint="GetSystemTime", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void GetSystemTime(_SYSTEMTIME* p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged), DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="_amsg_exit", SetLastError=true)]
    internal static extern void _amsg_exit(int p0);
    [MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig), SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();
    [DllImport("libc", CallingConvention=CallingConvention.Cdecl, EntryPoint="_cexit", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="__FrameUnwindFilter", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="terminate", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();
    /// <summary>
    /// Reverses the byte order of a 64-bit value in three rounds: adjacent bytes, then adjacent
    /// 16-bit halves, then the two 32-bit halves. Example: 0x0102030405060708 becomes
    /// 0x0201040306050807, then 0x0403020108070605, then 0x0807060504030201.
    /// </summary>
    internal static ulong swap64(ulong val) {
        // The mask 71777214294589695 is 0x00FF00FF00FF00FF. In the form ((a ^ b) & m) ^ b the
        // result takes a where m is set and b elsewhere, so the low byte of every 16-bit lane gets
        // val >> 8 and the high byte gets val << 8, exchanging the two bytes of each lane.
        val = (val >> 8 ^ val << 8) & 71777214294589695UL ^ val << 8;
        // Same step one level up: 281470681808895 is 0x0000FFFF0000FFFF, so each 32-bit lane swaps
        // its two 16-bit halves.
        val = (val >> 16 ^ val << 16) & 281470681808895UL ^ val << 16;
        // Swapping the two 32-bit halves needs no mask, because each shift pushes the other half
        // out of the 64 bits.
        return val >> 32 | val << 32;
    }
    /// <summary>
    /// Copies through the runtime's __ExceptionPtrCopy and returns the destination, the return-this
    /// convention every constructor helper here follows so calls can be chained.
    /// </summary>
    internal static unsafe std.exception_ptr* ExceptionPtrCopyCtor(std.exception_ptr* c, std.exception_ptr* _Rhs) {
        __ExceptionPtrCopy((void*)c, (void*)_Rhs);
        return c;
    }
    /// <summary>
    /// Both 4-byte fields are zeroed first so IteratorBaseAssign never reads uninitialised memory
    /// in c.
    /// </summary>
    internal static unsafe std._Iterator_base12* IteratorBaseCopyCtor(std._Iterator_base12* c, std._Iterator_base12* _Right) {
        *(int*)c = 0;
        *(int*)((nint)c + 4) = 0;
        IteratorBaseAssign(c, _Right);
        return c;
    }
    internal static unsafe void IteratorBaseDtor(std._Iterator_base12* c) {
    }
    internal static unsafe std.ai* AllocatorCopy(std.ai* c, std.ai* A_0) {
        return c;
    }
    /// <summary>
    /// Layout: a 256-entry table of 4-byte values fills bytes 0 to 1023, and the running register
    /// sits at offset 1024. The constructor only fills the table, so CRC32Init or CRC32Reset must
    /// set the register before CRC32Update is used; CRC32Compute sets it itself.
    /// </summary>
    internal static unsafe CRC32Generator* CRC32GeneratorCtor(CRC32Generator* c) {
        CRC32FillTable(c);
        return c;
    }
    internal static unsafe void CRC32Init(CRC32Generator* c) {
        *(int*)((nint)c + 1024) = -1;
    }
    /// <summary>
    /// Inverts the register and also stores the inverted value, so a second Finish gives back the
    /// un-inverted register; call CRC32Reset or CRC32Init before starting a new checksum.
    /// </summary>
    internal static unsafe uint CRC32Finish(CRC32Generator* c) {
        uint result = (uint)(~(*(int*)((nint)c + 1024)));
        *(int*)((nint)c + 1024) = (int)result;
        return result;
    }
    internal static unsafe void CRC32Reset(CRC32Generator* c) {
        *(int*)((nint)c + 1024) = -1;
    }
    /// <summary>
    /// Folds len bytes into the register without inverting, so calls chain over split data: Init,
    /// Update(a), Update(b), Finish gives the same value as CRC32Compute over a followed by b. A
    /// len of 0 leaves the register untouched.
    /// </summary>
    internal static unsafe void CRC32Update(CRC32Generator* c, sbyte* data, uint len) {
        int crc;
        int index = 0;
        if (0U < len) {
            crc = *(int*)((nint)c + 1024);
            do {
                // The table index is the low byte of data XOR crc. The data byte is signed, so the
                // & 255 removes the sign extension: byte 0x80 (-128) with crc 0xFFFFFFFF gives
                // -128 ^ -1 = 127, index 0x7F. The unsigned shift keeps the top bits of crc
                // zero-filled.
                crc = *(int*)((((*(sbyte*)(index + (nint)data)) ^ crc) & 255) * 4 + (nint)c) ^ (int)((uint)crc >> 8);
                *(int*)((nint)c + 1024) = crc;
                index++;
            } while ((uint)index < len);
        }
    }
    /// <summary>
    /// Toggles every bit of the register; CRC32Finish does the same and also returns the result.
    /// </summary>
    internal static unsafe void CRC32Invert(CRC32Generator* c) {
        *(int*)((nint)c + 1024) = ~(*(int*)((nint)c + 1024));
    }
    /// <summary>
    /// One-shot checksum of len bytes: sets the register to 0xFFFFFFFF, folds in each byte exactly
    /// as CRC32Update does, then inverts. Empty input returns 0, the inverse of 0xFFFFFFFF. The
    /// register is left holding the result, so a later CRC32Update would continue from the finished
    /// value rather than a fresh start.
    /// </summary>
    internal static unsafe uint CRC32Compute(CRC32Generator* c, sbyte* data, uint len) {
        *(int*)((nint)c + 1024) = -1;
        uint crc;
        int index = 0;
        if (0U < len) {
            crc = uint.MaxValue;
            do {
                crc = (uint)(*(int*)((((*(sbyte*)(index + (nint)data)) ^ (int)crc) & 255) * 4 + (nint)c)) ^ crc >> 8;
                *(int*)((nint)c + 1024) = (int)crc;
                index++;
            } while ((uint)index < len);
        }
        uint result = (uint)(~(*(int*)((nint)c + 1024)));
        *(int*)((nint)c + 1024) = (int)result;
        return result;
    }
    internal static int parseIPv4(string input, ref IPAddress ip, ref IPAddress mask, [MarshalAs(UnmanagedType.U2)] char masking_char) {
        int index;
        StringBuilder maskBuilder;
        StringBuilder ipBuilder;
        int inOctet = 0;
        if (input.Length == 0) {
            IPAddress.TryParse("0.0.0.0", out ip);
            IPAddress.TryParse("0.0.0.0", out mask);
            return 0;
        }
        ipBuilder = new StringBuilder("");
        maskBuilder = new StringBuilder("");
        index = 0;
        if (0 < input.Length) {
            do {
                if (input[index] == '.') {
                    ipBuilder.Append(input[index]);
                    maskBuilder.Append(input[index]);
                    inOctet = 0;
                }
                else if (input[index] == masking_char) {
                    ipBuilder.Append("0");
                    maskBuilder.Append("0");
                } else {
                    ipBuilder.Append(input[index]);
                    // The mask gets "255" once, at the first digit of an octet; inOctet blocks
                    // repeats until the next dot resets it. "192" therefore adds one "255", not
                    // three.
                    if (inOctet == 0) {
                        maskBuilder.Append("255");
                        inOctet = 1;
                    }
                }
                index++;
            } while (index < input.Length);
        }
        // TryParse sets ip to null when it fails, so the caller's ip is not kept on a -1 result.
        if (!IPAddress.TryParse(ipBuilder.ToString(), out ip)) {
            return -1;
        }
        if (!IPAddress.TryParse(maskBuilder.ToString(), out mask)) {
            return -1;
        }
        // IPAddress.TryParse also accepts IPv6 text, so an input with colons can parse; this
        // family check turns such a result into -1.
        if (ip.AddressFamily == AddressFamily.InterNetwork && mask.AddressFamily == AddressFamily.InterNetwork) {
            return 0;
        }
        return -1;
    }
    /// <summary>
    /// Reads an IPv6 pattern in which masking_char stands for any single hex digit, producing an
    /// address with zeros at masked digits and a mask whose nibbles are 0xF for given digits and 0
    /// for masked ones. The forward pass fills groups from byte 0 upward; when it ends just after a
    /// colon, as on reaching "::", the backward pass fills groups from byte 15 downward. Bytes
    /// neither pass writes keep address 0 and mask 0xFF. Returns 0, or -1 on a rejected character,
    /// a group over four characters or too many groups.
    /// </summary>
    internal static int parseIPv6(string input, ref IPAddress ip, ref IPAddress mask, [MarshalAs(UnmanagedType.U2)] char masking_char) {
        // The set of acceptable characters: hex digits of either case, the colon and masking_char.
        string allowed = string.Format("0123456789abcdefABCDEF:{0}", masking_char);
        byte[] addressBytes = new byte[16];
        byte[] maskBytes = new byte[16];
        for (int i = 0; i < addressBytes.Length; i++) {
            addressBytes[i] = 0;
        }
        for (int i = 0; i < maskBytes.Length; i++) {
            maskBytes[i] = byte.MaxValue;
        }
        int index = 0;
        int byteIndex = 0;
        bool afterColon = false;
        // Empty input gives "::" for both address and mask, so the mask is all zeros here, unlike
        // the all-ones default used for unwritten bytes of a non-empty input.
        if (input.Length == 0) {
            IPAddress.TryParse("::", out ip);
            IPAddress.TryParse("::", out mask);
            return 0;
        }
        do {
            // A character outside allowed at this point ends the parse with -1.
            if (allowed.IndexOf(input[index]) < 0) {
                return -1;
            }
            // A colon closes a group and moves byteIndex on by one group of two bytes. A colon
            // straight after another is "::", which stops the forward pass with afterColon still
            // set. The continue jumps to the loop test, so a colon as the last character also
            // leaves afterColon set and starts the backward pass.
            if (input[index] == ':') {
                if (afterColon) {
                    break;
                }
                afterColon = true;
                index++;
                byteIndex += 2;
                continue;
            }
            // Each group starts fully matched (groupMask 0xFFFF) with value 0; the inner loop
            // stops at the next colon without consuming it, leaving it for the outer loop.
            uint value = 0u;
            uint groupMask = 65535u;
            int digits = 0;
            afterColon = false;
            while (index < input.Length) {
                if (input[index] == masking_char) {
                    // A masked digit shifts a zero nibble into groupMask (the & 0xFFF drops the
                    // top nibble first) and into value. Example "12*4": groupMask goes 0xFFFF,
                    // 0xFFFF, 0xFFF0, 0xFF0F and value goes 0x1, 0x12, 0x120, 0x1204.
                    groupMask = (groupMask & 0xFFFu) << 4;
                    value <<= 4;
                    digits++;
                } else {
                    if (input[index] == ':') {
                        break;
                    }
                    // A real digit shifts an 0xF nibble into groupMask. Bits may build up above
                    // bit 15, but only the low 16 bits are written out by the byte casts below.
                    groupMask = (groupMask << 4) | 0xFu;
                    uint digit;
                    // Parses the single character as a hex digit into digit, and value takes it as
                    // its new low nibble.
                    uint.TryParse(input.Substring(index, 1), NumberStyles.AllowHexSpecifier, CultureInfo.CurrentCulture, out digit);
                    value = (digit & 0xFu) | (value << 4);
                    digits++;
                }
                // Five or more characters in one group cannot fit 16 bits, so the parse fails.
                if (digits > 4) {
                    return -1;
                }
                index++;
            }
            // byteIndex 14 holds the eighth and last group in bytes 14 and 15; a ninth group would
            // start at 16 and is rejected.
            if (byteIndex > 14) {
                return -1;
            }
            // Each group is stored big-endian: high byte first, as IPv6 byte order requires, for
            // both address and mask.
            addressBytes[byteIndex] = (byte)(value >> 8);
            addressBytes[byteIndex + 1] = (byte)value;
            maskBytes[byteIndex] = (byte)(groupMask >> 8);
            maskBytes[byteIndex + 1] = (byte)groupMask;
        } while (index < input.Length);
        // Second pass over the text after "::", walking from the last character backward with
        // byteIndex starting at 15 so the final group lands in bytes 14 and 15.
        if (afterColon) {
            index = input.Length - 1;
            byteIndex = 15;
            afterColon = false;
            while (index >= 0) {
                if (allowed.IndexOf(input[index]) < 0) {
                    return -1;
                }
                if (input[index] == ':') {
                    if (afterColon) {
                        break;
                    }
                    afterColon = true;
                    index--;
                    byteIndex -= 2;
                    continue;
                }
                uint value = 0u;
                uint groupMask = 65535u;
                int digits = 0;
                afterColon = false;
                while (index >= 0) {
                    if (input[index] == masking_char) {
                        // Walking right to left, a masked digit shifts a zero nibble in at the top
                        // of groupMask and of value.
                        groupMask = (groupMask >> 4) & 0xFFFu;
                        value >>= 4;
                        digits++;
                    } else {
                        if (input[index] == ':') {
                            break;
                        }
                        // A real digit shifts 0xF in at the top of groupMask, through the 0xF0000
                        // bit set before the shift, and puts the digit into bits 12 to 15 of
                        // value.
                        groupMask = (groupMask | 0xF0000u) >> 4;
                        uint digit;
                        uint.TryParse(input.Substring(index, 1), NumberStyles.AllowHexSpecifier, CultureInfo.CurrentCulture, out digit);
                        value = ((digit & 0xFu) << 12) | (value >> 4);
                        digits++;
                    }
                    if (digits > 4) {
                        return -1;
                    }
                    index--;
                }
                // A group of fewer than four characters now sits at the top; it is moved down so
                // that it is right-aligned as in the forward pass ("::1" is 0x0001), and the
                // nibbles above it stay fully matched.
                value >>= 4 * (4 - digits);
                // Example group "1*" read backward: '*' makes groupMask 0x0FFF, then '1' makes it
                // 0xF0FF with value 0x1000; with 2 digits value becomes 0x10 and groupMask (0xF0 |
                // 0xFFFF00) & 0xFFFF = 0xFFF0, the same as the forward pass gives for "1*".
                groupMask = ((groupMask >> (4 * (4 - digits))) | (0xFFFFu << (4 * digits))) & 0xFFFFu;
                // byteIndex drops by 2 at each colon from 15, so groups land in bytes 14 and 15,
                // then 12 and 13, and so on; below 1 there is no room for another pair.
                if (byteIndex < 1) {
                    return -1;
                }
                addressBytes[byteIndex - 1] = (byte)(value >> 8);
                addressBytes[byteIndex] = (byte)value;
                maskBytes[byteIndex - 1] = (byte)(groupMask >> 8);
                maskBytes[byteIndex] = (byte)groupMask;
            }
        }
        // 16-byte arrays make both results IPv6 addresses, even when every byte is zero.
        ip = new IPAddress(addressBytes);
        mask = new IPAddress(maskBytes);
        return 0;
    }
    internal static int generateMaskedString(IPAddress ip, IPAddress mask, [MarshalAs(UnmanagedType.U2)] char masking_char, ref string output) {
        StringBuilder builder = new StringBuilder("");
        // IPv6 output is the full eight groups of four lowercase hex digits, padded with leading
        // zeros and never shortened with "::".
        if (ip.AddressFamily == AddressFamily.InterNetworkV6) {
            int index = 0;
            do {
                if (mask.GetAddressBytes()[index] == 255) {
                    builder.Append(Convert.ToString((int)ip.GetAddressBytes()[index], 16).PadLeft(2, '0'));
                } else {
                    // A partly masked byte becomes two masking characters: bytes 0x12, 0x04 with
                    // mask 0xFF, 0x0F, as parseIPv6 makes from "12*4", print as "12**". Masking
                    // here works per byte, while parseIPv6 masks per hex digit.
                    builder.Append(masking_char, 2);
                }
                // A colon follows every odd byte index except the last, joining bytes two by two
                // into 16-bit groups.
                if (index != 15 && (index & 1) != 0) {
                    builder.Append(":");
                }
                index++;
            } while (index < 16);
            output = builder.ToString();
        }
        else if (ip.AddressFamily == AddressFamily.InterNetwork) {
            int index = 0;
            do {
                if (mask.GetAddressBytes()[index] == 255) {
                    builder.Append(Convert.ToString((int)ip.GetAddressBytes()[index], 10));
                } else {
                    // An IPv4 masked octet is a single masking character, matching what parseIPv4
                    // reads.
                    builder.Append(masking_char, 1);
                }
                if (index != 3) {
                    builder.Append(".");
                }
                index++;
            } while (index < 4);
            output = builder.ToString();
        }
        else {
            return -1;
        }
        return 0;
    }
    /// <summary>
    /// Placement form: no memory is allocated and _Where is returned as is; the matching
    /// two-argument delete does nothing, so the storage stays with whoever supplied _Where.
    /// </summary>
    internal static unsafe void* @new(uint __unnamed000, void* _Where) {
        return _Where;
    }
    internal static unsafe void delete(void* A_0, void* A_1) {
    }
    /// <summary>
    /// Counts bytes up to the first zero, e.g. "abc" gives 3 and an empty string 0. The pointer
    /// difference is taken through 32-bit ints.
    /// </summary>
    internal static unsafe uint StrLength(sbyte* _First) {
        if (*_First == 0) {
            return 0U;
        }
        sbyte* ptr = _First;
        do
        {
            ptr++;
        }
        while (*ptr != 0);
        return (uint)((int)((nint)ptr) - (int)((nint)_First));
    }
    /// <summary>
    /// A zero count returns _First1 without calling memmove. memmove handles overlapping ranges, so
    /// text can be moved within its own buffer.
    /// </summary>
    internal static unsafe sbyte* StrMove(sbyte* _First1, sbyte* _First2, uint _Count) {
        if (_Count == 0U) {
            return _First1;
        }
        return (sbyte*)memmove((void*)_First1, (void*)_First2, _Count);
    }
    internal static unsafe void CharAssign(sbyte* _Left, sbyte* _Right) {
        *_Left = *_Right;
    }
    /// <summary>
    /// RuntimeErrorDtor, SystemErrorDtor and FailureDtor all hand the object straight to
    /// ExceptionDtor, which relies on the std::exception part starting at offset 0.
    /// </summary>
    internal static unsafe void RuntimeErrorDtor(std.runtime_error* c) {
        ExceptionDtor((std.exception*)c);
    }
    /// <summary>
    /// Categories compare by address, since C++ error categories are single shared objects.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ErrorCategoryEquals(std.error_category* c, std.error_category* _Right) {
        return c == _Right;
    }
    internal static unsafe int ErrorCodeValue(std.error_code* c) {
        return *(int*)c;
    }
    /// <summary>
    /// error_code and error_condition share one layout: int value at offset 0 and the category
    /// pointer as a 32-bit int at offset 4.
    /// </summary>
    internal static unsafe std.error_category* ErrorCodeCategory(std.error_code* c) {
        return (std.error_category*)*(int*)((nint)c + 4);
    }
    internal static unsafe std.error_condition* ErrorConditionCtor(std.error_condition* c, int _Val, std.error_category* _Cat) {
        *(int*)c = _Val;
        *(int*)((nint)c + 4) = (int)_Cat;
        return c;
    }
    internal static unsafe int ErrorConditionValue(std.error_condition* c) {
        return *(int*)c;
    }
    internal static unsafe std.error_category* ErrorConditionCategory(std.error_condition* c) {
        return (std.error_category*)*(int*)((nint)c + 4);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ErrorConditionEquals(std.error_condition* c, std.error_condition* _Right) {
        // Equal only when both the category address and the value match; the category is checked
        // first.
        return *(int*)((nint)c + 4) == *(int*)((nint)_Right + 4) && *(int*)c == *(int*)_Right;
    }
    /// <summary>
    /// Default mapping: the condition takes the same value and this category, so a code maps to a
    /// condition with identical numbers.
    /// </summary>
    internal static unsafe std.error_condition* ErrorCategoryDefaultCondition(std.error_category* c, std.error_condition* d, int _Errval) {
        *(int*)d = _Errval;
        *(int*)((nint)d + 4) = (int)c;
        return d;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ErrorCategoryEquivalent(std.error_category* c, std.error_code* _Code, int _Errval) {
        return (nint)c == *(int*)((nint)_Code + 4) && *(int*)_Code == _Errval;
    }
    internal static unsafe void SystemErrorDtor(std.system_error* c) {
        ExceptionDtor((std.exception*)c);
    }
    internal static unsafe void FailureDtor(std.ios_base.failure* c) {
        ExceptionDtor((std.exception*)c);
    }
    /// <summary>
    /// Size and capacity start at 0. The length passed to StringAssign excludes the terminating
    /// zero.
    /// </summary>
    internal static unsafe std.basic_string* StringCtor(std.basic_string* c, sbyte* _Ptr) {
        *(int*)((nint)c + 16) = 0;
        *(int*)((nint)c + 20) = 0;
        StringTidy(c, false, 0U);
        uint len;
        if (*_Ptr == 0) {
            len = 0U;
        }
        else {
            sbyte* ptr = _Ptr;
            do
            {
                ptr++;
            }
            while (*ptr != 0);
            len = (uint)((int)((nint)ptr) - (int)((nint)_Ptr));
        }
        StringAssign(c, _Ptr, len);
        return c;
    }
    internal static unsafe void StringDtor(std.basic_string* c) {
        StringTidy(c, true, 0U);
    }
    internal static unsafe std.basic_string* StringAssign(std.basic_string* c, sbyte* _Ptr) {
        sbyte* ptr;
        uint len;
        if (*_Ptr == 0) {
            len = 0U;
        }
        else {
            ptr = _Ptr;
            do
            {
                ptr++;
            }
            while (*ptr != 0);
            len = (uint)((int)((nint)ptr) - (int)((nint)_Ptr));
        }
        return StringAssign(c, _Ptr, len);
    }
    /// <summary>
    /// Size lives at offset 16 and capacity at offset 20; every constructor here zeroes both before
    /// StringTidy.
    /// </summary>
    internal static unsafe uint StringSize(std.basic_string* c) {
        return (uint)(*(int*)((nint)c + 16));
    }
    internal static unsafe std.fk* AllocatorCtor(std.fk* c) {
        return c;
    }
    internal static unsafe std.fl* StringValCtor(std.fl* c, std.fk* A_0) {
        *(int*)((nint)c + 16) = 0;
        *(int*)((nint)c + 20) = 0;
        return c;
    }
    internal static unsafe std.fm* GetAllocator(std.fl* c, std.fm* d) {
        return d;
    }
    internal static unsafe std.fm* AllocatorRef(std.fm* c) {
        return c;
    }
    /// <summary>
    /// The count is ignored; the block goes back to free through delete, matching the malloc in
    /// Allocate.
    /// </summary>
    internal static unsafe void Deallocate(std.fm* c, sbyte* _Ptr, uint _Count) {
        delete((void*)_Ptr);
    }
    internal static unsafe std.an* StringValCtor(std.an* c) {
        *(int*)((nint)c + 16) = 0;
        *(int*)((nint)c + 20) = 0;
        return c;
    }
    /// <summary>
    /// Reports whether _Ptr points into the string's current characters, that is data &lt;= _Ptr
    /// &lt; data + size. A null _Ptr returns false. Example: size 5 stored at address A, A+4 is
    /// inside and A+5 is not.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringInside(std.basic_string* c, sbyte* _Ptr) {
        if (_Ptr != null) {
            sbyte* ptr;
            sbyte* ptr2;
            uint capacity = (uint)(*(int*)((nint)c + 20));
            // With capacity 16 or more the first 4 bytes hold a heap pointer to the text; below 16
            // the text sits in the object's own 16-byte buffer at offset 0.
            if (16U <= capacity) {
                ptr2 = (sbyte*)*(int*)c;
            } else {
                ptr2 = (sbyte*)c;
            }
            if ((nuint)(nint)_Ptr >= (nuint)(nint)ptr2) {
                if (16U <= capacity) {
                    ptr = (sbyte*)*(int*)c;
                } else {
                    ptr = (sbyte*)c;
                }
                if ((nuint)((nint)(*(int*)((nint)c + 16)) + (nint)ptr) > (nuint)(nint)_Ptr) {
                    return true;
                }
            }
        }
        return false;
    }
    internal static unsafe std.fk* AllocatorCtor(std.fk* c, std.fk* A_0) {
        return c;
    }
    internal static unsafe void Deallocate(std.fk* c, sbyte* _Ptr, uint __unnamed001) {
        delete((void*)_Ptr);
    }
    internal static unsafe std.fr* AllocatorCopy(std.fr* c, std.fr* A_0) {
        return c;
    }
    /// <summary>
    /// A fixed limit one below uint.MaxValue, the value AllocatorMaxSize reports; it does not
    /// depend on c.
    /// </summary>
    internal static unsafe uint StringMaxSize(std.basic_string* c) {
        return 4294967294U;
    }
    internal static unsafe sbyte* Allocate(std.fm* c, uint _Count) {
        void* ptr = null;
        if (_Count != 0U) {
            if (uint.MaxValue < _Count || (ptr = @new(_Count)) == null) {
                ThrowBadArrayNewLength();
                return null;
            }
        }
        return (sbyte*)ptr;
    }
    internal static unsafe uint AllocatorMaxSize(std.fm* c) {
        return uint.MaxValue;
    }
    internal static unsafe sbyte* Allocate(std.fk* c, uint _Count) {
        void* ptr = null;
        if (_Count != 0U) {
            if (uint.MaxValue < _Count || (ptr = @new(_Count)) == null) {
                ThrowBadArrayNewLength();
                return null;
            }
        }
        return (sbyte*)ptr;
    }
    internal static unsafe uint AllocatorTraitsMaxSize(std.fk* _Al) {
        return uint.MaxValue;
    }
    internal static unsafe uint AllocatorMaxSize(std.fk* c) {
        return uint.MaxValue;
    }
    /// <summary>
    /// Copies the 32-bit pointer value in *_V0 into the slot at _Ptr and does nothing for a null
    /// slot. Destroy is empty because a pointer element needs no teardown, and the two-argument
    /// delete in the finally does nothing.
    /// </summary>
    internal static unsafe void Construct(std.fm* c, sbyte** _Ptr, sbyte** _V0) {
        sbyte** ptr = _Ptr;
        bool flag = false;
        try {
            if (_Ptr != null) {
                *(int*)_Ptr = *(int*)_V0;
            }
            flag = true;
        }
        finally {
            if (!flag) {
                delete((void*)ptr, (void*)_Ptr);
            }
        }
    }
    internal static unsafe void Destroy(std.fm* c, sbyte** _Ptr) {
    }
    internal static unsafe sbyte* ForwardPointer(sbyte* _Val) {
        return _Val;
    }
    /// <summary>
    /// Same allocation path as the Allocate overloads, without an allocator object.
    /// </summary>
    internal static unsafe sbyte* AllocateBytes(uint _Count, sbyte* __unnamed001) {
        void* ptr = null;
        if (_Count != 0U) {
            if (uint.MaxValue < _Count || (ptr = @new(_Count)) == null) {
                ThrowBadArrayNewLength();
                return null;
            }
        }
        return (sbyte*)ptr;
    }
    internal static unsafe sbyte** ForwardPointerRef(sbyte** _Arg) {
        return _Arg;
    }
    internal static unsafe void AllocatorTraitsConstruct(std.fk* _Al, sbyte** _Ptr, sbyte** _V0) {
        sbyte** ptr = _Ptr;
        bool flag = false;
        try {
            if (_Ptr != null) {
                *(int*)_Ptr = *(int*)_V0;
            }
            flag = true;
        }
        finally {
            if (!flag) {
                delete((void*)ptr, (void*)_Ptr);
            }
        }
    }
    internal static unsafe void AllocatorTraitsDestroy(std.fk* _Al, sbyte** _Ptr) {
    }
    internal static unsafe void Construct(std.fk* c, sbyte** _Ptr, sbyte** _V0) {
        sbyte** ptr = _Ptr;
        bool flag = false;
        try {
            if (_Ptr != null) {
                *(int*)_Ptr = *(int*)_V0;
            }
            flag = true;
        }
        finally {
            if (!flag) {
                delete((void*)ptr, (void*)_Ptr);
            }
        }
    }
    internal static unsafe void Destroy(std.fk* c, sbyte** _Ptr) {
    }
    /// <summary>
    /// STAThread gives the single-threaded apartment Windows Forms requires. Visual styles and the
    /// text rendering default must be set before the first window is created, and Application.Run
    /// blocks until Form1 closes, after which 0 is the exit code.
    /// </summary>
    [STAThread]
    internal static int Main(string[] args) {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new PT3Stats.Form1());
        return 0;
    }
    /// <summary>
    /// Keeps the low 8 bits only, e.g. 0x141 becomes 0x41.
    /// </summary>
    internal static unsafe sbyte ToChar(int* _Meta) {
        return (sbyte)(*_Meta);
    }
    /// <summary>
    /// Casting through byte zero-extends, so character 0xFF (sbyte -1) becomes 255 rather than -1
    /// and cannot be mistaken for Eof().
    /// </summary>
    internal static unsafe int ToInt(sbyte* _Ch) {
        return (byte)(*_Ch);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool EqInt(int* _Left, int* _Right) {
        return *_Left == *_Right;
    }
    /// <summary>
    /// Maps Eof (-1) to 0 and returns every other value unchanged, giving a value that cannot be
    /// Eof; FilebufPbackfail does the same mapping inline.
    /// </summary>
    internal static unsafe int NotEof(int* _Meta) {
        int meta = *_Meta;
        int result;
        if (meta == -1) {
            result = 0;
        }
        else {
            result = meta;
        }
        return result;
    }
    internal static int Eof() {
        return -1;
    }
    internal static unsafe void IteratorAdopt(std._Iterator_base0* c, void* A_0) {
    }
    /// <summary>
    /// Reads one byte and returns false only when fgetc returns -1 for end of file or error, in
    /// which case *_Byte is left unchanged.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Fgetc(sbyte* _Byte, _iobuf* _File) {
        int value = fgetc(_File);
        if (value == -1) {
            return false;
        }
        *_Byte = (sbyte)value;
        return true;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Fputc(sbyte _Byte, _iobuf* _File) {
        if (fputc(_Byte, _File) == -1) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// The byte cast keeps 0xFF from reaching ungetc as -1, which ungetc would treat as EOF and
    /// refuse.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool Ungetc(sbyte* _Byte, _iobuf* _File) {
        if (ungetc((byte)(*_Byte), _File) == -1) {
            return false;
        }
        return true;
    }
    /// <summary>
    /// The whole device pointer is held in the first pointer-sized field. The parameterless
    /// overload stores null.
    /// </summary>
    internal static unsafe PT3Flasher* PT3FlasherCtor(PT3Flasher* c, PT3Device* dev) {
        *(PT3Device**)c = dev;
        return c;
    }
    internal static unsafe PT3Flasher* PT3FlasherCtor(PT3Flasher* c) {
        *(PT3Device**)c = null;
        return c;
    }
    /// <summary>
    /// Replaces the stored device pointer without closing or freeing the previous device.
    /// </summary>
    internal static unsafe void PT3FlasherSetDevice(PT3Flasher* c, PT3Device* dev) {
        *(PT3Device**)c = dev;
    }
    /// <summary>
    /// The basic_ios subobject lies 112 bytes into the fstream; air runs on it before IosDtor, and
    /// no other part of the fstream is touched here.
    /// </summary>
    internal static unsafe void FstreamDtor(std.basic_fstream* c) {
        std.basic_fstream* stream = (std.basic_fstream*)((nint)c + 112);
        air(stream);
        IosDtor((std.basic_ios*)stream);
    }
    internal static unsafe std.basic_string* StringCtor(std.basic_string* c) {
        *(int*)((nint)c + 16) = 0;
        *(int*)((nint)c + 20) = 0;
        StringTidy(c, false, 0U);
        return c;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsOpen(std.basic_fstream* c) {
        return *(int*)((nint)c + 96) != 0;
    }
    /// <summary>
    /// The C FILE pointer lives at offset 80 of the filebuf; with no file open, lock and unlock do
    /// nothing, so both can be called on a closed buffer.
    /// </summary>
    internal static unsafe void FilebufLock(std.basic_filebuf* c) {
        uint file = (uint)(*(int*)((nint)c + 80));
        if (file != 0U) {
            _lock_file((_iobuf*)file);
        }
    }
    internal static unsafe void FilebufUnlock(std.basic_filebuf* c) {
        uint file = (uint)(*(int*)((nint)c + 80));
        if (file != 0U) {
            _unlock_file((_iobuf*)file);
        }
    }
    internal static unsafe int FilebufPbackfail(std.basic_filebuf* c, int _Meta) {
        // Fast path: there is a character before gptr in the current get area. If _Meta is Eof, or
        // equals that previous character compared as an unsigned byte, gptr steps back one and the
        // result is _Meta, or 0 when _Meta is Eof so a success never looks like Eof.
        if (StreambufGptr((std.basic_streambuf*)c) != null && (nuint)StreambufEback((std.basic_streambuf*)c) < (nuint)StreambufGptr((std.basic_streambuf*)c)) {
            if (-1 == _Meta || (byte)(*(StreambufGptr((std.basic_streambuf*)c) - 1)) == _Meta) {
                StreambufGndec((std.basic_streambuf*)c);
                int result;
                if (_Meta == -1) {
                    result = 0;
                } else {
                    result = _Meta;
                }
                return result;
            }
        }
        // Otherwise only a real character can be pushed back, and only to an open file; anything
        // else returns -1.
        uint file = (uint)(*(int*)((nint)c + 80));
        if (file != 0U && -1 != _Meta) {
            // Offset 64 holds the codecvt facet and is zero when no conversion is used; only then
            // is the byte handed straight back to the C stream with ungetc.
            if (*(int*)((nint)c + 64) == 0) {
                if (ungetc((byte)_Meta, (_iobuf*)file) != -1) {
                    return _Meta;
                }
            }
            // Fallback is the one-byte putback cell at offset 68. If gptr already points at it the
            // cell is in use and the push fails with -1; otherwise the byte is stored there and
            // FilebufSetBack makes the cell the whole get area.
            std.basic_filebuf* putback = (std.basic_filebuf*)((nint)c + 68);
            if ((nint)StreambufGptr((std.basic_streambuf*)c) != (nint)putback) {
                *(sbyte*)putback = (sbyte)_Meta;
                FilebufSetBack(c);
                return _Meta;
            }
            return -1;
        }
        return -1;
    }
    /// <summary>
    /// Passes the buffer to setvbuf on the C stream, then reruns FilebufInit so the streambuf
    /// pointers follow the FILE's new buffer fields. Returns c on success and null when no file is
    /// open or setvbuf fails.
    /// </summary>
    internal static unsafe std.basic_streambuf* FilebufSetbuf(std.basic_filebuf* c, sbyte* _Buffer, long _Count) {
        uint file = (uint)(*(int*)((nint)c + 80));
        if (file != 0U) {
            int mode;
            // In the MSVC C runtime mode 4 is _IONBF (unbuffered), chosen for a null buffer of
            // size 0, and 0 is _IOFBF (full buffering) for anything else. _Count is narrowed to
            // uint when passed on.
            if (_Buffer == null && _Count == 0L) {
                mode = 4;
            } else {
                mode = 0;
            }
            if (setvbuf((_iobuf*)file, _Buffer, mode, (uint)_Count) == 0) {
                FilebufInit(c, (_iobuf*)(*(int*)((nint)c + 80)), std.basic_filebuf._Initfl._Openfl);
                return (std.basic_streambuf*)c;
            }
        }
        return null;
    }
    /// <summary>
    /// When the locale's codecvt never converts, offset 64 is cleared and reads and writes go
    /// through the FILE buffer directly. Otherwise the facet is stored and StreambufInit with no
    /// buffer arguments re-initialises the get and put areas without the FILE buffer fields.
    /// FilebufInitcvt makes the same choice for a facet passed in directly.
    /// </summary>
    internal static unsafe void FilebufImbue(std.basic_filebuf* c, std.locale* _Loc) {
        std.codecvt* codecvt = CodecvtUseFacet(_Loc);
        if (CodecvtAlwaysNoconv((std.codecvt_base*)codecvt)) {
            *(int*)((nint)c + 64) = 0;
        } else {
            *(int*)((nint)c + 64) = (int)codecvt;
            StreambufInit((std.basic_streambuf*)c);
        }
    }
    /// <summary>
    /// The stream position is the seek position at offset 8 plus the extra offset at offset 0; seek
    /// position 100 with offset 5 gives 105.
    /// </summary>
    internal static unsafe long FposToLong(std.fpos* c) {
        return *(long*)((nint)c + 8) + *(long*)c;
    }
    /// <summary>
    /// Builds a string of _Count copies of _Ch, with the same zeroing and StringTidy start as the
    /// other constructors before StringAssign fills it.
    /// </summary>
    internal static unsafe std.basic_string* StringCtor(std.basic_string* c, uint _Count, sbyte _Ch) {
        *(int*)((nint)c + 16) = 0;
        *(int*)((nint)c + 20) = 0;
        StringTidy(c, false, 0U);
        StringAssign(c, _Count, _Ch);
        return c;
    }
    /// <summary>
    /// Stores the data pointer into the iterator, chosen by the same capacity test StringInside
    /// uses: the heap pointer at offset 0 once capacity is 16 or more, else the inline buffer at c
    /// itself.
    /// </summary>
    internal static unsafe std.jr* StringBegin(std.basic_string* c, std.jr* d) {
        sbyte* ptr;
        if (16U <= (uint)(*(int*)((nint)c + 20))) {
            ptr = (sbyte*)*(int*)c;
        } else {
            ptr = (sbyte*)c;
        }
        *(int*)d = (int)ptr;
        return d;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool FilebufIsOpen(std.basic_filebuf* c) {
        return *(int*)((nint)c + 80) != 0;
    }
    /// <summary>
    /// The byte at offset 76 is set to 1 only when _Which is _Openfl, and the byte at 69, the end
    /// of the putback cell, is cleared.
    /// </summary>
    internal static unsafe void FilebufInit(std.basic_filebuf* c, _iobuf* _File, std.basic_filebuf._Initfl _Which) {
        *(sbyte*)((nint)c + 76) = (sbyte)((_Which == std.basic_filebuf._Initfl._Openfl) ? 1 : 0);
        *(sbyte*)((nint)c + 69) = 0;
        StreambufInit((std.basic_streambuf*)c);
        // With a FILE, the same three FILE fields at offsets 8, 0 and 4 serve as both get and put
        // area pointers and count, so stream reads and writes move the C runtime's buffer
        // directly. Afterwards the FILE pointer is kept at 80, the state at 72 is reset from aan
        // and the codecvt at 64 is cleared, leaving no conversion until FilebufInitcvt or
        // FilebufImbue sets one.
        if (_File != null) {
            sbyte** next = (sbyte**)((nint)_File + 8);
            int* count = (int*)((nint)_File + 4);
            StreambufInit((std.basic_streambuf*)c, next, (sbyte**)_File, count, next, (sbyte**)_File, count);
        }
        *(int*)((nint)c + 80) = (int)_File;
        *(int*)((nint)c + 72) = aan;
        *(int*)((nint)c + 64) = 0;
    }
    internal static unsafe void FilebufInitcvt(std.basic_filebuf* c, std.codecvt* _Newpcvt) {
        if (CodecvtAlwaysNoconv((std.codecvt_base*)_Newpcvt)) {
            *(int*)((nint)c + 64) = 0;
        } else {
            *(int*)((nint)c + 64) = (int)_Newpcvt;
            StreambufInit((std.basic_streambuf*)c);
        }
    }
    /// <summary>
    /// If eback is the putback cell at 68, the get area saved at 56 and 60 by FilebufSetBack is
    /// restored with gptr at its end, so no characters from it are pending.
    /// </summary>
    internal static unsafe void FilebufResetBack(std.basic_filebuf* c) {
        if ((nint)StreambufEback((std.basic_streambuf*)c) == (nint)c + 68) {
            sbyte* end = (sbyte*)(*(int*)((nint)c + 60));
            StreambufSetg((std.basic_streambuf*)c, (sbyte*)(*(int*)((nint)c + 56)), end, end);
        }
    }
    /// <summary>
    /// Saves the current get area's start and end at offsets 56 and 60 unless the cell is already
    /// the get area, since saving then would overwrite the real area with the cell.
    /// </summary>
    internal static unsafe void FilebufSetBack(std.basic_filebuf* c) {
        std.basic_filebuf* putback = (std.basic_filebuf*)((nint)c + 68);
        if ((nint)StreambufEback((std.basic_streambuf*)c) != (nint)putback) {
            *(int*)((nint)c + 56) = (int)StreambufEback((std.basic_streambuf*)c);
            *(int*)((nint)c + 60) = (int)StreambufEgptr((std.basic_streambuf*)c);
        }
        // The get area becomes the single byte from offset 68 to 69, with gptr on that byte.
        StreambufSetg((std.basic_streambuf*)c, (sbyte*)putback, (sbyte*)putback, (sbyte*)((nint)c + 69));
    }
    /// <summary>
    /// Offset form: seek position and state zero. The other overload sets the seek position and
    /// conversion state with a zero offset; FposToLong adds both fields, so either form gives the
    /// same long for the same position.
    /// </summary>
    internal static unsafe std.fpos* FposCtor(std.fpos* c, long _Off) {
        *(long*)c = _Off;
        *(long*)((nint)c + 8) = 0L;
        *(int*)((nint)c + 16) = 0;
        return c;
    }
    internal static unsafe std.fpos* FposCtor(std.fpos* c, int _State, long _Fileposition) {
        *(long*)c = 0L;
        *(long*)((nint)c + 8) = _Fileposition;
        *(int*)((nint)c + 16) = _State;
        return c;
    }
    internal static unsafe int FposState(std.fpos* c) {
        return *(int*)((nint)c + 16);
    }
    internal static unsafe long FposSeekpos(std.fpos* c) {
        return *(long*)((nint)c + 8);
    }
    internal static unsafe sbyte* IteratorPtr(std.jr* c) {
        return (sbyte*)*(int*)c;
    }
    internal static unsafe sbyte* IteratorPtr(std.js* c) {
        return (sbyte*)*(int*)c;
    }
    /// <summary>
    /// Iterators here are a single raw pointer at offset 0, and the container argument is ignored.
    /// </summary>
    internal static unsafe std.jr* IteratorCtor(std.jr* c, sbyte* _Parg, std._Container_base0* _Pstring) {
        *(int*)c = (int)_Parg;
        return c;
    }
    internal static unsafe std.js* IteratorCtor(std.js* c, sbyte* _Parg, std._Container_base0* _Pstring) {
        *(int*)c = (int)_Parg;
        return c;
    }
    /// <summary>
    /// wcscpy_s is told the destination holds 10000 wide characters, terminator included, so _Dest
    /// must have that much room. Returns wcscpy_s's error code, 0 on success.
    /// </summary>
    internal static unsafe int CopyWideString(a.jt* _Dest, char* _Source) {
        return wcscpy_s((char*)_Dest, 10000U, _Source);
    }
    /// <summary>
    /// __native_dllmain_reason is uint.MaxValue outside DllMain; otherwise it holds the DllMain
    /// reason, where 1 is process attach and 0 process detach, as Win32 defines DLL_PROCESS_ATTACH
    /// and DLL_PROCESS_DETACH.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsInDllMain() {
        return __native_dllmain_reason != uint.MaxValue;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsProcessAttach() {
        return __native_dllmain_reason == 1;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsProcessDetach() {
        return __native_dllmain_reason == 0;
    }
    /// <summary>
    /// False only during process attach or detach; any other reason, or no DllMain at all, returns
    /// true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsSafeForManagedCode() {
        if (__native_dllmain_reason == uint.MaxValue) {
            return true;
        }
        return __native_dllmain_reason != 1 && __native_dllmain_reason != 0;
    }
    /// <summary>
    /// Raised when cleanup after a failed load throws as well; the first failure and the cleanup's
    /// exception travel together, with null standing for an exception caught by a bare catch.
    /// </summary>
    internal static void ThrowNestedModuleLoadException(Exception innerException, Exception nestedException) {
        throw new b.ModuleLoadExceptionHandlerException("A nested exception occurred after the primary exception that caused the C++ module to fail to load.\n", innerException, nestedException);
    }
    internal static void ThrowModuleLoadException(string errorMessage) {
        throw new b.ModuleLoadException(errorMessage);
    }
    internal static void ThrowModuleLoadException(string errorMessage, Exception innerException) {
        throw new b.ModuleLoadException(errorMessage, innerException);
    }
    internal static void RegisterModuleUninitializer(EventHandler handler) {
        b.ModuleUninitializer._ModuleUninitializer.AddHandler(handler);
    }

    /// <summary>
    /// Reads the native GUID layout field by field: 32-bit Data1 at 0, 16-bit Data2 and Data3 at 4
    /// and 6, then the eight Data4 bytes at 8 to 15, in the order the Guid constructor takes them.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe Guid ToGuid(_GUID* guid) {
        return new Guid(*(uint*)guid, *(ushort*)((nint)guid + 4), *(ushort*)((nint)guid + 6), *(byte*)((nint)guid + 8), *(byte*)((nint)guid + 9), *(byte*)((nint)guid + 10), *(byte*)((nint)guid + 11), *(byte*)((nint)guid + 12), *(byte*)((nint)guid + 13), *(byte*)((nint)guid + 14), *(byte*)((nint)guid + 15));
    }
    /// <summary>
    /// Does no work and reports success with 0.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe int DefaultDomainCallback(void* cookie) {
        GC.KeepAlive(int.MaxValue);
        return 0;
    }
    /// <summary>
    /// True when alp() holds while acm is still false, or when alq() holds, aco is false and native
    /// startup is still __uninitialized. UninitializeDefaultDomain clears acm and aco, so after it
    /// runs these conditions can hold again.
    /// </summary>
    [SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool NeedsInitialization() {
        if ((alp() && !acm) || (alq() && !aco && __native_startup_state == __enative_startup_state.__uninitialized)) {
            return true;
        }
        return false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasDefaultDomain() {
        return hasDefaultDomain;
    }
    /// <summary>
    /// Each Reset method puts one static back to its start value (0, false or __unloaded) without
    /// locking.
    /// </summary>
    internal static void ResetUnlock() {
        sUnlock = 0;
    }
    internal static void ResetCounter() {
        counter = 0;
    }
    internal static void ResetDontChange() {
        dontChange = false;
    }
    internal static void ResetProgressU() {
        progressU = b.Progress.State.__unloaded;
    }
    internal static void ResetProgressW() {
        progressW = b.Progress.State.__unloaded;
    }
    internal static void ResetProgressV() {
        progressV = b.Progress.State.__unloaded;
    }
    internal static void ResetProgressR() {
        progressR = b.Progress.State.__unloaded;
    }
    /// <summary>
    /// The handle's text names the stage now running. LanguageSupportInitialize reads it back with
    /// GCHandleGetTarget when it throws ModuleLoadException, so the message reflects the last stage
    /// that set it.
    /// </summary>
    [SecurityCritical]
    internal static unsafe void InitializeDefaultAppDomain(b.LanguageSupport* instance) {
        GCHandleSetTarget((my*)instance, "The C++ module failed to load while attempting to initialize the default appdomain.\n");
        alt();
    }
    /// <summary>
    /// Registers DomainUnload as one of the handlers b.ModuleUninitializer invokes.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void InitializeUninitializer(b.LanguageSupport* instance) {
        GCHandleSetTarget((my*)instance, "The C++ module failed to load during registration for the unload events.\n");
        RegisterModuleUninitializer(new EventHandler(DomainUnload));
    }
    [SecurityCritical]
    internal static void AppExitCallback() {
        _app_exit_callback();
    }
    /// <summary>
    /// Runs the exit callbacks, then undoes the start-up flags: acm unconditionally; when acx is
    /// set, C runtime shutdown through _cexit, native startup state back to __uninitialized and acx
    /// cleared; aco last. Returns 0.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int UninitializeDefaultDomain(void* cookie) {
        _exit_callback();
        acm = false;
        if (acx) {
            _cexit();
            __native_startup_state = __enative_startup_state.__uninitialized;
            acx = false;
        }
        aco = false;
        return 0;
    }
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [PrePrepareMethod]
    internal static void DomainUnload(object source, EventArgs arguments) {
        // Interlocked.Exchange turns counter into a once-flag: only the caller that finds 0 goes
        // on, so repeated unload events run the exit callbacks once.
        if (sUnlock != 0 && Interlocked.Exchange(ref counter, 1) == 0) {
            // The decrement comes before AppExitCallback but is acted on after, so amk() follows
            // the exit callbacks and runs only for the call that brings initializedCount from 1 to
            // 0.
            bool last = Interlocked.Decrement(ref initializedCount) == 0;
            AppExitCallback();
            if (last) {
                amk();
            }
        }
    }
    /// <summary>
    /// Undoes one LanguageSupportInitialize increment after a failed load, with the same count-down
    /// and amk() rule as DomainUnload but without the sUnlock and counter checks. An exception here
    /// is wrapped with innerException in a nested load exception, so the first failure is kept.
    /// </summary>
    [SecurityCritical]
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [DebuggerStepThrough]
    internal static unsafe void Cleanup(b.LanguageSupport* instance, Exception innerException) {
        try {
            bool last = Interlocked.Decrement(ref initializedCount) == 0;
            AppExitCallback();
            if (last) {
                amk();
            }
        }
        catch (Exception ex) {
            ThrowNestedModuleLoadException(innerException, ex);
        }
        catch {
            ThrowNestedModuleLoadException(innerException, null);
        }
    }
    [SecurityCritical]
    internal static unsafe b.LanguageSupport* LanguageSupportCtor(b.LanguageSupport* instance) {
        GCHandleCtor((my*)instance);
        return instance;
    }
    [SecurityCritical]
    internal static unsafe void LanguageSupportDtor(b.LanguageSupport* instance) {
        GCHandleDtor((my*)instance);
    }
    /// <summary>
    /// Counts this instance in initializedCount, then runs amh. On failure Cleanup runs only if the
    /// increment happened, and the ModuleLoadException carries the stage text held in the GC
    /// handle.
    /// </summary>
    [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe void LanguageSupportInitialize(b.LanguageSupport* instance) {
        bool flag = false;
        RuntimeHelpers.PrepareConstrainedRegions();
        try {
            GCHandleSetTarget((my*)instance, "The C++ module failed to load.\n");
            RuntimeHelpers.PrepareConstrainedRegions();
            // The increment and flag sit in the finally of an empty try inside a constrained
            // region, so a thread abort cannot land between them: flag is true exactly when
            // initializedCount was raised, which the catch blocks rely on before calling Cleanup.
            try {
            }
            finally {
                Interlocked.Increment(ref initializedCount);
                flag = true;
            }
            amh(instance);
        }
        catch (Exception ex) {
            if (flag) {
                Cleanup(instance, ex);
            }
            ThrowModuleLoadException(GCHandleGetTarget((my*)instance), ex);
        }
        catch {
            if (flag) {
                Cleanup(instance, null);
            }
            ThrowModuleLoadException(GCHandleGetTarget((my*)instance), null);
        }
    }
    /// <summary>
    /// Allocates a normal GCHandle with no target and stores it in the first 4 bytes at ptrTo.
    /// GCHandleSetTarget, GCHandleGetTarget and GCHandleDtor rebuild the handle from that value, so
    /// it must stay untouched until GCHandleDtor frees it and writes 0.
    /// </summary>
    [DebuggerStepThrough, SecuritySafeCritical]
    internal static unsafe my* GCHandleCtor(my* ptrTo) {
        IntPtr intPtr = (IntPtr)GCHandle.Alloc(null);
        *(int*)ptrTo = (int)intPtr.ToPointer();
        return ptrTo;
    }
    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe void GCHandleDtor(my* ptrTo) {
        IntPtr ptr = new IntPtr(*(int*)ptrTo);
        GCHandle gCHandle = (GCHandle)ptr;
        gCHandle.Free();
        *(int*)ptrTo = 0;
    }
    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe my* GCHandleSetTarget(my* ptrTo, string t) {
        IntPtr ptr = new IntPtr(*(int*)ptrTo);
        GCHandle gCHandle = (GCHandle)ptr;
        gCHandle.Target = t;
        return ptrTo;
    }
    /// <summary>
    /// The target is cast to string, so it must be a string or null; GCHandleSetTarget only ever
    /// stores strings.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe string GCHandleGetTarget(my* ptrTo) {
        IntPtr ptr = new IntPtr(*(int*)ptrTo);
        GCHandle gCHandle = (GCHandle)ptr;
        return (string)gCHandle.Target;
    }
    /// <summary>
    /// Rebuilds the GCHandle from lockHandle and returns it boxed, or null when no handle is
    /// stored.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe ValueType GetLockHandle() {
        if (lockHandle != null) {
            IntPtr ptr = new IntPtr(lockHandle);
            return (ValueType)GCHandle.FromIntPtr(ptr);
        }
        return null;
    }
    /// <summary>
    /// lockHandle is cleared first, and StoreLockObject then records the new object.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    internal static unsafe void SetLockObject(object value) {
        lockHandle = null;
        StoreLockObject(value);
    }
    [DebuggerStepThrough, SecuritySafeCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool HasLock() {
        if (GetLockObject() != null) {
            return true;
        }
        return false;
    }
    [DebuggerStepThrough, SecurityCritical]
    internal static void EnterScope() {
        // The lock object is created only on the outermost entry. callDepth then counts nested
        // entries, and LeaveScope calls FreeLockObject when it returns to 0, so each EnterScope
        // needs exactly one LeaveScope.
        if (!HasLock()) {
            SetLockObject(new object());
            callDepth = 0;
        }
        callDepth++;
    }
    [DebuggerStepThrough, SecurityCritical]
    internal static void LeaveScope() {
        callDepth--;
        if (callDepth == 0) {
            FreeLockObject();
        }
    }
    [SecurityCritical, DebuggerStepThrough]
    internal static void LockEnter() {
        // Monitor.Enter on the current lock object, so it must only run while one exists;
        // TryLockEnter checks that first.
        Monitor.Enter(GetLockObject());
    }
    [DebuggerStepThrough, SecurityCritical]
    internal static void LockExit() {
        Monitor.Exit(GetLockObject());
    }
    /// <summary>
    /// Locks only if a lock object exists and reports whether Monitor.Enter ran; _atexit_helper
    /// treats false as failure and registers nothing.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryLockEnter() {
        bool result = false;
        if (HasLock()) {
            LockEnter();
            result = true;
        }
        return result;
    }
    [SecurityCritical, DebuggerStepThrough]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool TryLockExit() {
        bool result = false;
        if (HasLock()) {
            LockExit();
            result = true;
        }
        return result;
    }
    /// <summary>
    /// Enters a scope, creating the lock object on the outermost call, and reports whether a lock
    /// object exists afterwards. It does not call LeaveScope, so the callDepth it adds stays until
    /// Leave runs.
    /// </summary>
    [DebuggerStepThrough, SecurityCritical]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool EnterAndCheck() {
        EnterScope();
        return HasLock();
    }
    [DebuggerStepThrough, SecurityCritical]
    internal static void Leave() {
        LeaveScope();
    }
    /// <summary>
    /// Appends func to an exit list described by an entry capacity and begin and end pointers held
    /// encoded. The list is decoded into an array of 4-byte entries, grown if full, func stored at
    /// end, and begin and end re-encoded. Returns 0 when func was stored, -1 for a null func, no
    /// lock object or out of memory.
    /// </summary>
    [SecurityCritical]
    internal static unsafe int _atexit_helper(delegate*<void> func, uint* __pexit_list_size, delegate*<void>** __ponexitend_e, delegate*<void>** __ponexitbegin_e) {
        bool flag = true;
        delegate*<void> registered = null;
        if (func == null) {
            return -1;
        }
        // With no lock object nothing is registered and -1 is returned; the finally runs only
        // after a lock was taken, so each TryLockExit matches a TryLockEnter.
        if (TryLockEnter() == flag) {
            try {
                try {
                    delegate*<void>* begin = (delegate*<void>*)DecodePointer((void*)*__ponexitbegin_e);
                    delegate*<void>* end = (delegate*<void>*)DecodePointer((void*)*__ponexitend_e);
                    // used is in bytes and entries are 4 bytes, so used >> 2 is the number
                    // registered; 32 entries give used 128.
                    int used = (int)((nint)end - (nint)begin);
                    // Grows when the list is full, entries >= capacity: capacity 32 with 32
                    // entries gives 31 < 32 and grows, while 31 entries gives 31 < 31, false, and
                    // the new entry fits.
                    if (*__pexit_list_size - 1U < (uint)used >> 2) {
                        try {
                            // Growth doubles the byte size while below 2048 bytes and otherwise
                            // adds 2048 bytes; capacity rises by the matching min(size, 512)
                            // entries. Examples: 32 entries (128 bytes) become a 256-byte block
                            // and capacity 64; 600 entries (2400 bytes) become 4448 bytes and
                            // capacity 1112.
                            uint bytes = *__pexit_list_size * 4U;
                            uint grow;
                            if (bytes < 2048U) {
                                grow = bytes;
                            } else {
                                grow = 2048U;
                            }
                            // ReAllocHGlobal may move the block, so end is rebuilt from the new
                            // base plus the bytes used, and the old pointers are not used again.
                            IntPtr newBlock = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), new IntPtr((int)(bytes + grow)));
                            end = (delegate*<void>*)((nint)newBlock.ToPointer() + used);
                            begin = (delegate*<void>*)newBlock.ToPointer();
                            uint size = *__pexit_list_size;
                            uint increment;
                            if (512U < size) {
                                increment = 512U;
                            } else {
                                increment = size;
                            }
                            *__pexit_list_size = size + increment;
                        }
                        catch (OutOfMemoryException) {
                            // On OutOfMemoryException the growth is retried with a smaller block: two
                            // more entries, eight bytes.
                            IntPtr newBlock = Marshal.ReAllocHGlobal(new IntPtr((void*)begin), new IntPtr((int)*__pexit_list_size * 4 + 8));
                            // end is rebased by its distance from the old begin, the same result
                            // as the new base plus used.
                            end = (delegate*<void>*)((nint)newBlock.ToPointer() - (nint)begin + (nint)end);
                            begin = (delegate*<void>*)newBlock.ToPointer();
                            *__pexit_list_size = *__pexit_list_size + 2U;
                        }
                    }
                    *(int*)end = (int)func;
                    // func has been written at the old end; end moves on 4 bytes and registered
                    // marks success. begin and end are re-encoded only after the store, so a
                    // failed growth leaves the stored pointers as they were.
                    end = (delegate*<void>*)((nint)end + 4);
                    registered = func;
                    *(int*)__ponexitbegin_e = (int)EncodePointer((void*)begin);
                    *(int*)__ponexitend_e = (int)EncodePointer((void*)end);
                }
                catch (OutOfMemoryException) {
                }
            }
            finally {
                // An OutOfMemoryException from the fallback reallocation is swallowed by the outer
                // catch, leaving registered null and the call returning -1; this finally releases
                // the lock on every path.
                TryLockExit();
            }
            if (registered != null) {
                return 0;
            }
        }
        return -1;
    }
    /// <summary>
    /// Creates the module exit list: 128 bytes, room for 32 four-byte entries, with begin equal to
    /// end meaning empty and both pointers stored encoded as _atexit_helper expects. Returns 1 only
    /// when a lock object exists, otherwise 0 with nothing allocated.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe int _initatexit_m() {
        bool flag = true;
        int result = 0;
        if (EnterAndCheck() == flag) {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_m = (delegate*<void>*)(EncodePointer(intPtr.ToPointer()));
            __onexitend_m = __onexitbegin_m;
            __exit_list_size_m = 32U;
            result = 1;
        }
        return result;
    }
    /// <summary>
    /// Same set-up for the app-domain list, but returns 1 whether or not a lock object exists; when
    /// none exists the list fields keep their earlier values.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe int _initatexit_app_domain() {
        bool flag = true;
        if (EnterAndCheck() == flag) {
            IntPtr intPtr = Marshal.AllocHGlobal(128);
            __onexitbegin_app_domain = (delegate*<void>*)(EncodePointer(intPtr.ToPointer()));
            __onexitend_app_domain = __onexitbegin_app_domain;
            __exit_list_size_app_domain = 32U;
        }
        return 1;
    }
    internal static unsafe std._Fac_node* FacNodeCtor(std._Fac_node* c, std._Fac_node* _Nextarg, std._Facet_base* _Facptrarg) {
        *(int*)c = (int)_Nextarg;
        *(int*)((nint)c + 4) = (int)_Facptrarg;
        return c;
    }
    /// <summary>
    /// Walks from the head in _Fac_head, reading each next pointer at offset 0 before the node is
    /// deleted. _Fac_head ends up null.
    /// </summary>
    internal static unsafe void FacTidyRegDtor(std._Fac_tidy_reg_t* c) {
        if (_Fac_head != null) {
            do {
                std._Fac_node* node = _Fac_head;
                _Fac_head = (std._Fac_node*)(*(int*)_Fac_head);
                FacNodeDtor(node);
                delete((void*)node);
            }
            while (_Fac_head != null);
        }
    }
    /// <summary>
    /// Bit 0 of A_0 decides whether the node's memory is freed after FacNodeDtor runs.
    /// </summary>
    internal static unsafe void* FacNodeDeletingDtor(std._Fac_node* c, uint A_0) {
        FacNodeDtor(c);
        if ((A_0 & 1) != 0) {
            delete((void*)c);
        }
        return (void*)c;
    }
    /// <summary>
    /// Adds anp to the module exit list through _atexit_m.
    /// </summary>
    internal static unsafe void RegisterFacetCleanup() {
        _atexit_m(&anp);
    }
    /// <summary>
    /// Pushes _This onto the front of the _Fac_head list in a new 8-byte node linked to the
    /// previous head, so the list runs newest first and FacTidyRegDtor frees the nodes in that
    /// order.
    /// </summary>
    internal static unsafe void FacetRegister(std._Facet_base* _This) {
        std._Fac_node* ptr = (std._Fac_node*)(@new(8u));
        bool flag = false;
        std._Fac_node* head;
        try {
            if (ptr != null) {
                *(int*)ptr = (int)_Fac_head;
                *(int*)((nint)ptr + 4) = (int)_This;
                head = ptr;
            } else {
                head = null;
            }
            flag = true;
        }
        finally {
            if (!flag) {
                delete((void*)ptr);
            }
        }
        // _Fac_head is replaced only after the node is filled, so a walk from the head meets only
        // complete nodes.
        _Fac_head = head;
    }
    [DebuggerStepThrough]
    internal static ModuleHandle GetThisModuleHandle() {
        return typeof(b.ThisModule).Module.ModuleHandle;
    }

    /// <summary>
    /// Treats the incoming pointer's value as a metadata method token of this module, resolves it
    /// to a runtime method handle and returns that method's native entry point as a callable
    /// function pointer. The token must name a method in the module that defines b.ThisModule.
    /// </summary>
    [SecurityCritical, DebuggerStepThrough]
    internal static unsafe delegate*<void*> ResolveMethodPointer(delegate*<void*> methodToken) {
        ModuleHandle moduleHandle = GetThisModuleHandle();
        RuntimeMethodHandle handle = moduleHandle.ResolveMethodHandle((int)methodToken);
        IntPtr functionPointer = handle.GetFunctionPointer();
        return (delegate*<void*>)(functionPointer.ToPointer());
    }
}
