using FenteDex.Services.Dfe.Communication.Helpers;
using FenteDex.Framework.DFe;
using FenteDex.Framework.DFe.MDF;
using FenteDex.Framework.DFe.Modelo;
using FenteDex.Framework.Infra;
using FenteDex.Framework.Model;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Exceptions;
using FenteDex.Framework.InfraStandard.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;
using FenteDex.Services.Dfe.Communication.Utils;
using FenteDex.Framework.InfraStandard.DataContract;
using FenteDex.Framework.CommonsBase;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using ZipFile = FenteDex.Framework.InfraStandard.Commons.ZipFile;

namespace FenteDex.Services.Dfe.Communication
{
    public class IMdfe : ServiceController, IService
    {
        #region Atributos

        private IDocumento DocXml;
        private string NameThread;
        private static Dictionary<int, DateTime> _MaintenceDateControl;

        private Documento[] Documentos
        {
            get
            {
                return new[]
                {
                    Documento.MDFe
                };
            }
        }

        private Dictionary<int, DateTime> MaintenceDateControl
        {
            get
            {
                // The dictionary is static, so every instance shares it. Status time starts 30
                // minutes in the past so it is fetched on the first run, and data verification
                // starts one minute ahead so it waits a little.
                if (_MaintenceDateControl == null)
                {
                    _MaintenceDateControl = new Dictionary<int, DateTime>
                    {
                        { (int)DateTimeMaintenance.SefazTime, DateTime.Now.AddMinutes(-30) },
                        { (int)DateTimeMaintenance.VerificacaoDados, DateTime.Now.AddMinutes(1) }
                    };
                }

                return _MaintenceDateControl;
            }
            set
            {
                _MaintenceDateControl = value;
            }
        }

        private enum DateTimeMaintenance
        {
            SefazTime,
            VerificacaoDados
        }

        #endregion Atributos

        #region Métodos

        #region Construtor

        /// <summary>
        ///     Construtor
        /// </summary>
        public IMdfe(ContextModel context)
        {
            DocXml = new IMdfe_v300a(context);
        }

        #endregion Construtor

        #region Rotinas da MDF-e

        /// <summary>
        ///     Método que dá início ao processo de autorização da MDF-e
        /// </summary>
        public void Autorizacao(ContextModel context, T008_Nfe_Solicitacoes t008)
        {
            // NameThread labels every log entry written during this request.
            NameThread = "[" + Documento.MDFe.GetEnumDescription() + "] - Autorização";
            string Email = string.Empty;
            // Data is corrected before the transaction opens, so those changes are saved by the
            // SaveChanges below together with the send result.
            CorrectData(context, t008, false);

            using (IDbContextTransaction Transaction = context.Database.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                try
                {
                    DoWork_Envia(context, t008);

                    // Busca o e-mail do destinatário
                    if (!IsInContingenciaOffLine_MDFe)
                        Email = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes != null ? t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.EMail : string.Empty;

                    // The number of copies comes from the model. It is forced to zero when the
                    // request does not ask for printing.
                    short QtdeCopias = (short)t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.QtdeCopiasNFe;

                    if (!t008.T008_IsPrintDANFE)
                        QtdeCopias = 0;

                    // Online, the finished request is removed. In contingency it stays queued,
                    // counts one more attempt and loses its print flag, so a later resend does not
                    // print again.
                    if (!IsInContingenciaOffLine_MDFe)
                    {
                        // Excluir a solicitacao na T008
                        t008_Remove(context, t008);
                    }
                    else
                    {
                        // Como é contingência não deve imprimir em momento algum
                        if (t008.T008_NumeroTentativas > 0 && !t008.T008_IsPrintDANFE)
                            QtdeCopias = 0;

                        // Incremento o campo de tentativas
                        t008.T008_NumeroTentativas++;
                        // Marco para NÃO imprimir sempre que enviar em contingência
                        t008.T008_IsPrintDANFE = false;
                    }

                    context.SaveChanges();
                    Transaction.Commit();
                    // Printing runs only after commit, so a print failure cannot undo the
                    // authorization record.
                    Print(t008, QtdeCopias, Email);
                }
                catch (CommunicationException e)
                {
                    // A communication failure marks the station's service as unavailable before
                    // the error is stored.
                    StatusPdvServiceDFe(t008.T008_Modelo, false);
                    T008_SaveError(context, t008, e.FullMessage(), Transaction);
                }
                catch (SolicitacaoCanceladaException)
                {
                    try
                    {
                        Transaction.Rollback();
                    }
                    catch { }
                }
                catch (WrongSefazWSVersionException)
                {
                    T008_SaveError(context, t008, "Versão do XML não suportada! Entre em contato com o SUPORTE!", Transaction);
                }
                catch (DbUpdateConcurrencyException)
                {
                    // Solicitacao excluida por outro serviço (mesmo ID)
                    context = null;
                }
                catch (CertificateExpirationException ex)
                {
                    BaseController.EventLog_Write_DFe(ex.FullMessage(), NameThread, enum_Notification.Error);

                    // Marcar os registros de erro na T008
                    T008_SaveError(context, t008, ex.FullMessage(), Transaction);

                    StatusPdvServiceDFe("", true);
                }
                catch (TryAgainException)
                {
                    BaseController.EventLog_Write_DFe($"Falha ao transmitir DF-e. Tentativa {t008.T008_NumeroTentativas} de 3", NameThread, enum_Notification.Warning);
                    T008_SaveError(context, t008, "Tentativas de transmissão do DF-e excedidas! Entre em contato com o SUPORTE!", Transaction);
                }
                catch (InvalidOperationException ex)
                {
                    BaseController.EventLog_Write_DFe(ex.Message, NameThread, enum_Notification.Error);
                    T008_SaveError(context, t008, ex.Message, Transaction);
                }
                catch (Exception ex)
                {
                    BaseController.EventLog_Write_DFe(ex.FullMessage() + "\n\nStack:\n" + ex.StackTrace, NameThread, enum_Notification.Error);

                    // Marcar os registros de erro na T008
                    T008_SaveError(context, t008, ex.Message, Transaction, true);
                }
                finally
                {
                    // The service status is always reported at the end and reflects the offline
                    // flag left by the send.
                    StatusPdvServiceDFe(t008.T008_Modelo, !IsInContingenciaOffLine_MDFe);
                }
            }
        }

        /// <summary>
        /// Método que dá início ao processo de download da MDF-e
        /// </summary>
        /// <param name="context">Objeto com o contexto do repositório acessado</param>
        /// <param name="t008">Objeto que representa a solicitação de download</param>
        /// <returns>Retorna String com xml de resposta</returns>
        public string Download(ContextModel context, T008_Nfe_Solicitacoes t008)
        {
            return String.Empty;
        }

        /// <summary>
        ///     Método que dá início ao processo de Eventos da MDF-e
        /// </summary>
        /// <param name="context">Objeto com o contexto do repositório acessado</param>
        /// <param name="t008">Objeto que representa a solicitação do evento</param>
        public void Eventos(ContextModel context, T008_Nfe_Solicitacoes t008)
        {
            NameThread = "[" + Documento.MDFe.GetEnumDescription() + "] - Eventos";

            try
            {
                DoWork_Events(context, t008);
            }
            catch (DbUpdateConcurrencyException)
            {
                // Solicitacao excluida por outro serviço (mesmo ID)
                context = null;
            }
            catch (Exception ex)
            {
                BaseController.EventLog_Write_DFe(ex.FullMessage(), NameThread, enum_Notification.Error);
            }
        }

        /// <summary>
        ///     Métodos destinados a eventos que ocorrem no banco de dados (sempre de maneira assíncrona)
        /// </summary>
        /// <param name="context">Objeto com o contexto do repositório acessado</param>
        public void Outros(ContextModel context)
        {
            NameThread = "[" + Documento.MDFe.GetEnumDescription() + "] - Outros";
            try
            {
                // Data verification runs at most once a minute, and the authority's time is read
                // at most every 30 minutes. Each timer is reset only after its work succeeds.
                if (BaseController.GetDateControl((int)DateTimeMaintenance.VerificacaoDados, DateIntervalEnum.Minute, MaintenceDateControl) >= 1)
                {
                    // Verifica o XML destinado a todos os PDVs da LOJA e atualiza
                    VerificaXml();

                    // Atualizar a data do campo
                    BaseController.SetDateControl((int)DateTimeMaintenance.VerificacaoDados, MaintenceDateControl);
                }
                //Verifica a data e a hora do sefaz para tratar a timeZone e ajuste de relogio.
                if (BaseController.GetDateControl((int)DateTimeMaintenance.SefazTime, DateIntervalEnum.Minute, MaintenceDateControl) >= 30)
                {
                    DoWork_GetDateTimeSefaz();

                    // Atualizar a data do campo
                    BaseController.SetDateControl((int)DateTimeMaintenance.SefazTime, MaintenceDateControl);
                }

                // Atualiza na base de dados
                context.SaveChanges();
            }
            catch (Exception ex)
            {
                BaseController.EventLog_Write_DFe(ex.FullMessage(), NameThread, enum_Notification.Error);
            }
        }

        #endregion Rotinas da MDF-e

        #region Xml

        /// <summary>
        ///     Método para inserir o XML retornado pela SEFAZ na base de dados
        /// </summary>
        public void AssistenteXml_InsertXml(ContextModel context, T009_Nfe_Retornos t009,
            InconsistentData item, ObservableCollection<OrphanProduct> orphanProducts, ObservableCollection<InconsistentData> tempFaults)
        {
            // Não utilizado no MDFe
        }

        /// <summary>
        ///     Método para validar o movimento em questão (Destinatário, Séries, Produtos, etc...)
        /// </summary>
        public void AssistenteXml_ValidateMovimento(ContextModel dbContext, T009_Nfe_Retornos T009,
            ObservableCollection<InconsistentData> tempFaults, InconsistentData fault = null)
        {
            // Não utilizado no MDFe
        }

        #endregion Xml

        #region Private Methods

        private void DoWork_Envia(ContextModel context, T008_Nfe_Solicitacoes t008)
        {
            string XMLRetorno = string.Empty;
            var SefazContingenciaOnlineList = new List<int>();
            var XmlRetorno = string.Empty;

            int nCount = 0;

            ParametersMakeXml parameters = new ParametersMakeXml
            {
                T008 = t008,
                MDFe_Fiscal = new MDFe_AutorizacaoXml
                {
                    Envio = new MDFe_EnvioXml()
                }
            };

            // The loop exists only to retry after an empty reply from the authority. Every other
            // outcome either breaks at the end or throws.
            while (true)
            {
                try
                {
                    nCount++;

                    // The emitter's state and the service data are looked up again on every pass.
                    // A retry therefore picks up a changed service configuration.
                    string ufEmitente = Get_UfEmitente(context, t008);

                    // Busca o serviço SEFAZ que será utilizado
                    parameters.ServiceData = GetServiceData(Documentos, enum_DFe_ServicosSefaz.NFeAutorizacao,
                            t008.T008_Modelo, ufEmitente);

                    // Busca a url de QRCode para saber se há o serviço de QRCode
                    ServicoSefaz svc_ConsultaUrlQRCode = GetServiceData(Documentos, enum_DFe_ServicosSefaz.ConsultaQRCode,
                        t008.T008_Modelo, ufEmitente);
                    if (svc_ConsultaUrlQRCode != null)
                        parameters.MDFe_Fiscal.QrdCode_Url = svc_ConsultaUrlQRCode.url;

                    try
                    {
                        // Criar a estrutura do XML de envio
                        parameters.MDFe_Fiscal.Envio.Xml = DocXml.MakeXml(TipoEvento.Envio, parameters);

                        // Valida o XML da MDF-e
                        XmlHandler.Validate(parameters.MDFe_Fiscal.Envio.Xml,
                            XmlTools.GetXmlSchemaSet("mdfe_v" + parameters.ServiceData.Versao, DocXml.Doc));

                        // Verifica... reajusta... valida os dados referente a contingencia
                        ValidateContingencia(ref nCount, BaseController.IsContingenciaOffLineFenteDex_MDFe, IsInContingenciaOffLine_MDFe,
                            Documento.MDFe.GetAtt_Modelo(), parameters.MDFe_Fiscal.Envio.Xml, GetUfEmpresa.C005_ContigenciaMDFeAtivada);

                        // Transmitir XML para a SEFAZ e receber o retorno Sincrono
                        retMDFe Transmissao;
                        protMDFe_Root ProtocoloTemp = null;
                        int nIndProtocolo = 0;

                        // Chamar o serviço SEFAZ
                        parameters.MDFe_Fiscal.Envio.Objeto_Xml_Sinc = SefazHelper.WsAutorizacao<retMDFe>(parameters.MDFe_Fiscal.Envio.Xml,
                            parameters.ServiceData, Certificado, true, false, false);
                        Transmissao = parameters.MDFe_Fiscal.Envio.Objeto_Xml_Sinc;

                        // Obtém o objeto que representa o protocolo de retorno
                        ProtocoloTemp = Transmissao.Protocolo;
                        XmlRetorno = Transmissao.XmlRetorno;

                        // A successful synchronous reply proves the authority is reachable, so the
                        // class-wide offline flag is cleared before the status is examined.
                        IsInContingenciaOffLine_MDFe = false;
                        // The envelope status is parsed here but overwritten a few lines below by
                        // the protocol's own status when a protocol is present, which then decides the outcome.
                        nIndProtocolo = Transmissao == null ? 0 : int.Parse(Transmissao.CodigoStatus);
                        string Motivo = Transmissao == null ? string.Empty : Transmissao.Resposta;
                        string Chave = ProtocoloTemp == null ? string.Empty : ProtocoloTemp.infProt.ChaveAcesso;

                        //Se o protocolo não é da empresa registra o aviso no LOG.
                        if (!String.IsNullOrEmpty(Chave) && Chave.Substring(6, 14).ToCPFCNPJ() != GetEmpresa.CNPJ)
                        {
                            StringBuilder Stb = new StringBuilder();
                            Stb.Append($"A SEFAZ-{GetUfEmpresa.C005_Sigla} retornou um protocolo inválido para o documento!\n");
                            Stb.Append("O serviço gerou uma solicitação de atualização [Tipo:12]!\n\n");
                            Stb.Append($"PROTOCOLO retornoado:\n{XmlRetorno}\n\n");

                            BaseController.EventLog_Write_DFe(Stb.ToString(), NameThread, enum_Notification.Warning);
                        }

                        // Obtém o número de status do protocolo gerado
                        if (ProtocoloTemp != null)
                        {
                            nIndProtocolo = int.Parse(ProtocoloTemp.infProt.CodigoStatus);
                            Motivo = ProtocoloTemp.infProt.Resposta;
                            Chave = ProtocoloTemp.infProt.ChaveAcesso;
                        }

                        // Codes 204 and 539 are handled as duplicates, so the authority is
                        // consulted for the key it actually registered instead of rejecting the
                        // document.
                        if (new List<int> { 204, 539 }.Contains(nIndProtocolo))
                        {
                            // Documento em duplicidade: consulta a situação na SEFAZ para obter a chave de acesso utilizada
                            bool isCatch = false;
                            while (true)
                            {
                                retConsSitMDFe ProtocoloTemp2 = Svc_Consulta_Situacao(t008, false);
                                XmlRetorno = ProtocoloTemp2.XmlRetorno;

                                if (int.Parse(ProtocoloTemp2.CodigoStatus) == (int)SefazResponse.NFe_Autorizada)
                                {
                                    // Se encontrou o retorno de documento autorizado guarda o retorno e segue o fluxo padrão
                                    parameters.MDFe_Fiscal.ProtocoloConsultaSituacao = ProtocoloTemp2;

                                    // Altera a chave de acesso e o Flag de Contingência
                                    t008.T008_ChaveAcesso = ProtocoloTemp2.Protocolo.infProt.ChaveAcesso;
                                    // The access key's character at index 34 holds the emission
                                    // type. "9" is read as offline contingency everywhere in this
                                    // class, so the flag is derived from the key the authority
                                    // returned.
                                    t008.T008_IsContingenciaOffLine = t008.T008_ChaveAcesso.Substring(34, 1).Equals("9");

                                    // Altera o XML da MDFe para a nova chave de acesso
                                    parameters.MDFe_Fiscal.Envio.Xml = DocXml.UpdateXml(TipoEvento.Envio, parameters);
                                    break;
                                }

                                // Se isCatch, não tem jeito... excedeu a tentativa...
                                if (isCatch)
                                    throw new NfRejectionException(nIndProtocolo, Motivo);

                                // Altera a chave de acesso na solicitação alterando o flag de contingência (invertendo o status)
                                parameters.T008.T008_IsContingenciaOffLine = !t008.T008_ChaveAcesso.Substring(34, 1).Equals("9");
                                // Index 34 is flipped between "9" and "1". Because the key's last
                                // character, index 43, is a check digit over the first 43, it must
                                // be removed and recalculated after any change.
                                t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Remove(34, 1).Insert(34, (parameters.T008.T008_IsContingenciaOffLine ? "9" : "1"));

                                // Remove o dígito verificador da chave de acesso
                                t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Remove(43, 1);

                                // Recalcula o DV da chave de acesso
                                t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Insert(43, CalculatingDv(t008.T008_ChaveAcesso));

                                // Marca para deixar tentar novamente uma vez e já retornar na próxima iteração
                                isCatch = true;
                            }
                        }
                        else if (SefazContingenciaOnlineList.Contains(nIndProtocolo))
                        {
                            // Contingência obrigatória
                            throw new ContingenciaOffLineException(Motivo);
                        }
                        else if (nIndProtocolo >= 200)
                        {
                            throw new NfRejectionException(nIndProtocolo, Motivo);
                        }

                        XMLRetorno = XmlRetorno;
                    }
                    catch (DfeEmptyReturnMessage)
                    {
                        // Falha na conexão SEFAZ, tenta novamente...
                        continue;
                    }
                    catch (ContingenciaOffLineException ex)
                    {
                        IsInContingenciaOffLine_MDFe = true;
                        t008.T008_IsContingenciaOffLine = true;
                        t008.T008_MensagemErro = string.Format(IsContingenciaOffLineMsg, GetUfEmpresa.C005_Sigla)
                            + "\n" + ex.Message;
                    }

                    // Salvar XML em disco
                    parameters.MDFe_Fiscal.Envio.Xml = XmlTools.SaveXmlToDisk(parameters.MDFe_Fiscal.Envio.Xml, XMLRetorno,
                        t008.T008_ChaveAcesso, BaseController.SettingFileStatic.Config_Dfe_PastaXml, parameters.ServiceData.Versao, DocXml.Doc);

                    // Salvar os dados na T009
                    AddOrUpdateT009(context, t008, parameters.MDFe_Fiscal.Envio.Xml);

                    // Verifica o XML e o status do documento na SEFAZ
                    VerificaXml(t008);
                }
                catch (WrongTypeResponseSefaz ex)
                {
                    TrataExcecaoRetorno("Envio de MDF-e",
                        ex.Request, ex.Response, ex.FullMessage(), NameThread);
                    // The detailed request and response are logged by TrataExcecaoRetorno, and
                    // then a plain Exception is thrown so the caller's generic handler records the
                    // failure on the request.
                    throw new Exception(ex.Message, ex.InnerException);
                }
                catch (WrongSefazWSVersionException)
                {
                    throw new WrongSefazWSVersionException();
                }
                catch (NfRejectionException ex)
                {
                    // A rejection may carry a status that implies a clock or time-zone mismatch.
                    // The shared MDF-e time zone is adjusted before the exception is rethrown, so
                    // the next attempt uses it.
                    TimeZoneAdjust_Sefaz(ex.cStat, ref BaseControllerSvc.TimeZoneMdfe);

                    TrataExcecaoRetorno("Envio de MDF-e",
                        parameters.MDFe_Fiscal.Envio.Xml, XmlRetorno, ex.FullMessage(), NameThread);
                    throw new Exception(ex.Message, ex.InnerException);
                }
                // Reaching this point means the document was sent or parked in contingency, and
                // the loop ends. Only the empty-reply path repeats.
                break;
            }
        }

        private void AddOrUpdateT009(ContextModel context, T008_Nfe_Solicitacoes t008, string sXML, bool IsAgregateEvento = false)
        {
            string DataHora = string.Empty;
            string ChaveAcesso = string.Empty;
            string Protocolo = string.Empty;
            string qrCodeURL = string.Empty;

            // The lookup tries the access key first, then the document ID. The key can change
            // during duplicate or contingency handling, and the ID still finds the earlier row.
            T009_Nfe_Retornos t009 = context.T009_Nfe_Retornos.FirstOrDefault(r => r.T009_ChaveAcesso == t008.T008_ChaveAcesso);
            
            if(t009 == null)
                t009 = context.T009_Nfe_Retornos.FirstOrDefault(r => r.T009_IDNF == t008.T008_IDNF);

            // Trata o XML retornado como um documento fiscal ou não...
            if (XmlHandler.UnSerializer(sXML, typeof(MDFeProc_Root)) is MDFeProc_Root f)
            {
                // Trata as variáveis do documento fiscal e protocolo
                protMDFe_Root prot = f.Protocolo.FirstOrDefault();

                // Id has the form "MDFe" followed by the 44-digit key, so skipping four characters
                // yields the key alone.
                string ChaveAcessoNfe = f.MDFe.Dados.Id.Substring(4);

                // Se NÃO FOR em contingência offline, usar os valores retornados pela SEFAZ
                if (prot != null && !IsInContingenciaOffLine_MDFe)
                {
                    // Não usa o tempo de fuso não! Usa a hora da SEFAZ direto, simples assim!
                    DataHora = prot.infProt.DataRecebimento;
                    ChaveAcesso = prot.infProt.ChaveAcesso;
                    // If the authority sends no protocol number, a placeholder of IDNF followed by
                    // today's date in yyyyMMdd is stored. For IDNF 15 this gives
                    // "1520240305"-style text.
                    Protocolo = !string.IsNullOrEmpty(prot.infProt.Protocolo) ? prot.infProt.Protocolo : t008.T008_IDNF + DateTime.Now.ToString("yyyyMMdd");

                    #region Verificação da ChaveAcesso no corpo MDFe e no Protocolo
                    // The key inside the signed document body and the key in the authority's
                    // protocol must match. Storing a mismatched pair would print and archive a
                    // document the authority does not know.
                    if (ChaveAcessoNfe != prot.infProt.ChaveAcesso)
                    {
                        throw new InvalidOperationException($"A chave de acesso da DFe com a chave de acesso do protocolo retornado pela SEFAZ diferem!\n" +
                           $"Corpo: {ChaveAcessoNfe} !\n" +
                           $"Prot.: {prot.infProt.ChaveAcesso} !");
                    }
                    #endregion

                }
                else
                {
                    // Se FOR em contingência, salvar use o modo padrão!
                    DataHora = DateTime.Now.ToString(CultureInfo.CurrentCulture);
                    ChaveAcesso = t008.T008_ChaveAcesso;
                    Protocolo = t008.T008_IDNF + DateTime.Now.ToString("yyyyMMdd");
                }

                // Atualizar o XML da T009 com o XML retornado
                qrCodeURL = f.MDFe.InfSuplementar.QrCode;
            }
            else
            {
                // Any XML that does not deserialize as an MDF-e process document aborts the save.
                // No T009 row is written for it.
                throw new InvalidOperationException("Não foi possível deserializar o XML retornado!\n" + sXML);
            }

            // Registra a persistência na T009_Nfe_Retornos
            if (t009 == null)
            {
                context.T009_Nfe_Retornos.Add(new T009_Nfe_Retornos
                {
                    T009_DataHora_Retorno = DateTime.Parse(DataHora),
                    T009_DataHora_Solicitacao = t008.T008_DataHora,
                    T009_IDNF = t008.T008_IDNF,
                    T009_NumeroTentativas = t008.T008_NumeroTentativas,
                    T009_XML_Zip = ZipFile.Compress_FileToDB(sXML),
                    T009_NumeroImpressoes = 1,
                    T009_ChaveAcesso = ChaveAcesso,
                    T009_Protocolo = Protocolo,
                    T009_Modelo = t008.T008_Modelo,
                    T009_Estacao = t008.T008_Estacao,
                    T009_UsuarioSO = t008.T008_UsuarioSO,
                    T009_IsContingenciaOffLine = t008.T008_IsContingenciaOffLine,
                    T009_QRCode = QRCode.GetImageQrCode(qrCodeURL),
                    T009_QrCodeParams = qrCodeURL,
                    NotasFiscais_Movimentos = t008.NotasFiscais_Movimentos
                });
            }
            else
            {
                // Adiciona o evento na T009.
                if (IsAgregateEvento)
                {
                    t009.T009_XML_Zip = ZipFile.Compress_FileToDB(sXML);
                }
                else if (t008.T008_IsContingenciaOffLine) // Se isContingencia... na verdade é alteração de XML, mudando a chave de contigencia com o retorno da sefaz na chave válida
                {
                    t009.T009_DataHora_Retorno = DateTime.Parse(DataHora);
                    t009.T009_XML_Zip = ZipFile.Compress_FileToDB(sXML);
                    t009.T009_ChaveAcesso = ChaveAcesso;
                    t009.T009_Protocolo = Protocolo;
                    // The station is kept from the first row when it has one. The QR code
                    // parameters are filled only if they were missing.
                    t009.T009_Estacao = t009.T009_Estacao ?? t008.T008_Estacao;
                    if (String.IsNullOrEmpty(t009.T009_QrCodeParams) && !String.IsNullOrEmpty(qrCodeURL))
                        t009.T009_QrCodeParams = qrCodeURL;
                }
            }
        }

        private void AddOrUpdateXML(ContextModel context, T008_Nfe_Solicitacoes t008, string sXMLEnv, string sXMLRet)
        {
            // Only rows that already hold XML are considered, because the event must be merged
            // into an existing process document.
            T009_Nfe_Retornos t009 = context.T009_Nfe_Retornos.FirstOrDefault(r => r.T009_ChaveAcesso == t008.T008_ChaveAcesso && r.T009_XML_Zip != null);

            if (t009 == null)
                t009 = context.T009_Nfe_Retornos.FirstOrDefault(r => r.T009_IDNF == t008.T008_IDNF && r.T009_XML_Zip != null);

            if (t009 != null)
            {
                MDFeProc_Root mdfFiscal = XmlHandler.UnSerializer(t009.Get_T009_XML_Str(), typeof(MDFeProc_Root)) as MDFeProc_Root;

                eventoMDFe infEventoEnv = XmlHandler.UnSerializer(sXMLEnv, typeof(eventoMDFe)) as eventoMDFe;
                retEventoMDFe mdfeEventRet = XmlHandler.UnSerializer(sXMLRet, typeof(retEventoMDFe)) as retEventoMDFe;

                // Se o retorno possui o evento atual inserido, não é necessário fazer a modificação na T009
                if (mdfFiscal.Eventos == null) mdfFiscal.Eventos = new List<procEventoMDFe>();
                // The events are matched by type only. A second event of the same type is
                // therefore not appended, even with a different sequence.
                if (!mdfFiscal.Eventos.Any(a => a.RetornoEvento.infEvento.tpEvento == mdfeEventRet.infEvento.tpEvento))
                {
                    mdfFiscal.Eventos.Add(new procEventoMDFe()
                    {
                        Evento = infEventoEnv,
                        RetornoEvento = mdfeEventRet
                    });

                    // Adiciona o evento na T009.
                    AddOrUpdateT009(context, t008, XmlHandler.DoSerializer(mdfFiscal, "http://www.portalfiscal.inf.br/mdfe"), true);
                }
            }
        }

        private retConsSitMDFe Svc_Consulta_Situacao(T008_Nfe_Solicitacoes t008, bool IsTratarErroInterno = false)
        {
            // The first two digits of the key are the issuer's state code. Positions 20 and 21
            // hold the document model used to pick the consult service.
            string ufEmitente = t008.T008_ChaveAcesso.Substring(0, 2);
            var parameters = new ParametersMakeXml();
            int nCount = 0;

            // Busca o modelo da nota dentro da chave de acesso para chamar corretamente o WebService
            string modelo = t008.T008_ChaveAcesso.Substring(20, 2);

            // Busca o serviço SEFAZ que será utilizado
            parameters.ServiceData = GetServiceData(Documentos, enum_DFe_ServicosSefaz.NfeConsultaProtocolo, modelo, ufEmitente);

            retConsSitMDFe Ret;
            while (true)
            {
                parameters.MDFe_Fiscal = new MDFe_AutorizacaoXml
                {
                    ChaveAcesso = t008.T008_ChaveAcesso.Trim()
                };

                // Realiza a consulta
                string sXML = DocXml.MakeXml(TipoEvento.ConsultaSitDFe, parameters);

                // Enviar para a SEFAZ
                Ret = SefazHelper.WsConsultaProtocolo<retConsSitMDFe>(sXML, parameters.ServiceData, Certificado, false);

                // Se o flag de erro logico for aceito trata os retornos, caso contrário retorna direto
                if (IsTratarErroInterno)
                {
                    // Realiza verificações internas?
                    if (nCount >= 10)
                        throw new NfRejectionException(int.Parse(Ret.CodigoStatus), Ret.Resposta);
                    else
                        nCount++;

                    switch (int.Parse(Ret.CodigoStatus))
                    {
                        // As seguintes possibilidades aguardam uma nova chave de teste:
                        case 217:
                        case 539:
                        case 561:
                            // For these codes the key is guessed again. A contingency key gets
                            // emission type "1", and a normal key is moved one month back.
                            if (t008.T008_IsContingenciaOffLine)
                            {
                                t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Remove(34, 1).Insert(34, "1");
                            }
                            else
                            {
                                // Sefaz não retornou uma chave válida, então deduz uma com o mês anterior
                                DateTime dtEmiss = DateTime.Parse($"20{t008.T008_ChaveAcesso.Substring(2, 2)}/{t008.T008_ChaveAcesso.Substring(4, 2)}/01");
                                t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Remove(2, 4).Insert(2, dtEmiss.AddMonths(-1).ToString("yyMM"));
                            }

                            // Remove o dígito verificador da chave de acesso
                            t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Remove(43, 1);

                            // Recalcula o DV da chave de acesso
                            t008.T008_ChaveAcesso = t008.T008_ChaveAcesso.Insert(43, CalculatingDv(t008.T008_ChaveAcesso));
                            break;
                        case 562:
                        case 613:
                            // Carrega novamente a chave de acesso na solicitação caso tenha vindo na resposta
                            if (Ret.Resposta.Contains("chMDFe:"))
                            {
                                string sChave = Ret.Resposta.Substring(Ret.Resposta.IndexOf("chMDFe:") + 7).Trim();
                                t008.T008_ChaveAcesso = sChave.Substring(0, 44).Trim();
                            }
                            else if (Ret.Resposta.Contains("["))
                            {
                                string sChave = Ret.Resposta.Substring(Ret.Resposta.IndexOf("[") + 1).Trim();
                                t008.T008_ChaveAcesso = sChave.Substring(0, 44).Trim();
                            }
                            else
                            {
                                // If the message holds no key in either form, no recovery is
                                // possible and the raw status is thrown.
                                throw new InvalidOperationException(Ret.CodigoStatus + " - " + Ret.Resposta);
                            }
                            break;
                        default:
                            // Retorno normal
                            return Ret;
                    }
                }
                else
                {
                    // Retorno normal
                    return Ret;
                }
            }
        }

        /// <summary>
        ///     Método principal para trabalhar com os eventos na fila de MDFe (carrega o T008)
        /// </summary>
        /// <param name="context">Contexto do banco de dados</param>
        /// <param name="t008">Objeto que contém a T008 corrente da fila de processamento de MDFe</param>
        private void DoWork_Events(ContextModel context, T008_Nfe_Solicitacoes t008)
        {
            string Email = string.Empty;
            short nQtdeImpressoes = 0;

            using (IDbContextTransaction Transaction = context.Database.BeginTransaction(IsolationLevel.ReadCommitted))
            {
                try
                {
                    // All supported request types share one transaction. Removal or retry counting
                    // happens only after the type-specific work has succeeded.
                    switch ((Nfe_Status_SolicitacaoRetorno)t008.T008_Tipo)
                    {
                        case Nfe_Status_SolicitacaoRetorno.Cancelar:
                        case (Nfe_Status_SolicitacaoRetorno)enum_BeltaDex_T008.Evento_Encerramento:
                        case Nfe_Status_SolicitacaoRetorno.EPEC:
                        case Nfe_Status_SolicitacaoRetorno.Pedido_Status_Sefaz:
                            Svc_Eventos(context, t008);

                            if (t008.T008_Tipo == (int)Nfe_Status_SolicitacaoRetorno.Cancelar)
                            {
                                // Busca o e-mail
                                if (t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsEnviarViaCancelamento)
                                {
                                    if (t008.NotasFiscais_Movimentos.NotasFiscais_Clientes != null && !string.IsNullOrEmpty(t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.EMail))
                                        Email = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.EMail;
                                }
                                else
                                {
                                    Email = string.Empty;
                                }

                                // Busca a quantidade de impressões da MDF-e
                                nQtdeImpressoes = t008.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.IsEmitirViaCancelamento != false ? (short)1 : (short)0;
                            }
                            break;
                        case Nfe_Status_SolicitacaoRetorno.EMail_Alterar:
                            ((DbContext)context).Entry(t008.NotasFiscais_Movimentos.NotasFiscais_Clientes).Reload();

                            if (t008.NotasFiscais_Movimentos.NotasFiscais_Clientes != null)
                                Email = t008.NotasFiscais_Movimentos.NotasFiscais_Clientes.EMail;
                            break;
                        case Nfe_Status_SolicitacaoRetorno.Imprimir_Contingencia:
                            nQtdeImpressoes = 1;
                            break;
                        case Nfe_Status_SolicitacaoRetorno.Imprimir_Danfe:
                            // Printing with saveindb stores the generated PDF on the return row
                            // and queues nothing more when there are no copies or e-mail.
                            Print(t008, 0, Email, true);
                            break;
                        case Nfe_Status_SolicitacaoRetorno.EMail_Reenviar:
                            Email = t008.T008_Destinatarios;
                            break;
                        default:
                            break;
                    }

                    // Excluir a solicitacao na T008 == DONE!
                    if (!IsInContingenciaOffLine_MDFe &&
                        !new List<int> { 96 }.Contains(t008.T008_Tipo))
                    {
                        t008_Remove(context, t008);
                    }
                    else
                    {
                        // Como é contingência não deve imprimir em momento algum
                        if (t008.T008_NumeroTentativas > 0)
                            nQtdeImpressoes = 0;

                        // Incremento o campo de tentativas
                        t008.T008_NumeroTentativas++;
                    }

                    context.SaveChanges();
                    Transaction.Commit();
                    // Print runs after the commit in its own context, so a failure while printing
                    // cannot roll back the already registered event.
                    Print(t008, nQtdeImpressoes, Email);
                }
                catch (InvalidDataCanRemoveException ex)
                {
                    BaseController.EventLog_Write_DFe($"Solicitação {t008.T008_Tipo}-{(enum_BeltaDex_T008)t008.T008_Tipo} de IDNF: {t008.T008_IDNF} foi removido da fila!\n" +
                        $"{ex.Message}", NameThread, enum_Notification.Warning);

                    t008_Remove(context, t008);

                    context.SaveChanges();
                    Transaction.Commit();
                }
                catch (WrongTypeResponseSefaz ex)
                {
                    // Desfaz as alterações
                    try { Transaction.Rollback(); } catch { }

                    // Logar os XML's obtidos
                    var Stb = new StringBuilder();
                    Stb.Append("O servidor da SEFAZ devolveu um tipo de resposta INESPERADO!\n");
                    Stb.Append($"XML enviado:\n{ex.Request.ToPrettyXml()}\n\n");
                    Stb.Append($"XML resposta:\n{ex.Response.ToPrettyXml()}\n\n");
                    BaseController.EventLog_Write_DFe(Stb.ToString(), NameThread, enum_Notification.Warning);

                    // Registra o erro na solicitação da T008_Nfe_Solicitacoes
                    T008_SaveError(context, t008, ex.Message + "\n\n Detalhes no LOG.", Transaction);
                }
                catch (TryAgainException)
                {
                    context.SaveChanges();
                    Transaction.Commit();
                }
                catch (CommunicationException ex)
                {
                    T008_SaveError(context, t008, ex.FullMessage(), Transaction);
                }
                catch (SolicitacaoCanceladaException)
                {
                    // Desfaz as alterações
                    try { Transaction.Rollback(); } catch { }
                }
                catch (WrongSefazWSVersionException)
                {
                    T008_SaveError(context, t008, "Versão do XML não suportada! Entre em contato com o SUPORTE!", Transaction);
                }
                catch (DbUpdateConcurrencyException)
                {
                    // Solicitacao excluída por outro serviço (mesmo ID)
                    context = null;
                }
                catch (CertificateExpirationException ex)
                {
                    // An expired certificate is rethrown so it escapes Eventos' catch-all only as
                    // a generic Exception, where it is logged.
                    throw new Exception(ex.Message);
                }
                catch (Exception ex)
                {
                    T008_SaveError(context, t008, ex.FullMessage(), Transaction);
                }
            }
        }

        /// <summary>
        ///     Método que envia uma solicitação de Eventos para a SEFAZ a através do webservice
        /// </summary>
        /// <param name="context">Contexto do banco de dados</param>
        /// <param name="t008">Objeto que contém a t008 corrente da fila de processamento da MDF-e</param>
        private void Svc_Eventos(ContextModel context, T008_Nfe_Solicitacoes t008)
        {
            #region Variáveis Locais

            // Criamos um evento principal para apresentar os dados genericos para serem utilizados em todos os casos
            eventoMDFe evento = new eventoMDFe();
            // At most three passes are made. Each time-zone correction and each empty reply uses
            // up one pass.
            int nCount = 3;
            bool IsEventoRespondido = false;

            ParametersMakeXml parameters = new ParametersMakeXml();
            string sXMLRetorno = string.Empty;

            // Busca a UF da empresa
            string nProtocolo = GetUfEmpresa.C005_ID.ToString();
            // Busca definição de código por tipo de evento
            string EnumCancelStr = ((long)Nfe_Eventos.Cancelar).ToString();
            // Busca o serviço SEFAZ que será utilizado
            parameters.ServiceData = GetServiceData(Documentos, enum_DFe_ServicosSefaz.RecepcaoEvento,
                t008.T008_ChaveAcesso.Substring(20, 2), nProtocolo);
            parameters.T008 = t008;

            // Define as informações básicas do evento para a autorização na SEFAZ
            parameters.Evento = new EventosXml
            {
                Uf = nProtocolo,
                Versao = parameters.ServiceData.Versao
            };

            // Preenche o evento e copia os valores para a variável temporária
            evento = XmlHandler.UnSerializer(DocXml.MakeXml(TipoEvento.Eventos, parameters), typeof(eventoMDFe)) as eventoMDFe;
            #endregion

            while (!nCount.Equals(0))
            {
                // Serializar a classe do evento
                string sXML = XmlHandler.DoSerializer(evento, "http://www.portalfiscal.inf.br/mdfe");

                // Assina a mensagem do XML
                sXML = XmlTools.Sign(sXML, Certificado, "infEvento", "eventoMDFe", IsCertificateBD);

                // Validar o XML gerado e assinado com o Schema do MDF-e
                XmlHandler.Validate(sXML, XmlTools.GetXmlSchemaSet(parameters.Evento.Schema, DocXml.Doc));

                // Envia o evento para a SEFAZ
                retEventoMDFe Ret = SefazHelper.WsRecepcaoEvento<retEventoMDFe>(sXML, parameters.ServiceData, Certificado, false, false);

                // Se a solicitação deu certo
                if (Ret.infEvento != null)
                {
                    // Registrar o XML retornado
                    sXMLRetorno = Ret.XmlRetorno;
                    XElement docRetorno = XElement.Parse(sXMLRetorno);

                    int retorno = int.Parse(Ret.infEvento.cStat);
                    string xMotivoTec = Ret.infEvento.xMotivo;
                    // Faz a verificação dos possíveis retorno de eventos. 
                    // 578: ajusta o fuso horário da data do evento com o da SEFAZ e tenta novamente
                    if (retorno.Equals(578) && !nCount.Equals(0))
                    {
                        string dStringDtEvento = docRetorno.Descendants(ExtensionsUsage.GetXName("dhRegEvento", DocXml.Doc)).LastOrDefault().Value;

                        // Se o fuso horário estiver diferente ajusta a data do evento
                        if (!evento.infEvento.DataHora_Evento.Substring(19, 6).Equals(dStringDtEvento.Substring(19, 6)))
                            evento.infEvento.DataHora_Evento = evento.infEvento.DataHora_Evento.Substring(0, 19) + dStringDtEvento.Substring(19, 6);

                        nCount--;
                    }
                    else
                    {
                        // Zerar o contador para não dar mais nenhun ajuste de minutos
                        nCount = 0;
                        IsEventoRespondido = true;

                        // Consulta uma vez o status da MDFe para garantir que tenha o conteúdo atualizado mesmo que tenha um retorno inesperado para poder conferir
                        retConsSitMDFe Consulta = Svc_Consulta_Situacao(t008, false);

                        switch (retorno)
                        {
                            // 135: Evento registrado e vinculado a MDF-e
                            case 135:
                                // Registra os dados 
                                if (docRetorno.Descendants(ExtensionsUsage.GetXName("dhRegEvento", DocXml.Doc)).FirstOrDefault() != null)
                                    parameters.Evento.T027.T027_dhRegEvento = DateTime.Parse(docRetorno.Descendants(ExtensionsUsage.GetXName("dhRegEvento", DocXml.Doc)).FirstOrDefault().Value);

                                if (docRetorno.Descendants(ExtensionsUsage.GetXName("nProt", DocXml.Doc)).FirstOrDefault() != null)
                                    parameters.Evento.T027.T027_Protocolo = docRetorno.Descendants(ExtensionsUsage.GetXName("nProt", DocXml.Doc)).FirstOrDefault().Value;

                                // Adiciona o XML de retorno na T009.
                                AddOrUpdateXML(context, t008, sXML, docRetorno.ToString());
                                break;

                            case 218:
                            case 220:
                            case 501:
                            case 580:
                                // Busca o registro de cancelamento na consulta da situação da MDF-e
                                procEventoMDFe eventosMDF = Consulta.ProtocoloEvento.FirstOrDefault(e => e.Evento.infEvento.Tipo_Evento == EnumCancelStr);

                                if (eventosMDF != null)
                                {
                                    // Se a MDF-e não consta como cancelada dispara o erro
                                    if (int.Parse(Consulta.CodigoStatus) != 101)
                                    {
                                        throw new Exception(Consulta.Resposta);
                                    }
                                    else
                                    {
                                        // Deleta os demais registros do evento de cancelamento
                                        context.T027_EventosNFe.RemoveRange(context.T027_EventosNFe.Where(e =>
                                            e.T027_Tipo.Equals(EnumCancelStr) &&
                                            e.T027_ChaveAcesso.Equals(parameters.Evento.T027.T027_ChaveAcesso) &&
                                            !e.T027_Id.Equals(parameters.Evento.T027.T027_Id)));
                                        context.SaveChanges();

                                        // Atualiza o ID e os dados da autorização
                                        parameters.Evento.T027.T027_Sequencial = 1;
                                        parameters.Evento.T027.T027_dhRegEvento = DateTime.Parse(eventosMDF.RetornoEvento.infEvento.dhRegEvento);
                                        parameters.Evento.T027.T027_Protocolo = eventosMDF.RetornoEvento.infEvento.nProt;
                                    }
                                }
                                else
                                    throw new InvalidOperationException(xMotivoTec + "\nProtocolo de cancelamento não encontrado!");
                                break;
                            case 573:
                            case 631:
                                // Atualiza os dados do documento consultando a SEFAZ
                                VerificaXml(t008);
                                break;
                            default:
                                throw new NfRejectionException(retorno, xMotivoTec);
                        }

                        // Guarda o retorno da consulta no atributo XML (pode ser mais de um evento)
                        sXMLRetorno = Consulta?.XmlRetorno;
                    }
                }
                else
                {
                    // Sem retorno do evento, tenta novamente
                    nCount--;
                }
            }

            // Se for cancelamento serializamos o XML para arquivos e incluímos o mesmo na T009_XML_Zip
            if (parameters.Evento.T027.T027_Tipo.Equals(EnumCancelStr))
            {
                if (!IsEventoRespondido)
                    throw new InvalidOperationException("Evento de cancelamento não registrado na SEFAZ! Tentativas excedidas.");

                if (parameters.Evento.T009 == null)
                {
                    throw new Exception("Retorno da nota com chave de acesso nº " + t008.T008_ChaveAcesso + " não encontrado. Contate o suporte!");
                }

                // Atualiza o Arquivo salvo em disco
                parameters.Evento.T009.T009_XML_Zip = XmlTools.SaveXmlToDisk(parameters.Evento.T009.Get_T009_XML_Zip(),
                    sXMLRetorno, parameters.Evento.T009.T009_ChaveAcesso, BaseController.SettingFileStatic.Config_Dfe_PastaXml,
                    parameters.ServiceData.Versao, DocXml.Doc);

                // 110111 - Cancelamento
                if (parameters.Evento.T027.T027_Tipo.Equals(EnumCancelStr))
                    parameters.Evento.T009.NotasFiscais_Movimentos.IsEstornado = true;
            }
        }

        private void DoWork_GetDateTimeSefaz()
        {
            // consulta o status na sefaz(primeira consulta)
            DateTime datahoraws = new DateTime();
            if (BaseController.SettingFileStatic.Config_Dfe_IsUseTimeSefaz)
            {
                var iCont = 0;
                do
                {
                    try
                    {
                        // If the status call succeeds, the offset is the authority's clock minus
                        // the local clock. Otherwise a zero span is stored, so local time is used
                        // unchanged.
                        BaseControllerSvc.TimeAdjustMdfe = (Svc_Consulta_StatusServidorSefaz(ref datahoraws, ref BaseControllerSvc.TimeZoneMdfe) ? datahoraws.Subtract(DateTime.Now) : DateTime.Now.Subtract(DateTime.Now));
                        // Setting iCont to 4 leaves the loop. Only a wrong web service version
                        // repeats, up to four attempts in total.
                        iCont = 4;
                    }
                    catch (WrongTypeResponseSefaz ex)
                    {
                        var Stb = new StringBuilder();
                        Stb.Append("O servidor da SEFAZ devolveu um tipo de resposta INESPERADO!\n");
                        Stb.Append($"XML enviado:\n{ex.Request.ToPrettyXml()}\n\n");
                        Stb.Append($"XML resposta:\n{ex.Response.ToPrettyXml()}\n\n");
                        BaseController.EventLog_Write_DFe(Stb.ToString(), NameThread, enum_Notification.Warning);
                        BaseControllerSvc.TimeAdjustMdfe = DateTime.Now.Subtract(DateTime.Now);
                        iCont = 4;
                    }
                    catch (WrongSefazWSVersionException)
                    {
                        // Tenta novamente até 3 vezes
                        iCont++;
                    }
                    catch (Exception ex)
                    {
                        //Gravar mensagem de erro no LOG
                        BaseControllerSvc.TimeAdjustMdfe = DateTime.Now.Subtract(DateTime.Now);
                        BaseController.EventLog_Write_DFe(

                            $"Ocorreu um erro ao tentar obter o status do serviço ({DocXml.Doc.GetAtt_Modelo()}) - SEFAZ-{GetUfEmpresa.C005_Sigla}!\n\n" +
                            $"{ex.FullMessage()}", NameThread, enum_Notification.Warning);
                        iCont = 4;
                    }
                } while (iCont < 4);

                // Se retornou vazio define o fuso horário local
                if (String.IsNullOrEmpty(BaseControllerSvc.TimeZoneMdfe))
                    BaseControllerSvc.TimeZoneMdfe = DateTime.Now.ToString("zzz");
            }
            else
            {
                BaseController.EventLog_Write_DFe("O TSDFe está configurado para utilizar o data/horário do S.0.!", NameThread, enum_Notification.Warning);
                // With the setting off, no adjustment is applied and the local offset is used for
                // every MDF-e timestamp.
                BaseControllerSvc.TimeAdjustMdfe = TimeSpan.Zero;
                BaseControllerSvc.TimeZoneMdfe = DateTime.Now.ToString("zzz");
            }
        }

        /// <summary>
        /// Metodo responsavel por consultar status site Sefaz
        /// </summary>
        /// <param name="datahoraws">Data/hora obtida do webservice</param>
        /// <param name="timeZoneSefaz">Fuso horário utilizado pela SEFAZ</param>
        /// <returns>Retorna true quando obtém a data/hora do webservice</returns>
        protected bool Svc_Consulta_StatusServidorSefaz(ref DateTime datahoraws, ref string timeZoneSefaz)
        {

            var parameters = new ParametersMakeXml();

            // Busca a UF da empresa
            string nProtocolo = GetUfEmpresa.C005_ID.ToString();

            // Busca o serviço SEFAZ que será utilizado
            parameters.ServiceData = GetServiceData(Documentos, enum_DFe_ServicosSefaz.NfeStatusServico,
                DocXml.Doc.GetAtt_Modelo(), nProtocolo);

            // Realiza a consulta
            string sXML = DocXml.MakeXml(TipoEvento.ConsultaStatusSefaz, parameters);

            // Valida o XML com o Schema do MDF-e
            if (!XmlHandler.Validate(sXML, XmlTools.GetXmlSchemaSet("consStatServMDFe_v" + parameters.ServiceData.Versao, DocXml.Doc)))
                return false;

            // Enviar para a SEFAZ
            var Ret = SefazHelper.WsStatusServico<retConsStatServMDFe>(sXML, parameters.ServiceData, Certificado, false);

            // Código 107: serviço em operação
            string CodStatus = Ret.CodigoStatus;
            string DescricaoStatus = Ret.Resposta;

            if (int.Parse(CodStatus) == (int)SefazResponse.ServicoEmOperacao)
            {
                // Grava o retorno da SEFAZ no LOG
                string XmlRetorno = Ret.XmlRetorno.ToPrettyXml();
                string dhRecbto = Ret.DataHoraRecebimento;
                // Only the first 19 characters, yyyy-MM-ddTHH:mm:ss, are parsed, so the
                // authority's wall-clock time is taken without offset conversion. The offset is
                // read separately from the last six characters.
                datahoraws = DateTime.Parse(dhRecbto.Substring(0, 19));
                BaseController.EventLog_Write_DFe($"Horário obtido do servidor SEFAZ (UF:{nProtocolo} - MODELO:{DocXml.Doc.GetAtt_Modelo()}): {datahoraws}\nXml Retorno:\n{XmlRetorno}", NameThread, enum_Notification.Information);

                string timezonews = dhRecbto.Substring(dhRecbto.Length - 6);
                if (timeZoneSefaz != timezonews)
                    timeZoneSefaz = timezonews;

                return true;
            }
            else
            {
                // Grava o retorno da SEFAZ no LOG
                BaseController.EventLog_Write_DFe($"Ocorreu um erro ao tentar obter o status do serviço!\n{CodStatus} - {DescricaoStatus}" +
                    $"\nXml Retorno:\n{Ret.XmlRetorno}", NameThread, enum_Notification.Error);

                return false;
            }
        }

        /// <summary>
        ///     Método que faz a atualização de xmls das T009 persistidas pelos PDVs
        /// </summary>
        private void VerificaXml(T008_Nfe_Solicitacoes t008 = null)
        {
            try
            {
                // Busca os registros desse PDV; limite de meses para importar x meses para trás
                using (ContextModel dbContext = GetContextModel())
                {
                    // Define as variáveis de filtro do LinqToEntities
                    string modelo = DocXml.Doc.GetAtt_Modelo();
                    List<T009_Nfe_Retornos> T009 = null;
                    if (t008 != null)
                    {
                        T009 = dbContext.T009_Nfe_Retornos.Where(a => a.T009_IDNF == t008.T008_IDNF).ToList();
                    }
                    else
                    {
                        // Without a request, up to 10 unverified rows of this model from the last
                        // three months are checked per run, newest IDNF first.
                        T009 = dbContext.T009_Nfe_Retornos.Where(a => new[] { modelo }.Contains(a.T009_Modelo)
                                && a.T009_dtVerificacao == null
                                && FenteDex.Framework.Model.Functions.EFCoreFunctions.SqlDateDiff("MONTH", a.T009_DataHora_Retorno, DateTime.Now) <= 3).OrderByDescending(a => a.T009_IDNF).Take(10).ToList();
                    }

                    // Percorre os registros para atualizar ou consultar o status do DF-e
                    foreach (T009_Nfe_Retornos item in T009)
                    {

                        bool verificado = false;
                        // Carrega as variáveis para facilitar leitura do código
                        T008_Nfe_Solicitacoes t008Ver = null;

                        if (t008 == null)
                        {
                            // Cria uma T008 de verificação
                            t008Ver = new T008_Nfe_Solicitacoes()
                            {
                                T008_IDNF = item.T009_IDNF,
                                T008_DataHora = DateTime.Now,
                                T008_NumeroTentativas = (int)Nfe_Tentativas_Retorno.Sem_Tentativa,
                                T008_Tipo = (int)Nfe_Status_SolicitacaoRetorno.Check_Fila,
                                T008_ChaveAcesso = item.T009_ChaveAcesso,
                                T008_Estacao = Environment.MachineName,
                                T008_IsPrintDANFE = false,
                                T008_Modelo = item.T009_Modelo,
                                T008_IsContingenciaOffLine = false,
                                T008_UsuarioSO = "FENTEDEX"
                            };
                        }
                        else { t008Ver = t008; }

                        try
                        {
                            // Trata as variáveis do documento fiscal e protocolo
                            string XML = item.Get_T009_XML_Str();
                            // Rows from the periodic sweep are always consulted. A row tied to a
                            // request is consulted only when its XML lacks an authorized protocol,
                            // has a mismatched key, or is unsigned.
                            bool IsConsultar = t008 == null;

                            // Se houver t008, avalia o XML para decidir se é necessário consultar a SEFAZ
                            if (!IsConsultar && !string.IsNullOrEmpty(XML))
                            {
                                MDFeProc_Root f = null;
                                // Alterado na versão beta 21.04.1 para usar um serizlizador alternativo para validar conteúdo
                                // Melhora na validação dos itens retornados que poderiam ocorrer exceção não tratada mesmo retornando uma tag válida xml
                                try { f = XmlHandler.UnSerializer(XML, typeof(MDFeProc_Root)) as MDFeProc_Root; }
                                catch { }

                                if (f != null)
                                {
                                    t008Ver.T008_ChaveAcesso = f.MDFe.Dados.Id.Substring(4);

                                    IsConsultar = !f.Protocolo.Any(a => a.infProt.CodigoStatus == ((int)SefazResponse.NFe_Autorizada).ToString());
                                    if (!IsConsultar)
                                    {
                                        // Verifica se a chave do protocolo autorizado confere com a do corpo da MDF-e
                                        protMDFe_Inf protMdfe = f.Protocolo.FirstOrDefault(a => a.infProt.CodigoStatus == ((int)SefazResponse.NFe_Autorizada).ToString()).infProt;
                                        MDFeRoot Mdfe = f.MDFe;
                                        IsConsultar = protMdfe.ChaveAcesso != Mdfe.Dados.Id.Substring(4);
                                    }

                                    // Se o XML não contiver assinatura força uma reassinatura do documento.
                                    if (!IsConsultar)
                                    {
                                        IsConsultar = !XML.Contains("Signature");
                                    }
                                }
                            }
                            else if (!IsConsultar)
                            {
                                BaseController.EventLog_Write_DFe($"Documento eletronico com chave [{t008Ver.T008_ChaveAcesso}] sem XML," +
                                    $" Avaliar se podemos criar uma T008 em contingencia para envio!", NameThread, enum_Notification.Error);
                            }

                            // Inutilizadas não geram consulta
                            if (IsConsultar && !XML.Contains("retInutNFe"))
                            {
                                if (String.IsNullOrEmpty(t008Ver.T008_ChaveAcesso))
                                {
                                    // When no key is known, it is rebuilt from the movement's
                                    // date, model, series, number and random code.
                                    t008Ver.T008_ChaveAcesso = GetChaveAcesso(item.NotasFiscais_Movimentos.DataHora_Movimento.Value, item.T009_Modelo,
                                    item.NotasFiscais_Movimentos.Modelo_Notas_Fiscais.Serie, item.NotasFiscais_Movimentos.Numero_Nota_Fiscal, item.NotasFiscais_Movimentos.CodigoAleatorio,
                                        item.T009_IsContingenciaOffLine);
                                }
                                // Consulta o status na SEFAZ
                                retConsSitMDFe ConsSitNfe = Svc_Consulta_Situacao(t008Ver, false);

                                // Loop de verificações
                                if (ConsSitNfe != null)
                                {
                                    // Usa o retorno do protocolo para atualizar os dados da T009 se houver
                                    if (ConsSitNfe.Protocolo != null)
                                    {
                                        AtualizaProtocolo(dbContext, t008Ver, ConsSitNfe);
                                        // Each update runs through other queries on the same
                                        // context, so the changes are saved and the row is
                                        // reloaded to see them before later edits.
                                        dbContext.SaveChanges();
                                        dbContext.Entry(item).Reload();
                                    }

                                    // Usa o retorno do protocolo de eventos para atualizar os dados da T009 se houver
                                    if (ConsSitNfe.ProtocoloEvento?.Any() == true)
                                    {
                                        AtualizaStatus(dbContext, t008Ver, ConsSitNfe);
                                        dbContext.SaveChanges();
                                        dbContext.Entry(item).Reload();
                                    }

                                    // "Assinatura bugada:\nUTF-16LE does not support an encoding signature byte order."
                                    if (!XML.Contains("Signature"))
                                    {
                                        XML = XmlTools.Sign(XML, Certificado, "infMDFe", "MDFe", IsCertificateBD);
                                        item.T009_XML_Zip = ZipFile.Compress_FileToDB(XML);
                                    }

                                    BaseController.EventLog_Write_DFe($"Documento eletronico com chave [{t008Ver.T008_ChaveAcesso}] ATUALIZADA!", NameThread, enum_Notification.Warning);
                                }
                                else
                                {
                                    // Avisa sobre a ausência de retorno
                                    BaseController.EventLog_Write_DFe($"Documento eletronico com chave [{t008Ver.T008_ChaveAcesso}] não encontrado na base da SEFAZ,"
                                        + " Avaliar se podemos criar uma T008 em contingencia para envio!", NameThread, enum_Notification.Error);
                                }
                            }

                            // verificado is set only on completion or on a rejection. Communication and
                            // certificate failures leave the row unverified, so a later sweep
                            // retries it.
                            verificado = true;
                        }
                        catch (NfRejectionException ex)
                        {
                            // Sefaz retornou 217: documento não encontrado
                            if (new[] { 217 }.Contains(ex.cStat))
                                BaseController.EventLog_Write_DFe($"Documento eletronico com chave [{t008Ver.T008_ChaveAcesso}] não encontrado na base da SEFAZ," +
                                    " Avaliar se podemos criar uma T008 em contingencia para envio!", NameThread, enum_Notification.Error);

                            verificado = true;
                        }
                        catch (WrongTypeResponseSefaz ex)
                        {
                            // Trata quando o tipo do retorno é diferente do esperado
                            BaseController.EventLog_Write_DFe("O servidor da SEFAZ devolveu um tipo de resposta INESPERADO!", NameThread, 
                                enum_Notification.Warning, ex.Request, ex.Response);
                            T008_SaveError(dbContext, t008Ver, ex.Message + "\nDetalhos no LOG.");
                        }
                        catch (CommunicationException ex)
                        {
                            T008_SaveError(dbContext, t008Ver, ex.FullMessage());
                        }
                        catch (WrongSefazWSVersionException)
                        {
                            T008_SaveError(dbContext, t008Ver, "Versão do XML não suportada! Entre em contato com o SUPORTE!");
                        }
                        catch (CertificateExpirationException ex)
                        {
                            BaseController.EventLog_Write_DFe(ex.FullMessage(), NameThread, enum_Notification.Error);
                            // An expired certificate stops the whole service, because no later
                            // call can succeed without it.
                            Common.ParaServico(enum_ServiceOrApp.Service);
                        }
                        catch (TryAgainException)
                        {
                            BaseController.EventLog_Write_DFe($"Falha ao consultar o status do DF-e. Tentativa {t008Ver.T008_NumeroTentativas} de 3", NameThread, enum_Notification.Warning);
                            T008_SaveError(dbContext, t008Ver, "Tentativas de consultar o status do DF-e excedidas! Entre em contato com o SUPORTE!");
                        }
                        finally
                        {
                            // Marca como verificado
                            if (verificado)
                            {
                                item.T009_dtVerificacao = DateTime.Now;
                                item.T009_dtAtualizacaoStatusDFe = DateTime.Now;
                            }
                        }

                        // Salva no banco de dados as alterações realizadas
                        dbContext.SaveChanges();
                    }
                }
            }
            catch (Exception exe)
            {
                BaseController.EventLog_Write_DFe(exe.FullMessage(), NameThread, enum_Notification.Error);
            }
        }

        private void AtualizaProtocolo(ContextModel context, T008_Nfe_Solicitacoes t008, retConsSitMDFe consSitMDFe)
        {
            T009_Nfe_Retornos t009 = context.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_ChaveAcesso == t008.T008_ChaveAcesso);

            if (t009 == null)
            {
                // The fallback by IDNF is used only when the key's issuer document matches the
                // company. This also copies the new key onto that row.
                if (t008.T008_ChaveAcesso.Substring(6, 14).ToCPFCNPJ() == GetEmpresa.CNPJ)
                {
                    t009 = context.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_IDNF == t008.T008_IDNF);
                    t009.T009_ChaveAcesso = t008.T008_ChaveAcesso;
                }
            }

            if (t009 != null)
            {
                int nStatus = int.Parse(consSitMDFe.CodigoStatus);
                string xMotivo = consSitMDFe.Resposta;
                StringBuilder Sb = new StringBuilder("Status do DF-e de SAÍDA atualizado:\nChave:" + consSitMDFe.ChaveAcesso);

                // Statuses above 101 are unexpected, except 132, so the stored data is not touched
                // on other answers.
                if (nStatus > 101 && nStatus != 132)
                {
                    throw new InvalidOperationException($"Retorno inesperado da SEFAZ-{GetUfEmpresa.C005_Sigla}\nCódigo:{nStatus}\nMotivo:{xMotivo}");
                }

                if (t009.T009_Protocolo != consSitMDFe.Protocolo.infProt.Protocolo)
                {
                    Sb.Append($"\nProtolo: de{t009.T009_Protocolo} para {consSitMDFe.Protocolo.infProt.Protocolo}");
                    t009.T009_Protocolo = consSitMDFe.Protocolo.infProt.Protocolo;
                }

                if (t009.T009_DataHora_Retorno != DateTime.Parse(consSitMDFe.Protocolo.infProt.DataRecebimento))
                {
                    Sb.Append($"\nData/Hora Retorno: de{t009.T009_DataHora_Retorno} para {consSitMDFe.Protocolo.infProt.DataRecebimento}");
                    t009.T009_DataHora_Retorno = DateTime.Parse(consSitMDFe.Protocolo.infProt.DataRecebimento);
                }

                // Status 101 marks the movement as reversed once. A movement that is already
                // reversed is left as it is.
                if (t009.NotasFiscais_Movimentos.IsEstornado == false && nStatus == 101)
                {
                    Sb.Append("\nStatus: de Autorizada para Cancelada");
                    t009.NotasFiscais_Movimentos.IsEstornado = true;
                }

                // Atualiza o Arquivo salvo em disco
                t009.T009_XML_Zip = XmlTools.SaveXmlToDisk(t009.Get_T009_XML_Zip(),
                    consSitMDFe.XmlRetorno, t009.T009_ChaveAcesso, BaseController.SettingFileStatic.Config_Dfe_PastaXml,
                    consSitMDFe.versao, DocXml.Doc);
            }
            else
            {
                throw new InvalidOperationException($"A DF-e [{t008.T008_ChaveAcesso}] - Id [{t008.T008_IDNF}] não foi encontrada na base de dados.");
            }
        }

        private void AtualizaStatus(ContextModel context, T008_Nfe_Solicitacoes t008, retConsSitMDFe consSitMDFe)
        {
            // Only these three event types are synchronized from the authority's event list into
            // T027 and the stored XML.
            string[] allowDFeEvents = { ((long)Nfe_Eventos.Cancelar).ToString(),
                                        "110112",
                                        "110116" };
            int nStatus = int.Parse(consSitMDFe.CodigoStatus);
            string xMotivo = consSitMDFe.Resposta;

            // Documentos eletronicos de SAIDA
            T009_Nfe_Retornos t009 = context.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_ChaveAcesso == t008.T008_ChaveAcesso);

            if (t009 == null)
            {
                if (t008.T008_ChaveAcesso.Substring(6, 14).ToCPFCNPJ() == GetEmpresa.CNPJ)
                {
                    t009 = context.T009_Nfe_Retornos.FirstOrDefault(e => e.T009_IDNF == t008.T008_IDNF);
                    t009.T009_ChaveAcesso = t008.T008_ChaveAcesso;
                }
            }

            if (t009 != null)
            {
                t009.T009_dtAtualizacaoStatusDFe = DateTime.Now;
                // Status and files are updated only when the consult is about this row's key or
                // the request's key.
                if (t009.T009_ChaveAcesso == consSitMDFe.ChaveAcesso || t008.T008_ChaveAcesso == consSitMDFe.ChaveAcesso)
                {
                    StringBuilder Sb = new StringBuilder("Status do DF-e de SAÍDA atualizado:\nChave:" + consSitMDFe.ChaveAcesso);

                    switch (nStatus)
                    {
                        case (int)SefazResponse.NFe_Autorizada:
                            if (t009.T009_Protocolo != consSitMDFe.Protocolo.infProt.Protocolo)
                            {
                                Sb.Append($"\nProtolo: de{t009.T009_Protocolo} para {consSitMDFe.Protocolo.infProt.Protocolo}");
                                t009.T009_Protocolo = consSitMDFe.Protocolo.infProt.Protocolo;
                            }

                            if (t009.T009_DataHora_Retorno != DateTime.Parse(consSitMDFe.Protocolo.infProt.DataRecebimento))
                            {
                                Sb.Append($"\nData/Hora Retorno: de{t009.T009_DataHora_Retorno} para {consSitMDFe.Protocolo.infProt.DataRecebimento}");
                                t009.T009_DataHora_Retorno = DateTime.Parse(consSitMDFe.Protocolo.infProt.DataRecebimento);
                            }
                            break;
                        // 101 - Cancelamento homologado
                        case 101:
                            if (t009.NotasFiscais_Movimentos.IsEstornado == false)
                            {
                                Sb.Append("\nStatus: de Autorizada para Cancelada");
                                t009.NotasFiscais_Movimentos.IsEstornado = true;
                            }
                            break;
                        default:
                            // Não faz nada
                            break;
                    }

                    MDFeProc_Root nfefiscal = XmlHandler.UnSerializer(t009.Get_T009_XML_Str(), typeof(MDFeProc_Root)) as MDFeProc_Root;

                    // Verificar se a chave da nota está diferente
                    if (t009.T009_ChaveAcesso != nfefiscal.MDFe.Dados.Id.Substring(4))
                    {
                        Sb.Append($"\nChave Acesso: de {t009.T009_ChaveAcesso} para {nfefiscal.MDFe.Dados.Id.Substring(4)}");
                        // When the stored body carries a different key, the body is rewritten to
                        // the row's key and emission type and signed again, because the old
                        // signature covers the old Id.
                        nfefiscal.MDFe.Dados.Id = "MDFe" + t009.T009_ChaveAcesso;
                        // The old signature no longer matches the new key, so it is dropped before signing again.
                        nfefiscal.MDFe.Signature = null;
                        nfefiscal.MDFe.Dados.Identificacao.TipoEmissao = t009.T009_ChaveAcesso.Substring(34, 1);

                        string XmlGen = XmlHandler.DoSerializer(nfefiscal, "http://www.portalfiscal.inf.br/mdfe");
                        XmlGen = XmlTools.Sign(XmlGen, Certificado, "infMDFe", "MDFe", IsCertificateBD);

                        // Atualiza o Arquivo salvo em disco
                        t009.T009_XML_Zip = XmlTools.SaveXmlToDisk(ZipFile.Compress_FileToDB(XmlGen), consSitMDFe.XmlRetorno, t009.T009_ChaveAcesso,
                            BaseController.SettingFileStatic.Config_Dfe_PastaXml, consSitMDFe.versao, DocXml.Doc);
                    }
                    else
                    {
                        // Atualiza o Arquivo salvo em disco
                        t009.T009_XML_Zip = XmlTools.SaveXmlToDisk(t009.Get_T009_XML_Zip(), consSitMDFe.XmlRetorno, t009.T009_ChaveAcesso,
                            BaseController.SettingFileStatic.Config_Dfe_PastaXml, consSitMDFe.versao, DocXml.Doc);
                    }

                    // Verificar se a chave retornada tem formato de contingência
                    if ((t009.T009_IsContingenciaOffLine = t009.T009_ChaveAcesso.Substring(34, 1) == "9") == true)
                    {
                        Sb.Append($"\nContingência: de {t009.T009_IsContingenciaOffLine} para {t009.T009_ChaveAcesso.Substring(34, 1) == "9"}");
                        t009.T009_IsContingenciaOffLine = t009.T009_ChaveAcesso.Substring(34, 1) == "9";
                    }
                }
            }

            // Filtra documentos já listados, eventos que estão no filtro
            IEnumerable<procEventoMDFe> eventos = consSitMDFe.ProtocoloEvento.Where(e => allowDFeEvents.Contains(e.Evento.infEvento.Tipo_Evento));

            // Percorre os eventos para atualizar o status destes caso necessário
            foreach (procEventoMDFe item in eventos)
            {
                // Evento principal
                registroEvento infEvento = item.Evento.infEvento;

                // Retorno em si
                infEvento retorno = item.RetornoEvento.infEvento;

                // Nummero do evento
                int nSeqEvento = int.Parse(retorno.nSeqEvento);

                // Events are matched by key, type and sequence. A new row is added, and an
                // existing row gets the protocol and time from the authority.
                T027_EventosNFe evento = context.T027_EventosNFe.FirstOrDefault(e => e.T027_ChaveAcesso == t008.T008_ChaveAcesso &&
                                                                                e.T027_Tipo == retorno.tpEvento &&
                                                                                e.T027_Sequencial == nSeqEvento);

                if (evento == null)
                    context.T027_EventosNFe.Add(new T027_EventosNFe()
                    {
                        T027_ChaveAcesso = t008.T008_ChaveAcesso,
                        T027_dhEvento = DateTime.Parse(infEvento.DataHora_Evento),
                        T027_dhRegEvento = DateTime.Parse(retorno.dhRegEvento),
                        T027_Protocolo = retorno.nProt,
                        T027_Sequencial = int.Parse(retorno.nSeqEvento),
                        T027_Tipo = retorno.tpEvento,
                        T027_xTExto = null
                    });
                else
                {
                    // Atualiza o protocolo e a data de registro caso contrário
                    evento.T027_Protocolo = retorno.nProt;
                    evento.T027_dhRegEvento = DateTime.Parse(retorno.dhRegEvento);
                    context.SaveChanges();
                }

                string sXMLEnv = XmlHandler.DoSerializer(item.Evento, "http://www.portalfiscal.inf.br/mdfe");
                string sXMLRet = XmlHandler.DoSerializer(item.RetornoEvento, "http://www.portalfiscal.inf.br/mdfe");
                AddOrUpdateXML(context, t008, sXMLEnv, sXMLRet);
            }
        }

        /// <summary>
        ///     Método que faz a impressão dos documentos eletrônicos associados a uma msg T008
        /// </summary>
        /// <param name="t008"></param>
        private void Print(T008_Nfe_Solicitacoes t008, short copias, string email, bool saveindb = false)
        {
            try
            {
                using (ContextModel Context = GetContextModel())
                {
                    Orientacao orientacaoPapel = (Orientacao)BaseController.SettingFileStatic.Config_Dfe_PaginaOrientacao;
                    byte[] nReportFile = new byte[0];

                    // Busca a impressão a ser realizada, há na venda itens que não vão gerar impressão local!
                    if (copias <= 0 && string.IsNullOrEmpty(email) && !saveindb)
                        return;

                    // Consulta o número do docuemento fiscal e protocolo para gerar o relatório
                    T009_Nfe_Retornos t009 = Context.T009_Nfe_Retornos.FirstOrDefault(t => t.T009_IDNF == t008.T008_IDNF);

                    if (t009 == null)
                        throw new Exception("Conhecimento transporte nº " + t008.T008_IDNF + " não encontrada.");

                    // Apenas gera o print nas solicitações que necessita!
                    int[] numbers = { (int)Nfe_Status_SolicitacaoRetorno.Autorizar,
                                      (int)Nfe_Status_SolicitacaoRetorno.Cancelar,
                                      (int)Nfe_Status_SolicitacaoRetorno.Imprimir_Danfe,
                                      (int)Nfe_Status_SolicitacaoRetorno.Imprimir_Contingencia,
                                      (int)Nfe_Status_SolicitacaoRetorno.Impressao_Generica
                                    };
                    if (numbers.Contains(t008.T008_Tipo))
                        nReportFile = Print_Pdf(t008, Context, t009.Get_T009_XML_Str(), orientacaoPapel);

                    // Gravar o documento gerado na T009
                    if (saveindb)
                        t009.T009_Danfe = nReportFile.Length != 0 ? nReportFile : null;

                    // Printing is not done here. A generic print request carrying the PDF is
                    // queued for the station.
                    if (copias > 0)
                    {
                        Context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes
                        {
                            T008_ChaveAcesso = t008.T008_ChaveAcesso,
                            T008_DataHora = t008.T008_DataHora,
                            T008_Estacao = t008.T008_Estacao,
                            T008_UsuarioSO = t008.T008_UsuarioSO,
                            T008_IDNF = t008.T008_IDNF,
                            T008_IsContingenciaOffLine = t008.T008_IsContingenciaOffLine,
                            T008_IsPrintDANFE = t008.T008_IsPrintDANFE,
                            T008_Modelo = t008.T008_Modelo,
                            T008_NumeroTentativas = (int)Nfe_Tentativas_Retorno.Sem_Tentativa,
                            T008_Tipo = (int)Nfe_Status_SolicitacaoRetorno.Impressao_Generica,
                            T008_Danfe = nReportFile.Length != 0 ? nReportFile : null
                        });
                    }

                    if (!string.IsNullOrEmpty(email))
                    {
                        // An e-mail request is queued only once per document and station, so
                        // repeated cancellations or resends do not send duplicates.
                        if (!Context.T008_Nfe_Solicitacoes.Any(s => s.T008_IDNF.Equals(t008.T008_IDNF) &&
                                                                    s.T008_Tipo.Equals((int)Nfe_Status_SolicitacaoRetorno.EMail_Enviar) &&
                                                                    s.T008_Estacao.Equals(t008.T008_Estacao)))
                        {
                            nReportFile = Print_Pdf(t008, Context, t009.Get_T009_XML_Str(), orientacaoPapel);

                            Context.T008_Nfe_Solicitacoes.Add(new T008_Nfe_Solicitacoes
                            {
                                T008_ChaveAcesso = t008.T008_ChaveAcesso,
                                T008_DataHora = t008.T008_DataHora,
                                T008_Estacao = t008.T008_Estacao,
                                T008_UsuarioSO = t008.T008_UsuarioSO,
                                T008_IDNF = t008.T008_IDNF,
                                T008_IsContingenciaOffLine = t008.T008_IsContingenciaOffLine,
                                T008_IsPrintDANFE = t008.T008_IsPrintDANFE,
                                T008_Modelo = t008.T008_Modelo,
                                T008_NumeroTentativas = (int)Nfe_Tentativas_Retorno.Sem_Tentativa,
                                T008_Tipo = (int)Nfe_Status_SolicitacaoRetorno.EMail_Enviar,
                                T008_Danfe = nReportFile.Length != 0 ? nReportFile : null,
                                T008_Destinatarios = email,
                                T008_XML = t009.Get_T009_XML_Str()
                            });
                        }
                    }
                    Context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                BaseController.EventLog_Write_DFe(ex.FullMessage(), NameThread, enum_Notification.Error);

                // Não dispara erro nos casos de emissões (autorização e cancelamento)
                if (!new[] { (int)Nfe_Status_SolicitacaoRetorno.Autorizar, (int)Nfe_Status_SolicitacaoRetorno.Cancelar }.Contains(t008.T008_Tipo))
                    throw new Exception(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        ///     Método que gera o PDF do documento da MDF-e
        /// </summary>
        /// <param name="t008"></param>
        /// <param name="Context"></param>
        /// <param name="Xml"></param>
        /// <param name="orientacaoPapel"></param>
        /// <returns>Retorna o documento em PDF formatado em Byte[]</returns>
        private byte[] Print_Pdf(T008_Nfe_Solicitacoes t008, ContextModel Context, string Xml, Orientacao orientacaoPapel)
        {
            DanfeViewModel DanfeViewModel = DanfeViewModelCreator.CriarDeStringXml(Xml, orientacaoPapel, true);

            using (Danfe DanfePdf = new Danfe(DanfeViewModel))
            {
                // Inutilizados não carregam movimentos
                NotasFiscais_Movimentos movimentos = Context.NotasFiscais_Movimentos.FirstOrDefault(a => a.Codigo == t008.T008_IDNF);

                // The movement is dereferenced without a null check, so a missing movement throws,
                // and the caller handles it as a print failure.
                if (movimentos.Modelo_Notas_Fiscais.Logotipo != null)
                {
                    DanfeViewModel.LogoMarca = new MemoryStream(movimentos.Modelo_Notas_Fiscais.Logotipo);
                }

                using (var reportStream = new MemoryStream())
                {
                    DanfePdf.Gerar();
                    DanfePdf.Salvar(reportStream);

                    // The stream is rewound before copying. ToArray copies regardless of position,
                    // so the rewind does not change the result.
                    reportStream.Position = 0;
                    return reportStream.ToArray();
                }
            }
        }

        #endregion Private Methods

        #endregion Métodos
    }
}
