/*
 * Maps int keys to MerchantAccountInformationTemplate objects and validates itself. It runs
 * data-annotation validation on each stored template and gathers every failure into one list.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using FenteDex.Framework.InfraStandard.Commons.QrCode.Templates;

namespace FenteDex.Framework.InfraStandard.Commons.QrCode.Dictionary {
    public sealed class MerchantAccountInformationDictionary : Dictionary<int, MerchantAccountInformationTemplate> , IValidatableObject
    {
        /// <summary>
        /// This flag is set while Validate runs, so a nested call on the same instance returns an
        /// empty result instead of recursing.
        /// </summary>
        bool _validating = false;
        public IEnumerable<ValidationResult> Validate(ValidationContext validationContext) {
            if (_validating)
                return new ValidationResult[0];
            try
            {
                _validating = true;
                var results = new List<ValidationResult>();
                foreach (var keyValuePair in this)
                {
                    var context = new ValidationContext(keyValuePair.Value, null, null);
                    // Passing true checks every annotated property, not only Required ones. Keys
                    // are not checked, and failures from all values build up in the shared results
                    // list.
                    Validator.TryValidateObject(keyValuePair.Value, context, results, true);
                }
                return results;
            }
            finally
            {
                // The flag is cleared even when a template's validation throws, so later calls
                // still validate.
                _validating = false;
            }
        }
    }
}
