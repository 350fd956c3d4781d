/*
 * Entity record with a required integer Código and otherwise optional fields: document code, date,
 * time, Histórico text, origin, type, user, current and previous value, and two flags. It has no
 * navigation properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace FenteDex.Framework.InfraStandard.Model
{
    public class Reajustes
    {
        [Required]
        public int Código { get; set; }
        public long? Código_Documento { get; set; }
        public DateTime? Data { get; set; }
        [StringLength(100)]
        public string Histórico { get; set; }
        /// <summary>
        /// Date and time are kept in two separate nullable DateTime fields, so either one can be
        /// null on its own.
        /// </summary>
        public DateTime? Hora { get; set; }
        [StringLength(50)]
        public string Origem { get; set; }
        public int? Tipo { get; set; }
        [StringLength(20)]
        public string Usuário { get; set; }
        public double? Valor_Qtde { get; set; }
        public double? Valor_Qtde_Anterior { get; set; }
        public bool? IsRealizado { get; set; }
        [Required]
        public bool IsBalancete { get; set; }
    }
}
