/*
 * Gathers the Sitecore database, role, item and field names and identifier strings used elsewhere;
 * all are compile-time constants except the system database name array.
 */
namespace Aldevel.Framework.Configuration
{
   public static class SitecoreConstants
   {
      public const string CORE_DATABASE = "core";
      /// <summary>
      /// Differs from EVERYONE_ROLE_NAME only by the leading double underscore, so string
      /// comparisons must pick the intended one.
      /// </summary>
      public const string DENY_EVERYONE_ROLE_NAME = "__Everyone";
      public const string EVERYONE_ROLE_NAME = "Everyone";
      public const string FACET_TEMPLATE_ID = "5C125B6D-C481-4C24-B5B9-9A23FE396BF0";
      /// <summary>
      /// Written without hyphens, unlike the other identifier constants here, so string matches
      /// against it must use that same format.
      /// </summary>
      public const string FEED_DELIVERY_LAYOUT_ID = "A57C19C28EE34DECAA390B8D522D59EB";
      public const string IMAGE_TEMPLATE_ID = "F1828A2C-7E5D-4BBD-98CA-320474871548";
      public const string MASTER_DATABASE = "master";
      public const string PARAMETERS_TEMPLATE_FIELD_NAME = "Parameters Template";
      public const string PATTERN_FIELD_NAME = "Pattern";
      public const string PROFILE_KEY_TEMPLATE_ID = "44AB5107-3C73-42F0-A427-BEC549F944B9";
      public const string TEMPLATE_FIELD_TEMPLATE_ID = "455A3E98-A627-4B40-8035-E683A0331AC7";
      public const string TRACKING_FIELD_NAME = "__tracking";
      public const string UNKNOWN_VERSION = "[unknown]";

      public const string SITECORE_FORMAT_FIELD_ATTRIBUTE = "format";

      public const string SITECORE_URI_FIELD_NAME = "defaulturi";

      public const string SITECORE_STANDARD_VALUE_ITEM_NAME = "__Standard Values";

      public const string CONTENT_EDITOR_ITEM_NAME = "Content Editor";

      /// <summary>
      /// Reuses CORE_DATABASE, so changing that constant changes this list too; being an array, its
      /// elements remain writable.
      /// </summary>
      public static readonly string[] SystemDatabaseNames = new[] { CORE_DATABASE, "filesystem" };
   }
}
