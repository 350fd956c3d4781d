/*
 * Two integration targets numbered from 1, so zero has no named member.
 */
using System.ComponentModel;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    public enum enum_Sync_CompanyIntegration
    {
        [Description("SGP - BeltaDex")]
        BeltaDex = 1,

        [Description("ERP - Sankhya")]
        Sankhya = 2
    }
}
