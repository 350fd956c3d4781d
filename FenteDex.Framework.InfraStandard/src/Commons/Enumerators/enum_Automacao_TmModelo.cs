/*
 * Tank equipment models, numbered 0 to 3 in declaration order, each carrying a Description with
 * its display label.
 */
using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Automacao_TmModelo
	{
		[Description("TLS_300_500_350R - VEDEER ROOT")]
		VedeerRoot,
		[Description("Automatic Tank Control - COMPANYTEC")]
		Companytec,
        [Description("Site Sentinel - OPW")]
        Opw,
        [Description("DF Automação - Status ES")]
        DF,
    }
}
