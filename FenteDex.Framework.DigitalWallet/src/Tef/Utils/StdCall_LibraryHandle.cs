namespace FenteDex.Framework.DigitalWallet.Tef.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Loads a native library and hands out its exports as typed delegates (base of Tef_StdCall).
    /// Where the library is missing the constructor throws DllNotFoundException.
    /// </summary>
    public abstract class StdCall_LibraryHandle
    {
        private IntPtr _handle;
        private readonly Dictionary<Type, string> _methods = new Dictionary<Type, string>();

        protected StdCall_LibraryHandle(string dllPath)
        {
            _handle = NativeLibrary.Load(dllPath);
        }

        /// <summary>
        /// Pairs a delegate type with the export name it is read from.
        /// </summary>
        protected void AddMethod<TDelegate>(string name) where TDelegate : Delegate
        {
            _methods[typeof(TDelegate)] = name;
        }

        protected TDelegate GetMethod<TDelegate>() where TDelegate : Delegate
        {
            if (_handle == IntPtr.Zero)
                throw new ObjectDisposedException(GetType().Name);

            return Marshal.GetDelegateForFunctionPointer<TDelegate>(NativeLibrary.GetExport(_handle, _methods[typeof(TDelegate)]));
        }

        /// <summary>
        /// Runs one call into the library; calls are serialized, the library keeps one session.
        /// </summary>
        protected T ExecuteMethod<T>(Func<T> method)
        {
            lock (_methods)
                return method();
        }

        public void Close()
        {
            if (_handle != IntPtr.Zero)
                NativeLibrary.Free(_handle);
            _handle = IntPtr.Zero;
        }
    }
}
