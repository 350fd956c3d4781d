/*
 * Holds one Funcionarios record: personal, address and contact data, commercial, personal and
 * professional references, and account, role and synchronization fields. Navigations reach the
 * related Cargos and Plano_de_Contas objects and eleven collections of records that refer to the
 * employee. The constructor creates nine of those collections empty, and the two
 * Movimentacoes_em_Cheques collections are left unset.
 */
namespace FenteDex.Framework.InfraStandard.Model;

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

public class Funcionarios
{
    public Funcionarios() 
    {
        // Movimentacoes_em_Cheques and Movimentacoes_em_Cheques_Cobranca are not created here, so
        // on a freshly constructed instance they are null until assigned or loaded, and adding to
        // them first needs a collection to be assigned.
        this.Codigos_de_Vendas = new HashSet<Codigos_de_Vendas>();
        this.Contas_a_Receber = new HashSet<Contas_a_Receber>(); 
        this.L030_MC_LivroCaixa = new HashSet<L030_MC_LivroCaixa>();
        this.Movimentacoes_em_Vendas_Automacao = new HashSet<Movimentacoes_em_Vendas_Automacao>();
        this.Movimentacoes_em_Cartoes_de_Credito = new HashSet<Movimentacoes_em_Cartoes_de_Credito>();
        this.S001_LoginInfo = new HashSet<S001_LoginInfo>();
        this.T023_CTe = new HashSet<T023_CTe>();
        this.T036_Ticket = new HashSet<T036_Ticket>();
        // The Turnos property holds R013_ControleTurnoPorFuncionario entries despite its shorter
        // name.
        this.Turnos = new HashSet<R013_ControleTurnoPorFuncionario>();
    }

    [StringLength(6)]
    public string Codigo { get; set; }
    [StringLength(60)]
    public string Bairro { get; set; }
    [StringLength(10)]
    public string CEP { get; set; }
    [StringLength(60)]
    public string Cidade { get; set; }
    /// <summary>
    /// Six characters, the same width as the string Codigo keys of this class and of Fornecedores.
    /// </summary>
    [StringLength(6)]
    public string Cliente { get; set; }
    [StringLength(14)]
    public string CPF { get; set; }
    public Nullable<System.DateTime> Data_Cadastro { get; set; }
    public Nullable<System.DateTime> Data_Nascimento { get; set; }
    public Nullable<System.DateTime> Data_Última_Venda { get; set; }
    [Column(TypeName = "ntext")]
    public string EMail { get; set; }
    [StringLength(60)]
    public string Endereço { get; set; }
    [StringLength(60)]
    public string Nome { get; set; }
    [StringLength(12)]
    public string Plano_Conta { get; set; }
    [Column(TypeName = "ntext")]
    public string OBS { get; set; }
    [StringLength(30)]
    public string RG { get; set; }
    /// <summary>
    /// Money column, so amounts keep at most four decimal places; nullable, so a missing value is
    /// distinct from 0.
    /// </summary>
    [Column(TypeName = "money")]
    public Nullable<decimal> Salário { get; set; }
    [StringLength(15)]
    public string Telefone1 { get; set; }
    [StringLength(2)]
    public string UF { get; set; }
    [Column(TypeName = "money")]
    public Nullable<decimal> Valor_Última_Venda { get; set; }
    [StringLength(30)]
    public string Senha { get; set; }
    public Nullable<int> Cargo { get; set; }
    public Nullable<bool> Desativado { get; set; }
    [StringLength(20)]
    public string CaixaPostal { get; set; }
    [Column(TypeName = "ntext")]
    public string OutrasFormasDeContato { get; set; }
    [StringLength(60)]
    public string Complemento { get; set; }
    [StringLength(10)]
    public string Numero { get; set; }
    [Column(TypeName = "ntext")]
    public string HP { get; set; }
    [StringLength(15)]
    public string Telefone2 { get; set; }
    [StringLength(15)]
    public string Celular1 { get; set; }
    [StringLength(15)]
    public string Celular2 { get; set; }
    [StringLength(60)]
    public string Referencia_Comercial_Nome { get; set; }
    [StringLength(30)]
    public string Referencia_Comercial_Contato { get; set; }
    [StringLength(15)]
    public string Referencia_Comercial_Telefone { get; set; }
    [StringLength(60)]
    public string Referencia_Pessoal_Nome { get; set; }
    [StringLength(15)]
    public string Referencia_Pessoal_Telefone { get; set; }
    [StringLength(60)]
    public string Referencia_Profissional_Nome { get; set; }
    [StringLength(30)]
    public string Referencia_Profissional_Contato { get; set; }
    [StringLength(15)]
    public string Referencia_Profissional_Telefone { get; set; }
    [StringLength(2)]
    public string Referencia_Profissional_UF { get; set; }
    [StringLength(60)]
    public string Referencia_Profissional_Municipio { get; set; }
    /// <summary>
    /// IDIdentFID and its _1 and _2 variants are three separate fields with the same 20-character
    /// cap.
    /// </summary>
    [StringLength(20)]
    public string IDIdentFID { get; set; }
    [StringLength(10)]
    public string Cofre_IdUsuarioCofre { get; set; }
    /// <summary>
    /// Plain bool, so it is false on a new instance unless set.
    /// </summary>
    public bool IsSistema { get; set; }
    [StringLength(20)]
    public string IDIdentFID_1 { get; set; }
    [StringLength(20)]
    public string IDIdentFID_2 { get; set; }
    /// <summary>
    /// SynchPS_Stamp may be null, while Synch_ID is a non-nullable Guid stored for every row, and
    /// nothing in this class assigns it a value.
    /// </summary>
    public Nullable<System.DateTime> SynchPS_Stamp { get; set; }
    public System.Guid Synch_ID { get; set; }

    public virtual Cargos Cargos { get; set; }
    public virtual Plano_de_Contas Plano_de_Contas { get; set; }
    public virtual ICollection<Codigos_de_Vendas> Codigos_de_Vendas { get; set; }
    public virtual ICollection<Contas_a_Receber> Contas_a_Receber { get; set; }
    public virtual ICollection<R013_ControleTurnoPorFuncionario> Turnos { get; set; }
    public virtual ICollection<L030_MC_LivroCaixa> L030_MC_LivroCaixa { get; set; }
    public virtual ICollection<Movimentacoes_em_Vendas_Automacao> Movimentacoes_em_Vendas_Automacao { get; set; }
    public virtual ICollection<Movimentacoes_em_Cartoes_de_Credito> Movimentacoes_em_Cartoes_de_Credito { get; set; }
    /// <summary>
    /// Two collections of the same entity type; which rows land in each depends on the relationship
    /// mapping, not on anything declared here.
    /// </summary>
    public virtual ICollection<Movimentacoes_em_Cheques> Movimentacoes_em_Cheques { get; set; }
    public virtual ICollection<Movimentacoes_em_Cheques> Movimentacoes_em_Cheques_Cobranca { get; set; }
    public virtual ICollection<S001_LoginInfo> S001_LoginInfo { get; set; }
    public virtual ICollection<T023_CTe> T023_CTe { get; set; }
    public virtual ICollection<T036_Ticket> T036_Ticket { get; set; }
}
