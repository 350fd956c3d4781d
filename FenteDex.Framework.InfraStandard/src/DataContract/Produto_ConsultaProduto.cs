/*
 * Four serializable product-lookup shapes. ConsProd is a short form with unit, EAN, code and
 * description. ConsProd_Produtos is a full fiscal record. ConsProd_GrupoProdutos gathers
 * ConsProd_Produtos under a group and subgroup name. ConsProd_Grupos summarizes a group as an id,
 * a count and a description.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.DataContract
{
	[DataContract]
	public class ConsProd
	{
		[DataMember]
		public string Unidade { get; set; }

		[DataMember]
		public string Ean { get; set; }

		[DataMember]
		public string cProduto { get; set; }

		[DataMember]
		public string xProduto { get; set; }
	}

	/// <summary>
	/// Full product record mixing catalogue data with fiscal settings, so the tax codes travel
	/// together with the product they apply to.
	/// </summary>
	[DataContract]
	public class ConsProd_Produtos
	{

		[DataMember]
		public string NomeModalidadeFiscal { get; set; }
		
		[DataMember]
		public bool IsCombustivel { get; set; }

		[DataMember]
		public string Descricao { get; set; }

		[DataMember]
		public string Unidade { get; set; }
		
		[DataMember]
		public string Ean { get; set; }

		[DataMember]
		public string Ncm { get; set; }

		[DataMember]
		public string IdAnp { get; set; }

		[DataMember]
		public string Cest { get; set; }

		[DataMember]
		public string NomeGrupo { get; set; }

		[DataMember]
		public string NomeSubGrupo { get; set; }

		/// <summary>
		/// Double, the only numeric tax value here; every other fiscal code is a string.
		/// </summary>
		[DataMember]
		public double Aliquota { get; set; }

		[DataMember]
		public string FlagFiscal { get; set; }

		/// <summary>
		/// ICMS, PIS and COFINS each have a separate entry and exit CST, and PIS and COFINS add a
		/// nature code.
		/// </summary>
		[DataMember]
		public string IcmsCstEntrada { get; set; }

		[DataMember]
		public string IcmsCstSaida { get; set; }

		[DataMember]
		public string PisCofinsModalidade { get; set; }

		[DataMember]
		public string PisCstEntrada { get; set; }

		[DataMember]
		public string PisCstSaida { get; set; }

		[DataMember]
		public string PisNatureza { get; set; }

		[DataMember]
		public string CofinsCstEntrada { get; set; }

		[DataMember]
		public string CofinsCstSaida { get; set; }

		[DataMember]
		public string CofinsNatureza { get; set; }

		/// <summary>
		/// Four CFOP values, split by document type (NFe or NFCe) and by direction (IN or OUT).
		/// </summary>
		[DataMember]
		public string CfopNfeIN { get; set; }

		[DataMember]
		public string CfopNfeOUT { get; set; }

		[DataMember]
		public string CfopNfceIN { get; set; }

		[DataMember]
		public string CfopNfceOUT { get; set; }

		[DataMember]
		public string ClasseSped { get; set; }
	}

	[DataContract]
	public class ConsProd_GrupoProdutos
	{
		[DataMember]
		public string NomeGrupo { get; set; }

		[DataMember]
		public string NomeSubGrupo { get; set; }

		/// <summary>
		/// No initializer, so the list is null until it is assigned or filled by deserialization.
		/// </summary>
		[DataMember]
		public System.Collections.Generic.List<ConsProd_Produtos> Produtos { get; set; }
	}

	[DataContract]
	public class ConsProd_Grupos
	{
		[DataMember]
		public int Id { get; set; }
		/// <summary>
		/// Long count tied to the group's int Id.
		/// </summary>
		[DataMember]
		public long Qtde { get; set; }
		[DataMember]
		public string Descricao { get; set; }
	}
}
