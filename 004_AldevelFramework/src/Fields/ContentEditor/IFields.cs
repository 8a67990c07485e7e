/*
 * Collection of IField whose own FirstOrDefault takes precedence over the LINQ extension method on
 * calls made through IFields.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.Framework.Fields.ContentEditor
{
    public interface IFields : ICollection<IField>
    {
        IField FirstOrDefault(Func<IField, bool> p_Predicate);
    }
}
