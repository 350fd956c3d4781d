/*
 * Maps int keys to MerchantUnreservedTemplate objects and validates itself. It applies
 * data-annotation validation to each stored template and collects all failures into one list.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using FenteDex.Framework.InfraStandard.Commons.QrCode.Templates;

namespace FenteDex.Framework.InfraStandard.Commons.QrCode.Dictionary {
    public sealed class MerchantUnreservedDictionary : Dictionary<int, MerchantUnreservedTemplate> , IValidatableObject
    {
        /// <summary>
        /// This re-entrancy guard makes a Validate call that reaches this same instance again
        /// return no results.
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
                    // Every annotated property of each value is checked, and failures accumulate
                    // in the one results list. The int keys are never checked.
                    Validator.TryValidateObject(keyValuePair.Value, context, results, true);
                }
                return results;
            }
            finally
            {
                // The guard is reset in finally, so an exception from a template does not leave
                // validation switched off.
                _validating = false;
            }
        }
    }
}
