/*
 * Exposes the user context held in the component's properties as a JSON string. The serializer is
 * either passed in or fetched from the static service fetcher by the parameterless constructor.
 * Once properties are set, the model registers a data-source validator.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Serialization;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Components.ModelProperties.Resources;
using Aldevel.UI.Components.ModelValidators;

namespace Aldevel.UI.Components.Models.Resources
{
  public class UserContextModel : UserContextModel<UserContextProperties>, IUserContextModel
  {
  }

  public class UserContextModel<TUserContextProperties> : BaseModelWithProperties<TUserContextProperties>, IUserContextModel<TUserContextProperties>
    where TUserContextProperties : UserContextProperties, new()
  {
    /// <summary>
    /// Assigned once by a constructor and used only by GetJavaScriptContext.
    /// </summary>
    private readonly IJsonSerializer m_JsonSerializer;

    /// <summary>
    /// Initializes a new instance of the <see cref="UserContextModel"/> class.
    /// </summary>
    public UserContextModel()
      : this(StaticComponentsServiceFetcher.GetService<IJsonSerializer>())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="UserContextModel"/> class.
    /// </summary>
    /// <param name="p_JsonSerializer">The json serializer.</param>
    public UserContextModel(IJsonSerializer p_JsonSerializer)
    {
      Precondition.NotNull(p_JsonSerializer, () => () => p_JsonSerializer);

      m_JsonSerializer = p_JsonSerializer;
    }

    public string GetJavaScriptContext()
    {
      // Reads Properties at call time, so the string reflects whatever user context the properties
      // hold when it is requested.
      return m_JsonSerializer.Serialize(Properties.UserContext);
    }

    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
