/*
 * Entity holding a T019_QtdePontos count with optional S001_ID, T019_DataDeVencimento,
 * T019_DataHoraUtilizacao, T019_IDOrigem and T019_IDTransacao values and a print count; it
 * declares no key attribute and no navigation properties.
 */
namespace FenteDex.SynchService.ModelPdv
{
    using System;
    
    public partial class T019_Pontuacao
    {
        public Nullable<int> S001_ID { get; set; }
        public Nullable<System.DateTime> T019_DataDeVencimento { get; set; }
        public System.DateTime T019_DataHoraMovimento { get; set; }
        public Nullable<System.DateTime> T019_DataHoraUtilizacao { get; set; }
        public int T019_ID { get; set; }
        public Nullable<int> T019_IDOrigem { get; set; }
        public string T019_IDTransacao { get; set; }
        public int T019_QtdeImpressoes { get; set; }
        public int T019_QtdePontos { get; set; }
    }
}
