/*
 * Maintenance commands of the SAT device, built on the same path as the sale commands. Each public
 * method draws a fresh session number, picks the delegate whose parameters match the native
 * function, and hands it to Call with the export name. It wraps the returned text in a reply class
 * named after the command. The instance's CodigoAtivacao, Cnpj, SignAC and Encoding are read when
 * the command runs, so they must be set beforehand. StatusOperacionalResposta pulls the device
 * status out of the split reply, and SatRede turns the network settings into the XML that
 * ConfigurarInterfaceDeRede sends.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using FenteDex.Framework.DFe.Sat;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Framework.DFe
{
    /// <summary>
    /// The device's maintenance commands (the SAT screen of the settings): each calls the function
    /// of the same name in the manufacturer's library, like the sale commands.
    /// </summary>
    public partial class Svc_Sat
    {
        /// <summary>
        /// Delegate shapes of the native functions: session number only; session and activation
        /// code; and the five arguments of the code change.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate IntPtr SessaoFn(int numeroSessao);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate IntPtr SessaoCodigoFn(int numeroSessao, string codigoDeAtivacao);
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate IntPtr TrocarCodigoFn(int numeroSessao, string codigoDeAtivacao, int opcao, string novoCodigo, string confNovoCodigo);

        /// <summary>
        /// Random.Next excludes its upper bound, so the session is 100000 to 999998 and always six
        /// digits. It is drawn from the static Random that all instances share.
        /// </summary>
        private int NovaSessao() => Sessao.Next(100000, 999999);

        /// <summary>
        /// Common body of the commands that take only session and activation code and need nothing
        /// past the base SatResposta. The name is both the export looked up and the command
        /// recorded in the reply.
        /// </summary>
        private SatResposta Comando(string name) =>
            new SatResposta(Call<SessaoCodigoFn>(name, f => f(NovaSessao(), CodigoAtivacao)), name, Encoding);

        /// <summary>
        /// The only command here that sends no activation code, just the session number.
        /// </summary>
        public SatResposta ConsultarSAT() =>
            new SatResposta(Call<SessaoFn>("ConsultarSAT", f => f(NovaSessao())), "ConsultarSAT", Encoding);

        /// <summary>Links the software house's signature (SignAC) to the CNPJs of the company.</summary>
        public SatResposta AssociarAssinatura() =>
            new SatResposta(Call<CancelarUltimaVendaFn>("AssociarAssinatura", f => f(NovaSessao(), CodigoAtivacao, Cnpj, SignAC)), "AssociarAssinatura", Encoding);

        public SatResposta AtualizarSoftwareSAT() => Comando("AtualizarSoftwareSAT");

        public SatResposta BloquearSAT() => Comando("BloquearSAT");

        public SatResposta DesbloquearSAT() => Comando("DesbloquearSAT");

        /// <summary>
        /// Reuses the sale delegate because its arguments are the same: session, code and XML text.
        /// The sale is serialized with an empty namespace, as EnviarDadosVenda does.
        /// </summary>
        public TesteResposta TesteFimAFim(Sat_Root_Envio venda) =>
            new TesteResposta(Call<EnviarDadosVendaFn>("TesteFimAFim", f => f(NovaSessao(), CodigoAtivacao, XmlHandler.DoSerializer(venda, string.Empty))), "TesteFimAFim", Encoding);

        public StatusOperacionalResposta ConsultarStatusOperacional() =>
            new StatusOperacionalResposta(Call<SessaoCodigoFn>("ConsultarStatusOperacional", f => f(NovaSessao(), CodigoAtivacao)), "ConsultarStatusOperacional", Encoding);

        public ConsultaSessaoResposta ConsultarUltimaSessaoFiscal() =>
            new ConsultaSessaoResposta(Call<SessaoCodigoFn>("ConsultarUltimaSessaoFiscal", f => f(NovaSessao(), CodigoAtivacao)), "ConsultarUltimaSessaoFiscal", Encoding);

        public LogResposta ExtrairLogs() =>
            new LogResposta(Call<SessaoCodigoFn>("ExtrairLogs", f => f(NovaSessao(), CodigoAtivacao)), "ExtrairLogs", Encoding);

        /// <summary>opcao 1: codigo is the current activation code; 2: the emergency code.</summary>
        public SatResposta TrocarCodigoDeAtivacao(string codigo, int opcao, string novoCodigo) =>
            new SatResposta(Call<TrocarCodigoFn>("TrocarCodigoDeAtivacao", f => f(NovaSessao(), codigo, opcao, novoCodigo, novoCodigo)), "TrocarCodigoDeAtivacao", Encoding);

        /// <summary>
        /// The XML from SatRede.ToXml goes in the third text argument, so the sale delegate's shape
        /// fits here as well.
        /// </summary>
        public SatResposta ConfigurarInterfaceDeRede(SatRede rede) =>
            new SatResposta(Call<EnviarDadosVendaFn>("ConfigurarInterfaceDeRede", f => f(NovaSessao(), CodigoAtivacao, rede.ToXml())), "ConfigurarInterfaceDeRede", Encoding);
    }

    /// <summary>
    /// Reply of ConsultarStatusOperacional: after session, code, message and the SEFAZ code and
    /// message come the device's status fields (serial number, network, versions, last CF-e...).
    /// </summary>
    public sealed class StatusOperacionalResposta : SatResposta
    {
        /// <summary>
        /// The base constructor has already split the reply into CodigoDeRetorno and RetornoLst.
        /// Status is created before the check, so it is never null. On any code but 10000 it keeps
        /// its defaults (NaoConectado, null texts).
        /// </summary>
        public StatusOperacionalResposta(string retorno, string comando, System.Text.Encoding encoding) : base(retorno, comando, encoding)
        {
            Status = new StatusSat();
            // Index 27 is the last field read, hence at least 28 fields. For example, a 20-field
            // reply leaves the status empty instead of throwing.
            if (CodigoDeRetorno != 10000 || RetornoLst.Count < 28)
                return;

            Status.NSerie = RetornoLst[5];
            Status.LanMac = RetornoLst[8];
            // Only CONECTADO, in any letter case and with padding trimmed, counts as connected;
            // any other text gives NaoConectado.
            Status.StatusLan = RetornoLst[13].Trim().ToUpper() == "CONECTADO" ? StatusLan.Conectado : StatusLan.NaoConectado;
            Status.VerSb = RetornoLst[18];
            Status.VerLayout = RetornoLst[19];
            Status.UltimoCFe = RetornoLst[20];
            // A non-numeric field falls back to Desbloqueado; a number is cast to EstadoOperacao
            // as it stands.
            Status.EstadoOperacao = int.TryParse(RetornoLst[27], out var estado) ? (EstadoOperacao)estado : EstadoOperacao.Desbloqueado;
        }

        public StatusSat Status { get; }
    }

    public class StatusSat
    {
        public string NSerie { get; set; }
        public string LanMac { get; set; }
        /// <summary>
        /// NaoConectado is what a status that failed the code or field-count check reports.
        /// </summary>
        public StatusLan StatusLan { get; set; } = StatusLan.NaoConectado;
        public string VerSb { get; set; }
        public string VerLayout { get; set; }
        public string UltimoCFe { get; set; }
        public EstadoOperacao EstadoOperacao { get; set; }
    }

    /// <summary>
    /// Network settings sent to the device by ConfigurarInterfaceDeRede; the enum descriptions are
    /// the values the device expects (ETHE, DHCP, IPFIX, proxy 0/1/2).
    /// </summary>
    public class SatRede
    {
        public TipoInterface TipoInterface { get; set; }
        public TipoLan TipoLan { get; set; }
        public string LanIp { get; set; }
        public string LanMask { get; set; }
        public string LanGateway { get; set; }
        public string LanDNS1 { get; set; }
        public string LanDNS2 { get; set; }
        public TipoProxy Proxy { get; set; }
        public string ProxyIp { get; set; }
        public int ProxyPorta { get; set; }
        public string ProxyUser { get; set; }
        public string ProxyPass { get; set; }

        /// <summary>
        /// Elements follow a fixed order: interface, LAN type, the address block, proxy type, then
        /// the proxy block. For example, DHCP with no proxy configuration yields only tipoInter,
        /// tipoLan and proxy inside config.
        /// </summary>
        public string ToXml()
        {
            var config = new XElement("config",
                new XElement("tipoInter", TipoInterface.GetEnumDescription()),
                new XElement("tipoLan", TipoLan.GetEnumDescription()));
            // Address, mask, gateway and both DNS servers are written only for IPFIX. A null value
            // there becomes an empty element.
            if (TipoLan == TipoLan.IPFIX)
                config.Add(new XElement("lanIP", LanIp), new XElement("lanMask", LanMask), new XElement("lanGW", LanGateway),
                    new XElement("lanDNS1", LanDNS1), new XElement("lanDNS2", LanDNS2));
            config.Add(new XElement("proxy", Proxy.GetEnumDescription()));
            // The proxy address, port, user and password are written only for ProxyConfiguracao.
            // The port is written as its decimal number.
            if (Proxy == TipoProxy.ProxyConfiguracao)
                config.Add(new XElement("proxy_ip", ProxyIp), new XElement("proxy_porta", ProxyPorta), new XElement("proxy_user", ProxyUser), new XElement("proxy_senha", ProxyPass));
            // DisableFormatting keeps the whole XML on one line, with no indentation, as the
            // single text argument of the native call.
            return config.ToString(SaveOptions.DisableFormatting);
        }
    }
}
