/*
 * Maps one item row of an incoming supplier invoice to its table columns. Data annotations give
 * validation rules: two text fields are Required, and each length-limited string is checked
 * against its StringLength. Column attributes store the newer tax bases and values as SQL money.
 * Most numbers are non-nullable, so a new item starts every rate and value at 0 until it is
 * filled. The three virtual references at the end stand for the header and two code rows behind
 * T016_IDNF, S017_ID and S018_ID.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Item of an incoming supplier invoice (T016_NFeEntradaCAB), keyed by the invoice id and the
    /// item number within it. Rates and values are double; the IBS, CBS, IS and Simples Nacional
    /// bases and values are money, as on the header.
    /// </summary>
    public class T017_NFeEntradaITEMS
    {
        public int T016_IDNF { get; set; }

        public int T017_nItem { get; set; }

        /// <summary>
        /// Required also rejects an empty string, not just null. So validation fails on a missing
        /// product code or on one longer than 60 characters, and the same holds for the description
        /// below at 120.
        /// </summary>
        [Required]
        [StringLength(60)]
        public string T017_cProduto { get; set; }

        [Required]
        [StringLength(120)]
        public string T017_xProduto { get; set; }

        /// <summary>
        /// This field is optional (no Required), so null passes validation; only values longer than
        /// 14 characters fail.
        /// </summary>
        [StringLength(14)]
        public string T017_cEAN { get; set; }

        [StringLength(8)]
        public string T017_NCM { get; set; }

        [StringLength(4)]
        public string T017_CFOP { get; set; }

        [StringLength(6)]
        public string T017_Unidade { get; set; }

        /// <summary>
        /// As a plain int it can never be null, so an item built without setting it is saved with
        /// origin 0.
        /// </summary>
        public int T017_Origem { get; set; }

        [StringLength(3)]
        public string T017_CSTICMS { get; set; }

        [StringLength(3)]
        public string T017_CSOSN { get; set; }

        [StringLength(2)]
        public string T017_CSTPIS { get; set; }

        [StringLength(2)]
        public string T017_CSTCOFINS { get; set; }

        /// <summary>
        /// 1 when the item value makes up the invoice total.
        /// </summary>
        public int T017_IndTot { get; set; }

        /// <summary>
        /// Quantity and unit value are double, so products carry binary rounding (0.1 * 3 gives
        /// 0.30000000000000004). Round before comparing them with stored totals or with the money
        /// fields below.
        /// </summary>
        public double T017_Quantidade { get; set; }

        public double T017_vUnitario { get; set; }

        public double T017_vFrete { get; set; }

        public double T017_vSeguro { get; set; }

        public double T017_vDesconto { get; set; }

        public double T017_vOutras { get; set; }

        /// <summary>
        /// This is a stored value, not computed from the fields above; nothing in the class ties it
        /// to quantity times unit value.
        /// </summary>
        public double T017_vTotal { get; set; }

        public double T017_vBaseICMS { get; set; }

        public double T017_vAliquotaICMS { get; set; }

        public double T017_vICMS { get; set; }

        public double T017_vBaseICMSS { get; set; }

        public double T017_vAliquotaICMSS { get; set; }

        public double T017_vICMSS { get; set; }

        public double T017_vBC_ST_Ret { get; set; }

        public double T017_pST { get; set; }

        public double T017_vICMS_ST { get; set; }

        public double T017_vICMS_ST_Ret { get; set; }

        public double T017_vBC_ST_Dest { get; set; }

        public double T017_vICMS_ST_Dest { get; set; }

        public double T017_vBCFCP { get; set; }

        public double T017_pFCP { get; set; }

        public double T017_vFCP { get; set; }

        public double T017_vBCFCPST { get; set; }

        public double T017_pFCPST { get; set; }

        public double T017_vFCPST { get; set; }

        public double T017_vBaseIPI { get; set; }

        public double T017_vAliquotaIPI { get; set; }

        public double T017_vIPI { get; set; }

        public double T017_vBasePIS { get; set; }

        public double T017_vAliquotaPIS { get; set; }

        public double T017_vPIS { get; set; }

        public double T017_vBaseCOFINS { get; set; }

        public double T017_vAliquotaCOFINS { get; set; }

        public double T017_vCOFINS { get; set; }

        /// <summary>
        /// Combining one of these double rates with a decimal base below needs an explicit cast,
        /// for example T017_BC_IBS * (decimal)T017_AL_IBS.
        /// </summary>
        public double T017_AL_ICMS_SN { get; set; }

        public double T017_AL_IBS { get; set; }

        public double T017_AL_CBS { get; set; }

        public double T017_AL_IS { get; set; }

        /// <summary>
        /// A money column keeps four decimal places, so values computed with more scale lose the
        /// extra digits when saved.
        /// </summary>
        [Column(TypeName = "money")]
        public decimal T017_BC_ICMS_SN { get; set; }

        [Column(TypeName = "money")]
        public decimal T017_VL_ICMS_SN { get; set; }

        [Column(TypeName = "money")]
        public decimal T017_BC_IBS { get; set; }

        [Column(TypeName = "money")]
        public decimal T017_VL_IBS { get; set; }

        [Column(TypeName = "money")]
        public decimal T017_BC_CBS { get; set; }

        [Column(TypeName = "money")]
        public decimal T017_VL_CBS { get; set; }

        [Column(TypeName = "money")]
        public decimal T017_BC_IS { get; set; }

        [Column(TypeName = "money")]
        public decimal T017_VL_IS { get; set; }

        /// <summary>
        /// Neither id is Required, so either may be null, which leaves the matching S017_CST_IBSCBS
        /// or S018_CT_IBSCBS reference below empty.
        /// </summary>
        [StringLength(3)]
        public string S017_ID { get; set; }

        [StringLength(10)]
        public string S018_ID { get; set; }

        /// <summary>
        /// The reference is virtual, so a context that supports lazy loading can fill it on first
        /// access; otherwise it stays null unless loaded explicitly.
        /// </summary>
        public virtual T016_NFeEntradaCAB T016_NFeEntradaCAB { get; set; }

        public virtual S017_CST_IBSCBS S017_CST_IBSCBS { get; set; }

        public virtual S018_CT_IBSCBS S018_CT_IBSCBS { get; set; }
    }
}
