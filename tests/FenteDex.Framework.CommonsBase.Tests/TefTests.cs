using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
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
    public class TefTests
    {
        private readonly StationDatabase _database;

        public TefTests(StationDatabase database) => _database = database;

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
            // The program loads the library by the name "TEF_DLL.dll" (on Linux found through
            // LD_LIBRARY_PATH); a fresh copy loaded first answers to that name (its soname).
            var folder = Path.Combine(Path.GetTempPath(), "fentedex-sitef-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var root = new DirectoryInfo(AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(root.FullName, "stubs", "SiTef"))) root = root.Parent;
            File.Copy(Directory.GetFiles(Path.Combine(root.FullName, "stubs", "SiTef", "bin"), "TEF_DLL.dll", SearchOption.AllDirectories).First(), Path.Combine(folder, "TEF_DLL.dll"));
            var library = NativeLibrary.Load(Path.Combine(folder, "TEF_DLL.dll"));
            ResolveEventHandler winForms = (_, e) => e.Name.StartsWith("System.Windows.Forms,") ? WinForms.Value : null;
            AppDomain.CurrentDomain.AssemblyResolve += winForms;

            var settings = _database.UseSettings();
            settings.Config_DigitalWallet_IsPrintByTheClient = true;
            settings.Config_DigitalWallet_Tef_Ip = "127.0.0.1";
            settings.Config_DigitalWallet_Tef_CodigoEmpresa = "00000000";
            settings.Config_DigitalWallet_Tef_Terminal = "001";
            settings.Config_DigitalWallet_Tef_PinpadPorta = "COM_1";
            try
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
                context.T039_SolicitacoesGerais.RemoveRange(context.T039_SolicitacoesGerais);
                context.SaveChanges();
            }
            finally
            {
                AppDomain.CurrentDomain.AssemblyResolve -= winForms;
                NativeLibrary.Free(library);
                Directory.Delete(folder, true);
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
