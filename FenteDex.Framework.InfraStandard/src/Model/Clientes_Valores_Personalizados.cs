namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Price a customer pays for one product or one product group, table
    /// [Clientes - Valores Personalizados].
    /// </summary>
    public class Clientes_Valores_Personalizados
    {
        public int Codigo { get; set; }

        [StringLength(6)]
        public string Cliente { get; set; }

        [StringLength(14)]
        public string Produto { get; set; }

        public Nullable<int> IDGrupoProduto { get; set; }

        public Nullable<double> Valor { get; set; }

        /// <summary>
        /// 0 percent add/discount, 1 unit price, 2 amount add/discount.
        /// </summary>
        public int TipoValor { get; set; }

        /// <summary>
        /// Payment kind the value applies to; "*" for any.
        /// </summary>
        [StringLength(1)]
        public string TipoFP { get; set; }

        public virtual Clientes Clientes { get; set; }

        public virtual Produtos Produtos { get; set; }

        public virtual Grupos Grupos { get; set; }
    }
}
