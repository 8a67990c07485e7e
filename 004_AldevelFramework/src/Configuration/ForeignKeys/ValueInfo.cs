namespace Aldevel.Framework.Configuration.ForeignKeys
{
   /// <summary>
   /// Represents information about the value that will be removed from the crawled item's field.
   /// </summary>
   public class ValueInfo
   {
      /// <summary>
      /// Gets or sets the field name corresponding to the GUID value actually found in the crawled item's metadata.
      /// </summary>
      public string CorrespondingKeyFieldName
      {
         // Name of the field holding the key GUID, which pairs this value with its KeyInfo.
         get;
         set;
      }
      /// <summary>
      /// Gets or sets the field name of the value's data as found in the item metadata.
      /// </summary>
      public string FieldName
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets the Sitecore template name containing the data to be removed from the crawled item's fields.
      /// </summary>
      public string TemplateName
      {
         get;
         set;
      }
   }
}
