/*
 * Wraps a single card-payment acquirer behind retrying calls for admin, create, query, confirm,
 * cancel, progress and document-capture operations. The constructor builds the shared
 * Proxy_Parametros from the company and from the cards whose Integradora is 1. Every operation
 * then calls GetTef to create the acquirer lazily from the transaction's eTef before delegating to
 * it. Network failures (WebException) are retried up to three attempts in total and then reported
 * through SetError_TechPay; any other exception is rethrown as InvalidOperationException. CloseTef
 * drops the acquirer so that the next call builds a fresh one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.Infra.DataContracts;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Framework.DigitalWallet
{
    public class BaseTef : Base
    {
        public BaseTef(List<Proxy_CartoesCD> cartoes, Proxy_Empresa empresa, FileSettings settings)
        {
            // Empresa and Settings must be assigned before Inicializa, which reads Settings for
            // the homologation flag and stores the parameters that GetTef later passes to the
            // acquirer together with Empresa.CNPJ.
            this.Empresa = empresa;
            this.Settings = settings;

            Inicializa(cartoes, empresa);
        }
        private Proxy_Empresa Empresa { get; set; }
        private FileSettings Settings { get; set; }

        /// <summary>
        /// Holds the acquirer shared by all operations. It is set only by GetTef and cleared by
        /// CloseTef, and stays null until a fiserv transaction or type is requested.
        /// </summary>
        private ITef _Adquirente = null;
        public ITef Adquirente { get { return this._Adquirente; } }

        private void Inicializa(List<Proxy_CartoesCD> cartoes, Proxy_Empresa empresa)
        {
            Proxy_Parametro proxy_Parametro = new Proxy_Parametro
            {
                Empresa = empresa,
                IsHomologacao = Settings.Config_DigitalWallet_IsHomologacao
            };

            // Only cards with Integradora equal to 1 become wallets; cards with any other value
            // are ignored. With an empty list, or no matching cards, the loop never assigns
            // TechPay here.
            foreach (Proxy_CartoesCD _card in cartoes.Where(a => a.Integradora == 1).ToList())
            {
                // The Integradora and OperadoraDigital values are cast straight to the enums with
                // the null-forgiving operator, so a card must carry both values.
                Proxy_Carteira carteira = new Proxy_Carteira()
                {
                    eIntegradora = (enum_DW_Integradora)_card.Integradora!,
                    eTef = (enum_DW_Tef)_card.OperadoraDigital!,
                    ContaCorrente = _card.Contas_Correntes,
                };

                switch (_card.OperadoraDigital)
                {
                    case (int)enum_DW_Integradora.Pagarme:
                        break;
                    case (int)enum_DW_Integradora.Pagseguro:
                        break;
                    case (int)enum_DW_Integradora.Pagveloz:
                        break;
                }

                // The collection is created on the first matching card and then reused, so every
                // matching card is added to the same TechPay list in input order.
                if (proxy_Parametro.TechPay == null)
                {
                    proxy_Parametro.TechPay = new System.Collections.ObjectModel.ObservableCollection<Proxy_Carteira>();
                }

                proxy_Parametro.TechPay.Add(carteira);

            }


            this.Proxy_Parametros = proxy_Parametro;
        }
        private void GetTef(Proxy_Transacoes? transacao = null, enum_DW_Tef? eTef = null, bool isForce = false, bool isInitialize = false)
        {
            try
            {
                // An explicit eTef wins over the transaction's own eTef, and nenhum is the
                // fallback when both are null. Listagem_Adquirentes relies on the explicit
                // argument because it has no transaction.
                enum_DW_Tef eTefAtual = eTef ?? transacao?.eTef ?? enum_DW_Tef.nenhum;

                // Only fiserv (SiTef) creates an acquirer. Any other value leaves _Adquirente as it
                // was, which may be null.
                if (_Adquirente == null || isForce)
                {
                    switch (eTefAtual)
                    {
                        case enum_DW_Tef.nenhum: break;
                        case enum_DW_Tef.StoneConnect: break;
                        case enum_DW_Tef.fiserv:
                            // This line is reached only when no acquirer exists or isForce is set.
                            // The fourth argument is true when there was no previous instance, and
                            // false when isForce replaces an existing one.
                            _Adquirente = new ITef_SExpress(this.Proxy_Parametros, this.Settings, this.Empresa.CNPJ, _Adquirente == null, false);
                            break;
                    }
                }
            }
            catch
            {//Quando não acha o CNPJ na retaguarda ele gera uma exceção. Não colocar mensagem
            }
        }
        #region :: TEF ::
        public Proxy_Tef Administrativo(Proxy_Transacoes transacao, IntPos_File intpos)
        {
            // The retry pattern shared by every operation below works like this. After failures
            // with WebException, qtTry goes 1 and 2, and both attempts continue. On the third
            // failure qtTry is 3, the error is recorded and null is returned.
            int qtTry = 0;
            while (true)
            {
                try
                {
                    qtTry++;
                    // GetTef runs on every attempt but does not rebuild an existing acquirer, so
                    // retries reuse the same instance.
                    GetTef(transacao);
                    // If GetTef left Adquirente null, this dereference throws a non-WebException.
                    // That exception is not retried and surfaces as InvalidOperationException.
                    return Adquirente!.Administrativo(transacao, intpos);
                }
                catch (System.Net.WebException ex)
                {
                    if (qtTry < 3) continue;
                    SetError_TechPay("Não foi possivel gerar o ADMINISTRATIVO, após 3 tentativas!", ex, transacao.eStatus!, null);
                    return null;
                }
                catch (Exception ex)
                {
                    // Only the message is carried over to the new exception; the original
                    // exception is not attached as its inner exception.
                    throw new InvalidOperationException(ex.Message);
                }
            }
        }
        public Proxy_Tef_Captura CapturaDocumento(Proxy_Transacoes transacao, IntPos_File intpos, Proxy_Tef_Captura captura)
        {
            int qtTry = 0;
            while (true)
            {
                try
                {
                    qtTry++;
                    GetTef(transacao);
                    // Only captura reaches the acquirer; transacao is used to resolve the acquirer
                    // and its status for error reporting.
                    return Adquirente!.CapturaDocumento(captura);
                }
                catch (System.Net.WebException ex)
                {
                    if (qtTry < 3) continue;
                    SetError_TechPay("Não foi possivel buscar CAPTURA DE DOCUMENTO, após 3 tentativas!", ex, transacao.eStatus!, null);
                    return null;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(ex.Message);
                }
            }
        }
        public Proxy_Tef Cancelar(Proxy_Transacoes transacao, IntPos_File intpos)
        {
            int qtTry = 0;
            while (true)
            {
                try
                {
                    qtTry++;
                    GetTef(transacao);
                    return Adquirente!.Cancelar(transacao, intpos);
                }
                catch (System.Net.WebException ex)
                {
                    if (qtTry < 3) continue;
                    SetError_TechPay("Não foi possivel gerar o CANCELAMENTO, após 3 tentativas!", ex, transacao.eStatus!, null);
                    return null;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(ex.Message);
                }
            }
        }
        /// <summary>
        /// Unlike the Proxy_Tef operations, this one reports exhausted retries as false instead of
        /// null.
        /// </summary>
        public bool Cancelar_NaoConfirmado(Proxy_Transacoes transacao, IntPos_File intpos)
        {
            int qtTry = 0;
            while (true)
            {
                try
                {
                    qtTry++;
                    GetTef(transacao);
                    // The acquirer receives only intpos here. The transaction matters only for
                    // choosing the acquirer and for the error status.
                    return Adquirente!.Cancelar_NaoConfirmado(intpos);
                }
                catch (System.Net.WebException ex)
                {
                    if (qtTry < 3) continue;
                    SetError_TechPay("Não foi possivel CANCELAR NÃO CONFIRMADO, após 3 tentativas!", ex, transacao.eStatus!, null);
                    return false;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(ex.Message);
                }
            }
        }
        public Proxy_Tef Criar(Proxy_Transacoes transacao, IntPos_File intpos)
        {
            int qtTry = 0;
            while (true)
            {
                try
                {
                    qtTry++;
                    GetTef(transacao);
                    return Adquirente!.Criar(transacao, intpos);
                }
                catch (System.Net.WebException ex)
                {
                    if (qtTry < 3) continue;
                    SetError_TechPay("Não foi possivel gerar COBRANÇA, após 3 tentativas!", ex, transacao.eStatus!, null);
                    return null;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(ex.Message);
                }
            }
        }

        public Proxy_Tef Consulta(Proxy_Transacoes transacao, IntPos_File intpos)
        {
            int qtTry = 0;
            while (true)
            {
                try
                {
                    qtTry++;
                    GetTef(transacao);
                    return Adquirente!.Consulta(transacao, intpos);
                }
                catch (System.Net.WebException ex)
                {
                    if (qtTry < 3) continue;
                    SetError_TechPay("Não foi possivel CONSULTAR, após 3 tentativas!", ex, transacao.eStatus!, null);
                    return null;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(ex.Message);
                }
            }
        }
        public bool Confirma(Proxy_Transacoes transacao, IntPos_File intpos)
        {
            int qtTry = 0;
            while (true)
            {
                try
                {
                    qtTry++;
                    GetTef(transacao);
                    // As with Cancelar_NaoConfirmado, after three WebException failures the caller
                    // gets false and cannot tell it apart from a negative confirmation.
                    return Adquirente!.Confirma(intpos);
                }
                catch (System.Net.WebException ex)
                {
                    if (qtTry < 3) continue;
                    SetError_TechPay("Não foi possivel CONFIRMA, após 3 tentativas!", ex, transacao.eStatus!, null);
                    return false;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(ex.Message);
                }
            }
        }

        public Proxy_Tef Progresso(Proxy_Transacoes transacao, Proxy_Tef progresso)
        {
            int qtTry = 0;
            while (true)
            {
                try
                {
                    qtTry++;
                    GetTef(transacao);
                    // The progress object is passed through unchanged, and the acquirer's Progress
                    // result is returned as is.
                    return Adquirente!.Progress(progresso);
                }
                catch (System.Net.WebException ex)
                {
                    if (qtTry < 3) continue;
                    SetError_TechPay("Não foi possivel PROGREDIR, após 3 tentativas!", ex, transacao.eStatus!, null);
                    return null;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(ex.Message);
                }
            }
        }

        public List<Proxy_ListItem> Listagem_Funcoes(enum_DW_Tef_Funcoes eFuncao)
        {
            // This does not call GetTef, so it returns null until some other call has created the
            // acquirer.
            return this.Adquirente?.ListagemFuncoes(eFuncao);
        }
        public List<Proxy_ListItem> Listagem_Adquirentes()
        {
            List<Proxy_ListItem> result = new List<Proxy_ListItem>();
            // Each enum value except nenhum is tried. Because GetTef without isForce builds only
            // when no acquirer exists, once one has been created every later value checks
            // IsLiberado on that same instance.
            foreach (enum_DW_Tef eTef in Enum.GetValues(typeof(enum_DW_Tef)))
            {
                if (eTef == enum_DW_Tef.nenhum) continue;

                GetTef(eTef: eTef);
                // A value whose GetTef call leaves Adquirente null is skipped. The list item pairs
                // the enum's description with its integer value as text.
                if (Adquirente != null && Adquirente.IsLiberado())
                    result.Add(new Proxy_ListItem(eTef.GetEnumDescription(), ((int)eTef).ToString()));
            }

            return result;
        }
        #endregion

        #region :: Métodos Genéricos ::
        public void RefreshAdquirente(Proxy_Transacoes? transacao = null, bool isInitialize = false)
        {
            // No eTef is forced here, so an existing acquirer is kept. A new one is built only if
            // none exists and the transaction resolves to fiserv.
            GetTef(transacao, isInitialize: isInitialize);
        }
        public void CloseTef()
        {
            _Adquirente?.Close();
            // Clearing the field after Close makes the next operation's GetTef build a new
            // acquirer instead of reusing the closed one.
            _Adquirente = null;
        }
        #endregion
    }
}
