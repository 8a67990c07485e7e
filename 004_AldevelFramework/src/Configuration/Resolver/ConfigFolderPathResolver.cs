namespace Aldevel.Framework.Configuration.Resolver
{
   using System.Collections.Generic;

   using Framework.Compatibility;

   using Aldevel.Framework.CNL;

   /// <inheritdoc />
   public class ConfigFolderPathResolver : IConfigFolderPathResolver
   {
      private readonly ISitecoreFeaturesResolver m_SitecoreFeaturesResolver;

      /// <summary>
      /// Defines the include related sitecore configs folder's relative path.
      /// </summary>
      private const string ALDEVEL_INCLUDE_CONFIG_FOLDER_RELATIVE_PATH = "App_Config/Include/Aldevel/";

      /// <summary>
      /// Defines the modules related sitecore configs folder's relative path.
      /// </summary>
      private const string ALDEVEL_MODULES_CONFIG_FOLDER_RELATIVE_PATH = "App_Config/Modules/Aldevel/";

      /// <summary>
      /// Defines the include related sitecore configs folder's path.
      /// </summary>
      private const string ALDEVEL_INCLUDE_CONFIG_FOLDER_PATH         = @"/App_Config/Include/Aldevel";

      /// <summary>
      /// Defines the module related sitecore configs folder's path.
      /// </summary>
      private const string ALDEVEL_MODULES_CONFIG_FOLDER_PATH         = @"/App_Config/Modules/Aldevel";

      /// <summary>
      /// This string is used to recognize custom Aldevel config files.
      /// Custom config files will go on the include instead of modules.
      /// </summary>
      private const string DOT_CUSTOM_DOT_STRING                    = @".custom.";

      /// <inheritdoc />
      public ConfigFolderPathResolver()
         : this(new SitecoreFeaturesResolver())
      {
      }

      /// <summary>
      /// Instantiates a new <see cref="ConfigFolderPathResolver"/> instance.
      /// </summary>
      /// <param name="p_SitecoreFeaturesResolver">The sitecore features resolver.</param>
      internal ConfigFolderPathResolver(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver)
      {
         Precondition.NotNull(p_SitecoreFeaturesResolver, () => p_SitecoreFeaturesResolver);

         m_SitecoreFeaturesResolver = p_SitecoreFeaturesResolver;
      }

      /// <inheritdoc />
      public string GetAldevelConfigFolderRelativePath(string p_ConfigFileName)
      {
         //1.
         //We'll keep some Aldevel config files in modules, some others won't need to be there.
         //It depends on the need to have the configs (or their patches) read by Aldevel.
         //If they're needed at Aldevel init time, then put them in modules.
         //Otherwise, put them in include.

         //2.
         //Custom config files will go on the include instead of modules.

         //it isn't recommended to put custom config files in modules. 
         string configFolderPath = ALDEVEL_INCLUDE_CONFIG_FOLDER_RELATIVE_PATH;

         //if the feature is not supported, everything has to go in include.
         //else, we have to check if the current config file is custom or not.
         //if it is custom, we keep it in include.
         //otherwise we're good to put it in modules.
         if (!IsCustomConfigFile(p_ConfigFileName) && m_SitecoreFeaturesResolver.SupportRulesBasedConfiguration())
         {
            // Modules is used only when the file is not custom and Sitecore supports rules-based
            // configuration; otherwise the file goes to Include.
            configFolderPath = ALDEVEL_MODULES_CONFIG_FOLDER_RELATIVE_PATH;
         }
         return configFolderPath;
      }
      /// <inheritdoc />
      public IEnumerable<string> GetAldevelConfigFoldersPaths()
      {
         var paths = new List<string>
                        {
                           ALDEVEL_INCLUDE_CONFIG_FOLDER_PATH
                        };

         // Include is always searched; Modules is added only where rules-based configuration
         // exists, matching where files are written.
         if (m_SitecoreFeaturesResolver.SupportRulesBasedConfiguration())
         {
            paths.Add(ALDEVEL_MODULES_CONFIG_FOLDER_PATH);
         }

         return paths;
      }

      private bool IsCustomConfigFile(string p_ConfigFileName)
      {
         // A case-insensitive match on ".custom." anywhere in the name, e.g.
         // "Aldevel.Custom.config". A null name throws here.
         return p_ConfigFileName.ToLowerInvariant().Contains(DOT_CUSTOM_DOT_STRING);
      }

   }
}
