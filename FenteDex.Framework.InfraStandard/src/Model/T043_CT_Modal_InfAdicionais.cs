/*
 * Extra modal data for a T022_CT_Modal row, with the Aquaviario, Ferroviario and Rodoviario column
 * groups side by side in one flat table. The inline note on T043_TipoReg gives what kind of record
 * a row is. Every group is optional at this level: numbers are nullable doubles and text fields
 * carry only length limits.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace FenteDex.Framework.InfraStandard.Model
{
    public class T043_CT_Modal_InfAdicionais
    {
        public int T043_ID { get; set; }
        /// <summary>
        /// Non-nullable int, so a new object holds 0 here until the owning T022_CT_Modal key is
        /// assigned.
        /// </summary>
        public int T022_ID { get; set; }
        /// <summary>
        /// Nullable, so a row may leave its record kind unset, and null is distinct from 0.
        /// </summary>
        public Nullable<int> T043_TipoReg { get; set; }//0=Modal / 1=Documentos Anteriores
        [StringLength(20)]
        public string T043_Aquaviario_Identificacao { get; set; }
        [StringLength(60)]
        public string T043_Aquaviario_Nome { get; set; }
        public Nullable<double> T043_Ferroviario_PesoBC { get; set; }
        public Nullable<double> T043_Ferroviario_PesoR { get; set; }
        public Nullable<double> T043_Ferroviario_TU { get; set; }
        [StringLength(3)]
        public string T043_Ferroviario_TipoVagao { get; set; }
        [StringLength(3)]
        public string T043_Ferroviario_Serie { get; set; }
        [StringLength(3)]
        public string T043_Ferroviario_Sequencia { get; set; }
        [StringLength(8)]
        public string T043_Ferroviario_NumeroVagao { get; set; }
        [StringLength(50)]
        public string T043_Rodoviario_Serie { get; set; }
        [StringLength(50)]
        public string T043_Rodoviario_Numero { get; set; }
        public Nullable<System.DateTime> T043_Rodoviario_DataEmissao { get; set; }
        [StringLength(18)]
        public string T043_Rodoviario_Doc { get; set; }
        [StringLength(18)]
        public string T043_Rodoviario_CNPJ { get; set; }
        [StringLength(2)]
        public string T043_Rodoviario_UF { get; set; }
        [StringLength(20)]
        public string T043_Rodoviario_IE { get; set; }
        [StringLength(20)]
        public string T043_Rodoviario_Telefone { get; set; }
        public Nullable<double> T042_Rodoviario_Valor { get; set; }
        [StringLength(15)]
        public string T043_Rodoviario_CodigoInterno { get; set; }
        /// <summary>
        /// Carries no StringLength attribute, so validation puts no upper bound on this text,
        /// unlike the other Rodoviario fields.
        /// </summary>
        public string T043_Rodoviario_Contratante { get; set; }

        // navigation properties
        public virtual T022_CT_Modal T022_CT_Modal { get; set; }
    }
}
