using System;

namespace FenteDex.Framework.DFe.NF
{
    /// <summary>
    /// Decimal members are value types and are always serialized, so an unset one writes 0.
    /// </summary>
    public class NFe_K
    {
        /// <summary>
        /// Código de Produto ou Insumo da ANVISA
        /// </summary>
        public string cProdANVISA { get; set; }

        /// <summary>
        /// Nº do lote
        /// </summary>
        [Obsolete(message: "Removido na versão 4.0 do Layout")]
        public string nLote { get; set; }

        /// <summary>
        /// Quantidade de produto no Lote
        /// </summary>
        [Obsolete(message: "Removido na versão 4.0 do Layout")]
        public decimal qLote { get; set; }

        /// <summary>
        /// Data de Fabricação
        /// </summary>
        [Obsolete(message: "Removido na versão 4.0 do Layout")]
        public string dFab { get; set; }

        /// <summary>
        /// Data de validade
        /// </summary>
        [Obsolete(message: "Removido na versão 4.0 do Layout")]
        public string dVal { get; set; }

        /// <summary>
        /// Preço máximo consumidor
        /// </summary>
        public decimal vPMC { get; set; }
    }
}
