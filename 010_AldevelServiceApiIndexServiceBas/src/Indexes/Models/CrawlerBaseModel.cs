/*
 * Holds one crawler's settings as extracted from index configuration, together with the refresh
 * status the fetcher computes for it. Each crawler property can be turned into a string that does
 * not depend on the order of its attributes or values.
 */
namespace Aldevel.Service.Api.IndexServiceBase.Indexes.Models
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Text;

  internal class CrawlerBaseModel
  {
    internal String Name { get; set; }
    internal String NewName { get; set; }
    internal String Database { get; set; }
    internal Boolean StopOnError { get; set; }
    internal Boolean ReadOnly { get; set; }
    internal String Root { get; set; }
    internal String Type { get; set; }
    internal String RefreshStatus { get; set; }
    internal Dictionary<String, CrawlerPropertiesBaseModel> Properties { get; set; }
  }

  internal class CrawlerPropertiesBaseModel
  {
    internal String InnerText { get; set; }
    internal String InnerXml { get; set; }
    internal Dictionary<String, Object> Attributes { get; set; }
    internal List<String> Values { get; set; }

    /// <summary>
    /// Produces InnerText;InnerXml;sorted key:value pairs;sorted values. For example, InnerText
    /// "a", empty InnerXml, Attributes {b:2, a:1} and Values [y, x] give "a;;a:1,b:2,;x,y,".
    /// Attributes must be non-null, Values may be null, and Values is left sorted afterwards.
    /// </summary>
    internal String Serialize()
    {

      var _AttributesList = (Attributes.OrderBy(k => k.Key));
      var _StringBuilder = new StringBuilder();

      foreach (var attr in _AttributesList)
      {
        _StringBuilder.Append(String.Format("{0}:{1},", attr.Key, attr.Value));
      }
      _StringBuilder.Append(";");

      if (this.Values != null)
      {
        this.Values.Sort();
        this.Values.ForEach(value =>
        {
          _StringBuilder.Append(value + ",");
        });
      }

      return InnerText + ";" + InnerXml + ";" + _StringBuilder.ToString();
    }
  }
}
