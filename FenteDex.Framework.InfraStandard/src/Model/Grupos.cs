/*
 * Holds one Grupos record with a description, three Plano_de_Contas codes for cost, stock and
 * sale, a required ntext field and a sync timestamp. It links to its Produtos, SubGrupos and
 * Clientes_Valores_Personalizados collections, which the constructor creates empty.
 */
namespace FenteDex.Framework.InfraStandard.Model;

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

public class Grupos
{
    public Grupos()
    {
        this.Clientes_Valores_Personalizados = new HashSet<Clientes_Valores_Personalizados>();
        this.Produtos = new HashSet<Produtos>();
        this.SubGrupos = new HashSet<SubGrupos>();
    }

    public int Codigo { get; set; }
    [StringLength(25)]
    public string Descrição { get; set; }
    [StringLength(12)]
    public string Plano_Conta_Custo { get; set; }
    [StringLength(12)]
    public string Plano_Conta_Estoque { get; set; }
    [StringLength(12)]
    public string Plano_Conta_Venda { get; set; }
    /// <summary>
    /// Required makes validation reject null, empty or whitespace-only text, while ntext sets no
    /// length limit.
    /// </summary>
    [Column(TypeName = "ntext")]
    [Required]
    public string MultiCaixa_Turnos { get; set; }
    public Nullable<System.DateTime> SynchPS_Stamp { get; set; }
    public virtual ICollection<Clientes_Valores_Personalizados> Clientes_Valores_Personalizados { get; set; }
    public virtual Plano_de_Contas Plano_de_Contas_Custo { get; set; }
    public virtual Plano_de_Contas Plano_de_Contas_Estoque { get; set; }
    public virtual Plano_de_Contas Plano_de_Contas_Venda { get; set; }
    public virtual ICollection<Produtos> Produtos { get; set; }
    public virtual ICollection<SubGrupos> SubGrupos { get; set; }
}
