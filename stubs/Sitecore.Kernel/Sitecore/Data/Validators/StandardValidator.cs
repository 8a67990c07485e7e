// Stand-in for the host's Sitecore.Data.Validators.StandardValidator: a field validator with its parameters, the value to check and the text shown when it fails.
using System;
using System.Collections.Specialized;
using System.Runtime.Serialization;

namespace Sitecore.Data.Validators
{
    /// <summary>
    /// Validate runs Evaluate and keeps its outcome in Result, and GetFailedResult caps a failure
    /// at GetMaxValidatorResult, so Error with a Warning maximum gives Warning.
    /// </summary>
    [Serializable]
    public abstract class StandardValidator
    {
        protected StandardValidator()
        {
        }

        protected StandardValidator(SerializationInfo info, StreamingContext context)
        {
        }

        public abstract string Name { get; }

        public NameValueCollection Parameters { get; } = new NameValueCollection();

        public string ControlValidationValue { get; set; }

        public string FieldDisplayName { get; set; }

        public string Text { get; set; }

        public ValidatorResult Result { get; private set; }

        public ValidatorResult Validate()
        {
            Result = Evaluate();
            return Result;
        }

        protected abstract ValidatorResult Evaluate();

        protected abstract ValidatorResult GetMaxValidatorResult();

        protected ValidatorResult GetFailedResult(ValidatorResult result)
        {
            ValidatorResult max = GetMaxValidatorResult();
            return max < result ? max : result;
        }

        protected string GetFieldDisplayName()
        {
            return FieldDisplayName ?? string.Empty;
        }
    }
}
