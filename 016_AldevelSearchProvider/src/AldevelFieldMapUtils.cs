/*
 * Helpers for the field map: they turn the type attribute of a config node into a full type name,
 * and convert an Aldevel FieldConfiguration into a Sitecore AbstractSearchFieldConfiguration.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Sitecore.ContentSearch;
using Sitecore.Exceptions;
using Sitecore.Xml;

namespace Aldevel.SearchProvider
{
  public class AldevelFieldMapUtils
  {
    /// <summary>
    /// Throws a ConfigurationException, naming the node and the attribute value, whenever no usable
    /// full name results.
    /// </summary>
    public string GetFullTypeNameFromConfigurationNode(XmlNode p_ConfigNode)
    {
      Precondition.NotNull(p_ConfigNode, () => p_ConfigNode);

      bool found = false;
      string retVal = "";
      // The default null means a missing attribute shows up as an empty name and ends in the
      // exception below.
      string name = XmlUtil.GetAttribute("type", p_ConfigNode, null);

      if (!String.IsNullOrEmpty(name))
      {
        // This overload returns null instead of throwing for a name it cannot load.
        var type = Type.GetType(name);
        if (type != null)
        {
          retVal = type.FullName;
          found = !String.IsNullOrEmpty(retVal);
        }
      }

      if (!found)
      {
        throw new ConfigurationException(String.Format("Unable to extract type name from {0} config section with \"{1}\" in type attribute.", p_ConfigNode.Name, name));
      }

      return retVal;
    }

    /// <summary>
    /// Creates an <see cref="AbstractSearchFieldConfiguration"/> from a <see cref="FieldConfiguration"/>
    /// </summary>
    /// <param name="p_FieldConfiguration">The <see cref="FieldConfiguration"/> to convert into an <see cref="AbstractSearchFieldConfiguration"/>
    /// </param>
    /// <returns>The <see cref="AbstractSearchFieldConfiguration"/> that corresponds to the <see cref="FieldConfiguration"/></returns>
    public AbstractSearchFieldConfiguration CreateAbstractSearchFieldConfiguration(Framework.Configuration.FieldConfiguration p_FieldConfiguration)
    {
      // A null input gives a null result rather than an exception.
      AbstractSearchFieldConfiguration retVal = null;

      if(p_FieldConfiguration != null)
      {
        var options = new Dictionary<string,string>();
        // The "format" option is added only for a non-empty SitecoreFormat, so the options
        // dictionary may be empty.
        if (!string.IsNullOrEmpty(p_FieldConfiguration.SitecoreFormat))
        {
          options.Add("format", p_FieldConfiguration.SitecoreFormat);
        }
        retVal = new AbstractSearchFieldConfiguration(p_FieldConfiguration.FieldName, "", p_FieldConfiguration.FieldTypeName, options, null);
      }

      return retVal;
    }
  }
}
