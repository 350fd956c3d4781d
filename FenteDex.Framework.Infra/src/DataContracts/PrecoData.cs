/*
 * Defines two serializable price records. PrecoData holds decimal Qtde, Valor, Desconto and
 * Acrescimo, and PrecoClubGas holds company and product fields with two decimal price members.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
{
    /// <summary>
    /// The explicit contract namespace replaces the default one derived from the CLR namespace, so
    /// both ends must use the same string or the elements will not match.
    /// </summary>
    [DataContract(Namespace = "www.altevel.com.br")]
    public class PrecoData
    {
        [DataMember]
        public string Cnpj { get; set; }

        [DataMember]
        public string IdProduto { get; set; }

        [DataMember]
        public string IdAnp { get; set; }

        [DataMember]
        public string Combustivel { get; set; }

        [DataMember]
        public string Aplicativo { get; set; }

        [DataMember]
        public decimal Qtde { get; set; }

        [DataMember]
        public decimal Valor { get; set; }

        [DataMember]
        public decimal Desconto { get; set; }

        [DataMember]
        public decimal Acrescimo { get; set; }

        [DataMember]
        public bool IsDesativado { get; set; }
    }

    /// <summary>
    /// Member names are taken as written, so the camelCase property names are the wire names and
    /// renaming a property changes the contract.
    /// </summary>
    [DataContract]
    public class PrecoClubGas
    {
        [DataMember]
        public Guid? codigoEmpresa { get; set; }
        [DataMember]
        public String fantasiaEmpresa { get; set; }
        [DataMember]
        public String razaoSocialEmpresa { get; set; }
        [DataMember]
        public String cnpj { get; set; }
        [DataMember]
        public String codigoProduto { get; set; }
        [DataMember]
        public String nomeProduto { get; set; }
        [DataMember]
        public decimal precoBomba { get; set; }
        [DataMember]
        public decimal precoClubgas { get; set; }
        [DataMember]
        public String tipo { get; set; }
        [DataMember]
        public int idEmpresa { get; set; }
        /// <summary>
        /// dtUltimaAtualizacao is non-nullable, so an unset value goes out as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime dtUltimaAtualizacao { get; set; }
    }
}
