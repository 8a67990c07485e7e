namespace Aldevel.Framework.Configuration.ForeignKeys
{
   /// <summary>
   /// Represents the configuration of the ForeignKey indexing extension.
   /// </summary>
   public class ForeignKeyConfiguration
   {
      /// <summary>
      /// Gets or sets information about the key.
      /// </summary>
      public KeyInfo KeyInfo
      {
         // Pairs one key with one value; either may be null unless callers set both.
         get;
         set;
      }
      /// <summary>
      /// Gets or sets information about the value.
      /// </summary>
      public ValueInfo ValueInfo
      {
         get;
         set;
      }
   }
}
