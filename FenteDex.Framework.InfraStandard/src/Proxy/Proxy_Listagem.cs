/*
 * Defines a list item with code, name, CNPJ and type, plus joined display strings built from them.
 * An abstract wrapper holds a list of items and returns the first match by code, numeric code or
 * name, with fallbacks on some lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenteDex.Framework.InfraStandard.Proxy
{
    public class Proxy_Listagem
    {
        public string Codigo { get; set; }
        /// <summary>
        /// Blank or null gives 0, while Int64.Parse throws on a non-numeric or overflowing code
        /// such as "A1".
        /// </summary>
        public long CodigoInt { get { if (!String.IsNullOrWhiteSpace(Codigo)) { return Int64.Parse(Codigo); } else { return 0; } } }
        public string CodigoNome
        {
            get
            {
                // Every combined property returns an empty string when Nome is blank, even if
                // Codigo is set. For example, Codigo "12" with Nome "Loja" gives "12|Loja".
                if (!string.IsNullOrWhiteSpace(Nome))
                    return Codigo + "|" + Nome;
                else
                    return "";
            }
        }

        public string CodigoNomeCnpj { get { if (!string.IsNullOrWhiteSpace(Nome)) { return Codigo + "|" + Nome + "|" + Cnpj; } else { return ""; } } }
        public string Cnpj { get; set; }
        public string Nome { get; set; }
        public string NomeTipo
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Nome))
                    return Nome + " - " + Tipo;
                else
                    return "";
            }
        }
        public string NomeTipoCodigo
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(Nome))
                    return Nome + "|" + Tipo + "|" + Codigo;
                else
                    return "";
            }
        }
        public string Tipo { get; set; }
    }

    public abstract class Proxy_ListagemObjetos
    {
        //Lista de itens genérico, a implementação deverá ser feita na classe filha
        private List<Proxy_Listagem> _listagem { get; set; }

        public Proxy_ListagemObjetos(List<Proxy_Listagem> listagem)
        {
            _listagem = listagem;
        }

        /// <summary>
        /// Uses an exact string match. The fallback search runs only when codigoDefault is
        /// non-empty, and null is returned if neither code matches.
        /// </summary>
        public Proxy_Listagem FirstOrDefault(string _codigo, string codigoDefault = "")
        {
            var _item = _listagem.FirstOrDefault(p => p.Codigo == _codigo);
            if (_item == null && !String.IsNullOrEmpty(codigoDefault))
            {
                _item = _listagem.FirstOrDefault(p => p.Codigo == codigoDefault);
            }
            return _item;
        }

        /// <summary>
        /// Matches through CodigoInt, so each item's code is parsed as it is compared. The fallback
        /// runs only when codigoDefault exceeds zero, because a null comparison is false.
        /// </summary>
        public Proxy_Listagem FindListById(int _codigo, int? codigoDefault = null)
        {
            var _item = _listagem.FirstOrDefault(p => p.CodigoInt == _codigo);
            if (_item == null)
            {
                if (codigoDefault > 0)
                {
                    _item = _listagem.FirstOrDefault(p => p.CodigoInt == codigoDefault.Value);
                }
            }
            return _item;
        }

        /// <summary>
        /// When nothing matches, falls back to the item coded "00000", and returns null if that is
        /// absent too.
        /// </summary>
        public Proxy_Listagem FindListByCode(string _code)
        {
            var _item = _listagem.FirstOrDefault(p => p.Codigo == _code);
            if (_item == null)
            {
                _item = _listagem.FirstOrDefault(p => p.Codigo == "00000");
            }
            return _item;
        }

        public Proxy_Listagem FindListByName(string _name)
        {
            return _listagem.FirstOrDefault(p => p.Nome == _name);
        }
    }
}
