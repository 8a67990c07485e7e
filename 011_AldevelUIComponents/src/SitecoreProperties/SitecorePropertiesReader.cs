/*
 * Builds a model of type T from a dictionary of raw string properties. It finds the properties of
 * T marked with SitecorePropertyAttribute, reads each value through the raw property helper and
 * sets it through a setter delegate. Each property gets its own child serialization context named
 * after it, and reading runs inside a security-disabler scope. A failure on one property is logged
 * as a warning on that child context and does not stop the others. Disposing the child after each
 * property lets logging contexts such as nested error reports merge that property's warnings into
 * their parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Reflection;
using Aldevel.Framework.Security;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Components.SitecoreProperties.Core;
using Aldevel.UI.Components.SitecoreProperties.Exceptions;
using Aldevel.UI.Components.Validation;

using Microsoft.CSharp.RuntimeBinder;

namespace Aldevel.UI.Components.SitecoreProperties
{
  /// <summary>
  ///   Class offering helper methods to write a model from Sitecore properties.
  /// </summary>
  public class SitecorePropertiesReader : IPropertiesReader
  {
    private readonly ICustomAttributesFetcher     m_CustomAttributesFetcher;
    private readonly ISitecoreRawPropertyHelper m_SitecoreRawPropertyHelper;
    private readonly ISecurityDisablerFactory   m_SecurityDisablerFactory;

    /// <summary>
    /// Resolves the raw property helper and the attribute fetcher from
    /// StaticComponentsServiceFetcher; the next constructor resolves the security disabler factory
    /// the same way.
    /// </summary>
    public SitecorePropertiesReader()
      : this(
        StaticComponentsServiceFetcher.GetService<ISitecoreRawPropertyHelper>(),
        StaticComponentsServiceFetcher.GetService<ICustomAttributesFetcher>()
      )
    {
    }

    public SitecorePropertiesReader(ISitecoreRawPropertyHelper p_SitecoreRawPropertyHelper,
      ICustomAttributesFetcher p_CustomAttributesFetcher)
      : this(
        p_SitecoreRawPropertyHelper,
        p_CustomAttributesFetcher,
        StaticComponentsServiceFetcher.GetService<ISecurityDisablerFactory>()
      )
    {
    }

    public SitecorePropertiesReader(ISitecoreRawPropertyHelper p_SitecoreRawPropertyHelper,
      ICustomAttributesFetcher p_CustomAttributesFetcher, ISecurityDisablerFactory p_SecurityDisablerFactory)
    {
      Precondition.NotNull(p_SitecoreRawPropertyHelper, () => p_SitecoreRawPropertyHelper);
      Precondition.NotNull(p_CustomAttributesFetcher, () => p_CustomAttributesFetcher);
      Precondition.NotNull(p_SecurityDisablerFactory, () => p_SecurityDisablerFactory);

      m_SitecoreRawPropertyHelper = p_SitecoreRawPropertyHelper;
      m_CustomAttributesFetcher = p_CustomAttributesFetcher;
      m_SecurityDisablerFactory = p_SecurityDisablerFactory;
    }

    /// <summary>
    /// Always returns the new model, even when every property fails. Properties that are not set
    /// keep the values given by new T().
    /// </summary>
    public T Read<T>(IDictionary<string, string> p_Properties, ISerializationContext p_SerializationContext)
      where T : IReadableModel, new()
    {
      Precondition.NotNull(p_Properties, () => p_Properties);
      Precondition.NotNull(p_SerializationContext, () => p_SerializationContext);

      var model = new T();

      // The sequence is turned into an array before iterating, so it is enumerated only once.
      m_CustomAttributesFetcher.GetPropertiesWithCustomAttribute<SitecorePropertyAttribute>(
        typeof (T)).ToArray().ForEach(propertyWithAttributes =>
        {
          // The using block disposes the child context as soon as this property is done, so its
          // warnings are handed on before the next property starts.
          using (var childContext = p_SerializationContext.CreateChildContext(propertyWithAttributes.PropertyName))
          {
            // The security-disabler scope covers only the reading and setting of this one
            // property.
            using (m_SecurityDisablerFactory.CreateSecurityDisabler())
            {
              // Catches any exception, including the InvalidPropertySetInModelException raised
              // below, and turns it into a warning.
              try
              {
                SetPropertyInModel(propertyWithAttributes, p_Properties, model, childContext);
              }
              catch (Exception exception)
              {
                childContext.Logger.Warn(
                  string.Format(
                    "Error when reading the property \"{0}\" from Sitecore.", 
                    propertyWithAttributes.PropertyName
                  ), exception
                );
              }
            }
          }
        }
      );

      return model;
    }

    private void SetPropertyInModel<T>(
      PropertyWithCustomAttribute<SitecorePropertyAttribute> p_PropertyWithAttribute,
      IDictionary<string, string> p_Properties, T p_ModelInstance, ISerializationContext p_SerializationContext)
    {
      // The value is dynamic so that the setter call binds at runtime to the value's actual type.
      dynamic propertyValue = m_SitecoreRawPropertyHelper.GetValueFromProperty(
        p_PropertyWithAttribute.CurrentProperty.PropertyType,
        p_PropertyWithAttribute.CustomAttribute,
        p_Properties,
        p_SerializationContext
      );

      // A null value leaves the model property untouched.
      if (propertyValue != null)
      {
        dynamic setter = p_PropertyWithAttribute.GetPropertySetterDelegate(p_ModelInstance);

        try
        {
          setter(propertyValue);
        }
        catch (RuntimeBinderException)
        {
          throw new InvalidPropertySetInModelException(p_PropertyWithAttribute.CurrentProperty, propertyValue);
        }
      }
    }
  }
}
