using System;
using System.Linq;
using FenteDex.Admin.ContextModel.TechAdmin;
using FenteDex.Admin.Security;

namespace FenteDex.Admin.Transacoes.ContasAReceber
{
    /// <summary>
    /// Settles one receivable title. Writes go through the caller's context, so they join the
    /// caller's transaction and are kept only when the caller commits.
    /// </summary>
    public class BaixaDeTitulos_BO : IDisposable
    {
        /// <summary>
        /// Marks the title paid now: valor is the amount applied to the document, juros the interest
        /// or fine received on top, desconto the discount granted. The user who settles it is recorded.
        /// Throws InvalidOperationException when the title does not exist for that client or is
        /// already paid.
        /// </summary>
        public void SalvarBaixa(int c003, int t003, string historico, decimal valor, decimal juros, decimal desconto,
            DBModel_TechAdmin db, Login login, bool isencao)
        {
            var titulo = db.T003_Titulos.FirstOrDefault(a => a.T003_ID == t003 && a.R014_TitulosXClienteXSoftware.Any(r => r.C003_ID == c003));
            if (titulo == null)
                throw new InvalidOperationException($"Título {t003} não encontrado para o cliente {c003}.");
            if (titulo.T003_DataHora_Pagamento.HasValue)
                throw new InvalidOperationException($"Título {t003} já foi baixado em {titulo.T003_DataHora_Pagamento:dd/MM/yyyy}.");

            titulo.T003_DataHora_Pagamento = DateTime.Now;
            titulo.T003_HistoricoDeBaixa = historico;
            titulo.T003_ValorPagamento = valor;
            titulo.T003_ValorAcrescimo = juros;
            titulo.T003_ValorDesconto = desconto;
            titulo.T003_IsIsencao = isencao;
            titulo.C003_Usuario = login?.UserId;
            db.SaveChanges();
        }

        public void Dispose() { }
    }
}
