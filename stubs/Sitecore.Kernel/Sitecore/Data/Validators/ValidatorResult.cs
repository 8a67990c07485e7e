// Stand-in for the host's Sitecore.Data.Validators.ValidatorResult: the outcome of a validator, from valid to fatal.
namespace Sitecore.Data.Validators
{
    public enum ValidatorResult
    {
        Unknown,
        Valid,
        Suggestion,
        Warning,
        Error,
        CriticalError,
        FatalError
    }
}
