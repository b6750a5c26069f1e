/*
 * Declares the Kernel32 GlobalFree, GlobalLock and GlobalUnlock functions. Because SetLastError is
 * false, Marshal.GetLastWin32Error carries no error detail after these calls.
 */
using System;
using System.Runtime.InteropServices;

namespace Com.Lorverex.AppFabric.Extensions.Client.ObjectPicker
{
    internal class PInvoke
    {
        [DllImport("Kernel32.dll", SetLastError = false)]
        public static extern IntPtr GlobalFree(IntPtr pGlobalAllocMem);

        [DllImport("Kernel32.dll", SetLastError = false)]
        public static extern IntPtr GlobalLock(IntPtr hMem);

        [DllImport("Kernel32.dll", SetLastError = false)]
        public static extern bool GlobalUnlock(IntPtr hMem);
    }
}
