/*
 * Implements IIndexableInfo with only an indexable id and a timestamp, both set once in the
 * constructor. Every other property of the interface throws FeatureNotSupportedException when
 * read, so callers must avoid those getters.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Exceptions;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Abstractions;

namespace Aldevel.Framework.Items
{
   public class IndexableInfoWrapper : IIndexableInfo
   {
      /// <summary>
      /// Reading this getter, or any of the four that follow, throws rather than returning a
      /// default value.
      /// </summary>
      public bool IsSharedFieldChanged
      {
         get
         {
            throw new FeatureNotSupportedException("This property was introduced in Sitecore 8.1.");
         }
      }

      public bool IsUnversionedFieldChanged
      {
         get
         {
            throw new FeatureNotSupportedException("This property was introduced in Sitecore 8.1.");
         }
      }

      public bool NeedUpdateChildren
      {
         get
         {
            throw new FeatureNotSupportedException("This property was introduced in Sitecore 8.1.");
         }
      }

      public bool IsVersionAdded
      {
         get
         {
            throw new FeatureNotSupportedException("This property was introduced in Sitecore 8.1 Update 1.");
         }
      }

      public Guid OldParentId
      {
         get
         {
            throw new FeatureNotSupportedException("This property was introduced in Sitecore 8.1 Update 2.");
         }
      }


      /// <summary>
      /// The private setters mean both values are fixed after construction.
      /// </summary>
      public IIndexableUniqueId IndexableUniqueId { get; private set; }
      public long Timestamp { get; private set; }

      /// <summary>
      /// The id must be non-null. The timestamp is taken as given, with no range check.
      /// </summary>
      public IndexableInfoWrapper(IIndexableUniqueId p_IndexableUniqueId, long p_Timestamp)
      {
         Precondition.NotNull(p_IndexableUniqueId, () => p_IndexableUniqueId);

         IndexableUniqueId = p_IndexableUniqueId;
         Timestamp = p_Timestamp;
      }
   }
}
