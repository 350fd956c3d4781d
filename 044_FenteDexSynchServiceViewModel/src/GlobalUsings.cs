// The callers name FenteDex.Framework.Infra for these, which live in 032's Helpers (RestHelper)
// and 033's Commons.Exceptions (ExcecoesTratamento, WrongSGVersionException).
global using FenteDex.Framework.Infra.Helpers;
global using FenteDex.Framework.InfraStandard.Commons.Exceptions;
