/*
 * Ticket row with a sale code, a pickup time that may be null, a machine name, a delivery name and
 * navigations to Funcionarios and Codigos_de_Vendas.
 */
using System;

namespace FenteDex.Framework.InfraStandard.Model
{
    /// <summary>
    /// Tabela de Tickets
    /// </summary>
    public class T036_Ticket
    {
        public int T036_ID { get; set; }

        public int T036_Codigo_venda { get; set; }

        public DateTime? T036_Data_Retirada { get; set; }

        public string T036_Nome_Maquina { get; set; }
        public string Entregador { get; set; }

        public virtual Funcionarios Funcionarios { get; set; }

        public virtual Codigos_de_Vendas Codigos_de_Vendas { get; set; }

    }
}
