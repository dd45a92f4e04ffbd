/*
 * Declares the kernel32 GetNativeSystemInfo call and its SYSTEM_INFO structure. The sequential
 * layout keeps the fields in the native order the function fills. The constants are values that
 * wProcessorArchitecture can hold. Unlike GetSystemInfo, this call reports the machine's real
 * architecture even in a 32-bit process on 64-bit Windows.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace InstallerWpfApp.Source
{
    public class NativeSystemInfo
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct SYSTEM_INFO
        {
            public ushort wProcessorArchitecture;
            public ushort wReserved;
            public uint dwPageSize;
            /// <summary>
            /// IntPtr fields match the native pointer-sized members, so the struct size follows the
            /// process bitness.
            /// </summary>
            public IntPtr lpMinimumApplicationAddress;
            public IntPtr lpMaximumApplicationAddress;
            public IntPtr dwActiveProcessorMask;
            public uint dwNumberOfProcessors;
            public uint dwProcessorType;
            public uint dwAllocationGranularity;
            public ushort wProcessorLevel;
            public ushort wProcessorRevision;
        };

        public const ushort PROCESSOR_ARCHITECTURE_INTEL = 0;
        public const ushort PROCESSOR_ARCHITECTURE_IA64 = 6;
        public const ushort PROCESSOR_ARCHITECTURE_AMD64 = 9;
        public const ushort PROCESSOR_ARCHITECTURE_ARM64 = 12;

        [DllImport("kernel32.dll")]
        public static extern void GetNativeSystemInfo(out SYSTEM_INFO lpSystemInfo);
    }
}
