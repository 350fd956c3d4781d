using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.CommonsBase.Tests;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using Microsoft.Data.SqlClient;
using Xunit;

namespace FenteDex.Services.Dfe.Communication.Tests
{
    /// <summary>
    /// A station in Curitiba-PR: the BeltaDex database (009's script) on the SQL Server stand-in,
    /// the company with a self-signed A1 certificate, the SEFAZ services of the local table
    /// (S050) pointed at the SEFAZ stand-in, and the settings of the DFe service.
    /// </summary>
    public sealed class Station : IDisposable
    {
        /// <summary>
        /// This is the digits-only form of Empresa.CNPJ. It goes into the certificate subject and
        /// the SEFAZ lookup keys.
        /// </summary>
        public const string Cnpj = "11222333000181";
        private readonly Process _sql;
        /// <summary>
        /// Guid "N" gives 32 hex digits without hyphens, so each fixture gets its own folder.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "fentedex-011-" + Guid.NewGuid().ToString("N"));

        public Sefaz.SefazServer Sefaz { get; }
        public X509Certificate2 Certificate { get; }

        public Station()
        {
            _sql = StationDatabase.StartWithBeltaDex(Path.Combine(_folder, "sql"), out var sqlPort);

            var sefazPort = FreePort();
            // The SEFAZ port must be known before the S050 rows, whose URLs embed it, are written.
            Sefaz = new Sefaz.SefazServer(sefazPort);
            Sefaz.Start();

            // This must be set before any ContextModel, because BaseController.ConnectionString
            // reads these settings. Ambiente 2 matches S050_Ambiente in every service row.
            BaseController.SettingFileStatic = new FileSettings
            {
                Cred_ServerName = $"127.0.0.1,{sqlPort}", Cred_Database = "BeltaDex", Cred_User = "sa", Cred_Password = "x",
                Cred_UrlWs = "", Config_Dfe_Ambiente = 2, Config_Dfe_IsUseTimeSefaz = true,
                Config_Dfe_PastaXml = Path.Combine(_folder, "xml")
            };

            // Created before the company row, which stores its PFX.
            Certificate = SelfSignedA1();
            using var context = new ContextModel(new BaseController().ConnectionString);
            // C005_ID 41 is the code that every service row uses as S050_UF.
            context.C005_UF.Add(new C005_UF { C005_ID = 41, C005_Sigla = "PR", C005_Nome = "Parana", C005_NFCe_ValorMaximoPorNF = 200000, C005_NFCe_ValorMaximoSemIDCliente = 10000 });
            context.C002_Municipios.Add(new C002_Municipios { C002_GeoCodigo = "4106902", C002_Nome = "Curitiba", C002_UF = "PR" });
            context.Configuracoes_do_PDV.Add(new Configuracoes_do_PDV { MensagemPromocional = "" });
            // The PFX password and DigitalCertificate_Senha must match, or the certificate cannot
            // be loaded back.
            context.Empresa.Add(new Empresa
            {
                IDEmpresa = Guid.NewGuid(), Data_Expiração = "31/12/2030", NFeInfo = "0", Contador_EMail = "",
                RazaoSocial = "Posto Teste Ltda", Fantasia = "Posto Teste", InscricaoEstadual = "1234567890", CRT = "3", CNPJ = "11.222.333/0001-81", Endereco = "Av. Sete de Setembro", Numero = "100",
                Bairro = "Centro", CEP = "80060070", Cidade = "Curitiba", UF = "PR", NumeroTelefone = "4130000000", LastUpdate_ID = 1043,
                DigitalCertificate = Certificate.Export(X509ContentType.Pfx, "1234"), DigitalCertificate_Senha = "1234"
            });
            // Each of these NF-e services is registered for both models 55 and 65, UF 41, layout
            // 4.00.
            foreach (var (servico, path, ns) in new[]
            {
                (enum_DFe_ServicosSefaz.NfeStatusServico, "NFeStatusServico4", "NFeStatusServico4"),
                (enum_DFe_ServicosSefaz.NFeAutorizacao, "NFeAutorizacao4", "NFeAutorizacao4"),
                (enum_DFe_ServicosSefaz.NFeRetAutorizacao, "NFeRetAutorizacao4", "NFeRetAutorizacao4"),
                (enum_DFe_ServicosSefaz.RecepcaoEvento, "NFeRecepcaoEvento4", "NFeRecepcaoEvento4"),
                (enum_DFe_ServicosSefaz.NfeConsultaProtocolo, "NFeConsultaProtocolo4", "NFeConsultaProtocolo4"),
                (enum_DFe_ServicosSefaz.NfeInutilizacao, "NFeInutilizacao4", "NFeInutilizacao4"),
            })
                foreach (var modelo in new[] { "55", "65" })
                    Servico(context, sefazPort, servico, modelo, "41", "4.00", path, $"http://www.portalfiscal.inf.br/nfe/wsdl/{ns}");
            // This second event row differs only by UF "SVC-RS" and layout 1.00. It points at the
            // same port as the rest.
            Servico(context, sefazPort, enum_DFe_ServicosSefaz.RecepcaoEvento, "55", "SVC-RS", "1.00", "NFeRecepcaoEvento4", "http://www.portalfiscal.inf.br/nfe/wsdl/NFeRecepcaoEvento4");
            Servico(context, sefazPort, enum_DFe_ServicosSefaz.ConsultaQRCode, "65", "41", "4.00", "NFCeConsulta", "http://www.fazenda.pr.gov.br/nfce/qrcode");
            Servico(context, sefazPort, enum_DFe_ServicosSefaz.NFeDistribuicaoDFe, "55", "91", "1.01", "NFeDistribuicaoDFe", "http://www.portalfiscal.inf.br/nfe/wsdl/NFeDistribuicaoDFe");
            Servico(context, sefazPort, enum_DFe_ServicosSefaz.NfeConsultaCadastro, "55", "41", "2.00", "CadConsultaCadastro4", "http://www.portalfiscal.inf.br/nfe/wsdl/CadConsultaCadastro4");
            foreach (var (servico, path) in new[] { (enum_DFe_ServicosSefaz.CTeRecepcaoSincV4, "CTeRecepcaoSincV4"), (enum_DFe_ServicosSefaz.CteConsultaV4, "CTeConsultaV4"),
                (enum_DFe_ServicosSefaz.CteRecepcaoEventoV4, "CTeRecepcaoEventoV4"), (enum_DFe_ServicosSefaz.CteStatusServicoV4, "CTeStatusServicoV4"), (enum_DFe_ServicosSefaz.cte_qrcode, "CTeQRCode") })
                Servico(context, sefazPort, servico, "57", "41", "4.00", path, $"http://www.portalfiscal.inf.br/cte/wsdl/{path}");
            // The MDF-e rows reuse the NF-e service names, told apart by model 58 and layout 3.00.
            foreach (var (servico, path) in new[] { (enum_DFe_ServicosSefaz.NFeAutorizacao, "MDFeRecepcaoSinc"), (enum_DFe_ServicosSefaz.NfeConsultaProtocolo, "MDFeConsulta"),
                (enum_DFe_ServicosSefaz.RecepcaoEvento, "MDFeRecepcaoEvento"), (enum_DFe_ServicosSefaz.NfeStatusServico, "MDFeStatusServico"), (enum_DFe_ServicosSefaz.ConsultaQRCode, "MDFeQRCode") })
                Servico(context, sefazPort, servico, "58", "41", "3.00", path, $"http://www.portalfiscal.inf.br/mdfe/wsdl/{path}");
            context.SaveChanges();
        }

        /// <summary>A SEFAZ service of the local table (S050) at the stand-in.</summary>
        private static void Servico(ContextModel context, int port, enum_DFe_ServicosSefaz servico, string modelo, string uf, string versao, string path, string ns) =>
            context.S050_ServicosSefaz.Add(new S050_ServicosSefaz
            {
                S050_UF = uf, S050_Modelo = modelo, S050_Ambiente = 2, S050_Servico = servico.ToString(), S050_VersaoLayout = versao,
                S050_Url = $"http://127.0.0.1:{port}/ws/{path}.asmx", S050_TargetNS = ns, S050_SoapAction = ns + "/" + path, S050_HasHeader = false
            });

        /// <summary>An A1 certificate of the company (CNPJ in the subject), as the tests make it.</summary>
        private static X509Certificate2 SelfSignedA1()
        {
            using var rsa = RSA.Create(2048);
            // The subject's CN carries the company name with the CNPJ after the colon.
            var request = new CertificateRequest($"CN=POSTO TESTE LTDA:{Cnpj}, O=ICP-Brasil, C=BR", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            // Starting the validity a day back keeps the certificate valid despite small clock
            // differences.
            var cert = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(1));
            // Re-imported as Exportable so the private key can be exported again into the
            // company's PFX.
            return X509CertificateLoader.LoadPkcs12(cert.Export(X509ContentType.Pfx, "1234"), "1234", X509KeyStorageFlags.Exportable);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The folder is deleted only after the SQL process has exited and the pools no longer hold
        /// connections to it.
        /// </summary>
        public void Dispose()
        {
            Sefaz.Dispose();
            _sql.Kill(true);
            _sql.WaitForExit();
            SqlConnection.ClearAllPools();
            Directory.Delete(_folder, true);
        }
    }

    [CollectionDefinition("Station")]
    public class StationCollection : ICollectionFixture<Station>
    {
    }
}
