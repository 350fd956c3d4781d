/*
 * Drives an interactive card-payment library, loaded through a Tef_StdCall wrapper, to run sales,
 * cancellations, balance queries and administrative menus. The constructor rewrites CliSiTef.ini
 * and configures the library. Each operation starts a function with FazerRequisicao; on code 10000
 * it binds the result record with CriaRetorno and runs ContinuarRequisicao, which answers routine
 * prompts itself and returns only when the operator is needed. Callers feed answers back through
 * Progress, and GetDataTransaction copies reported fields into the IntPos_File record and the log.
 * The last NSU and coupon number are kept in the registry so a pending transaction can be
 * confirmed on the next sale.
 */
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Text;
using System.Web;
using FenteDex.Framework.DigitalWallet.Tef.Utils;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Framework.DigitalWallet
{
    /// <summary>
    /// SiTef Express SDK
    /// </summary>
    public partial class ITef_SExpress : ITef
    {
        /// <summary>
        /// Constructor parameters; only the TechPay list and IsHomologacao are read here, the
        /// latter to pick the identifiers sent at initialization.
        /// </summary>
        private Proxy_Parametro _bank;
        /// <summary>
        /// First TechPay wallet whose eTef equals id; null when none matches, which makes
        /// IsLiberado return false.
        /// </summary>
        private Proxy_Carteira _carteira;
        /// <summary>
        /// Native library wrapper, created only when the constructor runs with IsInitialize true
        /// and set to null by Close, so every method that calls it needs an initialized, unclosed
        /// instance.
        /// </summary>
        private Tef_StdCall _tefLibrary;
        /// <summary>
        /// Cursor over the fuel-card product lists: advanced on each product-code prompt (field
        /// 1026) and used minus one as the index of the current product. Criar resets it to zero
        /// for each new sale.
        /// </summary>
        private int _iCountProdutos;
        /// <summary>
        /// Return code meaning the library waits for another interaction step; every flow compares
        /// against it to decide whether to enter or stay in the ContinuarRequisicao loop.
        /// </summary>
        private const int CONST_ResultProgress = 10000;

        /// <summary>
        /// Also the key used by the constructor to find this TEF's wallet entry.
        /// </summary>
        public enum_DW_Tef id => enum_DW_Tef.fiserv;

        /// <summary>
        /// Record filled with transaction results; bound by CriaRetorno, or directly before Cnf and
        /// CancelarTransacaoPendente, and written by GetDataTransaction, so it must be set before
        /// the loop runs.
        /// </summary>
        public IntPos_File mIntPos { get; private set; }
        /// <summary>
        /// Interromper Loop
        /// </summary>
        public bool InterromperLoop { get; set; }

        /// <summary>
        /// Log of the current operation: its ProgressoId selects the library function, and NSU,
        /// IDTransacao, DataHora, ValorLiquido and receipt copies are filled as fields arrive.
        /// Progress reads its Documento, so a start method must have run first.
        /// </summary>
        private Proxy_Transacoes mTransacao { get; set; }
        /// <summary>
        /// Copy of every field recorded by GetDataTransaction, in arrival order.
        /// </summary>
        private List<Proxy_Tef> mCampos { get; set; } = new();

        /// <summary>
        /// These lists are rebuilt on every access and feed ListagemFuncoes, where each value's
        /// name becomes the label and its number the key.
        /// </summary>
        private enum_DW_SExpress_TefFuncoes[] Vendas => new enum_DW_SExpress_TefFuncoes[] {
            enum_DW_SExpress_TefFuncoes.PagamentoGenerico,
            enum_DW_SExpress_TefFuncoes.Debito,
            enum_DW_SExpress_TefFuncoes.Credito,
            enum_DW_SExpress_TefFuncoes.CartaoCombustivel
        };
        /// <summary>
        /// Cancellation functions offered to the operator; Cancelar picks its own function from the
        /// original sale instead of this list.
        /// </summary>
        private enum_DW_SExpress_TefFuncoes[] Cancelamentos => new enum_DW_SExpress_TefFuncoes[] {
            enum_DW_SExpress_TefFuncoes.Cancelamento_Normal,
            enum_DW_SExpress_TefFuncoes.Cancelamento_de_venda_com_cartao_Combustivel,
            enum_DW_SExpress_TefFuncoes.Cancelamento_de_venda_com_cartao_de_Credito,
            enum_DW_SExpress_TefFuncoes.Cancelamento_de_venda_com_cartao_de_Debito
        };
        /// <summary>
        /// Balance query functions listed for the query category.
        /// </summary>
        private enum_DW_SExpress_TefFuncoes[] Consultas => new enum_DW_SExpress_TefFuncoes[] {
            enum_DW_SExpress_TefFuncoes.Consulta_Saldo,
            enum_DW_SExpress_TefFuncoes.Consulta_Saldo_Cartao_de_Credito,
            enum_DW_SExpress_TefFuncoes.Consulta_Saldo_Cartao_de_Debito
        };
        /// <summary>
        /// Listed for the administrative category and for any category ListagemFuncoes does not
        /// match.
        /// </summary>
        private enum_DW_SExpress_TefFuncoes[] Administrativos => new enum_DW_SExpress_TefFuncoes[] {
            enum_DW_SExpress_TefFuncoes.Menu_Gerenciais,
            enum_DW_SExpress_TefFuncoes.Menu_Reimpressao,
            enum_DW_SExpress_TefFuncoes.Reimpressao_comprovante_especifico,
            enum_DW_SExpress_TefFuncoes.Reimpressao_ultimo_comprovante
        };

        /// <summary>
        /// Configuration read throughout: server IP, store code, terminal, pinpad port and message,
        /// TLS settings and feature flags.
        /// </summary>
        FileSettings mSettings { get; set; }

        // Para validação de comprovante 
        private string UltimoNSU_DW_Regedit
        {
            // NSU stored by GetDataTransaction; Criar shows it in the reprint message when not
            // empty.
            get => RegeditDW.GetValue($@"SOFTWARE\FenteDex\DigitalWalletClient", "NSU");

            set
            {
                // The value is written only if the key can be created; otherwise it is dropped
                // without error. A null value would fail on ToString.
                if (RegeditDW.CreateKeys(@"SOFTWARE\FenteDex", "DigitalWalletClient"))
                {
                    RegeditDW.SetValue($@"SOFTWARE\FenteDex\DigitalWalletClient", "NSU", value.ToString(), Microsoft.Win32.RegistryValueKind.String);
                }
            }
        }

        /// <summary>
        /// Coupon of the sale in progress: Criar stores intpos._001_Identificacao when a sale
        /// starts and clears it after confirming a leftover pending transaction.
        /// </summary>
        private string NumeroCupom_DW_Regedit
        {

            get => RegeditDW.GetValue($"SOFTWARE\\FenteDex\\DigitalWalletClient", "NumeroCupom");

            set
            {
                if (RegeditDW.CreateKeys(@"SOFTWARE\FenteDex", "DigitalWalletClient"))
                {
                    RegeditDW.SetValue($@"SOFTWARE\FenteDex\DigitalWalletClient", "NumeroCupom", value.ToString(), Microsoft.Win32.RegistryValueKind.String);
                }
            }
        }

        /// <summary>
        /// Captures settings and the wallet entry, may restart a VPN service, and with IsInitialize
        /// true loads TEF_DLL.dll, rewrites CliSiTef.ini and calls Inicializar. With IsInitialize
        /// false no library is loaded, so methods that use _tefLibrary cannot run.
        /// </summary>
        public ITef_SExpress(Proxy_Parametro objParams, FileSettings settings, string cnpjEmpresa, bool IsInitialize, bool isForcaRecriarIni = false)
        {
            mSettings = settings;
            _bank = objParams;
            _carteira = _bank.TechPay?.FirstOrDefault(carteira => carteira.eTef == id);
            _iCountProdutos = 0;

            // se for IP NÃO repete este processo nos clientes, pois desconecta o cliente e estava travando no processo de reconexão.
            if (!mSettings.Config_DigitalWallet_Tef_IsTLS && !string.IsNullOrEmpty(mSettings.Config_DigitalWallet_Tef_NomeVpnServico) && !mSettings.Config_DigitalWallet_IsHomologacao)
            {
                // Runs only when communication is not TLS, a service name is configured and
                // homologation is off.
                Common.ReiniciarServiceo(mSettings.Config_DigitalWallet_Tef_NomeVpnServico);
            }

            if (IsInitialize)
            {
                _tefLibrary = new Tef_StdCall("TEF_DLL.dll", mSettings.Config_DigitalWallet_Tef_IsSaveLogCmd);

                // The ini lives in the application base directory and is deleted first, so each
                // initialization writes it fresh from current settings rather than appending to an
                // old copy.
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CliSiTef.ini");

                if (File.Exists(path)) 
                {
                    File.Delete(path);
                }

                // Essas configurações NÃO podem ser colocadas como vários parâmetros em uma única linha (Intenção do CIELO).
                if (!File.Exists(path))
                {
                    // AppendText creates the file again after the delete; each setting goes on its
                    // own line under its section header.
                    using (StreamWriter sw = File.AppendText(path))
                    {
                        sw.WriteLine("[Redes]");
                        sw.WriteLine("HabilitaRedeTelecheque=1");
                        sw.WriteLine("HabilitaRedeSigaCred=1");
                        sw.WriteLine("HabilitaRedeSoftWay=1");
                        sw.WriteLine("");
                        sw.WriteLine("[PinPad]");
                        sw.WriteLine("Tipo=Compartilhado");
                        sw.WriteLine("");
                        sw.WriteLine("[PinPadCompartilhado]");
                        // Only the text left after removing "COM_" is written, e.g. "COM_3" gives
                        // "Porta=3".
                        sw.WriteLine("Porta=" + mSettings.Config_DigitalWallet_Tef_PinpadPorta.Replace("COM_", string.Empty));
                        sw.WriteLine("");
                        sw.WriteLine("[CliSiTef]");
                        sw.WriteLine("HabilitaTrace=1");
                        sw.WriteLine("");
                        sw.WriteLine("[CliSiTefI]");
                        sw.WriteLine("HabilitaTrace=1");
                        sw.WriteLine("");
                        sw.WriteLine("[SiTef]");
                        sw.WriteLine("MantemConexaoAtiva=1");
                        sw.WriteLine("TempoEsperaConexao=10");
                        sw.WriteLine("");
                        sw.WriteLine("[Geral]");
                        // The enabled-transaction list starts with the same fixed codes and adds
                        // one of two suffixes depending on whether typed card entry is allowed.
                        sw.WriteLine("TransacoesAdicionaisHabilitadas=7;8;16;26;30;40;43;3020;4178;" + (mSettings.Config_DigitalWallet_Tef_IsPermitirDigitarCartao ? "29;42;3014;3044;3020;3021;" : "58;"));
                        if (!mSettings.Config_DigitalWallet_Tef_IsPermitirDigitarCartao)
                        {
                            // When typed entry is not allowed, an extra line disables codes, some
                            // of which appear in the other branch's enabled list.
                            sw.WriteLine("TransacoesDesabilitadas=29;42;3021;");
                        }
                        sw.WriteLine("");
                        sw.WriteLine("[CartaoCombustivel]");
                        sw.WriteLine("ColetaDadosProdutoSeparadamente=1");
                        sw.WriteLine("Texto1=FitCard");
                        sw.WriteLine("Rede1=263");
                        sw.WriteLine("HabilitaDigitado1=0");
                        sw.WriteLine("HabilitaCodBar1=0");
                        sw.WriteLine("");
                        sw.WriteLine("[SrvCliSiTef]");
                        // Same IP later passed to ConfiguraIntSiTefInterativoEx and stored in
                        // IntPos field 997.
                        sw.WriteLine($"IpSiTef={mSettings.Config_DigitalWallet_Tef_Ip}");
                        sw.WriteLine("");
                        sw.WriteLine("[RecargaCelular]");
                        sw.WriteLine(";0-nao solicita/1-Pinpad/2-PDV");
                        sw.WriteLine("TipoConfirmacaoNumeroCelular=2");
                        sw.WriteLine("HabilitaRecargaMultiConcessionaria=1");
                        sw.Flush();
                    }
                }
                
                // In homologation both identifiers are fixed literals; otherwise the first is the
                // company CNPJ reduced to digits and the second a fixed literal reduced to digits.
                Inicializar(_bank.IsHomologacao ? "31406434895111" : cnpjEmpresa.ToOnlyNumbers(), _bank.IsHomologacao ? "12523654185985" : "00.000.000/0000-00".ToOnlyNumbers());
            }
        }

        /// <summary>
        /// Opens the administrative menu unless the log already names a function in ProgressoId,
        /// sending amount 0 and the log's Documento. When the library asks for more steps, the
        /// result record is bound and the loop runs until the operator is needed.
        /// </summary>
        public Proxy_Tef Administrativo(Proxy_Transacoes log, IntPos_File intpos)
        {
            mTransacao = log;
            mTransacao.ProgressoId ??= (int)enum_DW_SExpress_TefFuncoes.Menu_Gerenciais;
            Proxy_Tef response = new()
            {
                RespostaCode = FazerRequisicao(mTransacao.ProgressoId.Value, intpos._000_Header, 0, mTransacao.Documento, "", "")
            };

            // Only 10000 means the function started and expects interaction; any other code is
            // returned as is, without binding the result record.
            if (response.RespostaCode == CONST_ResultProgress)
            {
                CriaRetorno(intpos);
                response = ContinuarRequisicao(response);
            }

            return response;
        }

        /// <summary>
        /// Reads a customer document typed on the pinpad. If the presence check does not return
        /// exactly 1, it returns a text message with Interromper set instead of prompting.
        /// </summary>
        public Proxy_Tef_Captura CapturaDocumento(Proxy_Tef_Captura tefInterativo)
        {
            if (VerificarPinpad() != 1)
            {
                tefInterativo.DataType = enum_DW_DataTypeEnum.TextMessage;
                tefInterativo.Interromper = true;
                tefInterativo.Resposta = "PinPad não responde.";
                return tefInterativo;
            }

            // Refreshes the pinpad's permanent message before capture when pinpad checking is
            // enabled.
            VerificarEscreverMsgPinPad();
            string response = CpfCnpjCapturar(tefInterativo);
            tefInterativo.DataType = enum_DW_DataTypeEnum.TranscationType;
            tefInterativo.Resposta = response;
            return tefInterativo;
        }

        /// <summary>
        /// Same flow as Administrativo, defaulting to the phone top-up function.
        /// </summary>
        private Proxy_Tef RecargaCelular(Proxy_Transacoes log, IntPos_File intpos)
        {
            mTransacao = log;
            mTransacao.ProgressoId ??= (int)enum_DW_SExpress_TefFuncoes.RecargaCelular;
            Proxy_Tef response = new()
            {
                RespostaCode = FazerRequisicao(mTransacao.ProgressoId.Value, intpos._000_Header, 0, mTransacao.Documento, "", "")
            };

            if (response.RespostaCode == CONST_ResultProgress)
            {
                CriaRetorno(intpos);
                response = ContinuarRequisicao(response);
            }
            return response;
        }

        /// <summary>
        /// Same flow as Administrativo, defaulting to the banking correspondent function.
        /// </summary>
        private Proxy_Tef CorrespondenteBancario(Proxy_Transacoes log, IntPos_File intpos)
        {
            mTransacao = log;
            mTransacao.ProgressoId ??= (int)enum_DW_SExpress_TefFuncoes.Corresponde_Bancario;
            Proxy_Tef response = new()
            {
                RespostaCode = FazerRequisicao(mTransacao.ProgressoId.Value, intpos._000_Header, 0, mTransacao.Documento, "", "")
            };

            if (response.RespostaCode == CONST_ResultProgress)
            {
                CriaRetorno(intpos);
                response = ContinuarRequisicao(response);
            }

            return response;
        }


        /// <summary>
        /// Same flow as Administrativo, defaulting to function 669 when the log names none.
        /// </summary>
        private Proxy_Tef CorrespondenteBancarioRecarga(Proxy_Transacoes log, IntPos_File intpos)
        {
            mTransacao = log;
            mTransacao.ProgressoId ??= 669;
            Proxy_Tef response = new()
            {
                RespostaCode = FazerRequisicao(mTransacao.ProgressoId.Value, intpos._000_Header, 0, mTransacao.Documento, "", "")
            };

            if (response.RespostaCode == CONST_ResultProgress)
            {
                CriaRetorno(intpos);
                response = ContinuarRequisicao(response);
            }
            return response;
        }

        /// <summary>
        /// Binds intpos as the record GetDataTransaction fills and marks it not finalized ("0");
        /// Cnf and CancelarTransacaoPendente later set "1". Also stamps the server IP and store
        /// code into fields 997 and 998.
        /// </summary>
        private void CriaRetorno(IntPos_File intpos)
        {
            mIntPos = intpos;
            mIntPos._027_Finalizacao = "0";
            mIntPos._997_IP = mSettings.Config_DigitalWallet_Tef_Ip;
            mIntPos._998_Empresa = mSettings.Config_DigitalWallet_Tef_CodigoEmpresa;
        }
        /// <summary>
        /// Maps the original sale function to its cancellation: credit, debit, fuel card and
        /// digital wallet each have one, and anything else, including a null ProgressoId, uses the
        /// normal cancellation. The original total and the authorization code from field 013 go to
        /// the library.
        /// </summary>
        public Proxy_Tef Cancelar(Proxy_Transacoes log, IntPos_File intpos)
        {
            mTransacao = log;

            switch (mTransacao.ProgressoId)
            {
                case (int)enum_DW_SExpress_TefFuncoes.Credito:
                    mTransacao.ProgressoId = (int)enum_DW_SExpress_TefFuncoes.Cancelamento_de_venda_com_cartao_de_Credito;
                    break;
                case (int)enum_DW_SExpress_TefFuncoes.Debito:
                    mTransacao.ProgressoId = (int)enum_DW_SExpress_TefFuncoes.Cancelamento_de_venda_com_cartao_de_Debito;
                    break;
                case (int)enum_DW_SExpress_TefFuncoes.CartaoCombustivel:
                    mTransacao.ProgressoId = (int)enum_DW_SExpress_TefFuncoes.Cancelamento_de_venda_com_cartao_Combustivel;
                    break;
                case (int)enum_DW_SExpress_TefFuncoes.CarteiraDigital:
                    mTransacao.ProgressoId = (int)enum_DW_SExpress_TefFuncoes.Cancelamento_de_venda_com_CarteiraDigital;
                    break;
                default:
                    mTransacao.ProgressoId = (int)enum_DW_SExpress_TefFuncoes.Cancelamento_Normal;
                    break;
            }

            Proxy_Tef response = new()
            {
                RespostaCode = FazerRequisicao(mTransacao.ProgressoId.Value,
                                                intpos._000_Header,
                                                intpos._003_ValorTotal.GetValueOrDefault(),
                                                intpos._013_AUT,
                                                string.Empty,
                                                "")
            };

            if (response.RespostaCode == CONST_ResultProgress)
            {
                CriaRetorno(intpos);
                response = ContinuarRequisicao(response);
            }

            return response;
        }

        /// <summary>
        /// Undoes the unconfirmed transaction of the given coupon by finalizing it with
        /// confirmation 0; any exception is swallowed and reported as false.
        /// </summary>
        public bool Cancelar_NaoConfirmado(IntPos_File intpos)
        {
            try
            {
                mIntPos = intpos;
                CancelarTransacaoPendente(intpos._001_Identificacao);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Before starting a sale it asks how many transactions are still pending for the coupon
        /// stored in the registry. If any, it confirms them, clears the stored coupon and returns a
        /// message asking for a reprint, without starting the new sale.
        /// </summary>
        public Proxy_Tef Criar(Proxy_Transacoes log, IntPos_File intpos)
        {
            mTransacao = log;

            if (ObtemQuantidadeTransacoesPendentes(NumeroCupom_DW_Regedit) > 0)
            {
                // Cnf writes to mIntPos, so the record must be bound before confirming.
                mIntPos = intpos;
                Cnf(NumeroCupom_DW_Regedit);
                NumeroCupom_DW_Regedit = string.Empty;
                return new Proxy_Tef()
                {
                    DataType = enum_DW_DataTypeEnum.TextMessage,
                    Interromper = true,
                    Mensagem = $"Transação TEF efetuada. Favor reimprimir último cupom." + (string.IsNullOrEmpty(UltimoNSU_DW_Regedit) ? string.Empty : "\nCaso Cielo utilizar apenas 6 últimos digitos.\nNSU: " + UltimoNSU_DW_Regedit)
                };
            }

            // Defaults to the generic payment function when the log names none.
            mTransacao.ProgressoId ??= (int)enum_DW_SExpress_TefFuncoes.PagamentoGenerico;
            string adicionais = string.Empty;
            // With CPF capture on, the extra parameter carries the customer document without
            // special characters, or a fixed zero placeholder when none was given; with it off,
            // nothing extra is sent.
            adicionais = mSettings.Config_DigitalWallet_Tef_IsCapturarCPF ? "CPFColetado=" + (string.IsNullOrEmpty(intpos._007_DocumentoPessoa) ? "00000000000" : intpos._007_DocumentoPessoa.RemoveSpecialChars()) : string.Empty;

            // The sale sends the log's net value and Documento; the last argument is the literal
            // text "NomeOperador".
            Proxy_Tef response = new()
            {
                RespostaCode = FazerRequisicao(mTransacao.ProgressoId.Value,
                                                intpos._000_Header,
                                                mTransacao.ValorLiquido,
                                                mTransacao.Documento,
                                                adicionais,
                                                "NomeOperador")
            };

            // Resets the fuel product cursor before any product prompt of this sale can arrive.
            _iCountProdutos = 0;
            if (response.RespostaCode == CONST_ResultProgress)
            {
                // The previous NSU is cleared and this coupon persisted before interaction, so the
                // next Criar queries pending transactions for this coupon.
                UltimoNSU_DW_Regedit = string.Empty;
                NumeroCupom_DW_Regedit = intpos._001_Identificacao;
                CriaRetorno(intpos);
                response = ContinuarRequisicao(response);
            }

            return response;
        }

        /// <summary>
        /// Same flow as Administrativo, defaulting to the balance query.
        /// </summary>
        public Proxy_Tef Consulta(Proxy_Transacoes log, IntPos_File intpos)
        {
            mTransacao = log;
            mTransacao.ProgressoId ??= (int)enum_DW_SExpress_TefFuncoes.Consulta_Saldo;
            Proxy_Tef response = new()
            {
                RespostaCode = FazerRequisicao(mTransacao.ProgressoId.Value, intpos._000_Header, 0, mTransacao.Documento, "", "")
            };

            if (response.RespostaCode == CONST_ResultProgress)
            {
                CriaRetorno(intpos);
                response = ContinuarRequisicao(response);
            }

            return response;
        }

        /// <summary>
        /// Confirms the transaction of intpos' coupon through Cnf, except in homologation, where
        /// nothing is sent to the library but true is still returned. Exceptions become false.
        /// </summary>
        public bool Confirma(IntPos_File intpos)
        {
            try
            {
                mIntPos = intpos;
                if (!mSettings.Config_DigitalWallet_IsHomologacao)
                {
                    Cnf(intpos._001_Identificacao);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// True only when the constructor found a wallet entry for this TEF.
        /// </summary>
        public bool IsLiberado() { return _carteira != null; }

        /// <summary>
        /// Sends the caller's answer and continues the interaction; when the library returns 0 the
        /// transaction is confirmed at once, with the log's Documento as linked document.
        /// </summary>
        public Proxy_Tef Progress(Proxy_Tef tefInterativo)
        {
            tefInterativo = ContinuarRequisicao(tefInterativo);

            if (tefInterativo.RespostaCode == 0)
            {
                Console.Write(mCampos);
                Cnf(mTransacao.Documento);
            }
            return tefInterativo;
        }

        /// <summary>
        /// Lists a category's functions as name/number pairs; any category other than sale,
        /// cancellation or query falls to the administrative list.
        /// </summary>
        public List<Proxy_ListItem> ListagemFuncoes(enum_DW_Tef_Funcoes eFuncao)
        {
            List<enum_DW_SExpress_TefFuncoes> objList;

            switch (eFuncao)
            {
                case enum_DW_Tef_Funcoes.Venda: objList = Vendas.ToList(); break;
                case enum_DW_Tef_Funcoes.Cancelamento: objList = Cancelamentos.ToList(); break;
                case enum_DW_Tef_Funcoes.Consulta: objList = Consultas.ToList(); break;
                default: objList = Administrativos.ToList(); break;
            }

            List<Proxy_ListItem> lstReturn = new();

            foreach (var item in objList)
            {
                lstReturn.Add(new(item.ToString(), ((int)item).ToString()));
            }

            return lstReturn;
        }

#pragma warning disable CA1416 // Valide a compatibilidade da plataforma
        /// <summary>
        /// Releases the library and drops the wrapper; this instance cannot run further operations
        /// afterward.
        /// </summary>
        public bool Close()
        {
            _tefLibrary.Close();
            _tefLibrary = null;

            return true;
        }

        #region ==================== PRIVATE BEGIN ===========================
        /// <summary>
        /// Configures the library with server IP, store code and terminal id prefixed with "IP",
        /// passing company and software identifiers and, for TLS, the registration token and an
        /// optional SOCKS5 proxy in the extra-parameters string. Which branch runs depends on the
        /// state flags of the Proxy_Tef created here.
        /// </summary>
        private Proxy_Tef Inicializar(string empresa, string software)
        {
            Proxy_Tef interatividade = new();
            if (!interatividade.Inicializado)
            {

                // Extra parameters are bracketed groups joined by ';'; with TLS and a proxy the
                // string ends in
                // ";[TipoComunicacaoExterna=TLSGWP;TokenRegistro=…;GwpTipoProxy=socks5;GwpEnderecoProxy=…]".
                string adicional = $"[VersaoAutomacaoCielo=G310];" +
                $"[" +
                $"ParmsClient=" +
                $"1={empresa};" +
                $"2={software}]";

                if (mSettings.Config_DigitalWallet_Tef_IsTLS)
                {
                    string localAdicional = $"TipoComunicacaoExterna=TLSGWP;" +
                    $"TokenRegistro={mSettings.Config_DigitalWallet_Tef_TokenRegistroTLS}";

                    if (!string.IsNullOrEmpty(mSettings.Config_DigitalWallet_Tef_ProxyTLS)) localAdicional += $";GwpTipoProxy=socks5;" +
                    $"GwpEnderecoProxy={mSettings.Config_DigitalWallet_Tef_ProxyTLS}";

                    adicional += $";[" + $"{localAdicional}]";
                }

                // As configurações de resposta para CIELO G220 deste método é ignorado!
                int retorno = _tefLibrary.ConfiguraIntSiTefInterativoEx(mSettings.Config_DigitalWallet_Tef_Ip, mSettings.Config_DigitalWallet_Tef_CodigoEmpresa, "IP" + mSettings.Config_DigitalWallet_Tef_Terminal, 0, adicional);

                // The pinpad is checked only when configuration returned 0; the check gives 50001
                // when verification is on and no pinpad answers.
                if (retorno == 0)
                {
                    interatividade.RespostaCode = VerificarEscreverMsgPinPad();
                }
                // A positive code gets its text from MensagemTef for the configuration return;
                // otherwise the object is marked initialized with a success message.
                if (interatividade.RespostaCode > 0)
                {
                    interatividade.Mensagem = MensagemTef(retorno).RemoveIlegalChars();
                }
                else
                {
                    interatividade.Mensagem = "Inicializado com sucesso";
                    interatividade.Inicializado = true;
                }
                interatividade.MilisecondsMessage = 1000;
                // Interromper and the message type follow only the configuration return, not the
                // pinpad result.
                interatividade.Interromper = retorno > 0;
                interatividade.DataType = retorno > 0 ? enum_DW_DataTypeEnum.QuestionMessage : enum_DW_DataTypeEnum.QuestionMessageOrganized;
            }
            else if (!interatividade.Ativo)
            {
                // Starts function 111 with no amount or document; if it asks for interaction, one
                // loop pass runs and a confirmation prompt is answered with "0".
                interatividade.RespostaCode = FazerRequisicao(111, 0, 0, string.Empty, string.Empty, string.Empty);

                if (interatividade.RespostaCode == CONST_ResultProgress)
                {
                    interatividade = ContinuarRequisicao(interatividade);

                    if (interatividade.DataType == enum_DW_DataTypeEnum.TranscationType)
                    {
                        interatividade.Resposta = "0";

                        if (interatividade.RespostaCode != CONST_ResultProgress)
                            interatividade.Mensagem = MensagemTef(interatividade.RespostaCode).RemoveIlegalChars();
                        else
                            interatividade.Ativo = true;
                    }
                }
            }
            else if (!interatividade.InfoPinPad)
            {
                // Runs one more interaction step and rewrites the permanent pinpad message when
                // verification is enabled.
                interatividade = ContinuarRequisicao(interatividade);
                if (mSettings.Config_DigitalWallet_Tef_IsPinpadVerificar)
                {
                    _tefLibrary.EscreveMensagemPermanentePinPad(mSettings.Config_DigitalWallet_Tef_Mensagem);
                }

                interatividade.MilisecondsMessage = 1000;
                interatividade.InfoPinPad = true;
            }
            else
            {
                interatividade = ContinuarRequisicao(interatividade);
            }

            return interatividade;
        }

        /// <summary>
        /// Confirms the coupon's transaction with today's fiscal date and time, then marks mIntPos
        /// finalized ("1") with status "0" and trailer 0; mIntPos must already be bound.
        /// </summary>
        private void Cnf(string _documentoVinculado)
        {
            FinalizarOperacao(true, _documentoVinculado);

            mIntPos._027_Finalizacao = "1";
            mIntPos._009_StatusTransacao = "0";
            mIntPos._999_Trailer = 0;

            if (mSettings.Config_DigitalWallet_Tef_IsPinpadVerificar)
            {
                _tefLibrary.EscreveMensagemPermanentePinPad(mSettings.Config_DigitalWallet_Tef_Mensagem);
            }
        }

        /// <summary>
        /// Same as Cnf but finalizes with confirmation 0, undoing the transaction.
        /// </summary>
        private void CancelarTransacaoPendente(string _documentoVinculado)
        {
            FinalizarOperacao(false, _documentoVinculado);
            
            mIntPos._027_Finalizacao = "1";
            mIntPos._009_StatusTransacao = "0";
            mIntPos._999_Trailer = 0;

            if (mSettings.Config_DigitalWallet_Tef_IsPinpadVerificar)
            {
                _tefLibrary.EscreveMensagemPermanentePinPad(mSettings.Config_DigitalWallet_Tef_Mensagem);
            }
        }

        /// <summary>
        /// Asks the pinpad for data using the request text into a 50-character buffer; the first
        /// four characters are dropped, NULs removed and the rest trimmed.
        /// </summary>
        private string CpfCnpjCapturar(Proxy_Tef_Captura tefInterativo)
        {
            string cpfcnpj = new(' ', 50);
            _tefLibrary.ObtemDadoPinPadDiretoEx("", "", tefInterativo.Request, ref cpfcnpj);
            return cpfcnpj[4..].Replace("\0", "").Trim();
        }

        #region *** Transação ***
        /// <summary>
        /// Each pass sends the pending answer, then reads the next command from Proximo. Commands
        /// answered here leave DataType as VoidType and the loop goes on; anything needing the
        /// operator sets another DataType and ends it. Returns the working clone for 10000, 0 or an
        /// operator interrupt; otherwise marks the caller's object interrupted with the error code.
        /// </summary>
        private Proxy_Tef ContinuarRequisicao(Proxy_Tef interativo)
        {
            // The caller's object is set to VoidType before cloning so the clone starts as an
            // auto-continuing step.
            if (interativo != null) interativo.DataType = enum_DW_DataTypeEnum.VoidType;
            Proxy_Tef interatividade = (Proxy_Tef)interativo.Clone();

            do
            {
                // Continuar tells the library how to treat the answer: 1 when the operator went
                // back, -1 when the step or the whole loop is interrupted; it is reset to 0 after
                // each call.
                if (interatividade.Voltar)
                {
                    interatividade.Continuar = 1;
                }
                else if (interatividade.Interromper)
                {
                    interatividade.Continuar = -1;
                }
                else if (InterromperLoop)
                {
                    interatividade.Continuar = -1;
                }

                // The caller's own answer, when present, is recorded as a field so answers such as
                // installment counts reach the result record.
                if (!string.IsNullOrEmpty(interativo.Resposta))
                {
                    GetDataTransaction(interativo);
                }

                // The answer travels in a 20000-character buffer padded with NULs, e.g. "1" is
                // followed by 19999 NULs; an answer longer than 20000 characters makes the padding
                // count negative and throws.
                interatividade.ValorBuffer = Encoding.UTF8.GetBytes(interatividade.Resposta + new string('\x0', 20000 - interatividade.Resposta.Length));

                // Cleared after being copied into the buffer so it is not shown back to the
                // operator or resent.
                interatividade.Resposta = string.Empty;
                interatividade.RespostaCode = _tefLibrary.ContinuaFuncaoSiTefInterativo(interatividade);
                // Continuar, Voltar and DefaultValue are reset after each call; the cases below
                // set them again only where needed.
                interatividade.Continuar = 0;
                interatividade.Voltar = false;
                interatividade.DefaultValue = string.Empty;

                if (interatividade.RespostaCode == CONST_ResultProgress)
                {
                    switch (interatividade.Proximo)
                    {
                        // Command 0 delivers a result field; it is recorded and the loop continues
                        // without showing anything.
                        case 00:
                            GetDataTransaction(interatividade);
                            break;
                        case 03:
                            // A message asking to read a QR code on the pinpad sets QrCodePinpad;
                            // ToLower makes the comparison ignore case.
                            if (!string.IsNullOrWhiteSpace(interatividade.Mensagem) && interatividade.Mensagem.ToLower().Contains("solicite a leitura do qr code no pinpad utilizando o smartphone"))
                            {
                                interatividade.QrCodePinpad = true;
                            }
                            interatividade.DataType = enum_DW_DataTypeEnum.QuestionMessageOrganized;
                            interatividade.MilisecondsMessage = 250;
                            break;
                        case 04:
                            interatividade.Titulo = interatividade.Mensagem;
                            break;
                        // A yes/no confirmation: "Confirma?" is used when the library sends no
                        // text, and "1" is preset as the answer.
                        case 20:
                            if (string.IsNullOrWhiteSpace(interatividade.Mensagem))
                                interatividade.Mensagem = "Confirma?";

                            interatividade.DataType = enum_DW_DataTypeEnum.TranscationType;
                            interatividade.Resposta = "1";
                            break;
                        // A menu whose options arrive in Mensagem separated by ';', e.g. "1:A;2:B"
                        // gives two items.
                        case 21:
                            interatividade.DataType = enum_DW_DataTypeEnum.ListMessage;
                            interatividade.ItensMenu = interatividade.Mensagem.Split(';');
                            break;
                        // A wait message shown for 2000 ms with no answer.
                        case 22:
                            if (string.IsNullOrWhiteSpace(interatividade.Mensagem))
                                interatividade.Mensagem = "Aguarde";

                            interatividade.MilisecondsMessage = 2000;
                            interatividade.DataType = enum_DW_DataTypeEnum.QuestionMessage;
                            interatividade.Resposta = string.Empty;
                            break;
                        case 30:
                        case 41:
                            // Command 30 always enters; command 41 only for field 2061. The
                            // default answer is "0" for command 30 except for field 2093, and
                            // empty otherwise.
                            if (interatividade.Proximo != 41 || new long[] { 2061 }.Contains(interatividade.TipoCampo))
                            {
                                interatividade.DefaultValue = interatividade.Proximo == 30 && !new long[] { 2093 }.Contains(interatividade.TipoCampo) ? "0" : string.Empty;
                                interatividade.DataType = enum_DW_DataTypeEnum.KeyboardType;
                                interatividade.Resposta = string.Empty;
                                interatividade.Titulo = interatividade.Mensagem;

                                if (!interatividade.Interromper)
                                {
                                    // For fuel card sales with products, product prompts are
                                    // answered from the record and the loop continues without the
                                    // operator.
                                    if (mTransacao.ProgressoId == (int)enum_DW_SExpress_TefFuncoes.CartaoCombustivel && mIntPos._515_Produto_EAN?.Any() == true)
                                    {
                                        // Itens com prompts 
                                        if (new long[] { 1115 }.Contains(interatividade.TipoCampo))
                                        {
                                            // Field 1115 takes every product at once as
                                            // "EAN,description,quantity×1000,price×100;" per item,
                                            // e.g. quantity 2.5 and price 5.99 become 2500.0 and
                                            // 599.00 in the current culture's number format. The
                                            // four product lists must have the same length.
                                            var sb = new StringBuilder();
                                            for (int i = 0; i < mIntPos._515_Produto_EAN.Count; i++)
                                            {
                                                sb.AppendFormat("{0},{1},{2},{3};",
                                                    mIntPos._515_Produto_EAN[i],
                                                    mIntPos._537_Produto_Descricao[i],
                                                    mIntPos._534_Produto_Qtde[i] * 1000,
                                                    mIntPos._524_Produto_ValorVenda[i] * 100);
                                            }

                                            interatividade.Resposta = sb.ToString();
                                            interatividade.DataType = enum_DW_DataTypeEnum.VoidType;
                                        }
                                        else if (new long[] { 1026, 1025, 1027 }.Contains(interatividade.TipoCampo))
                                        {
                                            // Field 1026 asks for the next product code: it
                                            // advances the cursor, and once the cursor passes the
                                            // product count the answer stays empty, e.g. with two
                                            // products the third request gets "". Fields 1025 and
                                            // 1027 read the current product, so they rely on a
                                            // 1026 having come first.
                                            bool isPode = true;

                                            if (interatividade.TipoCampo == 1026)
                                            {
                                                _iCountProdutos++;
                                                isPode = _iCountProdutos <= mIntPos._515_Produto_EAN.Count;
                                                interatividade.Resposta = string.Empty;
                                            }

                                            if (isPode)
                                            {
                                                switch (interatividade.TipoCampo)
                                                {
                                                    case 1025:
                                                        interatividade.Resposta = mIntPos._537_Produto_Descricao[_iCountProdutos - 1];
                                                        break;

                                                    case 1026:
                                                        interatividade.Resposta = mIntPos._515_Produto_EAN[_iCountProdutos - 1];
                                                        break;

                                                    case 1027:
                                                        // The quantity is formatted by FormatValue(3) and
                                                        // any '.' is replaced by ','.
                                                        interatividade.Resposta = mIntPos._534_Produto_Qtde[_iCountProdutos - 1].FormatValue(3).Replace(".", ",");
                                                        break;
                                                }
                                            }

                                            interatividade.DataType = enum_DW_DataTypeEnum.VoidType;
                                        }
                                    }
                                    else if (new long[] { 2093 }.Contains(interatividade.TipoCampo) && string.IsNullOrEmpty(mIntPos._007_DocumentoPessoa))
                                    {
                                        // Field 2093 is answered with "0" when the record holds no
                                        // customer document.
                                        interatividade.Resposta = "0";
                                        interatividade.DataType = enum_DW_DataTypeEnum.VoidType;
                                    }
                                }
                            }
                            break;
                        // Command 34 asks the operator for an amount.
                        case 34:

                            interatividade.DataType = enum_DW_DataTypeEnum.MoneyType;
                            interatividade.Resposta = string.Empty;
                            interatividade.Titulo = interatividade.Mensagem;

                            if (!interatividade.Interromper)
                            {
                                if (new long[] { 504, 130 }.Contains(interatividade.TipoCampo))
                                {
                                    if (!string.IsNullOrWhiteSpace(interatividade.Resposta) && Convert.ToDecimal(interatividade.Resposta) > 0)
                                    {
                                        mIntPos._050_ValorTaxa = Convert.ToDecimal(interatividade.Resposta);
                                        interatividade.Taxas++;
                                    }
                                }
                                else if (new long[] { 2083 }.Contains(interatividade.TipoCampo))
                                {
                                    // For fuel sales, field 2083 is answered with the current
                                    // product's price, formatted by FormatValue(2) with ',' as
                                    // separator, using the cursor set by the last 1026.
                                    if (mTransacao.ProgressoId == (int)enum_DW_SExpress_TefFuncoes.CartaoCombustivel && mIntPos._515_Produto_EAN?.Any() == true)
                                    {
                                        interatividade.Resposta = mIntPos._524_Produto_ValorVenda[_iCountProdutos - 1].FormatValue(2).Replace(".", ",");
                                        interatividade.DataType = enum_DW_DataTypeEnum.VoidType;
                                    }
                                }
                            }

                            break;
                        // Requests operator input with the protected keyboard type.
                        case 50:
                            interatividade.DataType = enum_DW_DataTypeEnum.ProtectedKeyboardType;
                            interatividade.Mensagem = interatividade.Mensagem;
                            break;
                        // Commands 51, 52, 1 and 2 show an organized message for 1000, 500, 1000
                        // and 1000 ms.
                        case 51:
                            interatividade.DataType = enum_DW_DataTypeEnum.QuestionMessageOrganized;
                            interatividade.MilisecondsMessage = 1000;
                            break;
                        case 52:
                            interatividade.DataType = enum_DW_DataTypeEnum.QuestionMessageOrganized;
                            interatividade.MilisecondsMessage = 500;
                            break;
                        case 01:
                        case 02:
                            interatividade.DataType = enum_DW_DataTypeEnum.QuestionMessageOrganized;
                            interatividade.MilisecondsMessage = 1000;
                            break;
                        // Commands 11 to 13 clear the message text, display time and default
                        // value.
                        case 11:
                        case 12:
                        case 13:
                            interatividade.Mensagem = string.Empty;
                            interatividade.MilisecondsMessage = 0;
                            interatividade.DefaultValue = string.Empty;
                            break;
                        // Commands 14 and 16 clear the title.
                        case 14:
                        case 16:
                            interatividade.Titulo = string.Empty;
                            break;
                        // These commands change nothing; with DataType still VoidType the loop
                        // simply continues.
                        case 00005:
                            break;
                        case 00006:
                            break;
                        case 00007:
                            break;
                        case 00008:
                            break;
                        case 00009:
                            break;
                        case 00010:
                            break;
                        case 00015:
                            break;
                        case 00017:
                            break;
                        case 00018:
                            break;
                        case 00019:
                            break;
                        case 00023:
                            break;
                        case 00024:
                            break;
                        case 00025:
                            break;
                        case 00026:
                            break;
                        case 00027:
                            break;
                        case 00028:
                            break;
                        case 00029:
                            break;
                        case 00031:
                            break;
                        case 00032:
                            break;
                        case 00033:
                            break;
                        case 00035:
                            break;
                        case 00036:
                            break;
                        case 00037:
                            break;
                        case 00038:
                            break;
                        case 00039:
                            break;
                        case 00040:
                            break;
                        case 00042:
                            break;
                        case 00099:
                            break;
                    }
                    // Lets the Windows Forms message loop run between steps so the UI stays
                    // responsive during long exchanges.
                    System.Windows.Forms.Application.DoEvents();
                }

            } while (interatividade.RespostaCode == CONST_ResultProgress && interatividade.DataType == enum_DW_DataTypeEnum.VoidType);

            // 10000 hands the pending prompt to the operator; 0 hands back the completed state.
            if (interatividade.RespostaCode == CONST_ResultProgress || interatividade.RespostaCode == 0)
                return interatividade;

            if (interatividade.Interromper) //userCanceled
                return interatividade;

            // On other codes the caller's original object is returned marked interrupted with the
            // error code, so prompt data gathered in the clone is discarded.
            interativo.Interromper = true;
            interativo.RespostaCode = interatividade.RespostaCode;
            return interativo;
        }

        /// <summary>
        /// Finalizes using the local clock, with date as yyyyMMdd and time as HHmmss, and
        /// confirmation 1 or 0.
        /// </summary>
        private void FinalizarOperacao(bool _confirma, string _documentoVinculado)
        {
            var dataFiscal = DateTime.Now.ToString("yyyyMMdd");
            var horaFiscal = DateTime.Now.ToString("HHmmss");
            _tefLibrary.FinalizaFuncaoSiTefInterativo((short)(_confirma ? 1 : 0), _documentoVinculado, dataFiscal, horaFiscal, null);
        }

        /// <summary>
        /// Turns library return codes into Portuguese messages: positive codes for configuration
        /// failures, 50001 for the missing-pinpad code from VerificarEscreverMsgPinPad, negatives
        /// for run-time failures; 0 gives an empty string and other values a generic text.
        /// </summary>
        private string MensagemTef(int _retornoTef)
        {
            switch (_retornoTef)
            {
                case 0: return string.Empty;
                case 1: return "Endereço IP inválido ou não resolvido";
                case 2: return "Código da loja inválido";
                case 3: return "Código de terminal inválido";
                case 6: return "Erro na inicialização do Tcp/Ip";
                case 7: return "Falta de memória";
                case 8: return "Não encontrou a CliSiTef ou ela está com problemas";
                case 9: return "Configuração de servidores SiTef foi excedida";
                case 10: return "Erro de acesso na pasta CliSiTef(possível falta de permissão para escrita)";
                case 11: return "Dados inválidos passados pela automaçãoo";
                case 12: return "Modo seguro não ativo(possível falta de configuração no servidor SiTef do arquivo.cha)";
                case 13: return "Caminho DLL inválido(o caminho completo das bibliotecas está muito grande)";
                case 50001: return "PinPad não encontrado";
                case -40: return "Transação negada pelo SiTef";
                case -1: return "Módulo não inicializado";
                case -2: return "Operação cancelada pelo operador";
                case -3: return "Fornecido um código de função inválido";
                case -4: return "Falta de memória para rodar a função";
                case -5: return "Sem comunicação com o SiTef";
                case -6: return "Operação cancelada pelo usuário";
                case -43: return "Falha no pinpad";
                case -50: return "Transação não segura";
                case -100: return "Erro interno do módulo";

                default: return "Erro não definido";
            }
        }

        /// <summary>
        /// Counts transactions the library still holds as pending for the coupon on today's date.
        /// </summary>
        private int ObtemQuantidadeTransacoesPendentes(string _cupomFiscal)
        {
            var dataFiscal = DateTime.Now.ToString("yyyyMMdd");
            return _tefLibrary.ObtemQuantidadeTransacoesPendentes(dataFiscal, _cupomFiscal);
        }

        /// <summary>
        /// Método que obtem os dados para o preenchimento do CUPOM FISCAL
        /// </summary>
        /// <param name="interatividade"></param>
        private void GetDataTransaction(Proxy_Tef interatividade)
        {
            // Every field is kept in mCampos before its code is read; codes not handled below are
            // only kept.
            mCampos.Add((Proxy_Tef)interatividade.Clone());

            if (interatividade.TipoCampo == 100)
            {
                // Field 100 is padded to four digits and split into group and subgroup, e.g. "301"
                // becomes "3010", group 30 and subgroup 10; the type is set only when both are
                // found.
                string codigoModalidade = interatividade.Mensagem.PadRight(4, '0');

                Proxy_ListagemObjetos subModalida = new Proxy_ModalidadePagamentoGrupo();
                var modalida = subModalida.FindListById(int.Parse(codigoModalidade[..2]));

                Proxy_ListagemObjetos submodalida = new Proxy_ModalidadePagamentoSubGrupo();
                var _submodalida = submodalida.FindListById(int.Parse(codigoModalidade.Substring(2, 2)));

                if (modalida != null && _submodalida != null)
                {
                    mIntPos._011_TipoTransacao = $"{modalida.Nome} - {_submodalida.Nome}";
                }
            }
            else if (interatividade.TipoCampo == 105)
            {
                // Field 105 is read as yyyyMMddHHmmss: the record gets the date as ddMMyyyy and
                // the time as everything after the eighth character, and DataHora is parsed from
                // the same parts.
                mIntPos._022_DataTransacao = interatividade.Mensagem.Substring(6, 2) + interatividade.Mensagem.Substring(4, 2) + interatividade.Mensagem.Substring(0, 4);
                mIntPos._023_HoraTransacao = interatividade.Mensagem[8..];
                mTransacao.DataHora = DateTime.Parse($"{interatividade.Mensagem.Substring(0, 4)}/{interatividade.Mensagem.Substring(4, 2)}/{interatividade.Mensagem.Substring(6, 2)} {interatividade.Mensagem.Substring(8, 2)}:{interatividade.Mensagem.Substring(10, 2)}:{interatividade.Mensagem.Substring(12, 2)}");
            }
            else if (interatividade.TipoCampo == 106)
            {
                // Field 106 sets the card administrator only if none is set yet; fields 107 and
                // 156 overwrite it.
                if (!string.IsNullOrWhiteSpace(interatividade.Mensagem) && string.IsNullOrEmpty(mIntPos._040_NomeAdministradora))
                {
                    var bandeira = ((Proxy_ListagemObjetos)new Proxy_BandeiraPadrao()).FirstOrDefault(interatividade.Mensagem);
                    if (bandeira != null)
                    {
                        mIntPos._040_NomeAdministradora = bandeira.NomeTipoCodigo;
                    }
                }
            }
            else if (interatividade.TipoCampo == 107)
            {
                if (!string.IsNullOrWhiteSpace(interatividade.Mensagem))
                {
                    mIntPos._040_NomeAdministradora = interatividade.Mensagem;
                }
            }
            else if (interatividade.TipoCampo == 108)
            {
                if (!string.IsNullOrWhiteSpace(interatividade.Mensagem))
                {
                    _ = interatividade.Mensagem;
                }
            }
            else if (interatividade.TipoCampo == 121)
            {
                // Customer copy: each line is padded to 42 characters in quotes, a blank line is
                // added, and both break point and line count are set to the total so far, marking
                // where the merchant copy starts.
                mTransacao.ViaCliente = interatividade.Mensagem;
                interatividade.Mensagem.Split(new char[] { '\n', '\r' }).ToList().ForEach(linha => { mIntPos._029_ComprovanteCompleto.Add("\"" + linha.FormatText(42, true, enum_Alignment.AlignmentLeft) + "\""); });
                mIntPos._029_ComprovanteCompleto.Add("\"" + " ".FormatText(42, true, enum_Alignment.AlignmentLeft) + "\"");
                mIntPos._028_001_QuebraLinhaComprovante = mIntPos._029_ComprovanteCompleto.Count;
                mIntPos._028_000_QuantidadeLinhaComprovante = mIntPos._029_ComprovanteCompleto.Count;
                if (!(mIntPos._028_000_QuantidadeLinhaComprovante > 0))
                {
                    mIntPos._028_000_QuantidadeLinhaComprovante += mIntPos._029_ComprovanteCompleto.Count;
                }
            }
            else if (interatividade.TipoCampo == 122)
            {
                // The merchant copy is appended the same way; only the line count is updated, so
                // the break point stays at the end of the customer copy.
                mTransacao.ViaEstabelecimento = interatividade.Mensagem;
                interatividade.Mensagem.Split(new char[] { '\n', '\r' }).ToList().ForEach(linha => { mIntPos._029_ComprovanteCompleto.Add("\"" + linha.FormatText(42, true, enum_Alignment.AlignmentLeft) + "\""); });
                mIntPos._029_ComprovanteCompleto.Add("\"" + " ".FormatText(42, true, enum_Alignment.AlignmentLeft) + "\"");
                mIntPos._028_000_QuantidadeLinhaComprovante = mIntPos._029_ComprovanteCompleto.Count;
                if (!(mIntPos._028_000_QuantidadeLinhaComprovante > 0))
                {
                    mIntPos._028_000_QuantidadeLinhaComprovante += mIntPos._029_ComprovanteCompleto.Count;
                }
            }
            else if (interatividade.TipoCampo == 131)
            {
                // Network name from a lookup by code; nothing changes when the code is unknown.
                var rede = ((Proxy_ListagemObjetos)new Proxy_RedeAutorizadora()).FirstOrDefault(interatividade.Mensagem, "00000");
                if (rede != null)
                {
                    mIntPos._010_NomeRede = rede.Nome;
                }
            }
            else if (interatividade.TipoCampo == 132)
            {
                var administradora = ((Proxy_ListagemObjetos)new Proxy_BandeiraPadrao()).FirstOrDefault(interatividade.Mensagem, "00000");
                if (administradora != null)
                {
                    mIntPos._040_NomeAdministradora = administradora.NomeTipo;
                }
            }
            else if (interatividade.TipoCampo == 134 && string.IsNullOrEmpty(mIntPos._012_NSU))
            {
                // Only the first NSU is kept, from field 134 or 4249, with leading zeros removed,
                // e.g. "000123" becomes "123"; it is also saved to the registry for Criar's
                // reprint message.
                mIntPos._012_NSU = interatividade.Mensagem.TrimStart(char.Parse("0"));
                mTransacao.NSU = mIntPos._012_NSU;
                UltimoNSU_DW_Regedit = mTransacao.NSU;
            }
            else if (interatividade.TipoCampo == 135 && string.IsNullOrEmpty(mIntPos._013_AUT))
            {
                // The authorization code from field 135 or 2620 is kept the first time only, zeros
                // trimmed; Cancelar later passes it as the document.
                mIntPos._013_AUT = interatividade.Mensagem.TrimStart(char.Parse("0"));
                mTransacao.IDTransacao = mIntPos._013_AUT;
            }
            else if (interatividade.TipoCampo == 156)
            {
                mIntPos._040_NomeAdministradora = interatividade.Mensagem;
            }
            else if (interatividade.TipoCampo == 505)
            {
                // Installments come from the caller's answer; 0 is stored as 1, and non-numeric
                // answers are ignored.
                if (!string.IsNullOrWhiteSpace(interatividade.Resposta) && interatividade.Resposta.IsNumeric())
                {
                    mIntPos._018_QuantidadeParcelas = int.Parse(interatividade.Resposta);
                    if (mIntPos._018_QuantidadeParcelas == 0)
                    {
                        mIntPos._018_QuantidadeParcelas = mIntPos._018_QuantidadeParcelas + 1;
                    }
                }
            }
            else if (interatividade.TipoCampo == 545)
            {
                if (!string.IsNullOrWhiteSpace(interatividade.Mensagem))
                {
                    // Field 545 sets the transaction type from the wallet payment-type lookup; a
                    // non-numeric code makes int.Parse throw.
                    var modalida = ((Proxy_ListagemObjetos)new Proxy_CarteiraDigitalTipoPagamento()).FindListById(int.Parse(interatividade.Mensagem));
                    if (modalida != null)
                    {
                        mIntPos._011_TipoTransacao = modalida.Nome;
                    }
                }
            }
            else if (interatividade.TipoCampo == 546)
            {
                if (!string.IsNullOrWhiteSpace(interatividade.Mensagem))
                {
                    var submodalida = ((Proxy_ListagemObjetos)new Proxy_CarteiraDigitalTipoVoucher()).FindListById(int.Parse(interatividade.Mensagem));
                    if (submodalida != null)
                    {
                        // Field 546 sets the voucher name alone or appends it to a type already
                        // set, e.g. "Type - Voucher".
                        if (string.IsNullOrEmpty(mIntPos._011_TipoTransacao))
                        {
                            mIntPos._011_TipoTransacao = submodalida.Nome;
                        }
                        else if (!string.IsNullOrEmpty(mIntPos._011_TipoTransacao))
                        {
                            mIntPos._011_TipoTransacao = $"{mIntPos._011_TipoTransacao} - {submodalida.Nome}";
                        }
                    }
                }
            }
            else if (new long[] { 145, 601 }.Contains(interatividade.TipoCampo))
            {
                // Fields 145 and 601 overwrite the total and the log's net value.
                mIntPos._003_ValorTotal = interatividade.Mensagem.ToDecimal();
                mTransacao.ValorLiquido = (decimal)mIntPos._003_ValorTotal;
            }
            else if (interatividade.TipoCampo == 2620 && string.IsNullOrEmpty(mIntPos._013_AUT))
            {
                mIntPos._013_AUT = interatividade.Mensagem.TrimStart(char.Parse("0"));
                mTransacao.IDTransacao = mIntPos._013_AUT;
            }
            else if (interatividade.TipoCampo == 4058)
            {
                // The discount arrives in cents: "1250" gives 12.50, and net becomes total minus
                // discount, e.g. 100.00 − 12.50 = 87.50.
                mIntPos._709_ValorDesconto = decimal.Parse(interatividade.Mensagem) / 100;
                mTransacao.ValorLiquido = mIntPos._003_ValorTotal.GetValueOrDefault() - mIntPos._709_ValorDesconto.GetValueOrDefault();
            }
            else if (interatividade.TipoCampo == 4249 && string.IsNullOrEmpty(mIntPos._012_NSU))
            {
                mIntPos._012_NSU = interatividade.Mensagem.TrimStart(char.Parse("0"));
                mTransacao.NSU = mIntPos._012_NSU;
                UltimoNSU_DW_Regedit = mTransacao.NSU;
            }
        }
        #endregion

        #region *** Verificação Inicial ***
        /// <summary>
        /// Returns 0 when verification is off or a pinpad answers (then rewriting its permanent
        /// message), and 50001 when verification is on and none answers.
        /// </summary>
        private int VerificarEscreverMsgPinPad()
        {
            int retorno = 0;
            if (mSettings.Config_DigitalWallet_Tef_IsPinpadVerificar)
            {
                if (_tefLibrary.VerificaPresencaPinPad() > 0)
                    _tefLibrary.EscreveMensagemPermanentePinPad(mSettings.Config_DigitalWallet_Tef_Mensagem);
                else
                    retorno = 50001;
            }
            return retorno;
        }
        /// <summary>
        /// Returns the raw presence result; CapturaDocumento treats only 1 as present.
        /// </summary>
        private int VerificarPinpad()
        {
            return _tefLibrary.VerificaPresencaPinPad();
        }
        #endregion

        /// <summary>
        /// Adds one receipt line in the same 42-wide quoted form used for the receipt copies.
        /// </summary>
        private void AdicionarLinhaComprovante(string linha)
        {
            mIntPos._029_ComprovanteCompleto.Add("\"" + linha.FormatText(42, true, enum_Alignment.AlignmentLeft) + "\"");
        }

        /// <summary>
        /// Produces the same line format as AdicionarLinhaComprovante.
        /// </summary>
        private void AdicionarLinhaComprovanteVia(string linha)
        {
            mIntPos._029_ComprovanteCompleto.Add("\"" + linha.FormatText(42, true, enum_Alignment.AlignmentLeft) + "\"");
        }
        #endregion
    }
}
