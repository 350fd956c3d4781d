/*
 * Adds a DateTime stamp to everything inherited from the Clientes type.
 */
using FenteDex.SynchService.ModelPdv;
using System;

namespace FenteDex.SynchService.ViewModel
{
    public class objCliente : Clientes
    {
        public DateTime stamp { get; set; }
    }
}
