/*
 * Maps the CT-e data kept beside an invoice to its table columns and relations. The invoice, the
 * optional modal row, the employee and four party rows are reached through virtual references.
 * Passages, dangerous goods, cargo quantities and service-composition rows hang below it as
 * collections. Coded fields such as the payer and the ICMS CST store the code followed by its
 * description in one string, so readers must take the code off the front. Taxes mix nullable
 * double rates with money and decimal(18,4) columns for CBS and IBS.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Transport document (CT-e) data of one invoice (IDNF, one-to-one with
    /// NotasFiscais_Movimentos). The payer, sender, shipper and receiver are NotasFiscais_Clientes
    /// rows, each through its own key.
    /// </summary>
    public class T023_CTe
    {
        /// <summary>
        /// The four collections start empty so that child rows can be added to a new CT-e before it
        /// is saved.
        /// </summary>
        public T023_CTe()
        {
            this.L038_CT_ServicoComposicao = new HashSet<L038_CT_ServicoComposicao>();
            this.T044_CT_Passagem = new HashSet<T044_CT_Passagem>();
            this.T046_CT_ProdutosPerigosos = new HashSet<T046_CT_ProdutosPerigosos>();
            this.T047_CT_QtdeCargas = new HashSet<T047_CT_QtdeCargas>();
        }

        public int T023_ID { get; set; }

        /// <summary>
        /// IDNF is required (plain int) while T022_ID is nullable, so a CT-e always belongs to an
        /// invoice but may have no modal row yet.
        /// </summary>
        public int IDNF { get; set; }

        public Nullable<int> T022_ID { get; set; }

        [StringLength(6)]
        public string T023_IDFuncionario { get; set; }

        [StringLength(2)]
        public string T023_Uf_Emissao { get; set; }

        [StringLength(60)]
        public string T023_Municipio_Emissao { get; set; }

        [StringLength(2)]
        public string T023_Uf_InicioServico { get; set; }

        [StringLength(60)]
        public string T023_Municipio_InicioServico { get; set; }

        [StringLength(2)]
        public string T023_Uf_FinalServico { get; set; }

        [StringLength(60)]
        public string T023_Municipio_FinalServico { get; set; }

        /// <summary>
        /// Type of service code (0 normal, 1 subcontracting, 2 redispatch...).
        /// </summary>
        public Nullable<int> T023_IDServico { get; set; }

        public Nullable<bool> T023_IsRecebedorRetira { get; set; }

        [StringLength(160)]
        public string T023_DetalheRetirada { get; set; }

        public Nullable<bool> T023_IsIndicadorCteGlobalizado { get; set; }

        /// <summary>
        /// Payer code first ("0".."4"), then its description; code 4 is another party stored in
        /// T023_Tomador_IDEntidade.
        /// </summary>
        [StringLength(60)]
        public string T023_Tomador_ID { get; set; }

        /// <summary>
        /// Payer state-registration indicator: code first, then its description.
        /// </summary>
        [StringLength(60)]
        public string T023_Tomador_Indicador { get; set; }

        /// <summary>
        /// Each of these four nullable ids backs one of the NotasFiscais_Clientes references below,
        /// in the same order: payer, sender, shipper, receiver. A null id leaves that role unset.
        /// </summary>
        public Nullable<int> T023_Tomador_IDEntidade { get; set; }

        public Nullable<int> T023_Remetente_IDEntidade { get; set; }

        public Nullable<int> T023_Expedidor_IDEntidade { get; set; }

        public Nullable<int> T023_Recebedor_IDEntidade { get; set; }

        [StringLength(15)]
        public string T023_CaracteristicaAdicionalTransporte { get; set; }

        [StringLength(30)]
        public string T023_CaracteristicaAdicionalServico { get; set; }

        [StringLength(60)]
        public string T023_Origem { get; set; }

        [StringLength(60)]
        public string T023_Destino { get; set; }

        [StringLength(10)]
        public string T023_CodigoRotaEntrega { get; set; }

        /// <summary>
        /// Delivery date forecast type: 0 none, 1-3 one date (Inicio), 4 a period (Inicio and
        /// Final). The time forecast works the same way.
        /// </summary>
        public Nullable<int> T023_PrevisaoData { get; set; }

        /// <summary>
        /// The date and time slots are nullable so that unused ones stay null. For type 0 all four
        /// are null, and for types 1 to 3 only the Inicio ones are set.
        /// </summary>
        public Nullable<System.DateTime> T023_PrevisaoData_Inicio { get; set; }

        public Nullable<System.DateTime> T023_PrevisaoData_Final { get; set; }

        public Nullable<int> T023_PrevisaoHora { get; set; }

        public Nullable<System.DateTime> T023_PrevisaoHora_Inicio { get; set; }

        public Nullable<System.DateTime> T023_PrevisaoHora_Final { get; set; }

        /// <summary>
        /// ICMS CST code in the first two characters, then its description (e.g. "90 - Outros").
        /// </summary>
        [StringLength(100)]
        public string T023_Servicos_CstIcms { get; set; }

        /// <summary>
        /// These rates are nullable double, so an absent rate is null rather than 0. The CBS and
        /// IBS rates below are decimal and never null.
        /// </summary>
        public Nullable<double> T023_Servicos_Aliq_Icms { get; set; }

        public Nullable<double> T023_Servicos_Aliq_ReducaoBc { get; set; }

        [StringLength(60)]
        public string T023_Normal_ProdutoPredominante { get; set; }

        public Nullable<double> T023_Normal_ValorCarga { get; set; }

        /// <summary>
        /// The 44-character limit matches the full length of an access key, so validation rejects
        /// longer keys.
        /// </summary>
        [StringLength(44)]
        public string T023_Outros_ChaveAcesso { get; set; }

        /// <summary>
        /// As a non-nullable int this is 0 whenever substitution data was never filled.
        /// </summary>
        public int T023_Substituicao_Tomador_IDTipo { get; set; }

        [StringLength(3)]
        public string S017_ID { get; set; }

        [StringLength(10)]
        public string S018_ID { get; set; }

        /// <summary>
        /// Bases and values are money and rates are decimal(18,4), so both keep four decimal
        /// places. For example, a rate of 0.9 is stored as 0.9000, and digits beyond the fourth are
        /// lost on save.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal T023_BC_CBS { get; set; }

        [Column(TypeName = "decimal(18,4)")]
        public decimal T023_AL_CBS { get; set; }

        [Column(TypeName = "money")]
        public decimal T023_VL_CBS { get; set; }

        [Column(TypeName = "decimal(18,4)")]
        public decimal T023_AL_IBS { get; set; }

        [Column(TypeName = "money")]
        public decimal T023_VL_IBS { get; set; }

        public virtual NotasFiscais_Movimentos NotasFiscais_Movimentos { get; set; }

        public virtual T022_CT_Modal T022_CT_Modal { get; set; }

        public virtual Funcionarios Funcionarios { get; set; }

        /// <summary>
        /// All four party references have the same type, NotasFiscais_Clientes; the suffix names
        /// the role, and each follows its own IDEntidade key above.
        /// </summary>
        public virtual NotasFiscais_Clientes NotasFiscais_Clientes_Tomador { get; set; }

        public virtual NotasFiscais_Clientes NotasFiscais_Clientes_Remetente { get; set; }

        public virtual NotasFiscais_Clientes NotasFiscais_Clientes_Expedidor { get; set; }

        public virtual NotasFiscais_Clientes NotasFiscais_Clientes_Recebedor { get; set; }

        public virtual S017_CST_IBSCBS S017_CST_IBSCBS { get; set; }

        public virtual S018_CT_IBSCBS S018_CT_IBSCBS { get; set; }

        /// <summary>
        /// The four child collections are virtual and are started empty by the constructor. On
        /// loaded instances they are filled from rows that point back to this CT-e.
        /// </summary>
        public virtual ICollection<L038_CT_ServicoComposicao> L038_CT_ServicoComposicao { get; set; }

        public virtual ICollection<T044_CT_Passagem> T044_CT_Passagem { get; set; }

        public virtual ICollection<T046_CT_ProdutosPerigosos> T046_CT_ProdutosPerigosos { get; set; }

        public virtual ICollection<T047_CT_QtdeCargas> T047_CT_QtdeCargas { get; set; }
    }
}
