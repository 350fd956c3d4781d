/*
 * Entity for the S006_Releases_Excecoes table, with a nested ExceptionsType enum.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;

namespace FenteDex.Admin.ContextModel.TechAdmin
{
    public class S006_Releases_Excecoes
    {
        public int S006_Id { get; set; }
        public System.Guid S004_Id { get; set; }
        public string S006_Excecao { get; set; }
        public int S006_Tipo { get; set; }
        
        public virtual S004_Releases S004_Releases { get; set; }

        /// <summary>
        /// The enum's explicit values run from 1 to 4 and none is 0, so default(ExceptionsType) is
        /// not a named member.
        /// </summary>
        public enum ExceptionsType
        { 
            Build = 1,
            Client = 2,
            City = 3,
            State = 4,
        }
    }
}
