/*
 * Employee record with no logic: identity, password, permission flags and a nested Proxy_Caixa,
 * which stays null until assigned.
 */
using System;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Funcionarios
    {
        #region Propriedades

        public string Codigo { get; set; }
        public DateTime? DataUltimaVenda { get; set; }
        public string Apelido { get; set; } 
        public string Nome { get; set; } 
        public string Senha { get; set; }

        /// <summary>
        /// Proxy_Caixa also has an IsCaixeiro flag. The two are separate values, and nothing here
        /// keeps them in step.
        /// </summary>
        public bool IsCaixeiro { get; set; }
        public bool IsDescontoItemProduto { get; set; }
        public bool IsDescontoItemCombustivel { get; set; }
        public bool IsOcultarTotais { get; set; }
        public bool Vendedor { get; set; }
        public Proxy_Caixa Caixa { get; set; }
        #endregion
    }
}
