/*
 * Holds the view-model bases for the digital wallet client's windows. _vm_base carries the panel
 * visibilities, the QR code copy commands, the logging and the webhook address. Its two subclasses
 * add the screen data: acquirers and functions for the TEF screens, and operators, banks, push
 * data, status polling and certificate storage for the wallet screens. The View_GetData_* methods
 * reload lists only when a transaction is passed and then preselect an item by comparing its Value
 * text with an enum's numeric value. Visibility and data properties are plain auto-properties, so
 * callers must raise OnPropertyChanged themselves for the view to update.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.CommonsBase.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;
using GalaSoft.MvvmLight;
using FenteDex.Framework.DigitalWallet;
using FenteDex.Framework.Infra;
using System.Windows;


namespace FenteDex.DigitalWalletClient.Communication
{
    public class _vm_base : BaseController
    {
        /// <summary>
        /// Static, so every view model shares one BaseSoftware: the getter creates it on first
        /// read, and setting it through any instance replaces it for all of them.
        /// </summary>
        private static BaseSoftware _software;
        public BaseSoftware Software
        {
            get
            {
                if (_software == null)
                {
                    _software = new BaseSoftware();
                }
                return _software;
            }
            set
            {
                _software = value;
            }
        }

        /// <summary>
        /// Text of the current operation, appended after the message by WriteLog; while it is null
        /// WriteLog writes nothing.
        /// </summary>
        public StringBuilder strOperacao { get; set; }
        public string TitleWindow { get; set; }
        public BitmapImage ImgIntegradora { get; set; }
        public BitmapImage imgQrCode { get; set; }
        /// <summary>
        /// Held as object; CopyQrCode copies its ToString() text, so whatever is stored here must
        /// print as the QR payload.
        /// </summary>
        public object strQrCode { get; set; }

        /// <summary>
        /// Setting any of these auto-properties raises no change notification by itself; the view
        /// sees the new value only after an OnPropertyChanged call for that name.
        /// </summary>
        public System.Windows.Visibility uc_Adm_Confirm { get; set; }
        public System.Windows.Visibility uc_MsgBox_YesOrNo { get; set; }
        public System.Windows.Visibility uc_MsgBox_Ok { get; set; }
        public System.Windows.Visibility uc_QrCode_Confirm { get; set; }
        public System.Windows.Visibility uc_QrCode_SimulaPagamento { get; set; }

        public bool _IsInitilized;
        public bool IsWaitStatus { get; set; }

        public string strError { get; set; }
        public string strValor { get; set; }
        public string labelEntrada { get; set; }

        protected RelayCommand<object> commandCopyTextoQrCode;
        public ICommand CopyQrCodeTexto
        {
            get
            {
                // Created on first read and cached in the protected field, so the view binds to
                // the same command instance every time.
                return commandCopyTextoQrCode ?? (commandCopyTextoQrCode = new RelayCommand<object>((param) =>
                {
                    CopyQrCode(true);
                }));
            }
        }

        protected RelayCommand<object> commandCopyImagemQrCode;
        public ICommand CopyQrCodeImagem
        {
            get
            {
                return commandCopyImagemQrCode ?? (commandCopyImagemQrCode = new RelayCommand<object>((param) =>
                {
                    CopyQrCode(false);
                }));
            }
        }

        protected RelayCommand<object> commandEscolhaSim;
        protected RelayCommand<object> commandEscolhaNao;
        protected RelayCommand<object> commandEscolhaOk;


        /// <summary>
        /// Copies either the QR text (isTexto true) or the QR image to the clipboard, then notifies
        /// the view. Any exception, such as a busy clipboard or a null strQrCode, is logged as an
        /// error and not rethrown, and in that case no notification is sent.
        /// </summary>
        public void CopyQrCode(bool isTexto)
        {
            try
            {
                // Clears first so the clipboard holds only the one format written next.
                Clipboard.Clear();
                if (isTexto)
                    System.Windows.Clipboard.SetText(strQrCode.ToString());
                else
                    System.Windows.Clipboard.SetImage(imgQrCode);
                // Sent with this view model as the token, so only recipients registered with that
                // same token receive the message.
                Messenger.Default.Send(new NotificationMessage("Copiado " + (isTexto ? "Texto" : "Imagem") + " do QrCode para area de transferencia."), this);
            }
            catch (Exception e)
            {
                Utility_Events.SavePathLogs(e.FullMessage(false), "", enum_ServiceOrApp.App, enum_Notification.Error);
            }
        }

        /// <summary>
        /// Reads the public address page of an external service over a blocking request and returns
        /// the text found between the marker "Address: " and "&lt;/body&gt;".
        /// </summary>
        public string GetExternalIp()
        {
            string externalIP = "";
            using (WebResponse response = WebRequest.Create("http://checkip.dyndns.org/").GetResponse())
                using (StreamReader stream = new StreamReader(response.GetResponseStream()))
                {
                    externalIP = stream.ReadToEnd();
                }
            // The +9 skips the nine characters of "Address: ". For example, the marker at index
            // 100 and "</body>" at index 120 give first = 109 and a substring of 11 characters.
            int first = externalIP.IndexOf("Address: ") + 9;
            int last = externalIP.LastIndexOf("</body>");
            externalIP = externalIP.Substring(first, last - first);

            return externalIP;
        }

        /// <summary>
        /// Each call makes a new network request through GetExternalIp. The enum values appear by
        /// name in the query string, because interpolating an enum calls its ToString.
        /// </summary>
        public string GetWebHook(enum_DW_Operadoras idOperadora, enum_DW_Bancos idBank) => $"http://{ GetExternalIp() }:8080/client/OpenWindow/WebHook?operadora={ idOperadora }&banco={ idBank }";

        /// <summary>
        /// Logs sMessage followed by strOperacao. When no event kind is given it is derived from
        /// the payment: Approved only for a non-null payment whose status is Aprovada, and Error in
        /// every other case, including a null payment.
        /// </summary>
        public void WriteLog(Proxy_Transacoes objPgto, string sMessage, enum_Notification? eEvent = null)
        {
            if (strOperacao != null)
            {
                if (eEvent == null)
                    eEvent = (objPgto != null && objPgto.eStatus == enum_DW_Status.Aprovada ? enum_Notification.Approved : enum_Notification.Error);
                Utility_Events.SavePathLogs(sMessage + "\n\n" + strOperacao, "", enum_ServiceOrApp.App, eEvent.Value);
            }
        }

    }

    public class _vm_baseTef : _vm_base
    {
        public string labelWait { get; set; }
        public int maxLengthEntrada { get; set; }
        public decimal valorEntrada { get; set; }
        public string textoEntrada { get; set; }
        public string maskEntrada { get; set; }
        public bool IsCurrencySimbolEntrada { get; set; }
        public int itemEntradaSelecionado { get; set; }
        public bool IsFocu { get; set; }

        public List<string> itensEntrada { get; set; }
        public List<Proxy_ListItem> ListAdquirente { get; set; }
        public List<Proxy_ListItem> ListFunctions { get; set; }

        /// <summary>
        /// Setting the acquirer also rebuilds ImgTef from the acquirer's enum image and notifies
        /// only ImgTef. AdquirenteSelected itself is not notified here.
        /// </summary>
        private Proxy_ListItem _adquirenteSelected;
        public Proxy_ListItem AdquirenteSelected
        {
            get { return _adquirenteSelected; }
            set
            {
                _adquirenteSelected = value;
                if (_adquirenteSelected != null)
                    ImgTef = ((enum_DW_Tef)int.Parse(_adquirenteSelected.Value.ToString())).GetImage().ToBitmap();
                else
                    ImgTef = null;
                OnPropertyChanged("ImgTef");
            }
        }

        public BitmapImage ImgTef { get; set; }

        public System.Windows.Visibility uc_Wait { get; set; }
        public System.Windows.Visibility uc_Menu { get; set; }
        public System.Windows.Visibility uc_InputString { get; set; }
        public System.Windows.Visibility uc_InputNumeric { get; set; }
        public System.Windows.Visibility uc_MessageBox { get; set; }
        public System.Windows.Visibility uc_QrCode { get; set; }
        public System.Windows.Visibility uc_Cancel { get; set; }

        public string Error => null;

        /// <summary>
        /// Validation lookup for the view. GetValidationError returns null for every column, so no
        /// field is ever reported as invalid.
        /// </summary>
        public string this[string columnName] => GetValidationError(columnName);

        string GetValidationError(string propertyName)
        {
            return null;
        }

        /// <summary>
        /// Fills the acquirer and function lists from baseTef, then preselects the acquirer that
        /// matches enumOp. A null baseTef leaves ListAdquirente null and ListFunctions empty.
        /// </summary>
        public void View_GetData_Tef(BaseTef baseTef, Proxy_Transacoes transacoes = null, enum_DW_Tef enumOp = enum_DW_Tef.nenhum)
        {
            if (transacoes != null)
            {
                /* CARREGA ADQUIRENTES */
                ListAdquirente = baseTef?.Listagem_Adquirentes();
                OnPropertyChanged("ListAdquirente");

                /* CARREGA FUNÇÕES */
                List<Proxy_ListItem> lstFunctions1 = baseTef?.Listagem_Funcoes(enum_DW_Tef_Funcoes.AdmDiscada);
                List<Proxy_ListItem> lstFunctions2 = baseTef?.Listagem_Funcoes(enum_DW_Tef_Funcoes.Venda);
                List<Proxy_ListItem> lstFunctions3 = baseTef?.Listagem_Funcoes(enum_DW_Tef_Funcoes.AdmMenu);
                List<Proxy_ListItem> lstFunctions4 = baseTef?.Listagem_Funcoes(enum_DW_Tef_Funcoes.RegistroEvento);

                // The four function groups are joined in the order AdmDiscada, Venda, AdmMenu,
                // RegistroEvento; a null or empty group is skipped. ListFunctions is not notified
                // here.
                ListFunctions = new List<Proxy_ListItem>();
                if (lstFunctions1 != null && lstFunctions1.Any())
                    ListFunctions.AddRange(lstFunctions1);
                if (lstFunctions2 != null && lstFunctions2.Any())
                    ListFunctions.AddRange(lstFunctions2);
                if (lstFunctions3 != null && lstFunctions3.Any())
                    ListFunctions.AddRange(lstFunctions3);
                if (lstFunctions4 != null && lstFunctions4.Any())
                    ListFunctions.AddRange(lstFunctions4);
            }

            // Runs even without a transaction, using the lists already loaded, and never overrides
            // an existing choice. For example, an enumOp whose numeric value is 3 selects the
            // first item whose Value prints "3"; with no match the selection stays null.
            if (ListAdquirente != null && AdquirenteSelected == null)
                AdquirenteSelected = ListAdquirente.FirstOrDefault(a => a.Value.ToString() == ((int)enumOp).ToString());
        }
    }

    /// <summary>
    /// Shared state of the wallet screens (sale, administrative, list, view): operator and bank
    /// choice, the visible panel, push data, the found transaction and the queued refunds.
    /// </summary>
    public class _vm_baseWallet : _vm_base
    {
        public List<Proxy_ListItem> ListOperator { get; set; }
        public List<Proxy_ListItem> ListBank { get; set; }
        public Proxy_ListItem OperatorSelected { get; set; }
        public Proxy_ListItem BankSelected { get; set; }
        public bool IsEnableOperator { get; set; }
        public bool IsEnableBank { get; set; }
        public BitmapImage ImgOperadora { get; set; }
        public BitmapImage ImgBanco { get; set; }

        public System.Windows.Visibility uc_Select { get; set; }
        public System.Windows.Visibility uc_Push { get; set; }
        public System.Windows.Visibility uc_QrCode { get; set; }
        public System.Windows.Visibility uc_Search { get; set; }
        public System.Windows.Visibility uc_Confirmacao { get; set; }
        public System.Windows.Visibility IsDadosSegurancaCancelamento { get; set; }

        public string Push_Nome { get; set; }
        public string Push_Documento { get; set; }
        public string Push_EmailAddress { get; set; }
        public string Push_Telefone { get; set; }

        public string IdTransacaoInformado { get; set; }
        public Proxy_ListItem FunctionAdmSelected { get; set; }
        /// <summary>
        /// Built for each instance from every enum_DW_FuncoesAdm member, in declaration order, with
        /// its description as text and its integer as value.
        /// </summary>
        public List<Proxy_ListItem> ListFunctionAdm { get; set; } = Enum.GetValues(typeof(enum_DW_FuncoesAdm)).Cast<enum_DW_FuncoesAdm>()
            .Select(a => new Proxy_ListItem(a.GetEnumDescription(), (int)a)).ToList();

        public string NsuEncontrado { get; set; }
        public string OperadoraEncontrado { get; set; }
        public string ValorEncontrado { get; set; }
        public string DataEncontrado { get; set; }
        public string StatusEncontrado { get; set; }

        public Proxy_ListItem FilterSelected { get; set; }
        /// <summary>
        /// Only these three filters are offered, in this order.
        /// </summary>
        public List<Proxy_ListItem> ListFilter { get; set; } = new[] { enum_DW_Filtro.Base_Dados, enum_DW_Filtro.Servidores, enum_DW_Filtro.Arquivos }
            .Select(a => new Proxy_ListItem(a.GetEnumDescription(), (int)a)).ToList();

        /// <summary>
        /// Refunds still to be sent, read from file on first use; set it to null after Save so the
        /// next use reads the file again.
        /// </summary>
        private BaseDevolucao _fileDevolucoes;
        public BaseDevolucao FileDevolucoes
        {
            // The Load result is cast to BaseDevolucao, and it is loaded once per instance until
            // the setter puts null back.
            get { return _fileDevolucoes ??= (BaseDevolucao)new BaseDevolucao().Load(); }
            set { _fileDevolucoes = value; }
        }

        public void View_GetData_Wallet(BaseWallet baseWallet, Proxy_Transacoes transacoes = null, enum_DW_Operadoras eOperadora = enum_DW_Operadoras.nenhum, enum_DW_Bancos eBanco = enum_DW_Bancos.nenhum)
        {
            // The lists are reloaded only when a transaction is passed, as in View_GetData_Tef.
            if (transacoes != null)
            {
                ListOperator = baseWallet?.Listagem_Operadoras();
                OnPropertyChanged("ListOperator");
                // The banks come from the wallet's current Operadora; with no wallet or no
                // operator the list stays null.
                ListBank = baseWallet?.Operadora?.Listagem_Bancos(false);
                OnPropertyChanged("ListBank");
            }

            // Preselection uses the same text comparison of Value against the enum's integer as in
            // View_GetData_Tef, and it only fills an empty choice.
            if (ListOperator != null && OperatorSelected == null)
                OperatorSelected = ListOperator.FirstOrDefault(a => a.Value.ToString() == ((int)eOperadora).ToString());
            if (ListBank != null && BankSelected == null)
                BankSelected = ListBank.FirstOrDefault(a => a.Value.ToString() == ((int)eBanco).ToString());
        }

        /// <summary>
        /// Asks the provider for the status and copies it into transacao. A final status (paid,
        /// cancelled or error) ends the polling by throwing InvalidCastException with the message
        /// to show; otherwise the next tick asks again.
        /// </summary>
        public void View_VerificaStatus(BaseWallet baseWallet, Proxy_Transacoes transacao, bool IsAdm)
        {
            // A null reply leaves transacao untouched and counts as "not final", so the caller
            // keeps polling.
            var atual = baseWallet.Status(transacao, IsAdm);
            if (atual == null)
                return;

            // Every writable public property is copied into the existing object rather than
            // replacing it, so references held by the screen see the new values, including
            // non-final ones.
            foreach (var p in typeof(Proxy_Transacoes).GetProperties().Where(p => p.CanWrite))
                p.SetValue(transacao, p.GetValue(atual));

            // Any status other than these three returns normally, and the next tick asks again.
            switch (transacao.eStatus)
            {
                case enum_DW_Status.Concluida:
                    throw new InvalidCastException("Pagamento aprovado!");
                case enum_DW_Status.Cancelada:
                    throw new InvalidCastException("Transação cancelada!");
                case enum_DW_Status.Erro:
                    throw new InvalidCastException("Erro na transação!");
            }
        }

        /// <summary>
        /// After the bank has made the certificate, stores it on the accounts of this operator and
        /// bank that asked for one.
        /// </summary>
        public void GenerateCertificateFinish(Proxy_Transacoes transacao, Proxy_Parametro parametros)
        {
            // A null parametros or TechPay gives an empty list, so nothing is saved. ToList takes
            // the matching accounts before any SaveCertificate call runs.
            foreach (var carteira in parametros?.TechPay?.Where(a => a.IsGenerateCertificate && a.eOperadora == transacao.eOperadora && a.eBanco == transacao.eBanco).ToList() ?? new List<Proxy_Carteira>())
                Software.SaveCertificate(carteira);
        }

        /// <summary>
        /// Only PagamTech charges need the customer's data (push). Without isValidate: true while
        /// that data is still missing, so the push panel is shown. With isValidate: true when the
        /// screen may confirm, that is the push panel is not shown or its data is complete.
        /// </summary>
        public bool GetIsValidatePush(enum_DW_Operadoras eOperadora, bool isValidate = false)
        {
            // Filled means a non-blank name and a document that passes the CPF or CNPJ check;
            // phone and e-mail are not checked. For example, name "Ana" with an empty document is
            // not filled.
            bool isPushFilled = !string.IsNullOrWhiteSpace(Push_Nome)
                && (Push_Documento.IsCPF() || Push_Documento.IsCNPJ());

            // With push hidden, validation passes whatever the data. With push visible, it passes
            // only when the data is filled.
            if (isValidate)
                return uc_Push != System.Windows.Visibility.Visible || isPushFilled;
            // For example, the push operator with no valid document returns true, so the panel is
            // shown; any other operator returns false even when the data is empty.
            return eOperadora == enum_DW_Operadoras.PagamTech && !isPushFilled;
        }
    }
}
