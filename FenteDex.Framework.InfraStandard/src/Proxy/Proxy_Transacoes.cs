/*
 * Data-contract record for one payment transaction: dates, integrator, operator, bank,
 * terminal-integration and status enums, identifiers, payer data, gross, fee and net amounts, and
 * receipt texts. Every member uses EmitDefaultValue false, so null strings, zero numbers, false
 * flags and enums at their zero value are left out of serialized output. Five read-only text
 * members turn the enums into descriptions through GetEnumDescription. OperadoraCompleta and
 * IsCancelado are also derived, and their empty setters throw away any value written to them.
 */
using System;
using System.Runtime.Serialization;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Commons.Extensions;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    [DataContract]
    public class Proxy_Transacoes
    {
        #region Propriedades

        [DataMember(EmitDefaultValue = false)]
        public int? ProgressoId { get; set; }

        /// <summary>
        /// Not nullable, so account 0 can't be told apart from unset, and it is left out of output.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int ContaId { get; set; }
          
        [DataMember(EmitDefaultValue = false)]
        public string NameFile { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public DateTime? DataHoraMov { get; set; }
        
        /// <summary>
        /// Not nullable: its default, DateTime.MinValue, is the value left out of output, while the
        /// nullable date fields are left out only when null.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public DateTime DataHora { get; set; }
        
        [DataMember(EmitDefaultValue = false)]
        public DateTime? DataHoraCancelamento { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public enum_DW_Integradora eIntegradora { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public enum_DW_Operadoras eOperadora { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public enum_DW_Bancos eBanco { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public enum_DW_Tef eTef { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public enum_DW_Status eStatus { get; set; }

        /// <summary>
        /// Has no setter and is rebuilt from eStatus on every read, so only the enum carries the
        /// status into an instance.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public string Status { get => eStatus.GetEnumDescription(); }
        
        [DataMember(EmitDefaultValue = false)]
        public string Integradora { get => eIntegradora.GetEnumDescription(); }

        [DataMember(EmitDefaultValue = false)]
        public string Operadora { get => eOperadora.GetEnumDescription(); }

        [DataMember(EmitDefaultValue = false)]
        public string Banco { get => eBanco.GetEnumDescription(); }

        [DataMember(EmitDefaultValue = false)]
        public string Tef { get => eTef.GetEnumDescription(); }

        [DataMember(EmitDefaultValue = false)]
        public string OperadoraCompleta { 
            // Appends the bank description in brackets only for the pix operator. An operator text
            // X with bank text Y becomes X [ Y ]; any other operator gives its text alone.
            get => Operadora + (eOperadora == enum_DW_Operadoras.pix ? $" [ {Banco} ]" : "" );
            // The empty setter discards the value, so after deserialization the getter still
            // recomputes from the enums.
            set { }
        }

        [DataMember(EmitDefaultValue = false)]
        public string Location { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string QrCode { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Chave { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string IDTransacao { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string NSU_Cancelamento { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string NSU { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Documento { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Pagador { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string InformacaoAdicional { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Email { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Telefone { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public bool IsCancelado 
        { 
            // True only when eStatus is Cancelada. Since false is the default value, a
            // non-cancelled transaction doesn't emit this member.
            get => (eStatus == enum_DW_Status.Cancelada); 
            // Assignments are ignored; set eStatus to change the result.
            set { } 
        }

        /// <summary>
        /// An amount of exactly 0 is left out of output, so readers must treat a missing amount as
        /// zero.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public decimal ValorBruto { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public decimal ValorAdm { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public decimal ValorLiquido { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ViaCliente { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string ViaEstabelecimento { get; set; }
        
        /// <summary>
        /// A line width of 0 is left out of output in the same way.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public int TamanhoLinha { get; set; }

        /// <summary>
        /// False is the default and is never written, so only true appears in output.
        /// </summary>
        [DataMember(EmitDefaultValue = false)]
        public bool IsPrintClient { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string WorkstationPdv { get; set; }

        [DataMember(EmitDefaultValue = false)]
        public string Historico { get; set; }

        #endregion
    }
}
