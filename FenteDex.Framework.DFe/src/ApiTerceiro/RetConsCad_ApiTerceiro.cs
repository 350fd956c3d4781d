/*
 * Holds the result of a company registration lookup, with every field kept as a string except
 * atividade_principal, a list of Atividades that each pair a text with a code. The classes carry
 * no methods or serialization attributes, and XmlRetorno has no counterpart among the other
 * fields.
 */
using System.Collections.Generic;

namespace FenteDex.Framework.DFe.ApiTerceiro
{
    public class retConsCad_ApiTerceiro
    {
        #region Public Properties

        public string nome { get; set; }       

        public string uf { get; set; }        

        public string telefone { get; set; }        

        public string email { get; set; }

        public string situacao { get; set; }

        public string bairro { get; set; }

        public string logradouro { get; set; }

        public string numero { get; set; }

        public string cep { get; set; }

        public string municipio { get; set; }

        public string fantasia { get; set; }

        public string cnpj { get; set; }

        public string complemento { get; set; }

        public List<Atividades> atividade_principal { get; set; }


        public string XmlRetorno { get; set; }

        #endregion

    }

    public class Atividades
    {
        public string text { get; set; }

        public string code { get; set; }
    }
}
