namespace Aldevel.Framework.Configuration.ForeignKeys
{
   using System.Collections.Generic;

   using Aldevel.Framework.CNL;
   /// <summary>
   /// Represents the configuration of the ForeignKeys indexing extension.
   /// </summary>
   public class ForeignKeysConfiguration
   {
      /// <summary>
      /// Gets or sets the list of ForeignKeys configurations.
      /// </summary>
      public List<ForeignKeyConfiguration> ForeignKeys
      {
         get;
         set;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="ForeignKeysConfiguration"/> class.
      /// </summary>
      public ForeignKeysConfiguration()
      {
         // Starts empty so AddForeignKey can append without a null check.
         ForeignKeys = new List<ForeignKeyConfiguration>();
      }

      /// <summary>
      /// Adds a foreign key configuration to the configuration.
      /// </summary>
      /// <param name="p_ForeignKeyConfiguration">The configuration to add.</param>
      public void AddForeignKey(ForeignKeyConfiguration p_ForeignKeyConfiguration)
      {
         // Nulls are rejected here, but the public setter can still replace the list.
         Precondition.NotNull(p_ForeignKeyConfiguration, () => p_ForeignKeyConfiguration);

         ForeignKeys.Add(p_ForeignKeyConfiguration);
      }
   }
}
