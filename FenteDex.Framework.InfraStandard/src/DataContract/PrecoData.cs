/*
 * Price contracts: PrecoData is a per-product price line, and PrecoClubGas pairs two prices for a
 * company and product with an update time. PrecoData sets its own XML namespace, while
 * PrecoClubGas takes the default one derived from the CLR namespace. Changing either namespace
 * changes what peers must send and expect.
 */
using System;
using System.Runtime.Serialization;

namespace FenteDex.Framework.InfraStandard.DataContract
{
    [DataContract(Namespace = "www.posvendor.example")]
    public class PrecoData
    {
        [DataMember] public string Cnpj { get; set; }
        [DataMember] public string IdProduto { get; set; }
        [DataMember] public string IdAnp { get; set; }
        [DataMember] public string Combustivel { get; set; }
        [DataMember] public string Aplicativo { get; set; }
        /// <summary>
        /// Qtde, Desconto and Acrescimo are double while Valor is decimal, so combining them needs
        /// explicit casts, and the double values are not exact.
        /// </summary>
        [DataMember] public double Qtde { get; set; }
        [DataMember] public decimal Valor { get; set; }
        [DataMember] public double Desconto { get; set; }
        [DataMember] public double Acrescimo { get; set; }
        [DataMember] public bool IsDesativado { get; set; }
    }

    [DataContract]
    public class PrecoClubGas
    {
        /// <summary>
        /// Nullable, so a message without this element deserializes it as null.
        /// </summary>
        [DataMember] public Guid? codigoEmpresa { get; set; }
        [DataMember] public String fantasiaEmpresa { get; set; }
        [DataMember] public String razaoSocialEmpresa { get; set; }
        [DataMember] public String cnpj { get; set; }
        [DataMember] public String codigoProduto { get; set; }
        [DataMember] public String nomeProduto { get; set; }
        [DataMember] public Decimal precoBomba { get; set; }
        [DataMember] public Decimal precoClubgas { get; set; }
        [DataMember] public String tipo { get; set; }
        [DataMember] public Int32 idEmpresa { get; set; }
        [DataMember] public DateTime dtUltimaAtualizacao { get; set; }
    }
}
