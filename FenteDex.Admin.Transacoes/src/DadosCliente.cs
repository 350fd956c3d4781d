/*
 * Plain data holder for a client's identification and registration fields plus the IsClientePadrao
 * flag; DadosTitulo inherits these fields and also keeps a list of such records.
 */
using System.Collections.Generic;using System.Linq;using System.Text;using System.Threading.Tasks;namespace FenteDex.Admin.Transacoes.ContasAReceber{    class DadosCliente    {        public bool IsClientePadrao { get; set; }
        public int C003_ID { get; set; }
        public string C003_CNPJ_CPF { get; set; }
        public string C003_RazaoSocial { get; set; }
        public string C003_Nome { get; set; }
        public string C003_IE { get; set; }
        public string C001_Nome { get; set; }
        public string S001_Sigla { get; set; }
    }}
