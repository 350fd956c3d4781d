/*
 * Carries everything a renderer needs for one fiscal document: the document-specific view models,
 * the reader that built them, the logo stream and the print settings. The paper orientation is
 * given to the constructor and cannot change afterwards, and PossuiContorno and Is80mm are
 * recomputed from it on every read. The setters for the canhoto count and the margin check their
 * ranges and throw on anything outside them, leaving the previous value in place. Every
 * per-document view model starts as a new empty instance, while DocAuxiliar and LogoMarca start
 * null.
 */
using System.IO;
using System;
using System.Linq;

namespace FenteDex.Framework.DFe.Modelo
{
    /// <summary>
    /// Objeto que representa um visualizador para DANFE
    /// </summary>
    public class DanfeViewModel
    {
        /// <summary>
        /// Defaults to one canhoto, inside the 0 to 2 range the setter enforces.
        /// </summary>
        private int _QuantidadeCanhoto = 1;
        private float _Margem = 4.0f;
        public IDocAux DocAuxiliar { get; set; }
        public vm_NFeNFCe vm_NFeNFCe { get; set; } = new vm_NFeNFCe();
        public vm_Sat Vm_Sat { get; set; } = new vm_Sat();
        public vm_NFSe Vm_NFSe { get; set; } = new vm_NFSe();
        public vm_MDFe Vm_MDFe { get; set; } = new vm_MDFe();
        public vm_CTe Vm_CTe { get; set; } = new vm_CTe();
        public Stream LogoMarca { get; set; }
        public int QuantidadeCanhotos
        {
            get
            {
                return _QuantidadeCanhoto;
            }
            set
            {
                // Bounds are inclusive, so 0, 1 and 2 are stored, while 3 or -1 throw and the old
                // count stays.
                if (value >= 0 && value <= 2)
                {
                    _QuantidadeCanhoto = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("A quantidade de canhotos deve de 0 a 2.");
                }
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
                // Bounds are inclusive, so 2.0 and 5.0 are accepted, while 1.9 or 5.1 throw and
                // the previous margin stays.
                if (value >= 2.0f && value <= 5.0f)
                {
                    _Margem = value;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("A margem deve ser entre 2 e 5.");
                }
            }
        }
        public bool PossuiContorno => Utils.OrientacaoA4.Contains(Orientacao);
        /// <summary>
        /// Only the constructor assigns this, so PossuiContorno and Is80mm give the same answer for
        /// the whole life of the object.
        /// </summary>
        public Orientacao Orientacao { get; private set; }
        public Documento Documento { get; set; }
        public string VersionXml { get; set; }
        public string Sistema { get; set; }
        public bool IsEncerrado { get; set; }
        public bool IsDenegada { get; set; }
        public bool IsCancelada { get; set; }
        public bool IsShowEncerrante { get; set; }
        public bool Is80mm => Utils.Orientacao80mm.Contains(Orientacao);

        public int TipoNF { get; set; } = 1; //0-entrada 1-saida 
        public int TipoAmbiente { get; set; } = 1; //0-Desenvolvimento 1-Producao

        public DanfeViewModel(Orientacao orientacao)
        {
            TipoAmbiente = 1;
            this.Orientacao = orientacao;
        }
    }
}
