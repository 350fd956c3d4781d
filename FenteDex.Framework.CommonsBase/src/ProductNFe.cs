/*
 * Carries one product line of a fiscal document as a mutable property bag with no behavior,
 * grouping identification codes, quantities and prices, per-tax rate, base and value fields, and a
 * list of tax group markers. Most numeric tax fields are nullable, so an unset value stays
 * distinct from zero, while the IBS, CBS and IS fields default to zero. Rates are mostly double
 * and bases and amounts mostly decimal, so any arithmetic across them needs an explicit
 * conversion.
 */
using System.Collections.Generic;

namespace FenteDex.Framework.CommonsBase
{
    public class ProductNFe
    {
        public bool IsCombustivel { get; set; }
        public bool IsOcultarLMC { get; set; }
        public string Bico { get; set; }
        public int? CodigoVenda { get; set; }
        public int CodigoNf { get; set; }
        public string Cfop { get; set; }
        public string CProd { get; set; }
        public string CEan { get; set; }
        public string Tanque { get; set; }
        public string XProd { get; set; }
        public string Ncm { get; set; }
        public string IdAnp { get; set; }
        public string Cest{ get; set; }
        public string UCom { get; set; }
        public string indRegra { get; set; }
        /// <summary>
        /// Nullable flag with three states: true, false, or not determined.
        /// </summary>
        public bool? IsExigeL101NFe { get; set; }
        public bool IsExigeTransportador { get; set; }  
        /// <summary>
        /// Starts false, so the conversion stays off unless a caller sets it.
        /// </summary>
        public bool IsConverterParaUnidadeTributavelVendaPorDFe { get; set; } = false; 
        public string UnidadeTributada { get; set; } 
        public double? UnidadeTributada_Equivale { get; set; }
        public string CstPis { get; set; } 
        public double? AlPis { get; set; } 
        public decimal? BcPis { get; set; } 
        public decimal? VlPis { get; set; } 
        public string CstCofins { get; set; } 
        public double? AlCofins { get; set; } 
        public decimal? BcCofins { get; set; } 
        public decimal? VlCofins { get; set; } 
        public double? QCom { get; set; } 
        public double ValorUnitario { get; set; } 
        public double? VDesc { get; set; } 
        public double? VProd { get; set; } 
        public string CST_ICMS { get; set; } 
        public double? AL_Icms { get; set; } 
        public decimal? BC_Icms { get; set; } 
        public decimal? VL_Icms { get; set; } 
        public double? AL_Ipi { get; set; } 
        public decimal? BC_Ipi { get; set; } 
        public decimal? VL_Ipi { get; set; } 
        public int OrigemDaCompra { get; set; } 
        public double? vOutro { get; set; } 

        public decimal? BC_Icms_ST { get; set; } 
        public decimal? VL_Icms_ST { get; set; } 
        public decimal? vFrete { get; set; } 
        public decimal? vSeguro { get; set; } 
        public decimal vTotTrib { get; set; } 


        public double vEncFin { get; set; } 
        public decimal? AlAdRem { get; set; } 
        public string CodBenefFiscal { get; set; } 

        public decimal? AliquotaIrrf { get; set; }
        public decimal? ValorIrrf { get; set; }

        public string CstTrib { get; set; }
        public string ClassTrib { get; set; }

        // Campos para a reforma tributaria
        public double Aliquota_IBS { get; set; }
        /// <summary>
        /// Unlike the older tax fields, these are non-nullable and read as zero when never
        /// assigned.
        /// </summary>
        public decimal BaseCalculo_IBS { get; set; }
        public decimal Valor_IBS { get; set; }
        public double Aliquota_CBS { get; set; }
        public decimal BaseCalculo_CBS { get; set; }
        public decimal Valor_CBS { get; set; }
        public double Aliquota_IS { get; set; }
        public decimal BaseCalculo_IS { get; set; }
        public decimal Valor_IS { get; set; }

        /// <summary>
        /// Starts as an empty list so callers can add entries without a null check, unless the
        /// property is later set to null.
        /// </summary>
        public List<enumGpRefTrib> eTributacoes { get; set; } = new List<enumGpRefTrib>();
    }
}
