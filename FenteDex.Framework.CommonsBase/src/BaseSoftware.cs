/*
 * Prints or queues payment receipts for card-terminal (TEF) and digital-wallet transactions. It
 * also lists wallet card movements, tests the database connection and user credentials, writes a
 * cancellation audit row, and stores generated bank certificates. Every receipt method follows the
 * same path. If Config_DigitalWallet_IsPrintByTheClient is set, it saves a T039_SolicitacoesGerais
 * request that carries a text mirror of the receipt. Otherwise it builds an ESC/POS byte buffer
 * from Header, a content builder, Footer and cut/feed commands, and writes that buffer to the
 * default printer. Each content builder has a byte[] form for the printer and a string form for
 * the queued row, and the two must show the same fields under the same conditions.
 */
using Gma.QrCodeNet.Encoding;
using Gma.QrCodeNet.Encoding.Windows.Render;
using Microsoft.EntityFrameworkCore;
using System.Text;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using FenteDex.Framework.Infra.EscPos;
using FenteDex.Framework.Infra.Enums.EscPos;
using enum_Alignment = FenteDex.Framework.Infra.Enums.EscPos.enum_Alignment;
using FenteDex.Framework.Infra.Security;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Model;
using FenteDex.Framework.InfraStandard.Proxy;
using FenteDex.Framework.Model;
using FenteDex.Framework.DigitalWallet;

namespace FenteDex.Framework.CommonsBase
{
    /// <summary>
    /// Receipt, listing, login and certificate operations built on BaseController. Each database
    /// operation opens its own context through GetContextModel and disposes it before returning,
    /// and the only state kept between calls is the cached user list.
    /// </summary>
    public class BaseSoftware : BaseController
    {
        /// <summary>
        /// Cache behind ListaUsuario. It is filled on the first read and then kept for the life of
        /// this instance.
        /// </summary>
        private List<Proxy_ListItem> _listaUsuario;
        /// <summary>
        /// Always true; this property reads no data.
        /// </summary>
        public bool IsPossueDadosSeguranca => true;

        /// <summary>
        /// Users allowed to authorise a digital-wallet cancellation. A user qualifies by being an
        /// active administrator or by holding the permission named below.
        /// </summary>
        public List<Proxy_ListItem> ListaUsuario
        {
            get
            {
                // A context is opened on every read, even when the cached list is returned without
                // querying.
                using (var db = GetContextModel())
                {
                    if (_listaUsuario == null)
                    {
                        // ToList runs this query first, so the Contains call in the next query is
                        // sent as a list of constant IDs rather than as a nested query.
                        var permissoes = db.S005_PermissoesParaRecursos.Where(e => e.S004_Recursos.S004_Descricao == "PDV_TEF_CarteiraDigitalCancelamento").Select(s => s.S001_ID).ToList();
                        // A login is excluded when S001_IsDesativado is set. It is included when
                        // it is an administrator or appears in the permission list. Text holds the
                        // user name and Value holds the stored S001_Senha column as it is.
                        _listaUsuario = db.S001_LoginInfo.Where(a => !a.S001_IsDesativado && (a.S001_IsAdministrador || permissoes.Contains(a.S001_ID))).Select(s => new Proxy_ListItem() { Text = s.S001_NomeDeUsuario, Value = s.S001_Senha }).ToList();
                    }

                    // After the first load this returns the same list object on every read. Rights
                    // changed in the database later are not seen until a new instance is created.
                    return _listaUsuario;
                }
            }
        }

        public BaseSoftware()
        {
        }

        /// <summary>
        /// Outputs the client and establishment copies of a TEF receipt from objPgto.ViaCliente and
        /// objPgto.ViaEstabelecimento, marking both as cancelled when IsCancelado is set.
        /// </summary>
        public void ComprovantePagamento_Tef(Proxy_Transacoes objPgto)
        {
            using (var db = GetContextModel())
            {
                // A missing movement time (null, DateTime.MinValue or DateTime.MaxValue) is
                // replaced in the caller's object with the database server time.
                if (objPgto.DataHoraMov == null || objPgto.DataHoraMov == DateTime.MinValue || objPgto.DataHoraMov == DateTime.MaxValue)
                {
                    objPgto.DataHoraMov = db.GetDateTimeDataBase();
                }

                // This branch runs outside any try, so a SaveChanges failure reaches the caller.
                // Only failures in the direct-print branch are swallowed.
                if (SettingFileStatic.Config_DigitalWallet_IsPrintByTheClient)
                {
                    // The queued mirror is plain text with newline breaks. Unlike the wallet
                    // builders, it uses no '|' separators.
                    StringBuilder sbInformation = new StringBuilder();
                    sbInformation.AppendLine("VIA CLIENTE");

                    if (objPgto.IsCancelado)
                    {
                        sbInformation.AppendLine("\nCANCELADO\n");
                    }

                    sbInformation.AppendLine(objPgto.ViaCliente);
                    // This token sits where the direct-print path issues a partial cut between the
                    // two copies.
                    sbInformation.AppendLine("{Guilhotina}");
                    sbInformation.AppendLine("VIA ESTABELECIMENTO");

                    if (objPgto.IsCancelado)
                    {
                        sbInformation.AppendLine("\nCANCELADO\n");
                    }

                    sbInformation.AppendLine(objPgto.ViaEstabelecimento);

                    //Salvo para linux imprimir
                    db.T039_SolicitacoesGerais.Add(new T039_SolicitacoesGerais()
                    {
                        T039_DataHora = DateTime.Now,
                        T039_Estacao = Environment.MachineName,
                        T039_UsuarioSO = Environment.UserName,
                        T039_Tipo = (int)enum_ECF_TipoSolicitacao.ImprimirComprovante,
                        T039_EscPos_Espelho = sbInformation.ToString(),
                        T039_EscPos_IDRef = DateTime.Now.ToString("ddMMyyyyHHmmssfff"),
                        T039_EscPos_Tipo = ((int)enum_EscPos_Tipo.ComprovanteTef).ToString()
                    });
                    // The ID reference is the local time as 17 digits: day, month, year, hour,
                    // minute, second and millisecond.
                    db.SaveChanges();
                }
                else
                {
                    // GetPrintDefault is called outside the try, so an error while getting the
                    // printer propagates. Only errors while building or writing the buffer are
                    // swallowed.
                    using (var print = GetPrintDefault())
                    {
                        try
                        {
                            var commands = new EpsonCommands();

                            // ASCII bytes of an empty string give a zero-length array. Every later
                            // step extends it by reassigning the result of AddBytes, so dropping
                            // an assignment drops that piece.
                            byte[] buffer = System.Text.Encoding.ASCII.GetBytes(string.Empty);
                            buffer = buffer.AddBytes(commands.Initialize());
                            buffer = buffer.AddBytes(commands.CharacterCommands.PrintMode((int)enum_Tipo_Letra.Fonte_A));

                            // When both copies are present, two slips are printed with a cut
                            // between them. Otherwise one slip is printed, labelled as a reprint.
                            if (!string.IsNullOrEmpty(objPgto.ViaCliente) && !string.IsNullOrEmpty(objPgto.ViaEstabelecimento))
                            {
                                buffer = buffer.AddBytes(Header(commands));
                                buffer = buffer.AddBytes(commands.CharacterCommands.SetAlignment(enum_Alignment.Center));
                                buffer = buffer.AddBytes(commands.CharacterCommands.BoldOn());
                                buffer = buffer.AddBytes("VIA CLIENTE\n");

                                if (objPgto.IsCancelado)
                                {
                                    buffer = buffer.AddBytes("\nCANCELADO\n");
                                }

                                buffer = buffer.AddBytes(commands.CharacterCommands.BoldOff());

                                // Splitting on either character means each '\n' or '\r' ends a
                                // printed line.
                                var viaCliente = objPgto.ViaCliente.Split('\n', '\r');
                                foreach (var item in viaCliente)
                                {
                                    buffer = buffer.AddBytes(item + "\n");
                                }

                                // The first copy gets its own footer before the cut, so each slip
                                // carries the same header and footer.
                                buffer = buffer.AddBytes(Footer(commands));
                                // The cut and the two fed lines separate the client copy from the
                                // establishment copy. The second Header then starts the next slip.
                                buffer = buffer.AddBytes(commands.PrintCommands.PartialCutAfterFeed(1));
                                buffer = buffer.AddBytes(commands.PrintCommands.PrintFeedLines(2));

                                buffer = buffer.AddBytes(Header(commands));
                                buffer = buffer.AddBytes(commands.CharacterCommands.SetAlignment(enum_Alignment.Center));
                                buffer = buffer.AddBytes(commands.CharacterCommands.BoldOn());

                                // In the establishment copy, CANCELADO is printed before the
                                // title, whereas the client copy prints it after the title.
                                if (objPgto.IsCancelado)
                                {
                                    buffer = buffer.AddBytes("\nCANCELADO\n");
                                }

                                buffer = buffer.AddBytes("VIA ESTABELECIMENTO\n");
                                buffer = buffer.AddBytes(commands.CharacterCommands.BoldOff());

                                var viaEstabelecimento = objPgto.ViaEstabelecimento.Split('\n', '\r');
                                foreach (var item in viaEstabelecimento)
                                {
                                    buffer = buffer.AddBytes(item + "\n");
                                }

                                buffer = buffer.AddBytes(Footer(commands));
                            }
                            else
                            {
                                // The client copy is preferred. The establishment copy is used
                                // only when ViaCliente is null or empty.
                                var displayText = !string.IsNullOrEmpty(objPgto.ViaCliente)
                                    ? objPgto.ViaCliente
                                    : objPgto.ViaEstabelecimento;

                                buffer = buffer.AddBytes(Header(commands));
                                buffer = buffer.AddBytes(commands.CharacterCommands.SetAlignment(enum_Alignment.Center));
                                buffer = buffer.AddBytes(commands.CharacterCommands.BoldOn());

                                // When both copies are empty, a not-found message is printed
                                // between header and footer, so a slip still comes out.
                                if (!string.IsNullOrEmpty(displayText))
                                {
                                    buffer = buffer.AddBytes("REIMPRESSAO\n\n");

                                    if (objPgto.IsCancelado)
                                    {
                                        buffer = buffer.AddBytes("\nCANCELADO\n");
                                    }

                                    buffer = buffer.AddBytes(commands.CharacterCommands.BoldOff());

                                    // This branch splits on the whole Environment.NewLine sequence
                                    // rather than on single characters.
                                    var displayLines = displayText.Split(Environment.NewLine, StringSplitOptions.None);
                                    foreach (var item in displayLines)
                                    {
                                        buffer = buffer.AddBytes(item + "\n");
                                    }
                                }
                                else
                                {
                                    // Bold is turned off here too, so both sub-branches leave the
                                    // same character state before Footer.
                                    buffer = buffer.AddBytes("\nVIA DE IMPRESSAO NAO ENCONTRADA\n");
                                    buffer = buffer.AddBytes(commands.CharacterCommands.BoldOff());
                                }

                                buffer = buffer.AddBytes(Footer(commands));
                            }

                            // These run for every branch, after the last footer, and end the final
                            // slip.
                            buffer = buffer.AddBytes(commands.PrintCommands.PartialCutAfterFeed(1));
                            buffer = buffer.AddBytes(commands.PrintCommands.PrintFeedLines(2));

                            // The buffer is sent in one call. If building fails, control jumps to
                            // the catch before this line and nothing is printed.
                            print.Write(buffer);
                            print.Dispose();
                        }
                        catch
                        {
                            //Não retorno pois não é um dado imprescindível, melhor a venda continua
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Outputs a wallet payment receipt. A non-empty sViaComprovante is added to the title in
        /// upper case and brackets; for example, "cliente" becomes " - [CLIENTE]" after the
        /// operator name.
        /// </summary>
        public void ComprovantePagamento_Wallet(Proxy_Transacoes objPgto, string sViaComprovante = "")
        {
            using (var db = GetContextModel())
            {
                // The filled value matters here, because both content builders print DataHoraMov
                // on the DATA MOV line.
                if (objPgto.DataHoraMov == null || objPgto.DataHoraMov == DateTime.MinValue || objPgto.DataHoraMov == DateTime.MaxValue)
                {
                    objPgto.DataHoraMov = db.GetDateTimeDataBase();
                }

                // As in the TEF receipt, queueing runs outside the try, so database errors reach
                // the caller.
                if (SettingFileStatic.Config_DigitalWallet_IsPrintByTheClient)
                {
                    //Salvo para linux imprimir
                    db.T039_SolicitacoesGerais.Add(new T039_SolicitacoesGerais()
                    {
                        T039_DataHora = DateTime.Now,
                        T039_Estacao = Environment.MachineName,
                        T039_UsuarioSO = Environment.UserName,
                        T039_Tipo = (int)enum_ECF_TipoSolicitacao.ImprimirComprovante,
                        T039_EscPos_Espelho = ConteudoComprovante_Wallet(objPgto, sViaComprovante),
                        T039_EscPos_IDRef = DateTime.Now.ToString("ddMMyyyyHHmmssfff"),
                        T039_EscPos_Tipo = ((int)enum_EscPos_Tipo.ComprovanteTef).ToString()
                    });
                    db.SaveChanges();
                }
                else
                {
                    using (var print = GetPrintDefault())
                    {
                        try
                        {
                            var commands = new EpsonCommands();

                            byte[] buffer = System.Text.Encoding.ASCII.GetBytes(string.Empty);
                            buffer = buffer.AddBytes(commands.Initialize());
                            buffer = buffer.AddBytes(commands.CharacterCommands.PrintMode((int)enum_Tipo_Letra.Fonte_A));
                            buffer = buffer.AddBytes(Header(commands));
                            // This is the byte[] overload. The queued branch above uses the string
                            // overload with the same arguments, and the two must stay in step.
                            buffer = buffer.AddBytes(ConteudoComprovante_Wallet(commands, objPgto, sViaComprovante));
                            buffer = buffer.AddBytes(Footer(commands));
                            buffer = buffer.AddBytes(commands.PrintCommands.PartialCutAfterFeed(1));
                            buffer = buffer.AddBytes(commands.PrintCommands.PrintFeedLines(2));

                            print.Write(buffer);
                            print.Dispose();
                        }
                        catch
                        {
                            //Não retorno pois não é um dado imprescindível, melhor a venda continua
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prints or queues a slip with a QR code and an amount. There is no transaction object, so
        /// no movement time is filled in. The whole body is inside the try, so queueing errors and
        /// printer errors are both swallowed.
        /// </summary>
        public void ComprovanteQrCode_Tef(string qrCode, decimal valor, bool isValidatePrint = false)
        {
            using (var db = GetContextModel())
            {
                try
                {
                    bool IsPrintNow = true;
                    // With isValidatePrint false the slip is always output. With it true,
                    // Config_DigitalWallet_IsPrintAwaysQrCode decides.
                    if (isValidatePrint)
                    {
                        IsPrintNow = SettingFileStatic.Config_DigitalWallet_IsPrintAwaysQrCode;
                    }

                    if (IsPrintNow)
                    {
                        // The queued row stores the raw QR payload in T039_EscPos_QrCode. The text
                        // mirror carries only the title and the amount.
                        if (SettingFileStatic.Config_DigitalWallet_IsPrintByTheClient)
                        {
                            //Salvo para linux imprimir
                            db.T039_SolicitacoesGerais.Add(new T039_SolicitacoesGerais()
                            {
                                T039_DataHora = DateTime.Now,
                                T039_Estacao = Environment.MachineName,
                                T039_UsuarioSO = Environment.UserName,
                                T039_Tipo = (int)enum_ECF_TipoSolicitacao.ImprimirComprovante,
                                T039_EscPos_QrCode = qrCode,
                                T039_EscPos_Espelho = ConteudoQrCode_Tef(valor),
                                T039_EscPos_IDRef = DateTime.Now.ToString("ddMMyyyyHHmmssfff"),
                                T039_EscPos_Tipo = ((int)enum_EscPos_Tipo.ComprovanteQrCodeTef).ToString()
                            });
                            db.SaveChanges();
                        }
                        else
                        {
                            // There is no inner try here; the outer catch covers GetPrintDefault,
                            // building and Write.
                            using (var print = GetPrintDefault())
                            {
                                var commands = new EpsonCommands();

                                byte[] buffer = System.Text.Encoding.ASCII.GetBytes(string.Empty);
                                buffer = buffer.AddBytes(commands.Initialize());
                                buffer = buffer.AddBytes(commands.CharacterCommands.PrintMode((int)enum_Tipo_Letra.Fonte_A));
                                buffer = buffer.AddBytes(Header(commands));
                                buffer = buffer.AddBytes(ConteudoQrCode_Tef(commands, qrCode, valor));
                                buffer = buffer.AddBytes(Footer(commands));
                                buffer = buffer.AddBytes(commands.PrintCommands.PartialCutAfterFeed(1));
                                buffer = buffer.AddBytes(commands.PrintCommands.PrintFeedLines(2));

                                print.Write(buffer);
                                print.Dispose();
                            }
                        }
                    }
                }
                catch
                {
                    //Não retorno pois não é um dado imprescindível, melhor a venda continua
                }
            }
        }

        /// <summary>
        /// Wallet version of the QR slip. It takes the payload from objPgto.QrCode and uses
        /// objParams to find the bank account printed under the code.
        /// </summary>
        public void ComprovanteQrCode_Wallet(Proxy_Transacoes objPgto, Proxy_Parametro objParams, bool isValidatePrint = false)
        {
            using (var db = GetContextModel())
            {
                // This fill runs before the try, so an error while reading the database time
                // propagates to the caller.
                if (objPgto.DataHoraMov == null || objPgto.DataHoraMov == DateTime.MinValue || objPgto.DataHoraMov == DateTime.MaxValue)
                {
                    objPgto.DataHoraMov = db.GetDateTimeDataBase();
                }

                // From here on, queueing and printing errors are swallowed.
                try
                {
                    bool IsPrintNow = true;
                    if (isValidatePrint)
                    {
                        IsPrintNow = SettingFileStatic.Config_DigitalWallet_IsPrintAwaysQrCode;
                    }

                    if (IsPrintNow)
                    {
                        // Wallet QR slips are queued with the same ComprovanteQrCodeTef type as
                        // the TEF QR slip.
                        if (SettingFileStatic.Config_DigitalWallet_IsPrintByTheClient)
                        {
                            //Salvo para linux imprimir
                            db.T039_SolicitacoesGerais.Add(new T039_SolicitacoesGerais()
                            {
                                T039_DataHora = DateTime.Now,
                                T039_Estacao = Environment.MachineName,
                                T039_UsuarioSO = Environment.UserName,
                                T039_Tipo = (int)enum_ECF_TipoSolicitacao.ImprimirComprovante,
                                T039_EscPos_QrCode = objPgto.QrCode,
                                T039_EscPos_Espelho = ConteudoQrCode_Wallet(objPgto, objParams),
                                T039_EscPos_IDRef = DateTime.Now.ToString("ddMMyyyyHHmmssfff"),
                                T039_EscPos_Tipo = ((int)enum_EscPos_Tipo.ComprovanteQrCodeTef).ToString()
                            });
                            db.SaveChanges();
                        }
                        else
                        {
                            using (var print = GetPrintDefault())
                            {
                                var commands = new EpsonCommands();

                                byte[] buffer = System.Text.Encoding.ASCII.GetBytes(string.Empty);
                                buffer = buffer.AddBytes(commands.Initialize());
                                buffer = buffer.AddBytes(commands.CharacterCommands.PrintMode((int)enum_Tipo_Letra.Fonte_A));
                                buffer = buffer.AddBytes(Header(commands));
                                buffer = buffer.AddBytes(ConteudoQrCode_Wallet(commands, objPgto, objParams));
                                buffer = buffer.AddBytes(Footer(commands));
                                buffer = buffer.AddBytes(commands.PrintCommands.PartialCutAfterFeed(1));
                                buffer = buffer.AddBytes(commands.PrintCommands.PrintFeedLines(2));

                                print.Write(buffer);
                                print.Dispose();
                            }
                        }
                    }
                }
                catch
                {
                    //Não retorno pois não é um dado imprescindível, melhor a venda continua
                }
            }
        }

        /// <summary>
        /// Obtém todas as transações pelo período informado
        /// </summary>
        /// <param name="DataInicial">Data inicial para a busca</param>
        /// <param name="DataFinal">Data final para a busca</param>
        /// <returns>Lista de objeto do tipo Transações</returns>
        public List<Proxy_Transacoes> GetTransacoes(DateTime DataInicial, DateTime DataFinal)
        {
            // Builds one Proxy_Transacoes per card movement. Some fields are filled directly from
            // the movement row, and the rest are derived from the card and its account.
            using (var db = GetContextModel())
            {
                var itens = new List<Proxy_Transacoes>();
                // Only cards with an integrator other than Nenhum are included. Both bounds are
                // cut to their date part and compared inclusively, and rows are returned newest
                // code first.
                var movimentacoes = db.Movimentacoes_em_Cartoes_de_Credito.Where(a => a.Cartoes_de_Credito.Integradora != (int)enum_DW_Integradora.Nenhum && a.Data_Movimento >= DataInicial.Date && a.Data_Movimento <= DataFinal.Date).OrderByDescending(a => a.Codigo).ToList();
                foreach (var item in movimentacoes)
                {
                    Proxy_Transacoes objTransacoes = new Proxy_Transacoes();
                    objTransacoes.DataHora = item.Data_Movimento.Value;
                    // When the transaction timestamp is null, the movement date stands in, so
                    // DataHoraMov is never left unset.
                    objTransacoes.DataHoraMov = item.DataHora_Transacao != null ? item.DataHora_Transacao.Value : item.Data_Movimento.Value;
                    objTransacoes.IDTransacao = item.CodigoAUT;
                    objTransacoes.NSU = item.CodigoNSU;
                    objTransacoes.InformacaoAdicional = "";
                    objTransacoes.Documento = item.Codigo.ToString();
                    objTransacoes.Pagador = "";
                    objTransacoes.ValorBruto = item.Valor.Value;
                    // The fee is the rate percentage of the gross value, rounded to 3 decimals.
                    // For example, 200.00 at a rate of 2.5 gives 5.000, and 10.00 at 1.99 gives
                    // 0.199.
                    objTransacoes.ValorAdm = Math.Round(item.Valor.Value * (decimal)item.TaxaAplicada / 100, 3);

                    objTransacoes.eIntegradora = (enum_DW_Integradora)item.Cartoes_de_Credito.Integradora.Value;
                    objTransacoes.eOperadora = (enum_DW_Operadoras)item.Cartoes_de_Credito.OperadoraDigital.Value;
                    // The bank is parsed from the account's Banco string with int.Parse. A
                    // non-numeric value throws FormatException, which aborts the whole listing.
                    objTransacoes.eBanco = (enum_DW_Bancos)int.Parse(item.Cartoes_de_Credito.Contas_Correntes.Banco);

                    // eTef is cast from the same OperadoraDigital column as eOperadora, read
                    // against a different enum.
                    objTransacoes.eTef = (enum_DW_Tef)item.Cartoes_de_Credito.OperadoraDigital.Value;

                    // Every listed row is marked approved. Cancellation fields are left unset, so
                    // receipts built from these rows show no cancellation block.
                    objTransacoes.eStatus = enum_DW_Status.Aprovada;

                    // Only Techtef and Techpay get a history text. Other integrators leave
                    // Historico unset.
                    if (objTransacoes.eIntegradora == enum_DW_Integradora.Techtef)
                    {
                        // The card detail is matched by sale ID and by value sent as text in
                        // invariant format with two decimals; for example, 12.5 is sent as
                        // "12.50". The first match supplies the client copy. NOLOCK lets the read
                        // proceed without waiting on locks.
                        var detalheCartao = db.Dapper_FirstOrDefault<(string ViaCliente, string BandeiraTef)>("SELECT a.T021_Comprovante,a.T021_BandeiraCapturada FROM T021_DetalheDosMeiosDePagtoUtilizados_Cartao a WITH (NOLOCK) WHERE " + "a.IDVenda = @IDVenda " + "AND a.T021_Valor = @Valor", new { IDVenda = item.Código_Venda, Valor = item.Valor.Value.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) });

                        objTransacoes.Historico = objTransacoes.eTef.GetEnumDescription() + " [" + item.Cartoes_de_Credito.Descrição + "]";
                        objTransacoes.ViaCliente = detalheCartao.ViaCliente;
                    }
                    else if (objTransacoes.eIntegradora == enum_DW_Integradora.Techpay)
                    {
                        // For Techpay, the history is the operator description followed by the
                        // bank description in brackets. No receipt copy is loaded.
                        objTransacoes.Historico = objTransacoes.eOperadora.GetEnumDescription() + " [" + objTransacoes.eBanco.GetEnumDescription() + "]";
                    }

                    // This is computed after the fee, so it follows the earlier example: 200.00 −
                    // 5.000 = 195.000.
                    objTransacoes.ValorLiquido = objTransacoes.ValorBruto - objTransacoes.ValorAdm;

                    itens.Add(objTransacoes);
                }

                return itens;
            }
        }

        /// <summary>
        /// Returns true only when the context opens and Empresa has at least one row. An empty
        /// table gives false, and so does any exception, including one from GetContextModel.
        /// </summary>
        public bool TestConnection()
        {
            try
            {
                using (var db = GetContextModel())
                {
                    return db.Empresa.Any();
                }
            }
            catch
            {

            }

            return false;
        }

        /// <summary>
        /// The typed password is run through TsCripto.Encriptar, and the result is compared with
        /// the stored S001_Senha for the user whose name is usuarioSel.Text. Returns true when any
        /// login row matches both.
        /// </summary>
        public bool TestLogin(string senha, Proxy_ListItem usuarioSel)
        {
            using (var db = GetContextModel())
            {
                var pwd = FenteDex.Framework.Infra.Security.TsCripto.Encriptar(senha);

                var loginInfo = db.S001_LoginInfo.FirstOrDefault(a => a.S001_NomeDeUsuario == usuarioSel.Text && a.S001_Senha == pwd);

                return loginInfo != null;
            }
        }

        /// <summary>
        /// Repeats the TestLogin lookup and writes an S007_Auditoria row for the cancellation
        /// resource. If either the login or the resource is not found, it returns without writing
        /// and without reporting it.
        /// </summary>
        public void SaveAuditoria(Proxy_Transacoes objTransacoes, string senha, Proxy_ListItem usuarioSel)
        {
            using (var db = GetContextModel())
            {
                var pwd = FenteDex.Framework.Infra.Security.TsCripto.Encriptar(senha);

                var loginInfo = db.S001_LoginInfo.FirstOrDefault(a => a.S001_NomeDeUsuario == usuarioSel.Text && a.S001_Senha == pwd);

                var RECURSO = db.S004_Recursos.FirstOrDefault(a => a.S004_Descricao == "PDV_TEF_CarteiraDigitalCancelamento");
                // The first Empresa row supplies IDEmpresa for the audit row.
                var empresa = db.Empresa.FirstOrDefault();

                // The audit row is written only when both the resource and the credentials are
                // found.
                if (RECURSO != null && loginInfo != null)
                {
                    var host = Dns.GetHostEntry(Dns.GetHostName());
                    // Takes the first IPv4 address of this host. First throws
                    // InvalidOperationException when the host has none, so no audit row is saved
                    // in that case.
                    string ipAddress = host.AddressList.First(x => x.AddressFamily == AddressFamily.InterNetwork).ToString();

                    // The note records the net value, the full operator name, the NSU and the sale
                    // date, one per line.
                    db.S007_Auditoria.Add(new S007_Auditoria()
                    {
                        IDEmpresa = empresa.IDEmpresa,
                        S001_LoginInfo = loginInfo,
                        S001_ID = loginInfo.S001_ID,
                        S004_ID = RECURSO.S004_ID,
                        S007_ComputerName = Environment.MachineName,
                        S007_WindowsUserName = Environment.UserName,
                        S007_DataHora = DateTime.Now,
                        S007_IP = ipAddress,
                        S007_OBS = $"Cancelamento de meio de pagamento da Carteira Digital.\n" +
                                   $"Valor R$: {objTransacoes.ValorLiquido.FormatValue(2)}\n" +
                                   $"Operadora: {objTransacoes.OperadoraCompleta}\n" +
                                   $"Nsu: {objTransacoes.NSU}\n" +
                                   $"Data Venda: {objTransacoes.DataHora:dd/MM/yyyy HH:mm:ss}"
                    });
                    db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// For Itaú and Sicredi accounts, runs certificate generation step 3, stores the resulting
        /// file in the matching current account, and then deletes the helper files listed by that
        /// step.
        /// </summary>
        public void SaveCertificate(Proxy_Carteira carteira)
        {
            using (var db = GetContextModel())
            {
                var CertificatePath = Path_DW_Certificate;
                var NewCertificatePath = string.Empty;
                var OtherFilesPaths = new List<string>();

                // Brasil, Santander, Caixa and Bradesco do no certificate work. Values not listed
                // in the switch fall through in the same way.
                switch (carteira.eBanco)
                {
                    case enum_DW_Bancos.brasil:
                    case enum_DW_Bancos.santander:
                    case enum_DW_Bancos.caixa:
                    case enum_DW_Bancos.bradesco:
                        break;
                    case enum_DW_Bancos.itau:
                    case enum_DW_Bancos.sicredi:
                        try
                        {
                            // CertificatePath starts at Path_DW_Certificate and is passed by
                            // reference. The step returns the new certificate path and the extra
                            // files. Any exception in this block is swallowed, leaving the account
                            // unchanged.
                            AutomationCertificates.GenerateCertificate_Step_3(carteira, ref CertificatePath, out NewCertificatePath, out OtherFilesPaths);

                            var contaCorrente = db.Contas_Correntes.FirstOrDefault(a => a.Codigo == carteira.ContaCorrente.Codigo);

                            if (contaCorrente != null)
                            {
                                // The certificate bytes are read from the path returned by step 3,
                                // and NewCertificatePath.Right(3) is stored as the extension.
                                contaCorrente.DigitalCertificate = File.ReadAllBytes(NewCertificatePath);
                                contaCorrente.DigitalCertificateSenha = "<CERTIFICATE_PASSWORD>";
                                contaCorrente.DigitalCertificateExtension = NewCertificatePath.Right(3);

                                db.SaveChanges();
                            }
                        }
                        catch
                        {
                            //Processo falhou ou interrompido, continua o processo normal, vai ficar sem o certificado
                        }
                        break;
                }

                // Runs for every bank. EF Core writes nothing when no tracked entity has changed.
                db.SaveChanges();

                // OtherFilesPaths stays the empty list unless step 3 assigns it, so the other
                // banks delete nothing. Each delete failure is ignored on its own, and the loop
                // goes on.
                foreach (var item in OtherFilesPaths)
                {
                    try
                    {
                        if (File.Exists(item))
                        {
                            File.Delete(item);
                        }
                    }
                    catch
                    {
                        //Não consegui excluir, fica lá para trás mesmo
                    }
                }
            }
        }

        /// <summary>
        /// Returns the wallet parameters after running certificate generation step 2 where it is
        /// requested. Returns null when SettingFileStatic.IsValid is false or when any exception
        /// escapes, and that exception is written to the console.
        /// </summary>
        public Proxy_Parametro Parametros(bool IsLoadSettingAll = false)
        {
            try
            {
                // With invalid settings, nothing is loaded, and control falls to the null return
                // at the end.
                if (SettingFileStatic.IsValid)
                {
                    var wallet = GetBaseWallet();

                    //Métodos de geração de certificados primeiramente
                    if (wallet.Proxy_Parametros?.TechPay != null)
                    {
                        // Selects Pix entries for Itaú or Sicredi. eBanco.Value throws when an
                        // entry has no bank, and the outer catch then makes the whole method
                        // return null.
                        var listaTechPayCaixa = wallet.Proxy_Parametros.TechPay.Where(a => a.eOperadora.GetValueOrDefault() == enum_DW_Operadoras.pix && new enum_DW_Bancos[] { enum_DW_Bancos.itau, enum_DW_Bancos.sicredi }.Contains(a.eBanco.Value));
                        foreach (var item in listaTechPayCaixa)
                        {
                            //Sempre vai assumir o caminho padrão
                            var certificatePath = Path_DW_Certificate;

                            // Each flagged entry starts from the default certificate path. The new
                            // path returned by step 2 is not kept. A failed entry is skipped
                            // without affecting the others.
                            if (item.IsGenerateCertificate)
                            {
                                try
                                {
                                    string NewCertificatePath;
                                    AutomationCertificates.GenerateCertificate_Step_2(item, wallet.Proxy_Parametros.Empresa, ref certificatePath, out NewCertificatePath);
                                }
                                catch
                                {
                                    //Não foi possível gerar as chaves
                                }
                            }
                        }
                    }

                    // The parameters are returned even when generation failed for some or all
                    // entries.
                    return wallet.Proxy_Parametros;
                }
            }
            catch (Exception ex)
            {
                Console.Write(ex);
            }

            return null;
        }

        /// <summary>
        /// Creates a new BaseWallet on every call, passing CardsDW(true), the company data for this
        /// machine name, and the homologation flag from SettingFileView.
        /// </summary>
        public BaseWallet GetBaseWallet()
        {
            return new BaseWallet(CardsDW(true), CompanyDW(string.Empty, Environment.MachineName, false), SettingFileView.Config_DigitalWallet_IsHomologacao);
        }

        /// <summary>
        /// Same as GetBaseWallet, except that CardsDW gets false and the whole SettingFileView is
        /// passed instead of a single flag.
        /// </summary>
        public BaseTef GetBaseTef()
        {
            return new BaseTef(CardsDW(false), CompanyDW(string.Empty, Environment.MachineName, false), SettingFileView);
        }

        /// <summary>
        /// Finds the configured TechPay account for the payment's operator and bank. For Pix with a
        /// key, the match is narrowed further by that key.
        /// </summary>
        private Proxy_Carteira GetContaBase(Proxy_Transacoes objPgto, Proxy_Parametro objParams)
        {
            // Both operator and bank must be equal. Null enum values on both sides also count as a
            // match.
            var contaBase = objParams?.TechPay?.Where(a => a.eOperadora == objPgto.eOperadora && a.eBanco == objPgto.eBanco).ToList();

            switch (objPgto.eOperadora)
            {
                case enum_DW_Operadoras.pix:

                    // Only Pix narrows by key. The key may equal either ChaveDict or the account's
                    // ChavePix. The other operators listed keep the plain operator/bank match.
                    if (!string.IsNullOrEmpty(objPgto.Chave))
                    {
                        // contaBase is null when objParams or TechPay is null, and then stays null.
                        contaBase = contaBase?.Where(a => a.ChaveDict == objPgto.Chave || a.ContaCorrente.ChavePix == objPgto.Chave).ToList();
                    }

                    break;
                case enum_DW_Operadoras.picpay:
                    break;
                case enum_DW_Operadoras.Stone:
                    break;
                case enum_DW_Operadoras.SafraPay:
                    break;
                case enum_DW_Operadoras.cielo:
                    break;
            }

            // Returns null when there are no parameters, no TechPay list, or no match left after
            // filtering. Otherwise the first match wins.
            if (contaBase != null && contaBase.Any())
            {
                return contaBase.FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Builds the company block: centred name in bold, CNPJ, address, postcode, city and phone,
        /// then a separator line. Returns null when GetEmpresa yields nothing.
        /// </summary>
        private byte[] Header(ICommands cmd)
        {
            var objEmpresa = GetEmpresa;
            if (objEmpresa != null)
            {
                byte[] Buffer = System.Text.Encoding.ASCII.GetBytes(string.Empty);
                Buffer = Buffer.AddBytes(cmd.CharacterCommands.SetAlignment(enum_Alignment.Center));
                Buffer = Buffer.AddBytes(cmd.CharacterCommands.BoldOn());
                // Name, address and city fields are upper-cased, so each must be non-null for
                // ToUpper to succeed.
                Buffer = Buffer.AddBytes(objEmpresa.RazaoSocial.ToUpper() + "\n");
                Buffer = Buffer.AddBytes(cmd.CharacterCommands.BoldOn());
                Buffer = Buffer.AddBytes("CNPJ:");
                Buffer = Buffer.AddBytes(cmd.CharacterCommands.BoldOff());
                Buffer = Buffer.AddBytes(" " + objEmpresa.CNPJ + "\n");
                Buffer = Buffer.AddBytes($"{objEmpresa.Endereco.ToUpper()}, {objEmpresa.Numero.ToUpper()} {objEmpresa.Complemento.ToUpper()} - {objEmpresa.Bairro.ToUpper()}\n");
                Buffer = Buffer.AddBytes($"CEP: {objEmpresa.CEP.ToCEP()} {objEmpresa.Cidade.ToUpper()}-{objEmpresa.UF.ToUpper()}\n");
                Buffer = Buffer.AddBytes("FONE: " + objEmpresa.NumeroTelefone);
                // The phone line has no newline of its own. PrintDataPM and SetStandardMode follow
                // it, the same closing pair the page-mode content builders use.
                Buffer = Buffer.AddBytes(cmd.PrintCommands.PrintDataPM());
                Buffer = Buffer.AddBytes(cmd.PostionCommands.SetStandardMode());
                // 64 dashes form the separator. Footer uses the same width.
                Buffer = Buffer.AddBytes(new string('-', 64));
                Buffer = Buffer.AddBytes(cmd.PrintCommands.LineFeed());

                return Buffer;
            }

            return null;
        }

        /// <summary>
        /// Builds the closing block: centred separator, then bold fixed text. It ends with bold
        /// still on, and callers append only cut and feed commands after it.
        /// </summary>
        private byte[] Footer(ICommands cmd)
        {
            byte[] Buffer = System.Text.Encoding.ASCII.GetBytes(string.Empty);
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.SetAlignment(enum_Alignment.Center));
            Buffer = Buffer.AddBytes(new string('-', 64));
            Buffer = Buffer.AddBytes(cmd.PrintCommands.LineFeed());
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.BoldOn());
            Buffer = Buffer.AddBytes("BELTADEX\n");
            Buffer = Buffer.AddBytes("Software de Gestao de Posto de Combustivel\n");
            Buffer = Buffer.AddBytes("www.postosoftware.example / (00) 0000-0000\n");

            return Buffer;
        }

        /// <summary>
        /// Builds the wallet QR section: a title with the full operator name, then in page mode the
        /// QR code, the amount, both dates and, when found, the bank details.
        /// </summary>
        private byte[] ConteudoQrCode_Wallet(ICommands cmd, Proxy_Transacoes objPgto, Proxy_Parametro objParams)
        {
            byte[] Buffer = System.Text.Encoding.ASCII.GetBytes(string.Empty);
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.SetAlignment(enum_Alignment.Center));
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.BoldOn());
            Buffer = Buffer.AddBytes("Pagamento via QR Code - " + objPgto.OperadoraCompleta.ToUpper() + ":\n");
            // Page mode is entered here and closed by PrintDataPM and SetStandardMode at the end
            // of the method.
            Buffer = Buffer.AddBytes(cmd.PostionCommands.SetPageMode());
            Buffer = Buffer.AddBytes(cmd.PostionCommands.PrintDirection(0));
            // This first page area holds the QR code, and the call at 695 defines a second area
            // for the text. The values are passed to ConfigurePage unchanged.
            Buffer = Buffer.AddBytes(cmd.PostionCommands.ConfigurePage(25, 0, 0, 0, 1, 1, 150, 1));
            // The model, size and error-level values are passed to the QR commands as they stand.
            // The TEF QR builder uses the same three values.
            Buffer = Buffer.AddBytes(cmd.QrCodeCommands.SetModel(50));
            Buffer = Buffer.AddBytes(cmd.QrCodeCommands.SetSize(4));
            Buffer = Buffer.AddBytes(cmd.QrCodeCommands.SetErroLevel(48));
            Buffer = Buffer.AddBytes(cmd.QrCodeCommands.SetData(objPgto.QrCode));
            Buffer = Buffer.AddBytes(cmd.QrCodeCommands.PrintBuffer());
            Buffer = Buffer.AddBytes(cmd.PostionCommands.ConfigurePage(220, 0, 0, 0, 144, 1, 180, 1));
            Buffer = Buffer.AddBytes(cmd.PrintCommands.LineFeed());
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.BoldOn());
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.PrintMode((int)enum_Tipo_Letra.Largura1_Altura2_Bold_Italico));
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.BoldOn());

            Buffer = Buffer.AddBytes("Valor R$: " + objPgto.ValorLiquido.FormatValue(2) + "\n");
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.PrintMode((int)enum_Tipo_Letra.Fonte_A));
            Buffer = Buffer.AddBytes($"DATA BANCO: {objPgto.DataHora:dd/MM/yyyy HH:mm:ss}\n");
            Buffer = Buffer.AddBytes($"DATA MOV..: {objPgto.DataHoraMov:dd/MM/yyyy HH:mm:ss}\n");

            // The bank block appears only when GetContaBase finds an account, and the string form
            // applies the same rule.
            var contaCorrente = GetContaBase(objPgto, objParams);
            if (contaCorrente != null)
            {
                Buffer = Buffer.AddBytes(cmd.CharacterCommands.SetAlignment(enum_Alignment.Left));
                Buffer = Buffer.AddBytes("Dados Bancarios:\n");
                Buffer = Buffer.AddBytes(cmd.CharacterCommands.BoldOff());
                // The bank enum value is padded to three digits; for example, 7 prints as [007]
                // and 341 as [341].
                Buffer = Buffer.AddBytes($"Banco.....: [{(int)contaCorrente.eBanco.Value:000}] - {contaCorrente.Banco}\n");
                Buffer = Buffer.AddBytes("Agencia...: " + contaCorrente.ContaCorrente.Agencia + "\n");
                Buffer = Buffer.AddBytes("Conta.....: " + contaCorrente.ContaCorrente.Conta + "\n");
                // The Pix key is passed through DesencriptarECF before printing, and the string
                // form does the same.
                Buffer = Buffer.AddBytes("Chave.....: " + contaCorrente.ContaCorrente.ChavePix.DesencriptarECF() + "\n");
            }

            Buffer = Buffer.AddBytes(cmd.PrintCommands.PrintDataPM());
            Buffer = Buffer.AddBytes(cmd.PostionCommands.SetStandardMode());
            return Buffer;
        }

        /// <summary>
        /// TEF QR section. It runs without page mode: the QR code is printed, then the amount in
        /// double-height style, then the font returns to Fonte_A.
        /// </summary>
        private byte[] ConteudoQrCode_Tef(ICommands cmd, string qrCode, decimal valor)
        {
            byte[] Buffer = System.Text.Encoding.ASCII.GetBytes(string.Empty);
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.SetAlignment(enum_Alignment.Center));
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.BoldOn());
            Buffer = Buffer.AddBytes("Pagamento via QR Code:\n");
            // Same model, size and error-level values as the wallet QR builder.
            Buffer = Buffer.AddBytes(cmd.QrCodeCommands.SetModel(50));
            Buffer = Buffer.AddBytes(cmd.QrCodeCommands.SetSize(4));
            Buffer = Buffer.AddBytes(cmd.QrCodeCommands.SetErroLevel(48));
            Buffer = Buffer.AddBytes(cmd.QrCodeCommands.SetData(qrCode));
            Buffer = Buffer.AddBytes(cmd.QrCodeCommands.PrintBuffer());
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.PrintMode((int)enum_Tipo_Letra.Largura1_Altura2_Bold_Italico));
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.BoldOn());
            Buffer = Buffer.AddBytes("Valor R$: " + valor.FormatValue(2) + "\n");
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.PrintMode((int)enum_Tipo_Letra.Fonte_A));
            Buffer = Buffer.AddBytes(cmd.PostionCommands.SetStandardMode());
            return Buffer;
        }

        /// <summary>
        /// Text mirror of the wallet QR section for the queued row. '|' separates entries, and the
        /// title and amount are wrapped in {Titulo} and {LinhaDupla} tokens.
        /// </summary>
        private string ConteudoQrCode_Wallet(Proxy_Transacoes objCache, Proxy_Parametro objParams)
        {
            StringBuilder sbConteudo = new StringBuilder();
            sbConteudo.Append("{Titulo}" + "Pagamento via QR Code - " + objCache.OperadoraCompleta.ToUpper() + "{Titulo}||");
            sbConteudo.Append("{LinhaDupla}Valor R$: " + objCache.ValorLiquido.FormatValue(2) + "{LinhaDupla}||");
            sbConteudo.Append($"DATA BANCO: {objCache.DataHora:dd/MM/yyyy HH:mm:ss}|");
            sbConteudo.Append($"DATA MOV..: {objCache.DataHoraMov:dd/MM/yyyy HH:mm:ss}|");

            // Uses the same account lookup as the byte form, so both outputs show the same bank
            // block or omit it together.
            var contaCorrente = GetContaBase(objCache, objParams);
            if (contaCorrente != null)
            {
                sbConteudo.Append("Dados Bancarios:|");
                sbConteudo.Append($"Banco.....: [{(int)contaCorrente.eBanco.Value:000}] - {contaCorrente.Banco}|");
                sbConteudo.Append($"Agencia...: {contaCorrente.ContaCorrente.Agencia}|");
                sbConteudo.Append($"Conta.....: {contaCorrente.ContaCorrente.Conta}|");
                sbConteudo.Append($"Chave.....: {contaCorrente.ContaCorrente.ChavePix.DesencriptarECF()}|");
            }

            return sbConteudo.ToString();
        }

        /// <summary>
        /// Text mirror of the TEF QR section with only the title and the amount. The QR payload is
        /// stored separately in T039_EscPos_QrCode.
        /// </summary>
        private string ConteudoQrCode_Tef(decimal valor)
        {
            StringBuilder sbConteudo = new StringBuilder();
            sbConteudo.Append("{Titulo}" + "Pagamento via QR Code" + "{Titulo}||");
            sbConteudo.Append("{LinhaDupla}Valor R$: " + valor.FormatValue(2) + "{LinhaDupla}||");
            return sbConteudo.ToString();
        }

        /// <summary>
        /// Builds the wallet receipt body as two page-mode columns: labels aligned right in one
        /// area and values aligned left in another. Optional rows appear only when their field is
        /// set.
        /// </summary>
        private byte[] ConteudoComprovante_Wallet(ICommands cmd, Proxy_Transacoes objCache, string sViaComprovante)
        {
            byte[] Buffer = System.Text.Encoding.ASCII.GetBytes(string.Empty);
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.SetAlignment(enum_Alignment.Center));
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.BoldOn());

            if (string.IsNullOrEmpty(sViaComprovante))
            {
                Buffer = Buffer.AddBytes(objCache.OperadoraCompleta.ToUpper() + "\n");
            }
            else
            {
                Buffer = Buffer.AddBytes(objCache.OperadoraCompleta.ToUpper() + " - [" + sViaComprovante.ToUpper() + "]" + "\n");
            }

            // A cancelled status adds a double-height CANCELADO line, then returns to Fonte_A
            // before the columns.
            if (objCache.eStatus == enum_DW_Status.Cancelada)
            {
                Buffer = Buffer.AddBytes(cmd.CharacterCommands.PrintMode((int)enum_Tipo_Letra.Largura1_Altura2_Bold_Italico));
                Buffer = Buffer.AddBytes(cmd.CharacterCommands.BoldOn());
                Buffer = Buffer.AddBytes("CANCELADO\n");
                Buffer = Buffer.AddBytes(cmd.CharacterCommands.PrintMode((int)enum_Tipo_Letra.Fonte_A));
            }

            Buffer = Buffer.AddBytes(cmd.PostionCommands.SetPageMode());
            Buffer = Buffer.AddBytes(cmd.PostionCommands.PrintDirection(0));

            // ease is passed as the last ConfigurePage value for both columns. It is 2 when any of
            // NSU, Documento, Pagador or InformacaoAdicional is set, and 1 otherwise; IDTransacao
            // and the cancellation fields do not change it.
            int ease = 1;
            if (!string.IsNullOrEmpty(objCache.NSU) || !string.IsNullOrEmpty(objCache.Documento) || !string.IsNullOrEmpty(objCache.Pagador) || !string.IsNullOrEmpty(objCache.InformacaoAdicional))
            {
                ease = 2;
            }

            // Label column. Each label here must have a value line below under the same condition
            // and in the same order, or labels and values pair up wrongly.
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.SetAlignment(enum_Alignment.Right));
            Buffer = Buffer.AddBytes(cmd.PostionCommands.ConfigurePage(25, 0, 0, 0, 1, 1, 5, ease));
            Buffer = Buffer.AddBytes("DATA BANCO..:\n");
            Buffer = Buffer.AddBytes("DATA MOV....:\n");
            // Cancellation rows need both a cancellation NSU and a Cancelada status. For example,
            // a cancelled payment with an empty NSU_Cancelamento shows CANCELADO but no
            // cancellation date or NSU rows.
            if (!string.IsNullOrEmpty(objCache.NSU_Cancelamento) && objCache.eStatus == enum_DW_Status.Cancelada)
            {
                Buffer = Buffer.AddBytes("DATA CANC.:\n");
            }
            Buffer = Buffer.AddBytes("VALOR.......:\n");
            if (!string.IsNullOrEmpty(objCache.NSU))
            {
                Buffer = Buffer.AddBytes("NSU.........:\n");
            }
            if (!string.IsNullOrEmpty(objCache.IDTransacao))
            {
                Buffer = Buffer.AddBytes("ID Transacao:\n");
            }
            if (!string.IsNullOrEmpty(objCache.NSU_Cancelamento) && objCache.eStatus == enum_DW_Status.Cancelada)
            {
                Buffer = Buffer.AddBytes("NSU.CANCEL..:\n");
            }
            if (!string.IsNullOrEmpty(objCache.Documento))
            {
                Buffer = Buffer.AddBytes("CPF/CNPJ....:\n");
            }
            if (!string.IsNullOrEmpty(objCache.Pagador))
            {
                Buffer = Buffer.AddBytes("NOME........:\n");
            }
            if (!string.IsNullOrEmpty(objCache.InformacaoAdicional))
            {
                Buffer = Buffer.AddBytes("DESCRICAO...:\n");
            }

            // Value column, written in the same order as the labels. For example, with only NSU
            // set, the rows are bank date, movement date, value and NSU.
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.SetAlignment(enum_Alignment.Left));
            Buffer = Buffer.AddBytes(cmd.PostionCommands.ConfigurePage(145, 0, 0, 0, 400, 1, 5, ease));
            Buffer = Buffer.AddBytes(cmd.CharacterCommands.BoldOff());
            Buffer = Buffer.AddBytes($"{objCache.DataHora:dd/MM/yyyy HH:mm:ss}\n");
            Buffer = Buffer.AddBytes($"{objCache.DataHoraMov:dd/MM/yyyy HH:mm:ss}\n");
            if (!string.IsNullOrEmpty(objCache.NSU_Cancelamento) && objCache.eStatus == enum_DW_Status.Cancelada)
            {
                Buffer = Buffer.AddBytes($"{objCache.DataHoraCancelamento:dd/MM/yyyy HH:mm:ss}\n");
            }
            // The net value is shown with two decimals through FormatValue(2), matching the value
            // line in the string form.
            Buffer = Buffer.AddBytes(objCache.ValorLiquido.FormatValue(2) + "\n");
            if (!string.IsNullOrEmpty(objCache.NSU))
            {
                Buffer = Buffer.AddBytes(objCache.NSU + "\n");
            }
            if (!string.IsNullOrEmpty(objCache.IDTransacao))
            {
                Buffer = Buffer.AddBytes(objCache.IDTransacao + "\n");
            }
            if (!string.IsNullOrEmpty(objCache.NSU_Cancelamento) && objCache.eStatus == enum_DW_Status.Cancelada)
            {
                Buffer = Buffer.AddBytes(objCache.NSU_Cancelamento + "\n");
            }
            if (!string.IsNullOrEmpty(objCache.Documento))
            {
                // Documento is formatted with ToCPFCNPJ before printing, and the string form does
                // the same.
                Buffer = Buffer.AddBytes(objCache.Documento.ToCPFCNPJ() + "\n");
            }
            if (!string.IsNullOrEmpty(objCache.Pagador))
            {
                Buffer = Buffer.AddBytes(objCache.Pagador + "\n");
            }
            if (!string.IsNullOrEmpty(objCache.InformacaoAdicional))
            {
                Buffer = Buffer.AddBytes(objCache.InformacaoAdicional + "\n");
            }

            // Closes the page-mode section opened at the start of the columns, returning to
            // standard mode for Footer.
            Buffer = Buffer.AddBytes(cmd.PrintCommands.PrintDataPM());
            Buffer = Buffer.AddBytes(cmd.PostionCommands.SetStandardMode());
            return Buffer;
        }

        /// <summary>
        /// Text mirror of the wallet receipt body. Each entry carries its label and value together,
        /// so there is no column pairing, but the conditions for optional rows match the byte form.
        /// </summary>
        private string ConteudoComprovante_Wallet(Proxy_Transacoes objCache, string sViaComprovante)
        {
            StringBuilder sbConteudo = new StringBuilder();

            if (string.IsNullOrEmpty(sViaComprovante))
            {
                sbConteudo.Append("{Titulo}" + objCache.OperadoraCompleta.ToUpper() + "{Titulo}||");
            }
            else
            {
                sbConteudo.Append("{Titulo}" + objCache.OperadoraCompleta.ToUpper() + " - [" + sViaComprovante.ToUpper() + "]{Titulo}||");
            }

            // Unlike the byte form, the cancellation marker uses the {LinhaDupla} token rather
            // than a print-mode change.
            if (objCache.eStatus == enum_DW_Status.Cancelada)
            {
                sbConteudo.Append("{LinhaDupla}CANCELADO{LinhaDupla}||");
            }
            sbConteudo.Append($"DATA BANCO..: {objCache.DataHora:dd/MM/yyyy HH:mm:ss}|");
            sbConteudo.Append($"DATA MOV....: {objCache.DataHoraMov:dd/MM/yyyy HH:mm:ss}|");
            // Same rule as in the byte form: the cancellation date and NSU appear only when both
            // the cancellation NSU and the Cancelada status are present.
            if (!string.IsNullOrEmpty(objCache.NSU_Cancelamento) && objCache.eStatus == enum_DW_Status.Cancelada)
            {
                sbConteudo.Append($"DATA CANC...: {objCache.DataHoraCancelamento:dd/MM/yyyy HH:mm:ss}|");
            }
            sbConteudo.Append($"VALOR.......: {objCache.ValorLiquido.FormatValue(2)}|");
            if (!string.IsNullOrEmpty(objCache.NSU))
            {
                sbConteudo.Append($"NSU.........: {objCache.NSU}|");
            }
            if (!string.IsNullOrEmpty(objCache.IDTransacao))
            {
                sbConteudo.Append($"ID Transacao: {objCache.IDTransacao}|");
            }
            if (!string.IsNullOrEmpty(objCache.NSU_Cancelamento) && objCache.eStatus == enum_DW_Status.Cancelada)
            {
                sbConteudo.Append($"NSU CANCEL..: {objCache.NSU_Cancelamento}|");
            }
            if (!string.IsNullOrEmpty(objCache.Documento))
            {
                sbConteudo.Append($"CPF/CNPJ....: {objCache.Documento.ToCPFCNPJ()}|");
            }
            if (!string.IsNullOrEmpty(objCache.Pagador))
            {
                sbConteudo.Append($"NOME........: {objCache.Pagador}|");
            }
            if (!string.IsNullOrEmpty(objCache.InformacaoAdicional))
            {
                sbConteudo.Append($"DESCRICAO...: {objCache.InformacaoAdicional}|");
            }

            return sbConteudo.ToString();
        }
    }
}
