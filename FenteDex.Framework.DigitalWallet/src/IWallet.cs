/*
 * Declares the contract each digital wallet provider implements: create, cancel and query
 * transactions as Proxy_Transacoes, list banks, and register, read or remove a webhook callback
 * URL.
 */
using System;
using System.Collections.Generic;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.Framework.DigitalWallet
{
    public interface IWallet
    {
        enum_DW_Operadoras id { get; }
        IBanco Banco { get; }
        bool IsCadastrarUrl(string url);
        bool IsLiberado();
        Proxy_Transacoes Criar(decimal value, Proxy_Push push);
        Proxy_Transacoes Cancelar(Proxy_Transacoes log);
        Proxy_Transacoes Status(Proxy_Transacoes log, bool IsAdm = false);
        Proxy_Transacoes Consulta(Proxy_Transacoes log);
        /// <summary>
        /// Declared nullable, so callers must handle a null result as well as an empty list.
        /// </summary>
        List<Proxy_Transacoes>? Consulta_Periodo(DateTime dtInicio, DateTime dtFinal);
        List<Proxy_ListItem> Listagem_Bancos(bool IsLoad);

        bool WebHookCadastrar(string urlCallback);
        string WebHookConsultar();
        bool WebHookRemover();
    }
}
