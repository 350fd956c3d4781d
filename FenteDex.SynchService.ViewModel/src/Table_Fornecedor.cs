using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Row of the supplier table. Orders 0 to 16 are core fields with TypeName "C", and orders 17
    /// to 29 are extended fields with TypeName "TS". The core block must stay contiguous and come
    /// before the extended block, since a sender that carries only core columns fills positions 0
    /// to 16. A new field belongs at the end, with the next Order and the fitting TypeName.
    /// DtCadastro and Data_Último_Movimento are non-nullable DateTime, so an unset date reads as
    /// DateTime.MinValue rather than null. IsAtivo and the Is flags read false when unset, which
    /// looks the same as an explicit "no". Saldo and Valor_Último_Movimento likewise default to 0.
    /// CGC_CPF, RG, IE, End_CEP and the phone fields are strings, so their formatting and leading
    /// zeros are kept as sent. The accented member names are legal C# identifiers, and any code
    /// that looks them up by name must use the same spelling.
    /// </summary>
    public class Table_Fornecedor
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        [ColumnAttribute(Order = 0, TypeName = "C")]
        public String ID { get; set; }
        /// <summary>
        /// Gets or sets the nome_ razao social.
        /// </summary>
        /// <value>The nome_ razao social.</value>
        [ColumnAttribute(Order = 1, TypeName = "C")]
        public String Nome_RazaoSocial { get; set; }
        /// <summary>
        /// Gets or sets the CG c_ CPF.
        /// </summary>
        /// <value>The CG c_ CPF.</value>
        [ColumnAttribute(Order = 2, TypeName = "C")]
        public String CGC_CPF { get; set; }
        /// <summary>
        /// Gets or sets the RG.
        /// </summary>
        /// <value>The RG.</value>
        [ColumnAttribute(Order = 3, TypeName = "C")]
        public String RG { get; set; }
        /// <summary>
        /// Gets or sets the IE.
        /// </summary>
        /// <value>The IE.</value>
        [ColumnAttribute(Order = 4, TypeName = "C")]
        public String IE { get; set; }
        /// <summary>
        /// Gets or sets the end_ logradouro.
        /// </summary>
        /// <value>The end_ logradouro.</value>
        [ColumnAttribute(Order = 5, TypeName = "C")]
        public String End_Logradouro { get; set; }
        /// <summary>
        /// Gets or sets the end_ bairro.
        /// </summary>
        /// <value>The end_ bairro.</value>
        [ColumnAttribute(Order = 6, TypeName = "C")]
        public String End_Bairro { get; set; }
        /// <summary>
        /// Gets or sets the end_ numero.
        /// </summary>
        /// <value>The end_ numero.</value>
        [ColumnAttribute(Order = 7, TypeName = "C")]
        public String End_Numero { get; set; }
        /// <summary>
        /// Gets or sets the end_ complemento.
        /// </summary>
        /// <value>The end_ complemento.</value>
        [ColumnAttribute(Order = 8, TypeName = "C")]
        public String End_Complemento { get; set; }
        /// <summary>
        /// Gets or sets the end_ cidade.
        /// </summary>
        /// <value>The end_ cidade.</value>
        [ColumnAttribute(Order = 9, TypeName = "C")]
        public String End_Cidade { get; set; }
        /// <summary>
        /// Gets or sets the end_ UF.
        /// </summary>
        /// <value>The end_ UF.</value>
        [ColumnAttribute(Order = 10, TypeName = "C")]
        public String End_UF { get; set; }
        /// <summary>
        /// Gets or sets the end_ CEP.
        /// </summary>
        /// <value>The end_ CEP.</value>
        [ColumnAttribute(Order = 11, TypeName = "C")]
        public String End_CEP { get; set; }
        /// <summary>
        /// Gets or sets the dt cadastro.
        /// </summary>
        /// <value>The dt cadastro.</value>
        [ColumnAttribute(Order = 12, TypeName = "C")]
        public DateTime DtCadastro { get; set; }
        /// <summary>
        /// Gets or sets the codigo_ parceiro.
        /// </summary>
        /// <value>The codigo_ parceiro.</value>
        [ColumnAttribute(Order = 13, TypeName = "C")]
        public String Codigo_Parceiro { get; set; }
        /// <summary>
        /// Gets or sets the descricao_ parceiro.
        /// </summary>
        /// <value>The descricao_ parceiro.</value>
        [ColumnAttribute(Order = 14, TypeName = "C")]
        public String Descricao_Parceiro { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this Is ativo.
        /// </summary>
        /// <value><c>true</c> if this Is ativo; otherwise, <c>false</c>.</value>
        [ColumnAttribute(Order = 15, TypeName = "C")]
        public Boolean IsAtivo { get; set; }
        /// <summary>
        /// Gets or sets the telefone.
        /// </summary>
        /// <value>The telefone.</value>
        [ColumnAttribute(Order = 16, TypeName = "C")]
        public String Telefone { get; set; }
        /// <summary>
        /// Gets or sets the data_ último_ movimento.
        /// </summary>
        /// <value>The data_ último_ movimento.</value>
        [ColumnAttribute(Order = 17, TypeName = "TS")]
        public DateTime Data_Último_Movimento { get; set; }
        /// <summary>
        /// Gets or sets the E mail.
        /// </summary>
        /// <value>The E mail.</value>
        [ColumnAttribute(Order = 18, TypeName = "TS")]
        public String EMail { get; set; }
        /// <summary>
        /// Gets or sets the FAX.
        /// </summary>
        /// <value>The FAX.</value>
        [ColumnAttribute(Order = 19, TypeName = "TS")]
        public String FAX { get; set; }
        /// <summary>
        /// Gets or sets the OBS.
        /// </summary>
        /// <value>The OBS.</value>
        [ColumnAttribute(Order = 20, TypeName = "TS")]
        public String OBS { get; set; }
        /// <summary>
        /// Gets or sets the saldo.
        /// </summary>
        /// <value>The saldo.</value>
        [ColumnAttribute(Order = 21, TypeName = "TS")]
        public Decimal Saldo { get; set; }
        /// <summary>
        /// Gets or sets the telefone2.
        /// </summary>
        /// <value>The telefone2.</value>
        [ColumnAttribute(Order = 22, TypeName = "TS")]
        public String Telefone2 { get; set; }
        /// <summary>
        /// Gets or sets the telefone3.
        /// </summary>
        /// <value>The telefone3.</value>
        [ColumnAttribute(Order = 23, TypeName = "TS")]
        public String Telefone3 { get; set; }
        /// <summary>
        /// Gets or sets the valor_ último_ movimento.
        /// </summary>
        /// <value>The valor_ último_ movimento.</value>
        [ColumnAttribute(Order = 24, TypeName = "TS")]
        public Decimal Valor_Último_Movimento { get; set; }
        /// <summary>
        /// Gets or sets the nome fantasia.
        /// </summary>
        /// <value>The nome fantasia.</value>
        [ColumnAttribute(Order = 25, TypeName = "TS")]
        public String NomeFantasia { get; set; }
        /// <summary>
        /// Gets or sets the caixa postal.
        /// </summary>
        /// <value>The caixa postal.</value>
        [ColumnAttribute(Order = 26, TypeName = "TS")]
        public String CaixaPostal { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is inscrito NO SIMPLESNACIONAL.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is inscrito NO SIMPLESNACIONAL; otherwise, <c>false</c>.
        /// </value>
        [ColumnAttribute(Order = 27, TypeName = "TS")]
        public Boolean IsInscritoNoSIMPLESNACIONAL { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is fornecedor de servicos.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is fornecedor de servicos; otherwise, <c>false</c>.
        /// </value>
        [ColumnAttribute(Order = 28, TypeName = "TS")]
        public Boolean IsFornecedorDeServicos { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this instance is permitir NF entrada.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is permitir NF entrada; otherwise, <c>false</c>.
        /// </value>
        [ColumnAttribute(Order = 29, TypeName = "TS")]
        public Boolean IsPermitirNFEntrada { get; set; }
    }
}
