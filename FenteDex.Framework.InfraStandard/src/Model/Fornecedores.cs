/*
 * Holds one Fornecedores record: address, contact, identity-document and account fields, flags,
 * and collections of the records that refer to it. It carries two identifiers, the six-character
 * string Codigo and the database-generated int ID. Two navigations point to Plano_de_Contas, one
 * general and one for services, and four collections hold Cartoes_de_Credito,
 * Entradas_Combustiveis, Entradas_Produtos and T016_NFeEntradaCAB entries.
 */
namespace FenteDex.Framework.InfraStandard.Model;

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

public class Fornecedores
{
    public Fornecedores()
    {
        // All four collections start empty, so a new record can collect related entries at once
        // without null checks.
        this.Cartoes_de_Credito = new HashSet<Cartoes_de_Credito>();
        this.Entradas_Combustiveis = new HashSet<Entradas_Combustiveis>();
        this.Entradas_Produtos = new HashSet<Entradas_Produtos>();
        this.T016_NFeEntradaCAB = new HashSet<T016_NFeEntradaCAB>();
    }

    [StringLength(6)]
    public string Codigo { get; set; }
    [StringLength(60)]
    public string Área { get; set; }
    [StringLength(60)]
    public string Bairro { get; set; }
    [StringLength(10)]
    public string CEP { get; set; }
    [StringLength(18)]
    public string CGC { get; set; }
    [StringLength(60)]
    public string Cidade { get; set; }
    [StringLength(60)]
    public string Contato { get; set; }
    [StringLength(14)]
    public string CPF { get; set; }
    public Nullable<System.DateTime> Data_Cadastro { get; set; }
    public Nullable<System.DateTime> Data_Último_Movimento { get; set; }
    /// <summary>
    /// The ntext columns carry no length attribute, so these text fields are not capped by
    /// validation.
    /// </summary>
    [Column(TypeName = "ntext")]
    public string EMail { get; set; }
    [StringLength(60)]
    public string Endereço { get; set; }
    [StringLength(15)]
    public string FAX { get; set; }
    [Column(TypeName = "ntext")]
    public string HP { get; set; }
    [StringLength(30)]
    public string IE { get; set; }
    [StringLength(60)]
    public string Nome { get; set; }
    [Column(TypeName = "ntext")]
    public string OBS { get; set; }
    /// <summary>
    /// Account codes here and in Plano_Conta_Servico are limited to 12 characters.
    /// </summary>
    [StringLength(12)]
    public string Plano_Conta { get; set; }
    [StringLength(30)]
    public string RG { get; set; }
    [Column(TypeName = "money")]
    public Nullable<decimal> Saldo { get; set; }
    [StringLength(15)]
    public string Telefone1 { get; set; }
    [StringLength(15)]
    public string Telefone2 { get; set; }
    [StringLength(15)]
    public string Telefone3 { get; set; }
    [StringLength(2)]
    public string UF { get; set; }
    [Column(TypeName = "money")]
    public Nullable<decimal> Valor_Último_Movimento { get; set; }
    /// <summary>
    /// Nullable, so a supplier may be marked active, inactive or neither, and code that tests it
    /// must handle null.
    /// </summary>
    public Nullable<bool> Desativado { get; set; }
    [StringLength(60)]
    public string NomeFantasia { get; set; }
    [StringLength(20)]
    public string CaixaPostal { get; set; }
    [Column(TypeName = "ntext")]
    public string OutrasFormasDeContato { get; set; }
    [StringLength(60)]
    public string Complemento { get; set; }
    [StringLength(10)]
    public string Numero { get; set; }
    public bool IsInscritoNoSIMPLESNACIONAL { get; set; }
    public bool IsFornecedorDeServicos { get; set; }
    public bool IsPermitirNFEntrada { get; set; }
    [StringLength(12)]
    public string Plano_Conta_Servico { get; set; }
    /// <summary>
    /// The database assigns this value on insert, so it reads 0 on a new instance until saving
    /// completes and the generated number is loaded back.
    /// </summary>
    [DatabaseGeneratedAttribute(DatabaseGeneratedOption.Identity)]
    public int ID { get; set; }
    public virtual Plano_de_Contas Plano_de_Contas { get; set; }
    public virtual Plano_de_Contas Plano_de_Contas_Servico { get; set; }
    public virtual ICollection<Cartoes_de_Credito> Cartoes_de_Credito { get; set; }
    public virtual ICollection<Entradas_Combustiveis> Entradas_Combustiveis { get; set; }
    public virtual ICollection<Entradas_Produtos> Entradas_Produtos { get; set; }
    public virtual ICollection<T016_NFeEntradaCAB> T016_NFeEntradaCAB { get; set; }
}
