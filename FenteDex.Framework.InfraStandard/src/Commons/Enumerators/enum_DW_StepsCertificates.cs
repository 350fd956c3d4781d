using System.ComponentModel.DataAnnotations;

namespace FenteDex.Framework.InfraStandard.Commons.Enumerators
{
    /// <summary>
    /// Each display name is one higher than its value: Step1 is 0 and Step3 is 2.
    /// </summary>
    public enum enum_DW_StepsCertificates
    {
        [Display(Name = "Step1")]
        Step1 = 0,

        [Display(Name = "Step2")]
        Step2 = 1,

        [Display(Name = "Step3")]
        Step3 = 2,

        // Names used by the callers: aliases keep the value of the member they stand for;
        // the others are new values after the existing ones.
        [Display(Name = "Step0")]
        Step0 = 3,
    }
}
