// Stand-in for the C++ runtime and Windows types, and for the runtime members that Module1's
// decompiled runtime glue names. Value types have the sizes Module1's offsets need; functions are
// extern imports in Module1's own style; state is plain static fields. No job reaches them.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace std
{
    /// <summary>
    /// These std types have no fields. Where StructLayout gives a Size, it only fixes the byte
    /// count, so sizeof and pointer steps come out right while no member of the C++ library class
    /// can be read.
    /// </summary>
    public struct _Container_base0 { }
    public struct _Iterator_base0 { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct _Iterator_base12 { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] public struct _Lockit { }
    public struct ai { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct basic_string { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct an { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct fl { }
    public struct fk { }
    public struct fm { }
    public struct fr { }
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct basic_streambuf { }
    [StructLayout(LayoutKind.Sequential, Size = 72)] public struct basic_ios { }
    [StructLayout(LayoutKind.Sequential, Size = 96)] public struct basic_ostream { }
    public struct codecvt { }
    public struct codecvt_base { }
    public struct error_category { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct error_code { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct error_condition { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct exception { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct runtime_error { }
    [StructLayout(LayoutKind.Sequential, Size = 20)] public struct system_error { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] public struct bad_cast { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct exception_ptr { }
    public struct _Facet_base { }
    public struct _Fac_tidy_reg_t { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct _Fac_node { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct jr { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct js { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] public struct fpos { }
    [StructLayout(LayoutKind.Sequential, Size = 88)]
    public struct basic_filebuf
    {
        public enum _Initfl { _Newfl, _Openfl, _Closefl }
    }
    [StructLayout(LayoutKind.Sequential, Size = 184)] public struct basic_fstream { }
    public struct ios_base
    {
        [StructLayout(LayoutKind.Sequential, Size = 20)] public struct failure { }
    }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    public struct locale
    {
        public struct id { }
        public struct facet { }
        public struct _Locimp { }
    }
}

namespace a
{
    [StructLayout(LayoutKind.Sequential, Size = 20000)] public struct jt { }
}

namespace b
{
    public static class Progress
    {
        public enum State { Uninitialized, Started, __unloaded }
    }
    [StructLayout(LayoutKind.Sequential, Size = 8)] public struct LanguageSupport { }
    public class ModuleLoadException : Exception
    {
        public ModuleLoadException(string message) : base(message) { }
        public ModuleLoadException(string message, Exception innerException) : base(message, innerException) { }
    }
    public class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        public Exception NestedException;
        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException) : base(message, innerException)
        {
            NestedException = nestedException;
        }
    }
    public class ModuleUninitializer
    {
        public static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();
        public void AddHandler(EventHandler handler)
        {
            AppDomain.CurrentDomain.DomainUnload += handler;
        }
    }
    public class ThisModule { }
}

/// <summary>
/// _SYSTEMTIME, _GUID and _MEMORYSTATUSEX keep the Windows sizes of 16, 16 and 64 bytes, unlike the
/// Windows types they have none of the fields, such as SYSTEMTIME's wYear or MEMORYSTATUSEX's
/// ullTotalPhys.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct my { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public struct _iobuf { }
public struct HINSTANCE__ { }
public struct HICON__ { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct _GUID { }
public struct _EXCEPTION_POINTERS { }
public struct _s__ThrowInfo { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct _SYSTEMTIME { }
[StructLayout(LayoutKind.Sequential, Size = 64)] public struct _MEMORYSTATUSEX { }

internal partial class Module1 {
    internal enum __enative_startup_state { __uninitialized, __initializing, __initialized }
    internal static uint __native_dllmain_reason = uint.MaxValue;
    internal static __enative_startup_state __native_startup_state;
    internal static bool acm;
    internal static bool aco;
    internal static bool hasDefaultDomain;
    internal static bool acx;
    internal static int initializedCount;
    internal static int aan;
    internal static uint __exit_list_size_m;
    internal static unsafe delegate*<void>* __onexitbegin_m;
    internal static unsafe delegate*<void>* __onexitend_m;
    internal static unsafe std._Fac_node* _Fac_head;
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="IteratorBaseAssign", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void IteratorBaseAssign(std._Iterator_base12* p0, std._Iterator_base12* p1);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StringTidy", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void StringTidy(std.basic_string* p0, [MarshalAs(UnmanagedType.U1)] bool p1, uint p2);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StringAssign", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.basic_string* StringAssign(std.basic_string* p0, sbyte* p1, uint p2);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="StringAssign", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.basic_string* StringAssign(std.basic_string* p0, uint p1, sbyte p2);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="air", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void air(std.basic_fstream* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.Cdecl, EntryPoint="CodecvtUseFacet", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.codecvt* CodecvtUseFacet(std.locale* p0);
    [DllImport("msvcp140", CallingConvention=CallingConvention.ThisCall, EntryPoint="FacNodeDtor", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void FacNodeDtor(std._Fac_node* p0);
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="alp", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool alp();
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="alq", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    [return: MarshalAs(UnmanagedType.U1)]
    internal static extern bool alq();
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="alt", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void alt();
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="_app_exit_callback", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void _app_exit_callback();
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="_exit_callback", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void _exit_callback();
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="amk", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void amk();
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="amh", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void amh(b.LanguageSupport* p0);
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="StoreLockObject", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void StoreLockObject(object p0);
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="GetLockObject", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern object GetLockObject();
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="FreeLockObject", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void FreeLockObject();
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="_atexit_m", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _atexit_m(delegate*<void> p0);
    [DllImport("vcruntime140", CallingConvention=CallingConvention.Cdecl, EntryPoint="anp", SetLastError=true), MethodImpl(MethodImplOptions.Unmanaged), SuppressUnmanagedCodeSecurity]
    internal static extern void anp();
}
