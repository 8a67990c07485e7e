namespace Aldevel.Framework.Configuration.ForeignKeys
{
   /// <summary>
   /// Represents information about the key that will be used to lookup a value in Sitecore and then removed from the crawled item's field.
   /// </summary>
   public class KeyInfo
   {
      /// <summary>
      /// Gets or sets the field name of the key as found in the item metadata.
      /// </summary>
      public string FieldName
      {
         // Field holding the key used for the Sitecore lookup.
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the Sitecore template name containing the key.
      /// </summary>
      public string TemplateName
      {
         get;
         set;
      }
   }
}
