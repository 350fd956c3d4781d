using FenteDex.Framework.DigitalWallet;
using FenteDex.Framework.InfraStandard.Commons.Enumerators;
using FenteDex.Framework.InfraStandard.Proxy;

namespace FenteDex.DigitalWalletClient.App;

/// <summary>
/// The refunds that AppWindow.DoWorkDevolucao retries (kept apart from the form so that the wallet
/// tests compile it).
/// </summary>
internal static class Devolucoes
{
	/// <summary>
	/// Rebuilds the payment of a queued refund with its status at the provider. The payment window
	/// queues a charge while it still waits for payment (EmConfirmacao): one paid since then comes
	/// back paid, with its NSU, and is refunded; one still open is removed.
	/// </summary>
	internal static Proxy_Transacoes GetTransacao(this Proxy_ItemDevolucao itemNSU, BaseWallet baseWallet)
	{
		Proxy_Transacoes pgto = new Proxy_Transacoes
		{
			NSU = itemNSU.IdNsu,
			IDTransacao = itemNSU.IdTransacao,
			DataHora = itemNSU.Data,
			ValorLiquido = itemNSU.Valor,
			ValorAdm = 0M,
			ValorBruto = itemNSU.Valor,
			eBanco = itemNSU.eBanco,
			eIntegradora = itemNSU.eIntegradora,
			eOperadora = itemNSU.eOperadora,
			eStatus = enum_DW_Status.EmConfirmacao
		};

		return baseWallet.Status(pgto, false) ?? pgto;
	}
}
