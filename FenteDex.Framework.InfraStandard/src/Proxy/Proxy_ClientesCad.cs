/*
 * Customer record with no logic: Base64 authentication strings in and out, address and contact
 * fields, limit and balance, vehicle details, payment-form pairs and two enums. Proxy_Cache
 * filters on eOrigem to find its special, nominal and requisition customers, so an entry is found
 * there only if eOrigem is set to the matching value.
 */
using System.Collections.Generic;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_ClientesCad
    {
        #region Recursos Especificos de Processamento

        public string AutenticacaoBase64In { get; set; }

        public string AutenticacaoBase64Out { get; set; }

        #endregion

        #region Atributos

        public string Codigo { get; set; }
        
        public string Bairro { get; set; } 
         
        /// <summary>
        /// Nullable, so null (unknown) is kept apart from false.
        /// </summary>
        public bool? Bloqueado { get; set; }

        public string CEP { get; set; } 

        public string CnpjCpf { get; set; }

        public string Cidade { get; set; }

        public string EMail { get; set; }

        public string Endereco { get; set; } 

        /// <summary>
        /// Tuple element names aren't kept at run time, so Json.NET writes each pair as Item1 and
        /// Item2. The list is null until assigned.
        /// </summary>
        public List<(string idCodigo, enum_BeltaDex_FormasPgto eEnum)> FormasPagto { get; set; }

        public string IE { get; set; } 

        public bool IsAssinaturaDigital { get; set; }

        public bool IsForcarNominal { get; set; }

        public bool IsPossueBiometria { get; set; }

        /// <summary>
        /// Limite and Saldo are nullable decimals, so null means no value rather than zero.
        /// </summary>
        public decimal? Limite { get; set; } 

        public string Nome { get; set; } 

        public string Telefone { get; set; } 

        public decimal? Saldo { get; set; } 

        public string UF { get; set; } 

        public string Complemento { get; set; } 

        public string Numero { get; set; } 

        public string NomeFantasia { get; set; } 

        public string TipoDFePadrao { get; set; } 

        public string Carro { get; set; } 
        public string Placa { get; set; } 
        /// <summary>
        /// KM figures are strings, so any arithmetic on them needs the caller to parse them first.
        /// </summary>
        public string KM { get; set; } 
        public string KM_MediaNominal { get; set; }  
        public string Motorista { get; set; } 
        public string codigoFidelidade { get; set; } 

        public enum_TipoEntidade eOrigem { get; set; } 
        public enum_ProgramaFidelidade eProgramaFidelidade { get; set; }
        #endregion
    }
}
