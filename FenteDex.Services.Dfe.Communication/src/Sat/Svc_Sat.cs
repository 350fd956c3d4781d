/*
 * Talks to a SAT device through its native library. Each command loads the library from DllPath,
 * looks up the export named after the command, calls it through a marshalled delegate and frees
 * the library again, so no handle is held between commands. The session number is random per call,
 * while the activation code, CNPJ and UF come from the instance's properties. SatHelper fills
 * those properties from the company, the state and the file settings.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using FenteDex.Framework.DFe.Sat;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// The SAT device: each command calls the function of the same name in the manufacturer's
    /// library (DllPath) and reads its pipe-separated reply.
    /// </summary>
    public partial class Svc_Sat
    {
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate IntPtr AtivarSATFn(int numeroSessao, int subComando, string codigoDeAtivacao, string cnpj, int cUF);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate IntPtr EnviarDadosVendaFn(int numeroSessao, string codigoDeAtivacao, string dadosVenda);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate IntPtr CancelarUltimaVendaFn(int numeroSessao, string codigoDeAtivacao, string chave, string dadosCancelamento);

        private static readonly Random Sessao = new Random();

        public string DllPath { get; set; }
        public string CodigoAtivacao { get; set; }
        public string SignAC { get; set; }
        public string Cnpj { get; set; }
        public int CodigoUF { get; set; }
        public Encoding Encoding { get; set; } = Encoding.UTF8;

        public SatResposta AtivarSAT(int subComando)
        {
            // subComando is passed through unchanged. CodigoUF is 0 when SatHelper could not read
            // the state.
            var ret = Call<AtivarSATFn>("AtivarSAT", f => f(Sessao.Next(100000, 999999), subComando, CodigoAtivacao, Cnpj, CodigoUF));
            return new SatResposta(ret, "AtivarSAT", Encoding);
        }

        public VendaSatResposta EnviarDadosVenda(Sat_Root_Envio venda)
        {
            var ret = Call<EnviarDadosVendaFn>("EnviarDadosVenda", f => f(Sessao.Next(100000, 999999), CodigoAtivacao, XmlHandler.DoSerializer(venda, string.Empty)));
            return new VendaSatResposta(ret, "EnviarDadosVenda", Encoding);
        }

        public CancelamentoSatResposta CancelarUltimaVenda(Sat_Root_Cancelamento cancelamento)
        {
            // When the cancellation has no Sat element, the key is sent as null.
            var ret = Call<CancelarUltimaVendaFn>("CancelarUltimaVenda", f => f(Sessao.Next(100000, 999999), CodigoAtivacao, cancelamento.Sat?.chCanc, XmlHandler.DoSerializer(cancelamento, string.Empty)));
            return new CancelamentoSatResposta(ret, "CancelarUltimaVenda", Encoding);
        }

        /// <summary>
        /// The reply pointer is read into a managed string before Free runs, because the memory
        /// behind it belongs to the loaded library. A zero pointer gives an empty string. A missing
        /// export throws after the load, and the finally block still frees the library.
        /// </summary>
        private string Call<T>(string name, Func<T, IntPtr> call) where T : Delegate
        {
            var lib = NativeLibrary.Load(DllPath);
            try
            {
                var fn = Marshal.GetDelegateForFunctionPointer<T>(NativeLibrary.GetExport(lib, name));
                var ptr = call(fn);
                return ptr == IntPtr.Zero ? string.Empty : Marshal.PtrToStringAnsi(ptr);
            }
            finally
            {
                NativeLibrary.Free(lib);
            }
        }
    }

    public static class SatHelper
    {
        /// <summary>The device of the company, as set in the DFe settings.</summary>
        public static Svc_Sat GetComunicateSat(Empresa empresa, C005_UF uf, FileSettings settings)
        {
            return new Svc_Sat
            {
                DllPath = settings.Config_Dfe_Sat_DllFile,
                CodigoAtivacao = settings.Config_Dfe_Sat_CodigoAtivacao,
                SignAC = settings.Config_Dfe_Sat_AssinaturaDeVinculo,
                Cnpj = empresa?.CNPJ?.ToOnlyNumbers(),
                CodigoUF = int.TryParse(uf?.C005_ID.ToString(), out var c) ? c : 0
            };
        }
    }
}
