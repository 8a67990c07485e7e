using System;
using System.Collections.Generic;
using System.Xml;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Xml
{
  /// <summary>
  /// An ordered list of XML element names, each checked as a valid XML name when it is added.
  /// Duplicate names are allowed and keep their position.
  /// </summary>
  public class XmlElementPath : IEnumerable<string>
  {
    private readonly IList<string> m_Elements;
    private static readonly char[] PATH_SEPARATORS = new[]{'/'};
   
    /// <summary>Converts 
    ///  a string path into an instance of <see cref="XmlElementPath"/>.</summary>
    /// <param name="p_Path">The path to convert.</param>
    public static XmlElementPath FromPath(string p_Path)
    {
      // The split keeps empty entries. A leading, trailing or doubled "/" therefore yields an
      // empty segment, which Add rejects. "a/b/c" gives three elements, while "/a" fails on its
      // first segment.
      Precondition.NotEmpty(p_Path, "p_Path");

      var path = new XmlElementPath();
      var splitPath = p_Path.Split(PATH_SEPARATORS);

      foreach (var element in splitPath)
      {
        // If any segment fails, the exception propagates and the partly built path is discarded.
        path.Add(element);
      }

      return path;
    }

    /// <summary>Constructor</summary>
    public XmlElementPath()
    {
      m_Elements = new List<string>();
    }

    /// <summary>Constructs a path of the given element names, in order.</summary>
    public XmlElementPath(params string[] p_ElementNames)
      : this()
    {
      foreach (string elementName in p_ElementNames)
      {
        Add(elementName);
      }
    }

    /// <summary>Construct a new instance of <see cref="XmlElementPath"/> based on the information of another <see cref="XmlElementPath"/>.</summary>
    /// <param name="p_BaseXmlElementPath">The <see cref="XmlElementPath"/> to use in the construction of the new path.</param>
    public XmlElementPath(XmlElementPath p_BaseXmlElementPath)
    {
      Precondition.NotNull(() => p_BaseXmlElementPath);

      // The list is copied, so adding to the new path leaves the base path unchanged.
      m_Elements = new List<string>(p_BaseXmlElementPath.m_Elements);
    }

    public void Add(string p_ElementName)
    {
      Precondition.NotEmpty(() => p_ElementName);

      // XmlConvert.VerifyName throws XmlException for names that are not valid XML names, such as
      // "1a" or "a b", so an invalid element is never stored.
      XmlConvert.VerifyName(p_ElementName);

      m_Elements.Add(p_ElementName);
    }

    #region IEnumerable<string> Members
    public IEnumerator<string> GetEnumerator()
    {
      return m_Elements.GetEnumerator();
    }
    #endregion
 
    #region IEnumerable Members
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
    #endregion
  }
}
