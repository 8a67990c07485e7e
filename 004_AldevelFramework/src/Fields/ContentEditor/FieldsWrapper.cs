/*
 * Presents the content editor's Fields collection as a collection of IField. Add, Remove, Contains
 * and Clear act directly on the wrapped collection, unwrapping each IField to its underlying
 * Field. Reads go the other way: enumeration, CopyTo and FirstOrDefault wrap each Field in a fresh
 * FieldWrapper. Wrappers are never cached, so two reads yield distinct wrapper objects for the
 * same field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

using Aldevel.Framework.CNL;

using Sitecore.Shell.Applications.ContentManager.Editor;

namespace Aldevel.Framework.Fields.ContentEditor
{
  public class FieldsWrapper : IFields
  {
    private readonly Sitecore.Shell.Applications.ContentManager.Editor.Fields m_Fields;

    public int Count
    {
      get
      {
        return m_Fields.Count;
      }
    }

    public bool IsReadOnly
    {
      get
      {
        // Always false, because edits go straight to the editor's collection.
        return false;
      }
    }

    public FieldsWrapper(Sitecore.Shell.Applications.ContentManager.Editor.Fields p_Fields)
    {
      Precondition.NotNull(p_Fields, () => () => p_Fields);
      
      m_Fields = p_Fields;
    }

    public void Add(IField p_Field)
    {
      Precondition.NotNull(p_Field, () => () => p_Field);
      m_Fields.Add(p_Field.Field);
    }

    public void Clear()
    {
      m_Fields.Clear();
    }

    public bool Contains(IField p_Field)
    {
      Precondition.NotNull(p_Field, () => () => p_Field);

      return m_Fields.Contains(p_Field.Field);
    }

    public void CopyTo(IField[] p_Array, int p_ArrayIndex)
    {
      Precondition.NotNull(p_Array, () => () => p_Array);
      Precondition.IsTrue(p_ArrayIndex >= 0, "p_ArrayIndex >= 0");

      // Wrappers are first built into a temporary array, then copied starting at p_ArrayIndex. The
      // destination must have room for Count entries past that index.
      m_Fields.Select(field => (IField) new FieldWrapper(field)).ToArray().CopyTo(p_Array, p_ArrayIndex);
    }

    public bool Remove(IField p_Field)
    {
      Precondition.NotNull(p_Field, () => () => p_Field);

      return m_Fields.Remove(p_Field.Field);
    }

    public IEnumerator<IField> GetEnumerator()
    {
      return m_Fields.Select(field => (IField) new FieldWrapper(field)).GetEnumerator();
    }
    
    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public IField FirstOrDefault(Func<IField, bool> p_Predicate)
    {
      // Each candidate is wrapped only for the predicate call. The match is then wrapped again for
      // the result, and null is returned when nothing matches.
      Field firstField = m_Fields.FirstOrDefault(field => p_Predicate.Invoke(new FieldWrapper(field)));
      return firstField != null ? new FieldWrapper(firstField) : null;
    }
  }
}
