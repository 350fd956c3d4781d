/*
 * Passes seven fixed code and name pairs to the Proxy_ListagemObjetos base through the
 * constructor, which builds them with a static helper.
 */
using System.Collections.Generic;

namespace FenteDex.Framework.InfraStandard.Proxy
{

    public class Proxy_ModalidadePagamentoGrupo : Proxy_ListagemObjetos
    {
        public Proxy_ModalidadePagamentoGrupo() : base(RetornarLista())
        {
        }

        /// <summary>
        /// This is static because it is called from the base initializer, and it returns a fresh
        /// list on every construction.
        /// </summary>
        private static List<Proxy_Listagem> RetornarLista()
        {
            // Code 04 is absent and 98 and 99 follow 05, so the codes are not a dense sequence.
            return new List<Proxy_Listagem>{
                new Proxy_Listagem() { Codigo = "00", Nome = "CHEQUE"},
                new Proxy_Listagem() { Codigo = "01", Nome = "CARTAO DE DEBITO" },
                new Proxy_Listagem() { Codigo = "02", Nome = "CARTAO DE CREDITO" },
                new Proxy_Listagem() { Codigo = "03", Nome = "CARTAO TIPO VOUCHER" },
                new Proxy_Listagem() { Codigo = "05", Nome = "CARTAO FIDELIDADE" },
                new Proxy_Listagem() { Codigo = "98", Nome = "DINHEIRO"},
                new Proxy_Listagem() { Codigo = "99", Nome = "OUTRO TIPO DE CARTAO"}
            };
        }
    }
}
