/*
 * Declares model validation as a void Validate and an EnsureIsValid that returns a TModel.
 */
namespace Aldevel.Service.Api.ConfigServiceBase.Configurators
{
    internal interface IModelValidator<TModel>
    {
        void Validate(TModel p_Model);
        TModel EnsureIsValid(TModel p_Model);
    }
}
