/*
 * Row optionally tied to a T022_CT_Modal through the nullable T022_ID. Its text fields carry no
 * length or Required attributes, and the non-nullable doubles T052_Tara, T052_CapKG and T052_CapM3
 * read 0 until assigned.
 */
using System;
using System.ComponentModel.DataAnnotations;


namespace FenteDex.Framework.InfraStandard.Model
{
    public class T052_CT_Veiculos
    {
        public int T052_ID { get; set; }
        public Nullable<int> T022_ID { get; set; }
        public string T052_TipoVeiculo { get; set; }
        public string T052_TipoRodado { get; set; }
        public string T052_TipoCarroceria { get; set; }
        public string T052_CodigoInterno { get; set; }
        public string T052_Placa { get; set; }
        public string T052_Renavam { get; set; }
        public double T052_Tara { get; set; }
        public double T052_CapKG { get; set; }
        public double T052_CapM3 { get; set; }
        public string T052_Condutor_CpfCnpj { get; set; }
        public string T052_Condutor_Nome { get; set; }
        public string T052_UF { get; set; }

        // navigation properties
        public virtual T022_CT_Modal T022_CT_Modal { get; set; }
    }
}
