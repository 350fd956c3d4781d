// The callers name FenteDex.Framework.Infra for these, which live in FenteDex.Framework.Infra.Helpers (RestHelper)
// and FenteDex.Framework.InfraStandard.Commons.Exceptions (ExcecoesTratamento, WrongSGVersionException).
global using FenteDex.Framework.Infra.Helpers;
global using FenteDex.Framework.InfraStandard.Commons.Exceptions;
