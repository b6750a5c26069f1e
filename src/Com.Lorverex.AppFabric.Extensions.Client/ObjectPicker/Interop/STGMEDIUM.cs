/*
 * Declares a struct whose fields are laid out in declared order, so it can mirror the native
 * storage-medium record passed through COM interop.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace Com.Lorverex.AppFabric.Extensions.Client.ObjectPicker.Interop {
   /// <summary>
   /// Sequential layout keeps field order fixed for marshaling.
   /// </summary>
   [StructLayout(LayoutKind.Sequential)]
   public struct STGMEDIUM {

      public uint tymed;
      public IntPtr hGlobal;
      public object pUnkForRelease;
   }
}
