/*
 * Defines serializable product records: a short product item, a full product record with tax code
 * strings, a group holding a list of full records, and a group summary with a count.
 * ConsProd_GrupoProdutos nests ConsProd_Produtos, which repeats NomeGrupo and NomeSubGrupo on each
 * item, so the group names appear at both levels. None of the classes computes or validates
 * anything.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenteDex.Framework.Infra.DataContracts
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
    /// Most fields are strings, so codes keep any leading zeros and are not validated. Only
    /// IsCombustivel and the double Aliquota are value types, and they default to false and 0 when
    /// unset.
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
        /// Aliquota is a double, so fractional rates are binary approximations.
        /// </summary>
        [DataMember]
        public double Aliquota { get; set; }
        [DataMember]
        public string FlagFiscal { get; set; }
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
        /// Produtos is not initialized here, so it is null, not empty, until it is set or
        /// deserialized from a payload that includes it.
        /// </summary>
        [DataMember]
        public List<ConsProd_Produtos> Produtos { get; set; }
    }


    [DataContract]
    public class ConsProd_Grupos
    {
        [DataMember]
        public int Id { get; set; }
        /// <summary>
        /// Qtde is a long, unlike the int Id, so counts beyond int range fit.
        /// </summary>
        [DataMember]
        public long Qtde { get; set; }
        [DataMember]
        public string Descricao { get; set; }
    }
}
