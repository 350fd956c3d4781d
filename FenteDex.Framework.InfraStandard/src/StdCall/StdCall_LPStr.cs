/*
 * Custom interop marshaler that turns a native ANSI string pointer into a managed string. The
 * managed-to-native direction returns IntPtr.Zero and both cleanup methods do nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace FenteDex.Framework.InfraStandard.StdCall
{
    public class StdCall_LPStr : ICustomMarshaler
    {
        private static StdCall_LPStr marshaler;

        /// <summary>
        /// The cookie is ignored, and each call replaces the static field with a new instance.
        /// </summary>
        public static ICustomMarshaler GetInstance(string cookie)
        {
            marshaler = new StdCall_LPStr();
            return marshaler;
        }

        public void CleanUpManagedData(object ManagedObj)
        {
        }

        public void CleanUpNativeData(IntPtr pNativeData)
        {
        }

        public int GetNativeDataSize()
        {
            return IntPtr.Size;
        }


        // Marshal from managed to unmanaged
        public IntPtr MarshalManagedToNative(object ManagedObj)
        {
            return IntPtr.Zero;
        }

        // Marshal from unmanaged to managed
        public object MarshalNativeToManaged(IntPtr pNativeData)
        {
            return Marshal.PtrToStringAnsi(pNativeData);
        }
    }
}
