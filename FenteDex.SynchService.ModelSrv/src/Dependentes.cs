/*
 * Entity class with plain column properties and a virtual Clientes navigation that EF can load
 * lazily.
 */
namespace FenteDex.SynchService.ModelSrv
{
    public class Dependentes
    {
        public string Cliente { get; set; }
        public string Nome { get; set; }
        public string Placa { get; set; }
        public string Veículo { get; set; }
        public int ID { get; set; }
    
        public virtual Clientes Clientes { get; set; }
    }
}
