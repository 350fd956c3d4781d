using FenteDex.Framework.InfraStandard.Commons.Enumerators;

namespace FenteDex.DigitalWalletClient.App;

/// <summary>
/// The integrator of an IntPos request (field 000-001). The values are those of the wallet
/// entries' integrator, which the choice window (w_Select) writes back into that field. The TEF
/// entries are Techtef, whose value is also SiTef's acquirer (enum_DW_Tef.fiserv) that NCN and CNF read.
/// </summary>
public enum enum_Identificador_Integradora
{
	TECHPAY = enum_DW_Integradora.Techpay,
	INTPOS = enum_DW_Integradora.Techtef
}
