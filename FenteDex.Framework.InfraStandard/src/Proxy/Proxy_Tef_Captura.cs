using System;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    /// <summary>
    /// Capture state for one data item. No constructor, so Request and Resposta start null.
    /// </summary>
    public class Proxy_Tef_Captura : ICloneable
    {
        /// <summary>
        /// Dado capturado
        /// </summary>
        public enum_DW_Tef_Capturas DataCaptura { get; set; }

        /// <summary>
        /// Tipo do dado
        /// </summary>
        public enum_DW_DataTypeEnum DataType { get; set; }

        /// <summary>
        /// Requisição
        /// </summary>
        public string Request { get; set; }

        /// <summary>
        /// Resposta
        /// </summary>
        public string Resposta { get; set; }

        /// <summary>
        /// Msg de exibição da mensagem em milisegundos
        /// </summary>
        public Int16 MilisecondsMessage { get; set; }

        /// <summary>
        /// StopInput Digitar
        /// </summary>
        public bool StopInput { get; set; }

        /// <summary>
        /// Interromper a digitacao
        /// </summary>
        public bool Interromper { get; set; }

        public object Clone()
        {
            // Every member is a value type or an immutable string, so this shallow copy shares no
            // mutable state with the original.
            return this.MemberwiseClone();
        }
    }
}
