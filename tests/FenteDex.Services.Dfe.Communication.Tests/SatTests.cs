using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.Sat;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.Model;
using Microsoft.EntityFrameworkCore;
using Xunit;

namespace FenteDex.Services.Dfe.Communication.Tests
{
    [Collection("Station")]
    public class SatTests
    {
        private readonly Station _station;

        public SatTests(Station station) => _station = station;

        /// <summary>
        /// Two sales queued for the SAT (model 59): the SAT manager builds each CF-e and sends it
        /// to the device (stubs/Sat, a fresh copy so its numbering starts at 1), which issues it
        /// with its serial, number, key and totals; the service keeps the device's answer in the
        /// Resp folder before storing the return, so a new attempt reuses it instead of issuing
        /// again. Storing the return (T009) draws the QR image, which System.Drawing refuses on
        /// Linux (host limit): the request keeps that error, the first one, as its message.
        /// </summary>
        [Fact]
        public void SatManager_SendsTwoQueuedSales_ToTheDevice_AndKeepsTheCFeItIssues()
        {
            var device = NewDevice();
            var settings = BaseController.SettingFileStatic;
            var manager = new Manager(true);
            try
            {
                SeedSat(801);
                SeedSat(802);
                manager.StartTask();
                var until = DateTime.Now.AddSeconds(60);
                List<string> erros;
                do
                {
                    Thread.Sleep(300);
                    using var context = new ContextModel(new BaseController().ConnectionString);
                    erros = context.T008_Nfe_Solicitacoes.AsNoTracking().Where(t => t.T008_Modelo == "59").OrderByDescending(t => t.T008_IDNF).Select(t => t.T008_MensagemErro).ToList();
                } while (erros.Any(string.IsNullOrEmpty) && DateTime.Now < until);
                AutorizacaoTests.Stop(manager);

                // The newest request is taken first; each was issued once.
                Assert.Equal("2", File.ReadAllText(Path.Combine(device, "sat-state")).Split(' ')[2]);
                foreach (var (idNf, nCFe, erro) in new[] { (802, "000001", erros[0]), (801, "000002", erros[1]) })
                {
                    var file = Path.Combine(XmlTools.GetPathXml(Documento.SAiDE, settings.Config_Dfe_PastaXml, "", "Resp"), $"{Documento.SAiDE}_{idNf}.xml");
                    var resposta = (RespostaVenda)XmlHandler.UnSerializer(File.ReadAllText(file), typeof(RespostaVenda));
                    Assert.Equal(nCFe, resposta.Venda.Sat.Identificacao.NumeroCFe);
                    Assert.Equal("900004019", resposta.Venda.Sat.Identificacao.NumeroSerieSAT);
                    Assert.Equal("50.00", resposta.Venda.Sat.Total.vCFe);
                    Assert.Equal(resposta.ChaveConsulta, resposta.Venda.Sat.Id);
                    Assert.StartsWith(resposta.ChaveConsulta[3..] + "|", resposta.QRCode);
                    Assert.StartsWith("The type initializer for 'Windows.Win32.PInvokeGdiPlus' threw an exception.", erro);
                }
            }
            finally
            {
                AutorizacaoTests.Stop(manager);
                settings.Config_Dfe_Sat_Fabricante = 0;
                Directory.Delete(device, true);
            }
        }

        /// <summary>
        /// A sale of two items with approximate taxes of 3.00 and 2.00 queued for the SAT, in each
        /// layout (0.06, 0.07, 0.08): the CF-e the device issues declares each item's own tax.
        /// </summary>
        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void SatManager_DeclaresEachItemsApproximateTax(int layout)
        {
            var idNf = 809 + layout;
            var device = NewDevice();
            BaseController.SettingFileStatic.Config_Dfe_Sat_VersaoLayout = layout;
            var manager = new Manager(true);
            try
            {
                SeedSat(idNf);
                using (var context = new ContextModel(new BaseController().ConnectionString))
                {
                    context.Movimentacoes_em_Vendas.Single(v => v.IdVenda == 9000 + idNf).ValorTotalImpostos = 3;
                    var segundo = context.Movimentacoes_em_Vendas.AsNoTracking().Single(v => v.IdVenda == 9000 + idNf);
                    segundo.Codigo = 0;
                    segundo.ValorTotalImpostos = 2;
                    context.Movimentacoes_em_Vendas.Add(segundo);
                    context.T011_ImagemDosMeiosDePagtoUtilizados.Single(t => t.IDVenda == 9000 + idNf).T011_Valor = 100;
                    context.SaveChanges();
                }
                var resposta = IssuedSale(manager, idNf);
                Assert.Equal(2, resposta.Venda.Sat.Produtos.Count);
                Assert.Equal(new[] { "3.00", "2.00" }, resposta.Venda.Sat.Produtos.Select(p => p.Imposto.ValorTributos));
            }
            finally
            {
                Release(manager, device, idNf);
            }
        }

        /// <summary>
        /// A SAT sale cancelled at the station, on a device whose serial (900004019) is not the
        /// model's series (1): the device cancels its last CF-e and the service keeps the
        /// cancellation's key on the event (T027).
        /// </summary>
        [Fact]
        public void SatManager_CancelsTheLastSale_OnADeviceOfAnotherSeries()
        {
            const int idNf = 803;
            var device = NewDevice();
            var manager = new Manager(true);
            try
            {
                SeedSat(idNf);
                var resposta = IssuedSale(manager, idNf);
                var chave = resposta.ChaveConsulta[3..];
                using (var context = new ContextModel(new BaseController().ConnectionString))
                {
                    context.T008_Nfe_Solicitacoes.Where(t => t.T008_IDNF == idNf).ExecuteDelete();
                    context.T009_Nfe_Retornos.Add(new T009_Nfe_Retornos
                    {
                        T009_IDNF = idNf, T009_ChaveAcesso = chave, T009_Protocolo = "", T009_Modelo = "59", T009_DataHora_Retorno = DateTime.Now,
                        T009_DataHora_Solicitacao = DateTime.Now, T009_NumeroImpressoes = 1, T009_XML_Zip = resposta.Xml.Compress_FileToDB()
                    });
                    context.T027_EventosNFe.Add(new T027_EventosNFe { T027_ChaveAcesso = chave, T027_Tipo = "110111", T027_Sequencial = 1, T027_dhEvento = DateTime.Now, T027_xTExto = "Venda lancada em duplicidade pelo caixa" });
                    context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes { T008_IDNF = idNf, T008_Tipo = 1, T008_Estacao = "CAIXA01", T008_DataHora = DateTime.Now, T008_Modelo = "59", T008_ChaveAcesso = chave });
                    context.SaveChanges();
                }

                manager = new Manager(true);
                manager.StartTask();
                T027_EventosNFe evento = null;
                for (var until = DateTime.Now.AddSeconds(60); evento?.T027_ChaveAcessoCancelamento == null && DateTime.Now < until;)
                {
                    Thread.Sleep(300);
                    using var context = new ContextModel(new BaseController().ConnectionString);
                    evento = context.T027_EventosNFe.AsNoTracking().Single(e => e.T027_ChaveAcesso == chave);
                }
                AutorizacaoTests.Stop(manager);

                Assert.NotNull(evento.T027_ChaveAcessoCancelamento);
                Assert.NotEqual(chave, evento.T027_ChaveAcessoCancelamento);
            }
            finally
            {
                Release(manager, device, idNf);
            }
        }

        /// <summary>
        /// A CF-e of 2 x 25.00 of oil with a 1.00 discount, sold to a CPF that has no invoice customer
        /// yet (the station knows it only as a credit client), imported by the XML assistant: the
        /// note is linked to the invoice customer it creates.
        /// </summary>
        [Fact]
        public void SatImport_LinksTheNoteToTheNewCustomer()
        {
            var codigo = ImportCoupon(820, "000820");
            using var context = new ContextModel(new BaseController().ConnectionString);
            Assert.Equal("111.222.333-96", context.NotasFiscais_Movimentos.Include(n => n.NotasFiscais_Clientes).Single(n => n.Codigo == codigo).NotasFiscais_Clientes?.CPF_CNPJ);
        }

        /// <summary>
        /// The same coupon imported: the note's product total is the items' 50.00, not the 49.00 paid,
        /// so the check against its sales rows finds them equal.
        /// </summary>
        [Fact]
        public void SatImport_KeepsTheItemsTotalAsTheProductTotal()
        {
            var codigo = ImportCoupon(821, "000821");
            using var context = new ContextModel(new BaseController().ConnectionString);
            Assert.Equal(50m, context.NotasFiscais_Movimentos.Single(n => n.Codigo == codigo).ValorTotalDosProdutos);
        }

        /// <summary>Imports the coupon above, numbered nCFe, and gives back the note's code.</summary>
        private static int ImportCoupon(int idNf, string nCFe)
        {
            AutorizacaoTests.SeedNFe(idNf);
            var id = $"CFe4124051122233300018159900000401{nCFe}1234560";
            var xml = $"<infSat><CFe><infCFe Id=\"{id}\" versao=\"0.08\"><ide><cUF>41</cUF><cNF>123456</cNF><mod>59</mod><nserieSAT>900004019</nserieSAT><nCFe>{nCFe}</nCFe>"
                + "<dEmi>20240510</dEmi><hEmi>140255</hEmi><cDV>0</cDV><tpAmb>2</tpAmb><CNPJ>16716114000172</CNPJ><signAC>x</signAC><numeroCaixa>001</numeroCaixa></ide>"
                + $"<emit><CNPJ>{Station.Cnpj}</CNPJ><xNome>Posto Teste Ltda</xNome><IE>1234567890</IE></emit><dest><CPF>11122233396</CPF><xNome>Joao de Teste</xNome></dest>"
                + "<det nItem=\"1\"><prod><cProd>100</cProd><xProd>OLEO LUBRIFICANTE 1L</xProd><CFOP>5102</CFOP><uCom>UN</uCom><qCom>2.0000</qCom><vUnCom>25.00</vUnCom><vProd>50.00</vProd>"
                + "<indRegra>A</indRegra><vDesc>1.00</vDesc><vItem>49.00</vItem></prod><imposto><ICMS><ICMS00><Orig>0</Orig><CST>00</CST><pICMS>18.00</pICMS><vICMS>8.82</vICMS></ICMS00></ICMS>"
                + "<PIS><PISNT><CST>04</CST></PISNT></PIS><COFINS><COFINSNT><CST>04</CST></COFINSNT></COFINS></imposto></det><total><ICMSTot><vICMS>8.82</vICMS><vProd>50.00</vProd><vDesc>1.00</vDesc>"
                + "<vPIS>0.00</vPIS><vCOFINS>0.00</vCOFINS><vPISST>0.00</vPISST><vCOFINSST>0.00</vCOFINSST><vOutro>0.00</vOutro></ICMSTot><vCFe>49.00</vCFe></total>"
                + "<pgto><MP><cMP>01</cMP><vMP>49.00</vMP></MP><vTroco>0.00</vTroco></pgto><infAdic /></infCFe></CFe></infSat>";
            var settings = BaseController.SettingFileStatic;
            settings.Config_Dfe_Sat_Fabricante = 1;
            settings.Config_Dfe_Sat_CodigoAtivacao = "12345678";
            settings.Config_Dfe_Sat_VersaoLayout = 3;
            try
            {
                using var context = new ContextModel(new BaseController().ConnectionString);
                if (!context.S010_CFOP.Any(c => c.S010_ID == "5.656"))
                    context.S010_CFOP.Add(new S010_CFOP { S010_ID = "5.656", S010_Descricao = "Venda de combustivel", S010_Aplicacao = "", S010_Tipo = "S", S010_Origem = "E", S010_IsPodeUtilizar = true, S010_IsVenda = true });
                if (!context.Clientes.Any(c => c.CPF == "111.222.333-96"))
                    context.Clientes.Add(new Clientes { Codigo = "000820", Numero = "", CPF = "111.222.333-96" });
                if (!context.Impressoras_Fiscais.Any(e => !e.Desativado))
                    context.Impressoras_Fiscais.Add(new Impressoras_Fiscais { Marca = "", Modelo = "", Tipo = "", MFAdicional = "", NumeroUsuario = "", VersaoFirmware = "", DataHoraSB = "", NumeroSequencial = "", MapaBits_AliquotasISS = "" });
                context.SaveChanges();
                var item = new InconsistentData
                {
                    AccessKey = id[3..], Modelo = "59", Serie = "900004019", Numero = idNf, Date = DateTime.Now, Xml = xml, CFeRoot = (Sat_Root)XmlHandler.UnSerializer(xml, typeof(Sat_Root)),
                    FailedOnStep00 = true, FailedOnStep01 = true, FailedOnStep02 = true, FailedOnStep03 = true, FailedOnStep04 = true, FailedOnStep05 = true, FailedOnStep06 = true
                };
                var orphans = new System.Collections.ObjectModel.ObservableCollection<OrphanProduct> { new OrphanProduct { Id = "100", Description = "OLEO LUBRIFICANTE 1L", IdTS = "100" } };
                new ISat(context).AssistenteXml_InsertXml(context, null, item, orphans, new System.Collections.ObjectModel.ObservableCollection<InconsistentData>());
                return item.Id;
            }
            finally
            {
                settings.Config_Dfe_Sat_Fabricante = 0;
            }
        }

        /// <summary>A fresh copy of the SAT stand-in (its numbering starts at 1), set as the station's device.</summary>
        /// <summary>
        /// Runs the SAT manager until the device's answer for the sale is in the Resp folder, and reads it there:
        /// storing the return draws the QR image (host limit).
        /// </summary>
        private static RespostaVenda IssuedSale(Manager manager, int idNf)
        {
            manager.StartTask();
            var file = Path.Combine(XmlTools.GetPathXml(Documento.SAiDE, BaseController.SettingFileStatic.Config_Dfe_PastaXml, "", "Resp"), $"{Documento.SAiDE}_{idNf}.xml");
            for (var until = DateTime.Now.AddSeconds(60); !File.Exists(file) && DateTime.Now < until;) Thread.Sleep(300);
            AutorizacaoTests.Stop(manager);
            return (RespostaVenda)XmlHandler.UnSerializer(File.ReadAllText(file), typeof(RespostaVenda));
        }

        private static void Release(Manager manager, string device, int idNf)
        {
            AutorizacaoTests.Stop(manager);
            BaseController.SettingFileStatic.Config_Dfe_Sat_Fabricante = 0;
            using (var context = new ContextModel(new BaseController().ConnectionString))
                context.T008_Nfe_Solicitacoes.Where(t => t.T008_IDNF == idNf).ExecuteDelete();
            Directory.Delete(device, true);
        }

        private static string NewDevice()
        {
            var device = Path.Combine(Path.GetTempPath(), "fentedex-sat-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(device);
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(root.FullName, "stubs", "Sat"))) root = root.Parent;
            File.Copy(Directory.GetFiles(Path.Combine(root.FullName, "stubs", "Sat", "bin"), "libsat.so", SearchOption.AllDirectories).First(), Path.Combine(device, "libsat.so"));
            var settings = BaseController.SettingFileStatic;
            settings.Config_Dfe_Sat_Fabricante = 1;
            settings.Config_Dfe_Sat_CodigoAtivacao = "12345678";
            settings.Config_Dfe_Sat_VersaoLayout = 3;
            settings.Config_Dfe_Sat_DllFile = Path.Combine(device, "libsat.so");
            return device;
        }

        /// <summary>The NF-e sale of AutorizacaoTests (2 x 25.00) made on the SAT instead, paid in cash.</summary>
        private static void SeedSat(int idNf)
        {
            AutorizacaoTests.SeedNFe(idNf);
            using var context = new ContextModel(new BaseController().ConnectionString);
            if (!context.Modelo_Notas_Fiscais.Any(m => m.Codigo == "59"))
                context.Modelo_Notas_Fiscais.Add(new Modelo_Notas_Fiscais { Codigo = "59", Descrição = "CF-e SAT", Modelo = "59", Serie = "1", SubSerie = "", IsNFEletronica = true, QtdeCopiasNFe = 0, TipoPrazoCancelamento = "M", PrazoCancelamento = 30 });
            context.NotasFiscais_Movimentos.Single(n => n.Codigo == idNf).Codigo_Modelo = "59";
            context.T008_Nfe_Solicitacoes.Single(t => t.T008_IDNF == idNf).T008_Modelo = "59";
            context.Database.ExecuteSqlRaw("SET IDENTITY_INSERT [Códigos de Vendas] ON; INSERT INTO [Códigos de Vendas] ([Código], [Data]) VALUES ({0}, {1}); SET IDENTITY_INSERT [Códigos de Vendas] OFF", 9000 + idNf, DateTime.Now);
            context.T011_ImagemDosMeiosDePagtoUtilizados.Add(new T011_ImagemDosMeiosDePagtoUtilizados
            {
                IDVenda = 9000 + idNf, T011_DataHoraMovimento = DateTime.Now, T011_FormaDePagto = "Dinheiro", T011_Historico = "", T011_Percentual = 100, T011_Valor = 50, Synch_ID = Guid.NewGuid()
            });
            context.SaveChanges();
        }
    }
}
