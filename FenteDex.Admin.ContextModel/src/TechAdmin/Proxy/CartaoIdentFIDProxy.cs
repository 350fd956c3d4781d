/*
 * Plain data holder for a card record: a Guid key, the card identifier text, and disabled and
 * associated flags, with no behavior.
 */
namespace FenteDex.Admin.ContextModel.TechAdmin.Proxy
{
    using System;
    using System.ComponentModel.DataAnnotations;

    public class CartaoIdentFIDProxy
    {
        public Guid Id { get; set; }
        public string CartaoId { get; set; }
        public bool IsDesativado { get; set; }
        public bool IsAssociado { get; set; }
    }

}
