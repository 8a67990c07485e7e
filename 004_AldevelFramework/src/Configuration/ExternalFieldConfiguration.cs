namespace Aldevel.Framework.Configuration
{
   /// <summary>
   /// Class that defines an external field configuration.
   /// </summary>
   public class ExternalFieldConfiguration
   {
      /// <summary>Gets or sets the name of the field.</summary>
      /// <value>The name of the field.</value>
      public string FieldName
      {
         // Plain holder for an external field; it carries no default, so ShouldEscape is false
         // unless set.
         get;
         set;
      }

      /// <summary>Gets or sets the name of the field type.</summary>
      /// <value>The name of the field type.</value>
      public string FieldTypeName
      {
         get;
         set;
      }

      /// <summary>Gets or sets a value indicating whether the field value should be escaped.</summary>
      /// <value>
      ///   <c>true</c> if the field value should be escaped; otherwise,
      ///   <c>false</c>.
      /// </value>
      public bool ShouldEscape
      {
         get;
         set;
      }
   }
}
