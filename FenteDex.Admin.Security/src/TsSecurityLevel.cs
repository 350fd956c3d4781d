/*
 * Lists the access tiers a user can hold, from Administrador through management and team roles.
 */
namespace FenteDex.Admin.Security
{
  public enum TsSecurityLevel
  {
    Administrador,
    UsuárioAvançado,
    UsuárioPadrão,
    UsuárioFinanceiro,
    UsuárioDesenvolvimento,
    UsuárioSuporte,
    GerenteFinanceiro,
    UsuárioFinanceiroAvançado,
    Diretoria,
    GerenteDesenvolvimento,
    GerenteSuporte,
  }
}
