using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.SynchService.ViewModel
{
    /// <summary>
    /// Row of the employee table. Orders 0 to 8 are core fields with TypeName "C", and orders 9 to
    /// 33 are extended fields with TypeName "TS". The positions are contiguous, and the core block
    /// comes first. Adding a column means taking the next free Order at the end of the matching
    /// block, or the end of the record; renumbering existing fields shifts every later column out
    /// of place. DtNascimento and DtAdmissao are non-nullable, so a missing date reads as
    /// DateTime.MinValue. Salario reads 0 and IsAtivo reads false when unset. CPF, RG, CEP and all
    /// phone fields are strings so that punctuation and leading zeros survive. IdentificadorBombas
    /// is a core field even though the contact and reference data is extended, so a core-only
    /// sender still supplies it. The reference fields come as groups of name, contact, phone and
    /// place, in a fixed order from 24 to 33.
    /// </summary>
    public class Table_Funcionario
    {
        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>The ID.</value>
        [ColumnAttribute(Order = 0, TypeName = "C")]
        public String ID { get; set; }
        /// <summary>
        /// Gets or sets the CPF.
        /// </summary>
        /// <value>The CPF.</value>
        [ColumnAttribute(Order = 1, TypeName = "C")]
        public String CPF { get; set; }
        /// <summary>
        /// Gets or sets the dt nascimento.
        /// </summary>
        /// <value>The dt nascimento.</value>
        [ColumnAttribute(Order = 2, TypeName = "C")]
        public DateTime DtNascimento { get; set; }
        /// <summary>
        /// Gets or sets the nome.
        /// </summary>
        /// <value>The nome.</value>
        [ColumnAttribute(Order = 3, TypeName = "C")]
        public String Nome { get; set; }
        /// <summary>
        /// Gets or sets the salario.
        /// </summary>
        /// <value>The salario.</value>
        [ColumnAttribute(Order = 4, TypeName = "C")]
        public Decimal Salario { get; set; }
        /// <summary>
        /// Gets or sets the cargo.
        /// </summary>
        /// <value>The cargo.</value>
        [ColumnAttribute(Order = 5, TypeName = "C")]
        public String Cargo { get; set; }
        /// <summary>
        /// Gets or sets the dt admissao.
        /// </summary>
        /// <value>The dt admissao.</value>
        [ColumnAttribute(Order = 6, TypeName = "C")]
        public DateTime DtAdmissao { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this Is ativo.
        /// </summary>
        /// <value><c>true</c> if this Is ativo; otherwise, <c>false</c>.</value>
        [ColumnAttribute(Order = 7, TypeName = "C")]
        public Boolean IsAtivo { get; set; }
        /// <summary>
        /// Gets or sets the identificador bombas.
        /// </summary>
        /// <value>The identificador bombas.</value>
        [ColumnAttribute(Order = 8, TypeName = "C")]
        public String IdentificadorBombas { get; set; }
        /// <summary>
        /// Gets or sets the bairro.
        /// </summary>
        /// <value>The bairro.</value>
        [ColumnAttribute(Order = 9, TypeName = "TS")]
        public String Bairro { get; set; }
        /// <summary>
        /// Gets or sets the CEP.
        /// </summary>
        /// <value>The CEP.</value>
        [ColumnAttribute(Order = 10, TypeName = "TS")]
        public String CEP { get; set; }
        /// <summary>
        /// Gets or sets the cidade.
        /// </summary>
        /// <value>The cidade.</value>
        [ColumnAttribute(Order = 11, TypeName = "TS")]
        public String Cidade { get; set; }
        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        [ColumnAttribute(Order = 12, TypeName = "TS")]
        public String Email { get; set; }
        /// <summary>
        /// Gets or sets the endereco.
        /// </summary>
        /// <value>The endereco.</value>
        [ColumnAttribute(Order = 13, TypeName = "TS")]
        public String Endereco { get; set; }
        /// <summary>
        /// Gets or sets the OBS.
        /// </summary>
        /// <value>The OBS.</value>
        [ColumnAttribute(Order = 14, TypeName = "TS")]
        public String OBS { get; set; }
        /// <summary>
        /// Gets or sets the RG.
        /// </summary>
        /// <value>The RG.</value>
        [ColumnAttribute(Order = 15, TypeName = "TS")]
        public String RG { get; set; }
        /// <summary>
        /// Gets or sets the telefone.
        /// </summary>
        /// <value>The telefone.</value>
        [ColumnAttribute(Order = 16, TypeName = "TS")]
        public String Telefone { get; set; }
        /// <summary>
        /// Gets or sets the UF.
        /// </summary>
        /// <value>The UF.</value>
        [ColumnAttribute(Order = 17, TypeName = "TS")]
        public String UF { get; set; }
        /// <summary>
        /// Gets or sets the caixa postal.
        /// </summary>
        /// <value>The caixa postal.</value>
        [ColumnAttribute(Order = 18, TypeName = "TS")]
        public String CaixaPostal { get; set; }
        /// <summary>
        /// Gets or sets the complemento.
        /// </summary>
        /// <value>The complemento.</value>
        [ColumnAttribute(Order = 19, TypeName = "TS")]
        public String Complemento { get; set; }
        /// <summary>
        /// Gets or sets the numero.
        /// </summary>
        /// <value>The numero.</value>
        [ColumnAttribute(Order = 20, TypeName = "TS")]
        public String Numero { get; set; }
        /// <summary>
        /// Gets or sets the telefone2.
        /// </summary>
        /// <value>The telefone2.</value>
        [ColumnAttribute(Order = 21, TypeName = "TS")]
        public String Telefone2 { get; set; }
        /// <summary>
        /// Gets or sets the celular.
        /// </summary>
        /// <value>The celular.</value>
        [ColumnAttribute(Order = 22, TypeName = "TS")]
        public String Celular { get; set; }
        /// <summary>
        /// Gets or sets the celular2.
        /// </summary>
        /// <value>The celular2.</value>
        [ColumnAttribute(Order = 23, TypeName = "TS")]
        public String Celular2 { get; set; }
        /// <summary>
        /// Gets or sets the referencia_ comercial_ nome.
        /// </summary>
        /// <value>The referencia_ comercial_ nome.</value>
        [ColumnAttribute(Order = 24, TypeName = "TS")]
        public String Referencia_Comercial_Nome { get; set; }
        /// <summary>
        /// Gets or sets the referencia_ comercial_ contato.
        /// </summary>
        /// <value>The referencia_ comercial_ contato.</value>
        [ColumnAttribute(Order = 25, TypeName = "TS")]
        public String Referencia_Comercial_Contato { get; set; }
        /// <summary>
        /// Gets or sets the referencia_ comercial_ telefone.
        /// </summary>
        /// <value>The referencia_ comercial_ telefone.</value>
        [ColumnAttribute(Order = 26, TypeName = "TS")]
        public String Referencia_Comercial_Telefone { get; set; }
        /// <summary>
        /// Gets or sets the referencia_ pessoal_ nome.
        /// </summary>
        /// <value>The referencia_ pessoal_ nome.</value>
        [ColumnAttribute(Order = 27, TypeName = "TS")]
        public String Referencia_Pessoal_Nome { get; set; }
        /// <summary>
        /// Gets or sets the referencia_ pessoal_ telefone.
        /// </summary>
        /// <value>The referencia_ pessoal_ telefone.</value>
        [ColumnAttribute(Order = 28, TypeName = "TS")]
        public String Referencia_Pessoal_Telefone { get; set; }
        /// <summary>
        /// Gets or sets the referencia_ profissional_ nome.
        /// </summary>
        /// <value>The referencia_ profissional_ nome.</value>
        [ColumnAttribute(Order = 29, TypeName = "TS")]
        public String Referencia_Profissional_Nome { get; set; }
        /// <summary>
        /// Gets or sets the referencia_ profissional_ contato.
        /// </summary>
        /// <value>The referencia_ profissional_ contato.</value>
        [ColumnAttribute(Order = 30, TypeName = "TS")]
        public String Referencia_Profissional_Contato { get; set; }
        /// <summary>
        /// Gets or sets the referencia_ profissional_ telefone.
        /// </summary>
        /// <value>The referencia_ profissional_ telefone.</value>
        [ColumnAttribute(Order = 31, TypeName = "TS")]
        public String Referencia_Profissional_Telefone { get; set; }
        /// <summary>
        /// Gets or sets the referencia_ profissional_ UF.
        /// </summary>
        /// <value>The referencia_ profissional_ UF.</value>
        [ColumnAttribute(Order = 32, TypeName = "TS")]
        public String Referencia_Profissional_UF { get; set; }
        /// <summary>
        /// Gets or sets the referencia_ profissional_ municipio.
        /// </summary>
        /// <value>The referencia_ profissional_ municipio.</value>
        [ColumnAttribute(Order = 33, TypeName = "TS")]
        public String Referencia_Profissional_Municipio { get; set; }
    }
}
