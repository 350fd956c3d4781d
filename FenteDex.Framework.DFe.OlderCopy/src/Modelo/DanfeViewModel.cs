/*
 * Collects the data and layout settings for one rendered document: a sub-model for each supported
 * document kind, the IDocAux reader that filled it, the chosen Documento and Orientacao, and
 * status flags. The constructor creates every sub-model and applies defaults through the
 * validating setters. DanfeViewModelCreator.Read_DocAux then overwrites Orientacao, Documento and
 * DocAuxiliar on the model the reader returns.
 */
using org.pdfclown.documents.contents.xObjects;
using System;
using FenteDex.Framework.DFe.Modelo;

namespace FenteDex.Framework.DFe.Modelo
{
    public class DanfeViewModel
    {
        #region Atributos

        private int _QuantidadeCanhoto;
        private float _Margem;

        #endregion

        #region Propriedades

        public IDocAux DocAuxiliar { get; set; }
        public vm_NFe Vm_NFe { get; set; }
        public vm_NFCe Vm_NFCe { get; set; }
        public vm_Sat Vm_Sat { get; set; }
        public vm_NFSe Vm_NFSe { get; set; }
        public vm_MDFe Vm_MDFe { get; set; }
        public vm_CTe Vm_CTe { get; set; }

        /// <summary>
        /// Image held as a PDF Clown XObject; being internal, only code in this assembly can set
        /// it.
        /// </summary>
        internal XObject LogoMarca { get; set; }
        public int QuantidadeCanhotos
        {
            get
            {
                return _QuantidadeCanhoto;
            }
            set
            {
                // Accepts 0, 1 or 2 inclusive; 3 or -1 throws and leaves the previous value
                // unchanged.
                if (value >= 0 && value <= 2)
                {
                    _QuantidadeCanhoto = value;
                }
                else
                    throw new ArgumentOutOfRangeException("A quantidade de canhotos deve de 0 a 2.");
            }
        }
        public float Margem
        {
            get
            {
                return _Margem;
            }
            set
            {
                // The range is inclusive, so 2 and 5 are accepted, while 1.9 or 5.1 throw and keep
                // the old margin.
                if (value >= 2 && value <= 5)
                {
                    _Margem = value;
                }
                else
                    throw new ArgumentOutOfRangeException("A margem deve ser entre 2 e 5.");
            }
        }
        internal Orientacao Orientacao { get; set; }
        public Documento Documento { get; set; }

        public string VersionXml { get; set; }
        public string Sistema { get; set; }
        public bool IsEncerrado { get; set; }
        public bool IsDenegada { get; set; }
        public bool IsCancelada { get; set; }

        public int TipoNF { get; set; }
        public int TipoAmbiente { get; set; }

        #endregion

        #region Construtor

        public DanfeViewModel()
        {
            Vm_NFCe = new vm_NFCe();
            Vm_NFe = new vm_NFe();
            Vm_Sat = new vm_Sat();
            Vm_NFSe = new vm_NFSe();
            Vm_CTe = new vm_CTe();
            Vm_MDFe = new vm_MDFe();
            // Assigned through the properties so the range checks run; 1 and 4 both fall inside
            // their ranges.
            QuantidadeCanhotos = 1;
            Margem = 4;
            TipoNF = 1;
            TipoAmbiente = 1;
            Orientacao = Orientacao.Retrato;
        }

        #endregion
    }
}
