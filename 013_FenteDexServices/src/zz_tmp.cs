namespace FenteDex.Framework.DFe { public class StatusOperacionalResposta : SatResposta { public StatusOperacionalResposta():base("","",null){} } }
