/*
 * Holds a Faturas header with client, account, date, print flag and opening and current balances,
 * and owns a set of Faturas_Itens lines; the balances are stored values that nothing here
 * recalculates from the items.
 */
namespace FenteDex.Framework.InfraStandard.Model;

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Collections.Generic;

public class Faturas
{
    public Faturas()
    {
        this.Faturas_Itens = new HashSet<Faturas_Itens>();
    }

    public int Codigo { get; set; }
    [StringLength(6)]
    public string Cliente { get; set; }
    [StringLength(3)]
    public string Conta_Corrente { get; set; }
    public Nullable<System.DateTime> Data { get; set; }
    /// <summary>
    /// A nullable bool gives three states: true, false or not set.
    /// </summary>
    public Nullable<bool> Imprimir { get; set; }
    [Column(TypeName = "money")]
    public Nullable<decimal> Saldo_Anterior { get; set; }
    [Column(TypeName = "money")]
    public Nullable<decimal> Saldo_Atual { get; set; }
    public virtual Clientes Clientes { get; set; }
    public virtual ICollection<Faturas_Itens> Faturas_Itens { get; set; }
}
