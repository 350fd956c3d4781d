/*
 * Serializable contracts that describe one product path as a single chain: ANPInfo holds one
 * Grupo, which holds one Origem, then one SubGrupo, then one ANPProduto. Every level carries a
 * code and a name. The codes are int at the two upper levels and string from Origem downward, so
 * callers must not assume one code type across the chain.
 */
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.DataContract
{
	[DataContract]
	public class ANPInfo
	{
		[DataMember]
		public int Codigo { get; set; }

		[DataMember]
		public string Nome { get; set; }

		[DataMember]
		public ANPGrupo Grupo { get; set; }
	}

	[DataContract]
	public class ANPGrupo
	{

		[DataMember]
		public int Codigo { get; set; }

		[DataMember]
		public string Nome { get; set; }

		[DataMember]
		public ANPOrigem Origem { get; set; }
	}

	[DataContract]
	public class ANPOrigem
	{

		[DataMember]
		public string Codigo { get; set; }

		[DataMember]
		public string Nome { get; set; }

		[DataMember]
		public ANPSubGrupo SubGrupo { get; set; }
	}

	[DataContract]
	public class ANPSubGrupo
	{

		[DataMember]
		public string Codigo { get; set; }

		[DataMember]
		public string Nome { get; set; }
		[DataMember]
		public ANPProduto Produto { get; set; }
	}

	[DataContract]
	public class ANPProduto
	{
		[DataMember]
		public string Codigo { get; set; }

		[DataMember]
		public string Nome { get; set; }

		[DataMember]
		public string UnidadeGrandeza { get; set; }

		[DataMember]
		public string UnidadeMedida { get; set; }

		[DataMember]
		public int pBio { get; set; }

        /// <summary>
        /// Decimal, unlike the int and string members around it, so the amount avoids binary
        /// floating-point rounding.
        /// </summary>
        [DataMember]
        public decimal AdRemICMS { get; set; }
    }
}
