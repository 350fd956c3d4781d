using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using FenteDex.DigitalWalletClient.App;
using FenteDex.DigitalWalletClient.Communication;
using FenteDex.Framework.DigitalWallet;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Framework.Model;
using Xunit;
using FenteDex.Framework.Infra.Enums.Intpos;

namespace FenteDex.Framework.CommonsBase.Tests
{
    [Collection("StationDatabase")]
    public class TefTests : IDisposable
    {
        private readonly StationDatabase _database;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "fentedex-sitef-" + Guid.NewGuid().ToString("N"));
        private readonly IntPtr _library;
        private readonly ResolveEventHandler _winForms = (_, e) => e.Name.StartsWith("System.Windows.Forms,") ? WinForms.Value : null;

        public TefTests(StationDatabase database)
        {
            _database = database;
            // The program loads the library by the name "TEF_DLL.dll" (on Linux found through
            // LD_LIBRARY_PATH); a fresh copy loaded first answers to that name (its soname).
            Directory.CreateDirectory(_folder);
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(root.FullName, "stubs", "SiTef"))) root = root.Parent;
            File.Copy(Directory.GetFiles(Path.Combine(root.FullName, "stubs", "SiTef", "bin"), "TEF_DLL.dll", SearchOption.AllDirectories).First(), Path.Combine(_folder, "TEF_DLL.dll"));
            _library = NativeLibrary.Load(Path.Combine(_folder, "TEF_DLL.dll"));
            AppDomain.CurrentDomain.AssemblyResolve += _winForms;

            var settings = _database.UseSettings();
            settings.Config_DigitalWallet_IsPrintByTheClient = true;
            settings.Config_DigitalWallet_Tef_Ip = "127.0.0.1";
            settings.Config_DigitalWallet_Tef_CodigoEmpresa = "00000000";
            settings.Config_DigitalWallet_Tef_Terminal = "001";
            settings.Config_DigitalWallet_Tef_PinpadPorta = "COM_1";
        }

        public void Dispose()
        {
            using (var context = new ContextModel(new BaseController().ConnectionString))
            {
                context.T039_SolicitacoesGerais.RemoveRange(context.T039_SolicitacoesGerais);
                context.SaveChanges();
            }
            AppDomain.CurrentDomain.AssemblyResolve -= _winForms;
            NativeLibrary.Free(_library);
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// 008's dialog loop calls WinForms' Application.DoEvents between steps; the Windows desktop
        /// runtime does not exist on this host, and on a test thread there is no message to pump,
        /// so an Application whose DoEvents returns answers for that assembly here.
        /// </summary>
        private static readonly Lazy<Assembly> WinForms = new(() =>
        {
            var assembly = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("System.Windows.Forms"), AssemblyBuilderAccess.Run);
            var application = assembly.DefineDynamicModule("System.Windows.Forms").DefineType("System.Windows.Forms.Application", TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
            application.DefineMethod("DoEvents", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes).GetILGenerator().Emit(OpCodes.Ret);
            application.CreateType();
            return assembly;
        });

        /// <summary>
        /// A card sale of R$ 10,50 made from the tray's TEF window and then its cancellation, each
        /// driven as 013's vm_Transacoes_Tef drives it (the operator answers the menu and the typed
        /// fields; Progresso until the dialog ends; on success the window prints the receipt): the
        /// SiTef stand-in approves both, and both receipts, carrying the amount and the card, are
        /// queued for printing by 007.
        /// </summary>
        [Fact]
        public void TefSale_AndItsCancel_AreApproved_AndTheirReceiptsPrinted()
        {
            // enum_DW_Tef.fiserv is the acquirer BaseTef.GetTef builds the SiTef class for.
            var venda = Run(new IntPos_File { _000_Header = enum_intpos_types.Pagamento, _001_Identificacao = "131226100000", _003_ValorTotal = 10.50m, _000_002_Operadora = (int)enum_DW_Tef.fiserv, _000_004_Tef_funcao = 0 },
                new() { [-1] = "2", [512] = "4111111111111111", [513] = "1228" });
            var cancelamento = Run(new IntPos_File { _000_Header = enum_intpos_types.Desfazimento, _001_Identificacao = "131226100500", _003_ValorTotal = 10.50m, _013_AUT = venda.IDTransacao, _000_002_Operadora = (int)enum_DW_Tef.fiserv, _000_004_Tef_funcao = 3 },
                new() { [515] = DateTime.Now.ToString("ddMMyyyy"), [516] = venda.NSU });

            Assert.NotEqual(venda.NSU, cancelamento.NSU);
            using var context = new ContextModel(new BaseController().ConnectionString);
            var recibos = context.T039_SolicitacoesGerais.OrderBy(s => s.T039_ID).Select(s => s.T039_EscPos_Espelho).ToList();
            Assert.Equal(2, recibos.Count);
            foreach (var (recibo, operacao) in new[] { (recibos[0], "VENDA CREDITO"), (recibos[1], "CANCELAMENTO CREDITO") })
            {
                Assert.Contains(operacao, recibo);
                Assert.Contains("CARTAO: 411111******1111 VAL: 12/28", recibo);
                Assert.Contains("VALOR: R$ 10,50", recibo);
            }
        }

        /// <summary>
        /// The till's undo (NCN) of a TEF sale and its confirmation (CNF) of a second one, each
        /// handled as 004's DoWorkIntPos_Cancelamento_NaoConfirmado and DoWorkIntPos_Confirmar
        /// handle it (their STA thread does not start on Linux): the request names the TEF
        /// integrator in 000-001, which the window's own BaseTef reads as the acquirer; the answer
        /// file is written, the request removed, and the confirmed sale is kept by the stand-in.
        /// </summary>
        [Fact]
        public void TillUndoAndConfirmOfTefSales_AreAnswered()
        {
            var intPos = new IntPos(_folder);
            foreach (var (pedido, identificacao) in new[] { (enum_intpos_types.VendaNaoConfirmada, "131226110000"), (enum_intpos_types.ConfirmacaoAutomacao, "131226110500") })
            {
                var venda = Run(new IntPos_File { _000_Header = enum_intpos_types.VendaCompra, _001_Identificacao = identificacao, _003_ValorTotal = 20.00m, _000_002_Operadora = (int)enum_DW_Tef.fiserv, _000_004_Tef_funcao = 0 },
                    new() { [-1] = "1", [512] = "5555666677778884", [513] = "1228" });
                intPos.ObjIntPos = new IntPos_File { _000_Header = pedido, _000_001_Integradora = (int)enum_Identificador_Integradora.INTPOS, _001_Identificacao = identificacao, _003_ValorTotal = 20.00m, _000_004_Tef_funcao = 0 };
                intPos.Write(enum_intpos_path.Sent);

                intPos.Read(enum_intpos_path.Sent);
                var tef = new BaseSoftware().GetBaseTef();
                var pgto = new Proxy_Transacoes { eTef = (enum_DW_Tef)intPos.ObjIntPos._000_001_Integradora, Documento = intPos.ObjIntPos._001_Identificacao, ProgressoId = intPos.ObjIntPos._000_004_Tef_funcao, ValorLiquido = intPos.ObjIntPos._003_ValorTotal.GetValueOrDefault() };
                Assert.True(pedido == enum_intpos_types.VendaNaoConfirmada ? tef.Cancelar_NaoConfirmado(pgto, intPos.ObjIntPos) : tef.Confirma(pgto, intPos.ObjIntPos));
                intPos.Write(enum_intpos_path.Received);
                intPos.Delete(enum_intpos_path.Sent);
                tef.CloseTef();

                Assert.False(File.Exists(intPos.FileTx_001));
                var resposta = File.ReadAllLines(intPos.FileRx_001);
                Assert.Contains($"001-000 = {identificacao}", resposta);
                Assert.Contains("009-000 = 0", resposta);
                Assert.Contains("027-000 = 1", resposta);
                if (pedido == enum_intpos_types.ConfirmacaoAutomacao)
                    Assert.Contains(File.ReadAllLines(Path.Combine(_folder, "sitef-state")), linha => linha.StartsWith(int.Parse(venda.NSU) + " "));
            }
        }

        /// <summary>
        /// One TEF window (administrative mode) as vm_Transacoes_Tef runs it: the acquirer from
        /// GetBaseTef, the operation chosen by the IntPos header, each prompt answered from
        /// <paramref name="respostas"/> by field, Progresso until the dialog ends; on approval the
        /// receipt goes to 007's ComprovantePagamento_Tef.
        /// </summary>
        private static Proxy_Transacoes Run(IntPos_File intPos, Dictionary<long, string> respostas)
        {
            var software = new BaseSoftware();
            var tef = software.GetBaseTef();
            var transacao = new Proxy_Transacoes { eTef = (enum_DW_Tef)intPos._000_002_Operadora.Value, Documento = intPos._001_Identificacao, ProgressoId = intPos._000_004_Tef_funcao, ValorLiquido = intPos._003_ValorTotal.Value };
            tef.RefreshAdquirente(transacao, false);
            try
            {
                var passo = intPos._000_Header == enum_intpos_types.Pagamento ? tef.Criar(transacao, intPos) : tef.Cancelar(transacao, intPos);
                while (passo.RespostaCode == 10000 && !passo.Interromper)
                {
                    Assert.Contains(passo.DataType, new[] { enum_DW_DataTypeEnum.Input_Menu, enum_DW_DataTypeEnum.Input_String });
                    passo.Resposta = respostas[passo.TipoCampo];
                    passo = tef.Progresso(transacao, passo);
                }
                Assert.Equal(0, passo.RespostaCode);
                transacao.eStatus = enum_DW_Status.Pago;
                software.ComprovantePagamento_Tef(transacao);
                return transacao;
            }
            finally
            {
                tef.CloseTef();
            }
        }
    }
}
