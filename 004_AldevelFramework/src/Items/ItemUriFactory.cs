/*
 * Builds, tests and parses Sitecore ItemUri values and returns them as IItemUri wrappers.
 */
using Aldevel.Framework.CNL;
using Sitecore.Data;
using Sitecore.Globalization;

namespace Aldevel.Framework.Items
{
   public class ItemUriFactory : IItemUriFactory
   {
      public IItemUri Create(ID p_ItemId, Language p_Language, Version p_Version, string p_DatabaseName)
      {
         Precondition.NotNull(p_ItemId, () => p_ItemId);
         Precondition.NotNull(p_Language, () => p_Language);
         Precondition.NotNull(p_Version, () => p_Version);
         // The database name must be non-empty, while the id, language and version need only be
         // non-null.
         Precondition.NotEmpty(p_DatabaseName, () => p_DatabaseName);

         return new ItemUriWrapper(new ItemUri(p_ItemId, p_Language, p_Version, p_DatabaseName));
      }

      public bool IsItemUri(string p_ItemUri)
      {
         // Unlike Parse, this rejects a null string through the precondition rather than returning
         // false.
         Precondition.NotNull(p_ItemUri, () => p_ItemUri);

         return Sitecore.Data.ItemUri.IsItemUri(p_ItemUri);
      }

      public IItemUri Parse(string p_ItemUri)
      {
         ItemUri itemUri = null;
         // A null input skips parsing, and a parse that yields null also gives a null result, so
         // Parse returns null in both cases.
         if (p_ItemUri != null)
         {
            itemUri = Sitecore.Data.ItemUri.Parse(p_ItemUri);
         }
         return itemUri != null ? new ItemUriWrapper(itemUri) : null;
      }
   }
}
