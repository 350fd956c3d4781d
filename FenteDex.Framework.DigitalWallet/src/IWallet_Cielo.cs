/*
 * Holds the TechPay entry whose operator is cielo and reports IsLiberado true only when one
 * exists, with a null Banco. Every payment operation throws NotImplementedException, and the
 * webhook members answer success or an empty string without doing anything. GetCarteira in
 * BaseWallet has no case for cielo, so it is never built there and Listagem_Operadoras never
 * offers it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Framework.DigitalWallet
{
    public class IWallet_Cielo : IWallet
    {
        private Proxy_Parametro _bank;
        private Proxy_Carteira _carteira;

        public IBanco Banco => null;
        public enum_DW_Operadoras id => enum_DW_Operadoras.cielo;

        public IWallet_Cielo(Proxy_Parametro objParams)
        {
            _bank = objParams;
            // The first matching entry wins; a null TechPay also leaves this null.
            _carteira = _bank.TechPay?.FirstOrDefault(a => a.eOperadora == id);
        }

        public bool IsCadastrarUrl(string url) { return true; }
        public bool IsLiberado() => _carteira != null;

        public Proxy_Transacoes Cancelar(Proxy_Transacoes log) => throw new NotImplementedException();
        public Proxy_Transacoes Criar(decimal value, Proxy_Push push) => throw new NotImplementedException();

        public Proxy_Transacoes Consulta(Proxy_Transacoes log) => throw new NotImplementedException();
        public List<Proxy_Transacoes> Consulta_Periodo(DateTime dtInicio, DateTime dtFinal) => throw new NotImplementedException();
        public List<Proxy_ListItem> Listagem_Bancos(bool IsLoad) => throw new NotImplementedException();

        public Proxy_Transacoes Status(Proxy_Transacoes log, bool IsAdm = false) => throw new NotImplementedException();

        public bool WebHookCadastrar(string urlCallback) => true;
        public string WebHookConsultar() => string.Empty;
        public bool WebHookRemover() => true;
    }
}
