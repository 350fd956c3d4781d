/*
 * Drives a WPF screen that runs one TEF card transaction described by an IntPos file, moving
 * between waiting, asking for input and finishing. The constructor builds the TransacaoGerada
 * record, may queue a CPF capture in TefCapturas, and calls RefreshView. RefreshView shows one
 * panel for the current capture or Tef step, then picks the next move: wait for a command, call
 * ExecuteFunction, call ExecuteProgress, or finish through ShowMessageUser. ExecuteFunction and
 * ExecuteProgress run after a delay on a Task continuation, store the acquirer's answer in Tef or
 * TefCapturaAtual, and call RefreshView again. That loop continues until a step needs input or
 * reports an end; the commands write the user's answer, clear StopInput and restart the loop.
 * ShowMessageUser writes the result into the acquirer's IntPos fields, saves the transaction and
 * sends HandlingClose.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using FenteDex.DigitalWalletClient.Communication;
using FenteDex.Framework.CommonsBase.Commons;
using FenteDex.Framework.CommonsBase.Commons.Extensions;
using FenteDex.Framework.DigitalWallet;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.Infra.Enums.Intpos;
using FenteDex.Framework.Infra.Mensagens;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;
#endregion
namespace FenteDex.Services.View.Dw
{
    /// <summary>
    /// The panel visibility flags, entry fields, strError and the commandEscolha* fields used here
    /// are not declared in this class, so they come from _vm_baseTef.
    /// </summary>
    public class vm_Transacoes_Tef : _vm_baseTef
    {
        private RelayCommand<object> commandPrintQrCode;
        public ICommand PrintQrCode
        {
            get
            {
                // The command is created on the first read of the property and the same instance
                // is returned afterwards; the same pattern is used by every command below.
                return commandPrintQrCode ?? (commandPrintQrCode = new RelayCommand<object>(param =>
                {
                    _PrintQrCode();
                }));
            }
        }

        private RelayCommand<object> commandCancelarTransacao;
        public ICommand CancelarTransacao
        {
            get
            {
                // Bound to the cancel button, whose visibility RefreshView controls through
                // uc_Cancel.
                return commandCancelarTransacao ?? (commandCancelarTransacao = new RelayCommand<object>(param =>
                {
                    _CancelarTransacao();
                }));
            }
        }

        private RelayCommand<object> commandVoltarTransacao;
        public ICommand VoltarTransacao
        {
            get
            {
                // Asks the acquirer to go back one step, through _VoltarTransacao.
                return commandVoltarTransacao ?? (commandVoltarTransacao = new RelayCommand<object>(param =>
                {
                    _VoltarTransacao();
                }));
            }
        }

        private RelayCommand<object> commandSimulaPagamento;
        public ICommand SimulaPagamento
        {
            get
            {
                return commandSimulaPagamento ?? (commandSimulaPagamento = new RelayCommand<object>(param =>
                {
                    _SimulaPagamento();
                }));
            }
        }

        private RelayCommand<object> commandConfirma;
        public ICommand Confirma
        {
            get
            {
                // CanValidate is the can-execute check, so this command stays disabled while the
                // visible input panel has no acceptable value. It calls _Confirma with an empty
                // choice, which _Confirma treats as a negative answer on a yes/no step.
                return commandConfirma ?? (commandConfirma = new RelayCommand<object>(param =>
                {
                    _Confirma();
                }, param => CanValidate));
            }
        }

        /// <summary>
        /// "Sim" becomes "SIM" after ToUpper in _Confirma and counts as an affirmative answer.
        /// </summary>
        public ICommand EscolhaSim
        {
            get
            {
                return commandEscolhaSim ?? (commandEscolhaSim = new RelayCommand<object>(param =>
                {
                    _Confirma("Sim");
                }));
            }
        }

        /// <summary>
        /// "Nao" is not in the affirmative list in _Confirma, so it takes the refusal path: the
        /// capture is asked again, or Tef.Interromper is set.
        /// </summary>
        public ICommand EscolhaNao
        {
            get
            {
                return commandEscolhaNao ?? (commandEscolhaNao = new RelayCommand<object>(param =>
                {
                    _Confirma("Nao");
                }));
            }
        }

        /// <summary>
        /// "Ok" is treated exactly like "Sim" in _Confirma.
        /// </summary>
        public ICommand EscolhaOk
        {
            get
            {
                return commandEscolhaOk ?? (commandEscolhaOk = new RelayCommand<object>(param =>
                {
                    _Confirma("Ok");
                }));
            }
        }

        #region "Enumerators"

        /// <summary>
        /// Selects which panel RefreshView makes visible. InputString is the first member and so
        /// has the value 0, which RefreshView relies on when it compares the converted value with
        /// 0.
        /// </summary>
        private enum enum_DW_SExpress_Window
        {
            InputString,
            InputNumeric,
            Menu,
            QrCode,
            Wait,
            MessageBoxYesOrNo,
            MessageBoxOk
        }

        #endregion

        #region Construtores
        public BaseTef Base { get; set; }

        /// <summary>
        /// If the database test fails, only strError is set and the constructor returns. In that
        /// case Base, IntPos and TransacaoGerada stay null and no refresh loop starts, so a
        /// non-empty strError marks a screen that must not run.
        /// </summary>
        public vm_Transacoes_Tef(IntPos_File intpos, bool IsAdm)
        {
            strError = string.Empty;
            if (!Software.TestConnection())
            {
                strError = "Não há conexão com Banco de Dados.\n Favor configurar e tentar novamente!";
                return;
            }

            _IsAdm = IsAdm;
            IntPos = intpos;

            Base = Software.GetBaseTef();

            TransacaoGerada = new Proxy_Transacoes
            {
                eTef = (enum_DW_Tef)IntPos._000_002_Operadora.Value,
                Documento = IntPos._001_Identificacao,
                ProgressoId = IntPos?._000_004_Tef_funcao,
            };

            // The amount is copied only when present and above zero. A null or 0 total leaves
            // ValorLiquido at its default, and strValor is then not filled below.
            if (IntPos._003_ValorTotal.HasValue)
            {
                if (IntPos._003_ValorTotal > 0)
                {
                    TransacaoGerada.ValorLiquido = IntPos._003_ValorTotal.Value;
                }
            }

            //Icone  
            ImgTef = enumerators.GetImage(TransacaoGerada.eTef).ToBitmap();
            OnPropertyChanged("ImgTef");

            ImgIntegradora = enumerators.GetImage(enum_DW_Integradora.Positivo).ToBitmap();
            OnPropertyChanged("ImgIntegradora");

            IsFinalizarOperacao = false;

            if (TransacaoGerada.ValorLiquido > 0)
                strValor = $"R$ {TransacaoGerada.ValorLiquido.FormatValue()}";
            OnPropertyChanged("strValor");

            // The acquirer is refreshed for this transaction before the view data is loaded, and
            // Base.Adquirente is used later by the cancel and finish paths.
            Base.RefreshAdquirente(TransacaoGerada, false);

            View_GetData_Tef(Base, TransacaoGerada, TransacaoGerada.eTef);

            // When the setting is on, a CPF capture is queued ahead of the TEF operation. Its
            // Input_Wait type makes the first RefreshView show the PINPAD prompt and call
            // ExecuteFunction, which performs the capture before any payment call.
            if (SettingFileView.Config_DigitalWallet_Tef_IsCapturarCPF)
            {
                TefCapturas.Add(new Proxy_Tef_Captura()
                {
                    DataType = enum_DW_DataTypeEnum.Input_Wait,
                    MilisecondsMessage = 1000,
                    DataCaptura = enum_DW_Tef_Capturas.Cpf,
                    Request = "011111DIGITAR CPF                     CONFIRME O CPF  |xxx.xxx.xxx-xx  ",
                });
            }

            // With false and no capture queued, Tef is still null. Every Tef? check then yields
            // null, RespostaCode falls back to 10000, and the final else calls ExecuteFunction to
            // start the operation.
            RefreshView(false);
        }
        #endregion

        #region Propriedades
        /// <summary>
        /// Queue of pending document captures, handled from first to last. Removing the current
        /// entry advances to the next one, and while the list is non-empty RefreshView handles
        /// captures instead of Tef steps.
        /// </summary>
        public List<Proxy_Tef_Captura> TefCapturas { get; set; } = new List<Proxy_Tef_Captura>();
        public bool _IsAdm { get; set; }
        public bool IsFinalizarOperacao { get; set; }
        /// <summary>
        /// Passed to every Base call; ShowMessageUser sets its final eStatus and saves it.
        /// </summary>
        public Proxy_Transacoes TransacaoGerada { get; set; }
        /// <summary>
        /// Current acquirer step, replaced by the return value of every Base.Criar, Cancelar,
        /// Administrativo, Consulta or Progresso call. It stays null until ExecuteFunction first
        /// runs.
        /// </summary>
        public Proxy_Tef Tef { get; set; }
        /// <summary>
        /// Capture being handled now; RefreshView takes it from TefCapturas when it is null and the
        /// list has entries.
        /// </summary>
        public Proxy_Tef_Captura TefCapturaAtual { get; set; }
        public Framework.Infra.DataContracts.IntPos_File IntPos { get; set; }
        #endregion

        #region Métodos

        /// <summary>
        /// Checks only the panel that is visible. String input needs non-empty text, numeric input
        /// needs a value of 0 or more, and a menu needs a selection (index 0 or more). Message
        /// boxes, wait and QR code panels always return true, and any exception returns false.
        /// </summary>
        bool CanValidate
        {
            get
            {
                try
                {
                    if (uc_InputString == Visibility.Visible)
                    {
                        if (string.IsNullOrEmpty(textoEntrada))
                        {
                            return false;
                        }
                    }
                    else if (uc_InputNumeric == Visibility.Visible)
                    {
                        if (valorEntrada < 0)
                        {
                            return false;
                        }
                    }
                    else if (uc_Menu == Visibility.Visible)
                    {
                        if (itemEntradaSelecionado < 0)
                        {
                            return false;
                        }
                    }

                    return true;
                }
                catch (InvalidOperationException ex)
                {
                    strError = ex.Message;
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Clearing StopInput and setting Voltar before ExecuteProgress lets the next Progresso
        /// call carry the back request, and lets the following RefreshView keep the loop going.
        /// </summary>
        void _VoltarTransacao()
        {
            try
            {
                Tef.StopInput = false;
                Tef.Voltar = true;
                ExecuteProgress();
            }
            catch (DwException ex)
            {
                Utility_Events.SavePathLogs(ex.Message, string.Empty, enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error, "_VoltarTransacao");
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs(ex.FullMessage(), string.Empty, enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error, "_VoltarTransacao");
            }
        }

        void _CancelarTransacao()
        {
            try
            {
                // Before the first acquirer answer there is no step to interrupt, so the
                // transaction is finished at once as cancelled.
                if (Tef == null)
                {
                    ShowMessageUser(enum_DW_ProcessoLog.Cancelar);
                    return;
                }

                // In the card-reading wait, which is the only state where RefreshView shows the
                // cancel button, only the acquirer's InterromperLoop flag is raised. The poll that
                // is already running is left to notice it, and no new ExecuteProgress is started.
                if (Tef.TipoCampo == uint.MaxValue)
                {
                    if (Tef.StopInput == false)
                    {
                        Base.Adquirente.InterromperLoop = true;
                        return;
                    }
                }

                // In every other state the step is marked interrupted and polled once more, so the
                // acquirer returns the cancellation result that RefreshView then finishes.
                Tef.StopInput = false;
                Tef.Interromper = true;
                Tef.QrCodePinpad = false;
                ExecuteProgress();
            }
            catch (DwException ex)
            {
                Utility_Events.SavePathLogs(ex.Message, string.Empty, enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error, "_CancelarTransacao");
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs(ex.FullMessage(), string.Empty, enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error, "_CancelarTransacao");
            }
        }

        void _PrintQrCode()
        {
            try
            {
                // Prints the last QR payload shown, passing false as the third argument;
                // RefreshView passes true for the print it makes when a new payload first appears.
                Software.ComprovanteQrCode_Tef(strQrCode.ToString(), TransacaoGerada.ValorLiquido, false);
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs(ex.FullMessage(), string.Empty, enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error, "_PrintQrCode");
            }
        }

        void _SimulaPagamento()
        {
        }

        /// <summary>
        /// A pending capture takes priority: only when TefCapturaAtual is null does the answer go
        /// to the Tef step. The comparison uses ToUpper, so "Sim" and "Ok" match while "Nao" and
        /// the empty default do not.
        /// </summary>
        void _Confirma(string escolhaMsgBox = "")
        {
            try
            {
                // Tratamento da Captura de informações
                if (TefCapturaAtual != null)
                {
                    if (TefCapturaAtual.DataType == enum_DW_DataTypeEnum.Input_Confirma)
                    {
                        // On yes, a CPF or CNPJ answer is stored as the document, the capture is
                        // removed and the next one becomes current. On any other choice, the
                        // capture goes back to Input_Wait with StopInput cleared, so the next
                        // ExecuteFunction asks for it again.
                        if (new string[] { "SIM", "OK" }.Contains(escolhaMsgBox.ToUpper()))
                        {
                            if (new[] { enum_DW_Tef_Capturas.Cpf, enum_DW_Tef_Capturas.Cnpj }.Contains(TefCapturaAtual.DataCaptura))
                            {
                                IntPos._007_DocumentoPessoa = TefCapturaAtual.Resposta;
                            }

                            TefCapturas.Remove(TefCapturaAtual);
                            TefCapturaAtual = TefCapturas?.FirstOrDefault();
                        }
                        else
                        {
                            TefCapturaAtual.StopInput = false;
                            TefCapturaAtual.DataType = enum_DW_DataTypeEnum.Input_Wait;
                        }
                    }

                    // RefreshView with false keeps the cancel button hidden and chooses the next
                    // step; the Tef step itself is not touched on this path.
                    RefreshView(false);
                    return;
                }

                if (Tef.DataType == enum_DW_DataTypeEnum.Input_Confirma)
                {
                    // On a yes/no step, yes answers "0" and anything else sets Interromper.
                    if (new string[] { "SIM", "OK" }.Contains(escolhaMsgBox.ToUpper()))
                    {
                        Tef.Resposta = "0";
                    }
                    else
                    {
                        Tef.Interromper = true;
                    }

                    // Tratamento de CAPTURA
                    if (Tef.TipoCampo == 5013)
                    {
                        if (Tef.Resposta == "1")
                        {
                            Tef.Interromper = false;
                        }
                        Base.Adquirente.InterromperLoop = Tef.Resposta == "0";
                    }
                }
                else if (Tef.DataType == enum_DW_DataTypeEnum.Message && Tef.Interromper == true && !string.IsNullOrEmpty(Tef.Mensagem))
                {
                    // An interrupted message step with text sends its own message back as the
                    // answer; a plain message step below is acknowledged with "0" and marked
                    // interrupted.
                    Tef.Resposta = Tef.Mensagem;
                }
                else if (Tef.DataType == enum_DW_DataTypeEnum.Message)
                {
                    Tef.Interromper = true;
                    Tef.Resposta = "0";
                }
                else if (Tef.DataType == enum_DW_DataTypeEnum.Input_Menu)
                {
                    // Menu answers are 1-based: the first item (index 0) is sent as "1".
                    Tef.Resposta = (itemEntradaSelecionado + 1).ToString();
                }
                else if (Tef.DataType == enum_DW_DataTypeEnum.Input_String)
                {
                    Tef.Resposta = textoEntrada;
                }
                else if (Tef.DataType == enum_DW_DataTypeEnum.Input_Numeric)
                {
                    // The decimal is formatted with two decimals in the current culture, e.g. 12.5
                    // becomes "12.50" or "12,50".
                    Tef.Resposta = valorEntrada.ToString("N2");
                }

                // An empty answer, such as blank text on a string step, shows a notification and
                // leaves the panel as it is, without polling.
                if (string.IsNullOrEmpty(Tef.Resposta))
                {
                    Messenger.Default.Send(new GalaSoft.MvvmLight.Messaging.NotificationMessage("Favor entrar com algum Valor!"), this);
                    return;
                }

                // Input panels are hidden before polling and stay hidden until the next
                // RefreshView picks a panel for the new step.
                uc_InputString = Visibility.Collapsed;
                uc_InputNumeric = Visibility.Collapsed;
                uc_Menu = Visibility.Collapsed;
                uc_MessageBox = Visibility.Collapsed;

                OnPropertyChanged("uc_Menu");
                OnPropertyChanged("uc_InputString");
                OnPropertyChanged("uc_InputNumeric");
                OnPropertyChanged("uc_MessageBox");
                // StopInput must be cleared first, or the RefreshView after Progresso would stop
                // and wait for a command again.
                Tef.StopInput = false;
                ExecuteProgress();
            }
            catch (DwException ex)
            {
                // A DwException shows its Caption in strError and is logged.
                // InvalidOperationException only sets strError, and any other exception only
                // resets eOperadora to nenhum.
                strError = ex.Caption;
                Utility_Events.SavePathLogs(ex.Message, string.Empty, enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error, "_Confirma");
            }
            catch (InvalidOperationException ex)
            {
                strError = ex.Message;
            }
            catch
            {
                TransacaoGerada.eOperadora = enum_DW_Operadoras.nenhum;
            }
        }

        void ExecuteFunction()
        {
            // Runs one second later on a Task continuation, not on the calling thread. Any
            // exception is logged and the transaction is finished as cancelled.
            Task.Delay(TimeSpan.FromSeconds(1)).ContinueWith(obj =>
            {
              try
              {
                // Tratamento da Captura de informações
                if (TefCapturaAtual != null)
                {
                    // The capture returned by CapturaDocumento replaces the current one. A numeric
                    // CPF or CNPJ that fails its check becomes a Message step, and a numeric
                    // answer of any other capture type is stored as the document straight away.
                    TefCapturaAtual = Base.CapturaDocumento(TransacaoGerada, IntPos, TefCapturaAtual);
                    if (TefCapturaAtual.Resposta.IsNumeric())
                    {
                        if (TefCapturaAtual.DataCaptura == enum_DW_Tef_Capturas.Cpf)
                        {
                            if (!TefCapturaAtual.Resposta.IsCPF())
                            {
                                TefCapturaAtual.DataType = enum_DW_DataTypeEnum.Message;
                            }
                        }
                        else if (TefCapturaAtual.DataCaptura == enum_DW_Tef_Capturas.Cnpj)
                        {
                            if (!TefCapturaAtual.Resposta.IsCNPJ())
                            {
                                TefCapturaAtual.DataType = enum_DW_DataTypeEnum.Message;
                            }
                        }
                        else
                        {
                            IntPos._007_DocumentoPessoa = TefCapturaAtual.Resposta;
                        }

                        if (TefCapturaAtual.DataType == enum_DW_DataTypeEnum.Message)
                        {
                            // For example, a CPF that fails IsCPF leaves "CPF invalido!" in
                            // Resposta, and RefreshView shows it as the wait label.
                            TefCapturaAtual.Resposta = TefCapturaAtual.DataCaptura.ToString().ToUpper() + " invalido!";
                        }
                    }
                }
                else if (IntPos._000_Header == enum_intpos_types.Pagamento)
                {
                    Tef = Base.Criar(TransacaoGerada, IntPos);
                }
                else if (new[] { enum_intpos_types.Desfazimento, enum_intpos_types.Desfazimento_prox_pagamento }.Contains(IntPos._000_Header))
                {
                    Tef = Base.Cancelar(TransacaoGerada, IntPos);
                }
                else if (IntPos._000_Header == enum_intpos_types.administrativo)
                {
                    Tef = Base.Administrativo(TransacaoGerada, IntPos);
                }
                else
                {
                    Tef = Base.Consulta(TransacaoGerada, IntPos);
                }

                // Renders the new step and picks the next one, which continues the RefreshView
                // loop.
                RefreshView(true);
              }
              catch (Exception ex)
              {
                  Utility_Events.SavePathLogs(ex.Message, string.Empty, enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error, "ExecuteFunction");
                  ShowMessageUser(enum_DW_ProcessoLog.Cancelar);
              }
            });
        }

        void ExecuteProgress()
        {
            // Waits Tef.MilisecondsMessage before asking the acquirer for progress, so the message
            // from the current step stays on screen for that time.
            Task.Delay(TimeSpan.FromMilliseconds(Tef.MilisecondsMessage)).ContinueWith(obj =>
            {
                try
                {
                    Tef = Base.Progresso(TransacaoGerada, Tef);
                    RefreshView(true);
                }
                catch (Exception ex)
                {
                    Utility_Events.SavePathLogs(ex.Message, string.Empty, enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error, "ExecuteProgress");
                    ShowMessageUser(enum_DW_ProcessoLog.Cancelar);
                }
            });
        }

        /// <summary>
        /// Resets every entry field, selects one panel from the current capture or Tef step, raises
        /// change notifications, and then decides the next step. IsInicializado false hides the
        /// cancel button and skips the Tef branch.
        /// </summary>
        void RefreshView(bool IsInicializado = true)
        {
            // Reads Tef.Mensagem directly and, ignoring case, matches the two card-reader and
            // PINPAD QR prompts during which cancelling is offered.
            bool IsReadBufferText_ToButonCancel(string value)
            {
                return (Tef.Mensagem.ToUpper().Contains("APROXIME, INSIRA OU PASSE O CARTAO NA LEITORA") ||
                        Tef.Mensagem.ToUpper().Contains("SOLICITE A LEITURA DO QR CODE NO PINPAD"));
            }

            try
            {
                bool IsRepeatedRefresh = false;
                enum_DW_SExpress_Window enumExpressWindow = enum_DW_SExpress_Window.Wait;

                maskEntrada = string.Empty;
                labelEntrada = string.Empty;
                labelWait = string.Empty;
                // A text entry starts with the step's DefaultValue, or empty when there is none.
                textoEntrada = Tef?.DefaultValue ?? string.Empty;
                valorEntrada = 0;
                IsFocu = false;
                IsCurrencySimbolEntrada = true;

                // -1 means no menu item is chosen, which keeps CanValidate false until the user
                // selects one.
                itemEntradaSelecionado = -1;
                uc_MsgBox_YesOrNo = Visibility.Collapsed;
                uc_MsgBox_Ok = Visibility.Collapsed;

                // When IsInicializado is true the current visibility is kept, so a cancel button
                // shown during a card-reading wait stays visible across polls.
                uc_Cancel = (IsInicializado ? uc_Cancel : Visibility.Collapsed);

                itensEntrada = new List<string>();
                maxLengthEntrada = 0;

                if (TefCapturas.Any()) // se existir algum ponto de captura devera ser informado na tela de progresso para voltar na transacao
                {
                    if (TefCapturaAtual == null)
                    {
                        TefCapturaAtual = TefCapturas.FirstOrDefault();
                    }

                    // While the capture is waiting, the label names the document, e.g. "Digite o
                    // CPF no PINPAD...". The next-step chain then reaches ExecuteFunction because
                    // TefCapturaAtual is set.
                    if (TefCapturaAtual.DataType == enum_DW_DataTypeEnum.Input_Wait)
                    {
                        labelWait = "Digite o " + TefCapturaAtual.DataCaptura.ToString().ToUpper() + " no PINPAD...";
                        enumExpressWindow = enum_DW_SExpress_Window.Wait;
                        IsRepeatedRefresh = false;
                    }
                    else if (TefCapturaAtual.DataType == enum_DW_DataTypeEnum.Message)
                    {
                        // Shows the validation message; the capture is then run again through
                        // ExecuteFunction unless its StopInput or Interromper is set.
                        labelWait = TefCapturaAtual.Resposta;
                        enumExpressWindow = enum_DW_SExpress_Window.Wait;
                        IsRepeatedRefresh = false;
                    }
                    else if (TefCapturaAtual.DataType == enum_DW_DataTypeEnum.Input_Confirma)
                    {
                        // A non-numeric answer counts as a cancelled capture: it is dropped and
                        // the next capture, if any, becomes current. With none left,
                        // TefCapturaAtual becomes null, and the next-step chain starts the TEF
                        // operation.
                        if (!TefCapturaAtual.Resposta.IsNumeric())
                        {
                            labelWait = "Captura " + TefCapturaAtual.DataCaptura.ToString().ToUpper() + " Cancelada...";
                            enumExpressWindow = enum_DW_SExpress_Window.Wait;
                            IsRepeatedRefresh = false;

                            TefCapturas.Remove(TefCapturaAtual);
                            TefCapturaAtual = TefCapturas.FirstOrDefault();
                        }
                        else
                        {
                            // A numeric answer is shown for confirmation, e.g. "CPF informado
                            // <answer>. Confirma?". StopInput stops the loop until EscolhaSim or
                            // EscolhaNao is used.
                            enumExpressWindow = enum_DW_SExpress_Window.MessageBoxYesOrNo;
                            uc_MsgBox_YesOrNo = Visibility.Visible;
                            labelEntrada = TefCapturaAtual.DataCaptura.ToString().ToUpper() + " informado " + TefCapturaAtual.Resposta + ". Confirma?";
                            TefCapturaAtual.StopInput = true;
                            IsFocu = true;
                        }
                    }
                }
                else // vai para operações TEF!
                {
                    // From the constructor, or after a capture is confirmed, IsInicializado is
                    // false, so no Tef panel is chosen here and the wait panel is shown.
                    if (IsInicializado == true)
                    {
                        // The cancel button is hidden for every step type except
                        // Input_WaitReadBuffer.
                        if (Tef.DataType != enum_DW_DataTypeEnum.Input_WaitReadBuffer)
                        {
                            uc_Cancel = Visibility.Collapsed;
                        }

                        if (Tef.DataType == enum_DW_DataTypeEnum.Input_Wait)
                        {
                            enumExpressWindow = enum_DW_SExpress_Window.Wait;
                            labelWait = Tef.Mensagem + "...";
                            IsRepeatedRefresh = true;
                        }
                        else if (Tef.DataType == enum_DW_DataTypeEnum.Input_WaitReadBuffer)
                        {
                            // Only turned on, never off, within a read-buffer wait, and only for
                            // TipoCampo uint.MaxValue with one of the two reader prompts.
                            if (uc_Cancel == Visibility.Collapsed)
                            {
                                uc_Cancel = (Tef.TipoCampo == uint.MaxValue && IsReadBufferText_ToButonCancel(Tef.Mensagem) == true ? Visibility.Visible : Visibility.Collapsed);
                            }

                            enumExpressWindow = enum_DW_SExpress_Window.Wait;
                            labelWait = Tef.Mensagem + "...";
                            IsRepeatedRefresh = true;
                        }
                        else if (Tef.DataType == enum_DW_DataTypeEnum.Message)
                        {
                            // Both message box kinds set StopInput, so the loop stops until
                            // _Confirma or cancel is used.
                            enumExpressWindow = enum_DW_SExpress_Window.MessageBoxOk;
                            uc_MsgBox_Ok = Visibility.Visible;
                            labelEntrada = Tef.Mensagem;
                            Tef.StopInput = true;
                            IsFocu = true;
                        }
                        else if (Tef.DataType == enum_DW_DataTypeEnum.Input_Confirma)
                        {
                            enumExpressWindow = enum_DW_SExpress_Window.MessageBoxYesOrNo;
                            uc_MsgBox_YesOrNo = Visibility.Visible;
                            labelEntrada = Tef.Mensagem;
                            Tef.StopInput = true;
                            IsFocu = true;
                        }
                        else if (Tef.DataType == enum_DW_DataTypeEnum.Input_QrCode)
                        {
                            // A QR code is drawn only for field 584 with a non-blank message,
                            // which is used as the payload at size 300. The receipt is printed
                            // once for each distinct payload, and polling continues so the payment
                            // result still arrives.
                            if (new long[] { 584 }.Contains(Tef.TipoCampo) && !string.IsNullOrWhiteSpace(Tef.Mensagem))
                            {
                                enumExpressWindow = enum_DW_SExpress_Window.QrCode;
                                labelEntrada = Tef.Titulo;
                                textoEntrada = Tef.Mensagem;
                                var img = textoEntrada.ToQrCodeImg(300);
                                var IsNovoQrCode = !string.Equals(strQrCode?.ToString(), textoEntrada);
                                strQrCode = textoEntrada;
                                OnPropertyChanged("strQrCode");
                                imgQrCode = img;
                                OnPropertyChanged("imgQrCode");
                                if (IsNovoQrCode)
                                    Software.ComprovanteQrCode_Tef(strQrCode.ToString(), TransacaoGerada.ValorLiquido, true);
                                IsRepeatedRefresh = true;
                            }
                        }
                        else if (Tef.DataType == enum_DW_DataTypeEnum.Input_Menu)
                        {
                            enumExpressWindow = enum_DW_SExpress_Window.Menu;
                            labelEntrada = Tef.Titulo;
                            // Blank menu entries are removed before they are shown.
                            itensEntrada = Tef.ItensMenu.Where(a => !string.IsNullOrEmpty(a)).ToList();
                            Tef.StopInput = true;
                            IsFocu = true;
                        }
                        else if (Tef.DataType == enum_DW_DataTypeEnum.Input_String)
                        {
                            // Field 500 is not shown to the user; polling continues without an
                            // answer.
                            if (!new long[] { 500 }.Contains(Tef.TipoCampo)) // REMOVE A DATA DO FIM DA OPERACAO!
                            {
                                enumExpressWindow = enum_DW_SExpress_Window.InputString;
                                labelEntrada = Tef.Titulo;
                                maxLengthEntrada = Tef.TamanhoMaximo;
                                maskEntrada = string.Empty;
                                Tef.StopInput = true;
                                IsFocu = true;
                            }
                            else
                            {
                                IsRepeatedRefresh = true;
                            }
                        }
                        else if (Tef.DataType == enum_DW_DataTypeEnum.Input_Numeric)
                        {
                            if (new long[] { 504 }.Contains(Tef.TipoCampo)) // REMOVE A ULTIMA INFORMACAO DA OPERACAO
                            {
                                // Field 504 is answered with zero formatted as "N2" ("0.00" or
                                // "0,00" by culture) and polling continues.
                                Tef.Resposta = "0".ToDecimal().ToString("N2");
                                IsRepeatedRefresh = true;
                            }
                            else if (new long[] { 0, 130, 146 }.Contains(Tef.TipoCampo) ||
                                (new long[] { uint.MaxValue }.Contains(Tef.TipoCampo) && Tef.TamanhoMinimo > 0 && Tef.TamanhoMaximo > 0 && Tef.Proximo == 34))
                            {
                                enumExpressWindow = enum_DW_SExpress_Window.InputNumeric;
                                labelEntrada = Tef.Titulo;
                                maxLengthEntrada = Tef.TamanhoMaximo;
                                valorEntrada = 0.00m;
                                maskEntrada = "c6.2";
                                IsCurrencySimbolEntrada = (!new long[] { uint.MaxValue }.Contains(Tef.TipoCampo));
                                Tef.StopInput = true;
                                IsFocu = true;
                            }
                            else
                            {
                                // Any other numeric field is skipped and polled again.
                                IsRepeatedRefresh = true;
                            }
                        }
                    }
                }

                // Only the panel picked in enumExpressWindow becomes visible. Both message box
                // kinds share uc_MessageBox, and uc_MsgBox_YesOrNo or uc_MsgBox_Ok choose its
                // buttons.
                uc_Wait = enumExpressWindow == enum_DW_SExpress_Window.Wait ? Visibility.Visible : Visibility.Collapsed;
                // The value 0 is InputString, the first member of enum_DW_SExpress_Window.
                uc_InputString = Convert.ToInt32(enumExpressWindow) == 0 ? Visibility.Visible : Visibility.Collapsed;
                uc_InputNumeric = enumExpressWindow == enum_DW_SExpress_Window.InputNumeric ? Visibility.Visible : Visibility.Collapsed;
                uc_MessageBox = ((enumExpressWindow == enum_DW_SExpress_Window.MessageBoxYesOrNo) || (enumExpressWindow == enum_DW_SExpress_Window.MessageBoxOk) ? Visibility.Visible : Visibility.Collapsed);
                uc_Menu = enumExpressWindow == enum_DW_SExpress_Window.Menu ? Visibility.Visible : Visibility.Collapsed;
                uc_QrCode = enumExpressWindow == enum_DW_SExpress_Window.QrCode ? Visibility.Visible : Visibility.Collapsed;

                // Notifications are raised only after every field is set, so the bound view reads
                // a consistent step.
                OnPropertyChanged("uc_Cancel");
                OnPropertyChanged("maskEntrada");
                OnPropertyChanged("IsFocu");
                OnPropertyChanged("labelEntrada");
                OnPropertyChanged("labelWait");
                OnPropertyChanged("maxLengthEntrada");
                OnPropertyChanged("textoEntrada");
                OnPropertyChanged("itensEntrada");
                OnPropertyChanged("IsCurrencySimbolEntrada");
                OnPropertyChanged("valorEntrada");
                OnPropertyChanged("itemEntradaSelecionado");
                OnPropertyChanged("uc_Menu");
                OnPropertyChanged("uc_InputString");
                OnPropertyChanged("uc_InputNumeric");
                OnPropertyChanged("uc_MessageBox");
                OnPropertyChanged("uc_Wait");
                OnPropertyChanged("uc_QrCode");
                OnPropertyChanged("uc_MsgBox_YesOrNo");
                OnPropertyChanged("uc_MsgBox_Ok");

                // The order decides the outcome: a pending input waits, then a capture is either
                // interrupted or run, then polling goes on. After those, RespostaCode 0 means
                // success, while Interromper or any code other than 10000 means cancellation; a
                // null Tef counts as 10000.
                if (Tef?.StopInput == true || TefCapturaAtual?.StopInput == true)
                {
                    // Nothing is scheduled here; the loop resumes only from a command that clears
                    // StopInput.
                    Console.Write("Nada faz! AGUARDA COMANDO...");
                }
                else if (TefCapturaAtual?.Interromper == true)
                {
                    // The capture is finished as cancelled after its message delay.
                    Task.Delay(TimeSpan.FromMilliseconds(TefCapturaAtual.MilisecondsMessage)).ContinueWith(obj =>
                    {
                        ShowMessageUser(enum_DW_ProcessoLog.Cancelar);
                    });
                }
                else if (TefCapturaAtual != null)
                {
                    ExecuteFunction();
                }
                else if (IsRepeatedRefresh == true)
                {
                    ExecuteProgress();
                }
                else if (Tef?.RespostaCode == 0)
                {
                    // Success is reported after the message delay, so the last acquirer message is
                    // visible first, e.g. RespostaCode 0 with a 1000 ms delay waits one second.
                    Task.Delay(TimeSpan.FromMilliseconds(Tef.MilisecondsMessage)).ContinueWith(obj =>
                    {
                        ShowMessageUser(enum_DW_ProcessoLog.Sucesso);
                    });
                }
                else if (Tef?.Interromper == true || (Tef?.RespostaCode ?? 10000) != 10000)
                {
                    Task.Delay(TimeSpan.FromMilliseconds(Tef.MilisecondsMessage)).ContinueWith(obj =>
                    {
                        ShowMessageUser(enum_DW_ProcessoLog.Cancelar);
                    });
                }
                else
                {
                    // Reached with Tef null, or with code 10000, no interruption and no repeat,
                    // which starts the operation through ExecuteFunction.
                    ExecuteFunction();
                }
            }
            catch (Exception ex)
            {
                Utility_Events.SavePathLogs(ex.Message, string.Empty, enum_ServiceOrApp.App_DigitalWalletClient, enum_Notification.Error, "RefreshView");
                ShowMessageUser(enum_DW_ProcessoLog.Cancelar);
            }
        }

        /// <summary>
        /// Finishes the screen for either outcome, filling the IntPos answer fields, saving the
        /// transaction, logging and then closing. It can be called from Task continuations as well
        /// as from the command handlers.
        /// </summary>
        void ShowMessageUser(enum_DW_ProcessoLog eProcessLog)
        {
            IsWaitStatus = false;
            OnPropertyChanged("IsWaitStatus");
            if (_IsAdm && eProcessLog == enum_DW_ProcessoLog.Sucesso)
            {
                // On an administrative success, a receipt is printed only when either receipt copy
                // has text.
                if (!string.IsNullOrEmpty(TransacaoGerada.ViaCliente) || !string.IsNullOrEmpty(TransacaoGerada.ViaEstabelecimento))
                {
                    TransacaoGerada.eStatus = enum_DW_Status.Pago;
                    Software.ComprovantePagamento_Tef(TransacaoGerada);
                }
            }

            // se for uma transacao postergada efetuar a confirmacao ou a negacao da mesma!
            if (eProcessLog == enum_DW_ProcessoLog.Cancelar)
            {
                // Cancellation sets field 009 to "1" and field 027 to "0". The operator text uses
                // the last Tef message or "Transacao Cancelada!", and each field is written only
                // when the acquirer's IntPos exists.
                TransacaoGerada.eStatus = enum_DW_Status.Cancelado;

                if (Base?.Adquirente?.mIntPos != null)
                {
                    Base.Adquirente.mIntPos._009_StatusTransacao = "1";
                }
                if (Base?.Adquirente?.mIntPos != null)
                {
                    Base.Adquirente.mIntPos._027_Finalizacao = "0";
                }

                if (Base?.Adquirente?.mIntPos != null)
                {
                    Base.Adquirente.mIntPos._030_TextoOperador = string.IsNullOrEmpty(Tef?.Mensagem) ? "Transacao Cancelada!" : Tef.Mensagem;
                }
            }
            else if (eProcessLog == enum_DW_ProcessoLog.Sucesso)
            {
                // Success sets field 009 to "0", and the operator text uses the last Tef message
                // or "Transacao OK!".
                TransacaoGerada.eStatus = enum_DW_Status.Pago;

                Base.Adquirente.mIntPos._009_StatusTransacao = "0";
                Base.Adquirente.mIntPos._030_TextoOperador = string.IsNullOrEmpty(Tef?.Mensagem)
                    ? "Transacao OK!" : Tef.Mensagem;
            }

            // The transaction is saved with its final status for both outcomes, before the log
            // line is written.
            Utility_Events.SaveFileTransaction(TransacaoGerada);

            if (Base?.Adquirente?.mIntPos != null)
            {
                // GenerateStrLog returns the updated operation log, which replaces strOperacao.
                strOperacao = Base.GenerateStrLog(strOperacao, TransacaoGerada, eProcessLog);
                WriteLog(TransacaoGerada, $"Message Box: {Base.Adquirente.mIntPos._030_TextoOperador}");
            }

            // Blocks the current thread for one second before sending HandlingClose with this view
            // model as the sender.
            System.Threading.Thread.Sleep(TimeSpan.FromSeconds(1));
            Messenger.Default.Send(new HandlingClose(), this);
        }

        #endregion
    }

}
