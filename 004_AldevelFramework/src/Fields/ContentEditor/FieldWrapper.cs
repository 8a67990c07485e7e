/*
 * Adapts a content editor Field to IField, exposing the underlying item field's name, value and ID
 * as strings, along with the wrapped Field itself.
 */
using System.Linq.Expressions;

using Aldevel.Framework.CNL;

using Sitecore.Shell.Applications.ContentManager.Editor;

namespace Aldevel.Framework.Fields.ContentEditor
{
  public class FieldWrapper : IField
  {
    private readonly Field m_Field;

    public string Name
    {
      get
      {
        return m_Field.ItemField.Name;
      }
    }

    public string Value
    {
      get
      {
        return m_Field.ItemField.Value;
      }
    }

    public string Id
    {
      get
      {
        return m_Field.ItemField.ID.ToString();
      }
    }

    /// <summary>
    /// FieldsWrapper unwraps through this property to add, find and remove entries in the editor's
    /// own collection.
    /// </summary>
    public Field Field
    {
      get
      {
        return m_Field;
      }
    }

    public FieldWrapper(Field p_Field)
    {
      Precondition.NotNull(p_Field, () => () => p_Field);

      m_Field = p_Field;
    }
  }
}
