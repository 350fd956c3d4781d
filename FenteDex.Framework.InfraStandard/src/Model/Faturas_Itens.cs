/*
 * Holds one line of a Faturas record with nullable date, quantity and amounts; the nullable int
 * Fatura has the same type as Faturas.Codigo, and the Faturas navigation holds the parent object.
 */
namespace FenteDex.Framework.InfraStandard.Model;

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

public class Faturas_Itens
{
    public int Codigo { get; set; }
    public Nullable<int> Código_Origem { get; set; }
    public Nullable<System.DateTime> Data { get; set; }
    public Nullable<int> Fatura { get; set; }
    [StringLength(80)]
    public string Histórico { get; set; }
    public Nullable<int> Qtde { get; set; }
    /// <summary>
    /// Credit and debit are separate nullable amounts, so a line may carry either, both or neither.
    /// </summary>
    [Column(TypeName = "money")]
    public Nullable<decimal> Valor_Crédito { get; set; }
    [Column(TypeName = "money")]
    public Nullable<decimal> Valor_Débito { get; set; }
    public Nullable<System.DateTime> Data_Vencimento { get; set; }
    public Nullable<int> IDGestao { get; set; }	
    public virtual Faturas Faturas { get; set; }
}
