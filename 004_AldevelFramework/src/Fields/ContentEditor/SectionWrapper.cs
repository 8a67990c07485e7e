/*
 * Adapts a content editor Section to ISection, exposing its name and ID as strings and its fields
 * through FieldsWrapper.
 */
using System.Linq.Expressions;

using Aldevel.Framework.CNL;

using Sitecore.Shell.Applications.ContentManager.Editor;

namespace Aldevel.Framework.Fields.ContentEditor
{
  public class SectionWrapper : ISection
  {
    private readonly Section m_Section;

    public string Name
    {
      get
      {
        return m_Section.Name;
      }
    }

    public string Id
    {
      get
      {
        return m_Section.ID.ToString();
      }
    }

    public IFields Fields
    {
      get
      {
        // Each access builds a new FieldsWrapper around m_Section.Fields. Edits made through it
        // act on that collection, not on a copy.
        return new FieldsWrapper(m_Section.Fields);
      }
    }

    public SectionWrapper(Section p_Section)
    {
      Precondition.NotNull(p_Section, () => () => p_Section);

      m_Section = p_Section;
    }
  }
}
