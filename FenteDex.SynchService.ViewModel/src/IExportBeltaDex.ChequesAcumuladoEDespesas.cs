/*
 * Reads batches of not-yet-exported cheque-movement totals and expense rows from the PDV model for
 * export. Each method keeps rows whose SynchExport_Stamp is null, orders them descending by a key,
 * caps the batch at TakeMax, projects chosen columns into anonymous objects and materializes them.
 * Alongside the list, each method writes through its ref parameter a string of the batch's keys,
 * each followed by Base.ConstDelSynch.
 */
namespace FenteDex.SynchService.ViewModel {
	using System.Collections;
	using System.Collections.Generic;
	using System.Data.Entity.Core.Common.CommandTrees;
	using System.Data.Entity.Infrastructure;
	using System.Linq;
	using System.Text;
	using FenteDex.Framework.UpdateService;
	using FenteDex.SynchService.ModelPdv;

	public partial class IExportBeltaDex : IExport  {

		/// <summary>
		/// Consulta Movimentação de Cheques Acumulado.
		/// </summary> <param name="model">Model Pdv.</param> <param name="id">ID</param>
		/// <returns>Record.</returns>
		private IList MovimentacaoChequesAcumulado( DBModel model,  ref string id ) {			
			StringBuilder ids = new StringBuilder( );
			// Ordering before Take decides which rows of a larger backlog fall into this batch of
			// at most TakeMax.
			var query = model.Movimentações_em_Cheques___Acumulado
				.Where( a => a.SynchExport_Stamp == null )
				.OrderByDescending( a => a.CPF_CGC )
				.Take( TakeMax );
			var result = query.Select( b => new {
				b.CPF_CGC,
				b.Nome,
				b.Placa,
				b.Data_Cadastro,
				b.Data_Último_Movimento,
				b.Agencia,
				b.ContaCorrente,
				b.OnLine_DataHoraUltimaConsulta,
				b.OnLine_NomeDaRedeUltimaConsulta,
				b.OnLine_IsNadaConsta,
				b.OnLine_RetornoDaUltimaConsulta
			} ).ToList( );
			foreach ( var item in result ) { 
				// Every key gets a trailing delimiter, so keys A and B give A, delimiter, B,
				// delimiter; an empty batch leaves id empty.
				ids.AppendFormat( "{0}{1}", item.CPF_CGC, Base.ConstDelSynch );
			}
			id = ids.ToString( );

			return result.ToList( );
		}

        /// <summary>
        /// Consulta Despesas.
        /// </summary> <param name="model">Model Mater.</param> <param name="id">ID</param>
        /// <returns>Record.</returns>
        private IList Despesas(DBModel model, ref string id)
        {
            var ids = new StringBuilder();
			var query = model.Despesas
				.Where( a => a.SynchExport_Stamp == null )
				.OrderByDescending( a => a.Código )
				.Take( TakeMax );
			var result = query.Select( b => new {
				b.Synch_ID,
				b.Código,
				b.Caixa,
				b.Código_Origem,
				b.Data_Abertura,
				b.Data_Fechamento,
				b.Data_Movimento,
				b.Histórico,
				b.Origem,
				b.Plano_Conta,
				b.Valor
			} ).ToList( );
			foreach ( var item in result ) { 
				// Keys here come from Synch_ID, not from the Código used for ordering.
				ids.AppendFormat( "{0}{1}", item.Synch_ID, Base.ConstDelSynch );
			}		
			id = ids.ToString( );
			return result.ToList( );
        }
	}
}
