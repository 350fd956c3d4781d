namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;

    /// <summary>
    /// Card (credit, debit, fleet, PIX or digital wallet) accepted by the station, table
    /// [Cartões de Crédito].
    /// </summary>
    public class Cartoes_de_Credito
    {
        public Cartoes_de_Credito()
        {
            this.Movimentacoes_em_Cartoes_de_Credito = new HashSet<Movimentacoes_em_Cartoes_de_Credito>();
            this.R011_Cartao_TEF = new HashSet<R011_Cartao_TEF>();
        }

        public int Codigo { get; set; }

        [StringLength(30)]
        public string Descrição { get; set; }

        /// <summary>
        /// Supplier (card company) that pays the receivables.
        /// </summary>
        [StringLength(6)]
        public string IDFornecedor { get; set; }

        [StringLength(3)]
        public string Conta_Corrente { get; set; }

        [StringLength(12)]
        public string Plano_Conta { get; set; }

        [StringLength(12)]
        public string Plano_Conta_Juros { get; set; }

        [StringLength(50)]
        public string Rede { get; set; }

        public bool Desativado { get; set; }

        public bool IsCartaoDeDebito { get; set; }

        public bool IsFrota { get; set; }

        public bool IsPix { get; set; }

        public bool IsCarteiraDigital { get; set; }

        public Nullable<int> OperadoraDigital { get; set; }

        /// <summary>
        /// Value of enum_DW_Integradora; Nenhuma when the card has no wallet integration.
        /// </summary>
        public Nullable<int> Integradora { get; set; }

        /// <summary>
        /// Card brand code (tBand) sent in NFC-e payments.
        /// </summary>
        [StringLength(2)]
        public string S051_ID { get; set; }

        [StringLength(5)]
        public string S019_Id { get; set; }

        public virtual Contas_Correntes Contas_Correntes { get; set; }

        public virtual Fornecedores Fornecedores { get; set; }

        public virtual Plano_de_Contas Plano_de_Contas { get; set; }

        public virtual Plano_de_Contas Plano_de_Contas_Juros { get; set; }

        public virtual S019_CartaoTipoDF S019_CartaoTipoDF { get; set; }

        public virtual S051_BandeirasCartaoParaNFCe S051_BandeirasCartaoParaNFCe { get; set; }

        public virtual ICollection<Movimentacoes_em_Cartoes_de_Credito> Movimentacoes_em_Cartoes_de_Credito { get; set; }

        public virtual ICollection<R011_Cartao_TEF> R011_Cartao_TEF { get; set; }
    }
}
