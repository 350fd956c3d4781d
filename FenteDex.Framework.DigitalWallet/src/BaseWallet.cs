/*
 * Routes a company's digital wallet operations to one operator-specific IWallet. The constructor
 * turns the cards into the shared Proxy_Parametros, which every wallet reads when it is built.
 * Each public call then builds a fresh wallet for the transaction's operator and forwards the call
 * to it. Cancelar, Criar, Consulta and Consulta_Periodo try up to three times on WebException and
 * report through SetError_TechPay after the third, while Status retries silently. Any other
 * exception is rethrown as InvalidOperationException keeping only its message. Operadora changes
 * only through RefreshOperadora and supplies the bank for error reports.
 */
using System;
using System.Collections.Generic;
using System.Net;
using FenteDex.Framework.InfraStandard;
using FenteDex.Framework.InfraStandard.Commons;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Framework.DigitalWallet
{
    public class BaseWallet : Base
    {
        /// <summary>
        /// Null until RefreshOperadora runs, so the error reports below pass a null bank before
        /// then.
        /// </summary>
        private IWallet _Operadora;
        public IWallet Operadora => _Operadora;

        public BaseWallet(List<Proxy_CartoesCD> cartoes, Proxy_Empresa empresa, bool IsHomologacao)
        {
            Inicializa(cartoes, empresa, IsHomologacao);
        }
        /// <summary>
        /// Builds the wallet parameters from the cards: every card with a digital operator becomes
        /// one wallet, its bank read from the account's 3-digit bank code ("001" is Brasil).
        /// </summary>
        private void Inicializa(List<Proxy_CartoesCD> cartoes, Proxy_Empresa empresa, bool IsHomologacao)
        {
            var proxy_Parametro = new Proxy_Parametro
            {
                Empresa = empresa,
                IsHomologacao = IsHomologacao,
                TechPay = new System.Collections.ObjectModel.ObservableCollection<Proxy_Carteira>()
            };

            // Cards without a digital operator are dropped; if none remain, TechPay is empty and
            // the Ame, Cielo, MercadoPago and PagSeguro wallets all report IsLiberado false.
            foreach (var _card in cartoes.Where(a => a.OperadoraDigital != null))
            {
                proxy_Parametro.TechPay.Add(new Proxy_Carteira()
                {
                    eIntegradora = (enum_DW_Integradora?)_card.Integradora,
                    eOperadora = (enum_DW_Operadoras)_card.OperadoraDigital,
                    eBanco = int.TryParse(_card.Contas_Correntes?.Banco, out var banco) ? (enum_DW_Bancos)banco : enum_DW_Bancos.nenhum,
                    eTipoChave = (enum_DW_Chave?)_card.Contas_Correntes?.TipoChavePix,
                    ChaveDict = _card.Contas_Correntes?.ChavePix,
                    ContaCorrente = _card.Contas_Correntes,
                });
            }

            this.Proxy_Parametros = proxy_Parametro;
        }
        private IWallet GetCarteira(Proxy_Transacoes transacao = null, enum_DW_Operadoras? eOperadora = null)
        {
            try
            {
                IWallet objCarteira = null;
                // An explicit operator wins over the transaction's; with neither it is nenhum,
                // which, like cielo, matches no case and yields null.
                var operadora = eOperadora != null ? (enum_DW_Operadoras)eOperadora : (transacao?.eOperadora ?? enum_DW_Operadoras.nenhum);
                var banco = transacao?.eBanco ?? enum_DW_Bancos.nenhum;

                switch (operadora)
                {
                    case enum_DW_Operadoras.ame:
                        objCarteira = new IWallet_Ame(Proxy_Parametros);
                        break;
                    case enum_DW_Operadoras.mercadopago:
                        objCarteira = new IWallet_MercadoPago(Proxy_Parametros);
                        break;
                    case enum_DW_Operadoras.pagseguro:
                        objCarteira = new IWallet_PagSeguro(Proxy_Parametros);
                        break;
                    case enum_DW_Operadoras.picpay:
                        objCarteira = new IWallet_PicPay(Proxy_Parametros);
                        break;
                    case enum_DW_Operadoras.pix:
                        objCarteira = new IWallet_Pix(Proxy_Parametros, banco);
                        break;
                }

                return objCarteira;
            }
            catch { }

            // Reached only when a wallet constructor throws; the exception is dropped and the
            // caller gets null.
            return null;
        }

        public Proxy_Transacoes Cancelar(Proxy_Transacoes transacao)
        {
            // Only a WebException moves on to the next attempt. A null wallet throws
            // NullReferenceException, which the general catch rewraps at once. Ame turns its own
            // web errors into InvalidOperationException, so Ame calls are never retried.
            for (int index = 1; index <= 3; index++)
            {
                try
                {
                    var objTransacaoTmp = GetCarteira(transacao).Cancelar(transacao);
                    objTransacaoTmp.TamanhoLinha = transacao.TamanhoLinha;
                    return objTransacaoTmp;
                }
                catch (WebException ex)
                {
                    // If SetError_TechPay returns instead of throwing, the loop ends and the
                    // method returns null.
                    if (index >= 3)
                    {
                        SetError_TechPay("Não foi possivel gerar o CANCELAMENTO, após 3 tentativas!", ex, transacao.eStatus, Operadora?.Banco);
                    }
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(ex.Message);
                }
            }

            return null;
        }

        public Proxy_Transacoes Criar(Proxy_Transacoes transacao, Proxy_Push push)
        {
            for (int index = 1; index <= 3; index++)
            {
                try
                {
                    // Only ValorLiquido and push reach the wallet; the rest of transacao selects
                    // the wallet and supplies TamanhoLinha.
                    var objTransacaoTmp = GetCarteira(transacao).Criar(transacao.ValorLiquido, push);
                    // Ame's Criar returns a new transaction, so without this copy the input's
                    // TamanhoLinha would be lost.
                    objTransacaoTmp.TamanhoLinha = transacao.TamanhoLinha;
                    return objTransacaoTmp;
                }
                catch (WebException ex)
                {
                    if (index >= 3)
                    {
                        SetError_TechPay("Não foi possivel gerar COBRANÇA, após 3 tentativas!", ex, transacao.eStatus, Operadora?.Banco);
                    }
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(ex.Message);
                }
            }

            return null;
        }

        public Proxy_Transacoes Consulta(Proxy_Transacoes transacao)
        {
            for (int index = 1; index <= 3; index++)
            {
                try
                {
                    var objTransacaoTmp = GetCarteira(transacao).Consulta(transacao);
                    objTransacaoTmp.TamanhoLinha = transacao.TamanhoLinha;
                    return objTransacaoTmp;
                }
                catch (WebException ex)
                {
                    if (index >= 3)
                    {
                        SetError_TechPay("Não foi possivel CONSULTAR, após 3 tentativas!", ex, transacao.eStatus, Operadora?.Banco);
                    }
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(ex.Message);
                }
            }

            return null;
        }

        public List<Proxy_Transacoes> Consulta_Periodo(Proxy_Transacoes transacao, DateTime DataInicial, DateTime DataFinal)
        {
            for (int index = 1; index <= 3; index++)
            {
                try
                {
                    // transacao only selects the wallet; the dates pass through unchanged and no
                    // TamanhoLinha is copied onto the list items.
                    return GetCarteira(transacao).Consulta_Periodo(DataInicial, DataFinal);
                }
                catch (WebException ex)
                {
                    if (index >= 3)
                    {
                        SetError_TechPay("Não foi possivel CONSULTAR O COBRANÇAS POR PERIODO, após 3 tentativas!", ex, enum_DW_Status.Nenhum, Operadora?.Banco);
                    }
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(ex.Message);
                }
            }

            return null;
        }

        public Proxy_Transacoes Status(Proxy_Transacoes transacao, bool IsAdm)
        {
            // Web failures are swallowed on all three attempts, and the method then returns null
            // without reporting an error.
            for (int index = 1; index <= 3; index++)
            {
                try
                {
                    var objTransacaoTmp = GetCarteira(transacao).Status(transacao, IsAdm);
                    objTransacaoTmp.TamanhoLinha = transacao.TamanhoLinha;
                    return objTransacaoTmp;
                }
                catch (WebException)
                {

                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(ex.Message);
                }
            }

            return null;
        }

        public List<Proxy_ListItem> Listagem_Operadoras()
        {
            var lstOperadoras = new List<Proxy_ListItem>();

            // Builds one wallet per operator other than nenhum and lists those whose IsLiberado is
            // true; operators GetCarteira cannot build never appear. Each item pairs the enum
            // description with the operator's integer value as text.
            foreach (enum_DW_Operadoras operadora in Enum.GetValues(typeof(enum_DW_Operadoras)))
                if (operadora != enum_DW_Operadoras.nenhum)
                {
                    var objCarteira = GetCarteira(eOperadora: operadora);
                    if (objCarteira != null && objCarteira.IsLiberado())
                        lstOperadoras.Add(new Proxy_ListItem(operadora.GetEnumDescription(), ((int)operadora).ToString()));
                }

            return lstOperadoras;
        }

        public void RefreshOperadora(Proxy_Transacoes transacao = null)
        {
            // A null transaction leaves the operator nenhum, so Operadora becomes null.
            _Operadora = GetCarteira(transacao);
        }
    }
}
