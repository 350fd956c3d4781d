using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using FenteDex.Framework.DFe.NF;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Services.Dfe.Communication
{
    /// <summary>
    /// Base of the DFe service controllers: the SEFAZ clock difference and time zone kept per
    /// model (filled by the status queries), and the request types of T008/T039.
    /// </summary>
    public class BaseControllerSvc : BaseDFe
    {
        public const string Modelo_55 = "55";
        public const string Modelo_65 = "65";

        /// <summary>cStat of the SEFAZ for misuse (too many queries): DistDFe waits before asking again.</summary>
        protected const int Result_CodExtra_USOINDEVIDO = 656;

        public static TimeSpan TimeAdjustNfe = TimeSpan.Zero;
        public static TimeSpan TimeAdjustNfce = TimeSpan.Zero;
        public static TimeSpan TimeAdjustCte = TimeSpan.Zero;
        public static TimeSpan TimeAdjustMdfe = TimeSpan.Zero;

        public static string TimeZoneNfe;
        public static string TimeZoneNfce;
        public static string TimeZoneCte;
        public static string TimeZoneMdfe;
        public static string TimeZoneSat;

        /// <summary>
        /// Request types (T008_Tipo / T039_Tipo) the service works on; the numbers are those of
        /// enum_BeltaDex_T008 where both name the same request.
        /// </summary>
        public static class ServiceWork
        {
            public enum Enum_Services
            {
                Autorizacao = 0,
                Eventos = 1,
                Inutilizacao = 4,
                Cce = 7,
                ManifestacaoDest = 8,
                EventosMdfe_EncerramentoOffLine = 15,
                EventoMdfe = 16,
                Sat_Autorizacao = 17,
                Sat_Cancelar = 18,
                Evento_ComprovanteEntrega = 19,
                CancelarComprovanteDeEntrega = 20,
                EPEC = 21,
                VistoriaSuframa = 22,
                ConsultaCancelamento = 23,
                StatusPDV = 24,
                ConsultaCadastro = 25,
                ConsultaDestinadas = 26,
                ConsultaCsc = 27,
                StatusServico = 102,
                ConsReciDoc = 104,
                ConsultaProtocolo = 111,
            }
        }

        /// <summary>Difference between the SEFAZ clock and the local one for the model (55, 65, 57, 58).</summary>
        protected TimeSpan GetTimeAdjustSrv(string modelo)
        {
            switch (modelo)
            {
                case Modelo_55: return TimeAdjustNfe;
                case Modelo_65: return TimeAdjustNfce;
                case "57": return TimeAdjustCte;
                case "58": return TimeAdjustMdfe;
                default: return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// UTC offset written after the dates of the document: the one the SEFAZ of the model
        /// answered, or else the one of the state.
        /// </summary>
        protected string GetTimeZone(string modelo, string uf)
        {
            string zone = modelo switch
            {
                Modelo_55 => TimeZoneNfe,
                Modelo_65 => TimeZoneNfce,
                "57" => TimeZoneCte,
                "58" => TimeZoneMdfe,
                "59" => TimeZoneSat,
                _ => null
            };
            if (!string.IsNullOrEmpty(zone))
                return zone;

            switch ((uf ?? string.Empty).ToUpper())
            {
                case "AC": return "-05:00";
                case "AM":
                case "MT":
                case "MS":
                case "RO":
                case "RR": return "-04:00";
                default: return "-03:00";
            }
        }

        /// <summary>The DFe service's own settings (S084 owner "DFe") unless another owner is given.</summary>
        public new T GetSysConfig<T>(string field, string valPadrao, enum_SysConfig eOwner = enum_SysConfig.DFe, string valueUpdate = "")
        {
            return base.GetSysConfig<T>(field, valPadrao, eOwner, valueUpdate);
        }

        /// <summary>Approximate tax total (IBPT) of the sales of the invoice.</summary>
        protected void GetValorAproxImposto(NotasFiscais_Movimentos nf, ContextModel context, ref decimal valor)
        {
            var ids = nf.NotasFiscais_Itens.Select(a => a.Codigo_Venda).ToList();
            valor = context.Movimentacoes_em_Vendas.Where(a => ids.Contains(a.IdVenda.Value)).Sum(a => a.ValorTotalImpostos);
        }

        /// <summary>Data of the CF-e print that only the database holds: the sale and the approximate taxes.</summary>
        protected void Print_Pdf_LoadDataBase(T008_Nfe_Solicitacoes t008, ContextModel context, DanfeViewModel vm, vm_Sat sat)
        {
            var nf = context.NotasFiscais_Movimentos.FirstOrDefault(a => a.Codigo == t008.T008_IDNF);
            if (nf == null) return;
            sat.IDVenda = string.Join(",", nf.NotasFiscais_Itens.Select(a => a.Codigo_Venda).Distinct());
            decimal valor = 0;
            GetValorAproxImposto(nf, context, ref valor);
            if (valor > 0 && sat.CalculoImposto != null)
                sat.CalculoImposto.ValorAproximadoTributos = (double)valor;
        }

        /// <summary>Card payments of the sale (detPag), one per card and authorization.</summary>
        protected List<NFe_YA01> GetFormasPgtos_Cartao(int idVenda)
        {
            using (var context = GetContextModel())
            {
                return context.Movimentacoes_em_Cartoes_de_Credito
                              .Where(m => m.Código_Venda == idVenda)
                              .Select(m => new { m.Valor, m.CodigoAUT, m.Cartoes_de_Credito.IsCartaoDeDebito, m.Cartoes_de_Credito.IsPix, m.Cartoes_de_Credito.S051_ID })
                              .ToList()
                              .GroupBy(m => new { m.CodigoAUT, m.IsCartaoDeDebito, m.IsPix, m.S051_ID })
                              .Select(g => new NFe_YA01
                              {
                                  indPag = ((int)IndicadorPagamento.Vista).ToString(),
                                  tPag = ((int)(g.Key.IsPix ? FormasPagamento.PIX : g.Key.IsCartaoDeDebito ? FormasPagamento.CartaoDebito : FormasPagamento.CartaoCredito)).ToString("00"),
                                  vPag = (g.Sum(m => m.Valor) ?? 0).FormatValue(2),
                                  card = new NFe_YA04 { tpIntegra = "2", tBand = g.Key.S051_ID, cAut = g.Key.CodigoAUT }
                              })
                              .ToList();
            }
        }
    }
}
