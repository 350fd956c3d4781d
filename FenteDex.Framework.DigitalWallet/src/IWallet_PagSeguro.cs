/*
 * Keeps the pagseguro entry from the shared wallet parameters and answers IsLiberado from whether
 * it was found, with a null Banco. Cancelar, Criar, Consulta, Consulta_Periodo, Listagem_Bancos
 * and Status throw NotImplementedException, and the webhook members succeed without any request.
 * Because GetCarteira builds it, a configured pagseguro card appears in Listagem_Operadoras, while
 * BaseWallet calls routed here end in InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Framework.DigitalWallet
{
    public class IWallet_PagSeguro : IWallet
    {
        private Proxy_Parametro _bank;
        private Proxy_Carteira _carteira;

        public IWallet_PagSeguro(Proxy_Parametro objParams)
        {
            _bank = objParams;
            // With no pagseguro entry, or a null TechPay, this stays null and IsLiberado returns
            // false.
            _carteira = _bank.TechPay?.FirstOrDefault(a => a.eOperadora == id);
        }

        public IBanco Banco => null;
        public enum_DW_Operadoras id => enum_DW_Operadoras.pagseguro;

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
