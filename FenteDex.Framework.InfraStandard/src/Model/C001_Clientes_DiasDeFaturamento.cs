/*
 * Entity linking a day number to a client id of up to six characters, with a navigation to the
 * Clientes row.
 */
namespace FenteDex.Framework.InfraStandard.Model
{
    using Newtonsoft.Json;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class C001_Clientes_DiasDeFaturamento
    {
        public int C001_Dia { get; set; }

        [StringLength(6)]
        public string IDCliente { get; set; }

        public virtual Clientes Clientes { get; set; }
    }
}
