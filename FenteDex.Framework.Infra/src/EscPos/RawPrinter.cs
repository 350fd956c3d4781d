/*
 * Sends raw bytes to a named Windows printer through the winspool spooler API. The constructor
 * opens the printer once and keeps the handle for the object's lifetime. Each Write copies the
 * bytes into unmanaged memory, wraps them in a one-page RAW document, writes them, frees the
 * memory and throws if the write did not report success. Dispose closes the handle and then blocks
 * for 250 ms.
 */
namespace FenteDex.Framework.Infra.EscPos
{
    using System;
    using System.Runtime.InteropServices;
    using System.Threading.Tasks;

    public class RawPrinter : BasePrinter
    {
        #region Interop stuffs

        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        /// <summary>
        /// The A entry points take ANSI strings, so the printer and document names are marshalled
        /// as LPStr.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, ref IntPtr hPrinter, IntPtr pd);

        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

        [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, ref Int32 dwWritten);

        /// <summary>
        /// Mirrors the native DOC_INFO_1 layout passed at level 1; the fields must keep this order
        /// because the class is laid out sequentially.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public class DOCINFOA
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDocName;

            [MarshalAs(UnmanagedType.LPStr)]
            public string pOutputFile;

            [MarshalAs(UnmanagedType.LPStr)]
            public string pDataType;
        }

        #endregion Interop stuffs

        /// <summary>
        /// Records whether OpenPrinter succeeded; when it did not, Write skips every spooler call
        /// and goes straight to the exception.
        /// </summary>
        private bool _isOpen;
        private string _printerName;
        private IntPtr _hPrinter = new IntPtr(0);

        public RawPrinter(string printername)
            : base()
        {
            _printerName = printername;
            // Normalize applies Unicode form C to the name before it is marshalled as ANSI.
            _isOpen = OpenPrinter(_printerName.Normalize(), ref _hPrinter, IntPtr.Zero);
        }

        /// <summary>
        /// Each call is its own spooler job of one page, and the whole array goes out in a single
        /// WritePrinter call.
        /// </summary>
        public override void Write(byte[] bytes)
        {
            var dwWritten = 0;
            DOCINFOA docinfo = new DOCINFOA();

            bool success = false;

            // RAW means don't process EMF into anything else
            docinfo.pDocName = "DigitalWalletClient";
            // pOutputFile stays null, so the job goes to the printer rather than to a file.
            docinfo.pDataType = "RAW";

            if (_isOpen)
            {
                var ptrUnmanagedBytes = GetBytesPtr(bytes);
                var bytesLen = Convert.ToInt32(bytes.Length);

                // Level 1 selects the DOCINFOA layout; the page and document are ended even when
                // the write fails, so the job is always closed.
                if (StartDocPrinter(_hPrinter, 1, docinfo) == true)
                {
                    if (StartPagePrinter(_hPrinter) == true)
                    {
                        // Write the unmanaged pointer - containing your commands - to RAW printer
                        success = WritePrinter(_hPrinter, ptrUnmanagedBytes, bytesLen, ref dwWritten);
                        // dwWritten is not compared with the length, so success reflects only
                        // WritePrinter's return value.
                        EndPagePrinter(_hPrinter);
                    }
                    EndDocPrinter(_hPrinter);
                }
                // Freed inside the _isOpen branch because memory is only allocated there.
                Marshal.FreeCoTaskMem(ptrUnmanagedBytes);
            }

            if (!success)
            {
                // Reports the error code of the most recent call made with SetLastError, which
                // after a failed write is EndDocPrinter.
                throw new Exception($"Erro ao enviar documento para impressora: ({Marshal.GetLastWin32Error()}");
            }
        }

        protected override void OverridableDispose()
        {
            ClosePrinter(_hPrinter);
            // Blocks the calling thread for 250 ms after the handle is closed.
            Task.Delay(250).Wait();
        }

        /// <summary>
        /// Copies the array into memory from AllocCoTaskMem; the caller owns it and must release it
        /// with Marshal.FreeCoTaskMem, as Write does.
        /// </summary>
        private IntPtr GetBytesPtr(byte[] bytes)
        {
            var pUnmanagedBytes = new IntPtr(0);

            var bytesLen = 0;
            bytesLen = Convert.ToInt32(bytes.Length);

            // Allocate unmanaged memory to represent your array
            pUnmanagedBytes = Marshal.AllocCoTaskMem(bytesLen);
            Marshal.Copy(bytes, 0, pUnmanagedBytes, bytesLen);
            return pUnmanagedBytes;
        }
    }
}
