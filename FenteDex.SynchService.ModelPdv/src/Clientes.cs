/*
 * Maps the Clientes table of the synch service's PDV model with Entity Framework data annotations.
 * The class is partial, so other declarations of it may add members. Only the key is annotated: no
 * StringLength or Required attributes appear, so EF validation checks neither length nor presence.
 * The customer entity in the context model does both, capping lengths and requiring Numero.
 * Related rows are reached through the virtual collections, which EF can lazy-load when proxies
 * are enabled.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("Clientes")]
    public partial class Clientes
    {
        /// <summary>
        /// The key is a string, and EF by convention does not generate string keys in the store, so
        /// each new customer needs its code set before it is added.
        /// </summary>
        [Key] public string Código { get; set; }
        public string Nome { get; set; }
        public string Endereço { get; set; }
        /// <summary>
        /// Unlike the context model's Numero, nothing here marks it required, so a null or empty
        /// number passes EF validation.
        /// </summary>
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string UF { get; set; }
        public string CEP { get; set; }
        public string CGC { get; set; }
        public string CPF { get; set; }
        public string IE { get; set; }
        public string RG { get; set; }
        public string Contato { get; set; }
        public string EMail { get; set; }
        public bool? Bloqueado { get; set; }
        public bool? Cheque { get; set; }
        public bool? Requisição { get; set; }
        public bool? Vale_Cliente { get; set; }
        public bool? Vale_Frete { get; set; }
        public bool? Arquivo_Morto { get; set; }
        public bool? ClienteEspecial { get; set; }
        public decimal? Limite { get; set; }
        public decimal? Saldo { get; set; }
        /// <summary>
        /// Unlike the other flags this bool is not nullable, so reading a row whose column holds
        /// null fails when EF materializes it.
        /// </summary>
        public bool IsValorPersonalizadoSetaBico { get; set; }
        public int? C018_ID { get; set; }
        public DateTime? SynchPS_Stamp { get; set; }
        /// <summary>
        /// These collections are not created in this declaration, so on a new instance they stay
        /// null until they are set or loaded. The context model's customer, by contrast, fills them
        /// in its constructor.
        /// </summary>
        public virtual System.Collections.Generic.ICollection<C001_Clientes_DiasDeFaturamento> C001_Clientes_DiasDeFaturamento { get; set; }
        public virtual System.Collections.Generic.ICollection<C011_Clientes_AutorizadosDownloadXML> C011_Clientes_AutorizadosDownloadXML { get; set; }
        public virtual System.Collections.Generic.ICollection<C013_CartoesFidelidade> C013_CartoesFidelidade { get; set; }
        public virtual System.Collections.Generic.ICollection<Clientes___Valores_Personalizados> Clientes___Valores_Personalizados { get; set; }
        public virtual System.Collections.Generic.ICollection<Dependentes> Dependentes { get; set; }
        public string Estado_Civil { get; set; }
        public string FAX { get; set; }
        public string Referência_Financeira_Telefone1 { get; set; }
        public string Referência_Financeira_Telefone2 { get; set; }
        public string Referência_Financeira_Telefone3 { get; set; }
        public string Referência_Financeira_Telefone4 { get; set; }
        public string Referência_Financeira_Telefone5 { get; set; }
        public string Referência_Pessoal_Telefone1 { get; set; }
        public string Referência_Pessoal_Telefone2 { get; set; }
        public string Referência_Pessoal_Telefone3 { get; set; }
        public string Referência_Pessoal_Telefone4 { get; set; }
        public DateTime? SynchExport_Stamp { get; set; }
        public string Telefone1 { get; set; }
        public string Telefone2 { get; set; }
        public string Telefone3 { get; set; }
        public bool? Bloqueio_Automático { get; set; }
        public string CaixaPostal { get; set; }
        /// <summary>
        /// Declared as short, so the stored value must fit between -32768 and 32767.
        /// </summary>
        public short? Carência { get; set; }
        public DateTime? Data_Bloqueio { get; set; }
        public DateTime? Data_Cadastro { get; set; }
        public DateTime? Data_Nascimento { get; set; }
        public DateTime? Data_Último_Movimento { get; set; }
        public DateTime? Data_Último_Pagto { get; set; }
        public int? Faturamento_DiasDePrazo { get; set; }
        public string HP { get; set; }
        public bool? IsEmailNFXMLPlus { get; set; }
        public int? Juros_DiasDeCarencia { get; set; }
        public bool? Juros_IsCobrarAPartirDoVectoDoDocumento { get; set; }
        public bool? Juros_IsJuroComposto { get; set; }
        public bool? Juros_IsPermitirCobranca { get; set; }
        public bool? Juros_IsUtilizarTaxaPersonalizada { get; set; }
        /// <summary>
        /// A double, unlike the decimal amounts, so the rate carries binary floating-point
        /// rounding.
        /// </summary>
        public double? Juros_TaxaPersonalizada { get; set; }
        public string ModeloPadraoNF { get; set; }
        public string Nacionalidade { get; set; }
        public string Naturalidade { get; set; }
        public string Nome_Mãe { get; set; }
        public string Nome_Pai { get; set; }
        public string OBS { get; set; }
        public string OutrasFormasDeContato { get; set; }
        public string Prazo { get; set; }
        public string Referência_Financeira_Agência { get; set; }
        public string Referência_Financeira_Banco { get; set; }
        public string Referência_Financeira_Conta_Corrente { get; set; }
        public string Referência_Financeira_Estabelecimento1 { get; set; }
        public string Referência_Financeira_Estabelecimento2 { get; set; }
        public string Referência_Pessoal_Nome1 { get; set; }
        public string Referência_Pessoal_Nome2 { get; set; }
        public decimal? Renda_Mensal { get; set; }
        public decimal? Valor_Último_Movimento { get; set; }
        public decimal? Valor_Último_Pagto { get; set; }
        public int? Vecto_Até_Dia1 { get; set; }
        public int? Vecto_Até_Dia2 { get; set; }
        public int? Vecto_Dia1 { get; set; }
        public int? Vecto_Dia2 { get; set; }
        public int? Vecto_Todo_Dia { get; set; }
        public bool? Vem_Pagar { get; set; }
        /// <summary>
        /// No Column attribute is set on any property, so EF maps each one to the column of the
        /// same name by convention, accented names included.
        /// </summary>
        public string Área { get; set; }
    }
}
