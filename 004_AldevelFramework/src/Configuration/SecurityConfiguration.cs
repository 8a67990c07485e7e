namespace Aldevel.Framework.Configuration
{
   /// <summary>
   ///  Represents the settings used for the security engine.
   /// </summary>
   public class SecurityConfiguration
   {

      /// <summary>Gets or sets the comma-delimited list of the names of the Everyone groups used in the index.</summary>
      /// <value>The names of the Everyone groups used in the index.</value>
      public string AnonymousUsers
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets a value indicating whether users and roles permissions are indexed.
      /// </summary>
      /// <value>
      ///    <c>true</c> if users and roles permissions are indexed; otherwise,
      ///    <c>false</c>.
      /// </value>
      public bool IndexPermissions
      {
         get;
         set;
      }

      /// <summary>
      /// Gets or sets a value indicating whether to convert the disabled Aldevel users and groups to the Sitecore enabled ones.
      /// </summary>
      /// <value>
      ///   <c>true</c> if disabled security entities are to be re-enabled; otherwise, <c>false</c>.
      /// </value>
      public bool ReactivateDisabledSecurityEntitiesOnRebuild
      {
         get;
         set;
      }

      /// <summary>Gets or sets whether asking and verifying the Sitecore credentials when updating the pipline should be
      /// skipped.</summary>
      /// <value>
      ///    <c>true</c> If the verification of the Sitecore credentials should be skipped, otherwise <c>false</c>.
      /// </value>
      public bool SkipSitecoreLoginCheck
      {
         get;
         set;
      }

      /// <summary>Gets or sets whether the Sitecore Credentials should be stored in Sitecore or not.</summary>
      /// <value>
      ///    <c>true</c> if the Sitecore Credentials should not be stored in Sitecore.
      /// </value>
      /// <remarks>This setting is useful if we don't want to configure security in Sitecore</remarks>
      public bool SkipSitecoreCredentialsUpdate
      {
         get;
         set;
      }

      /// <summary>Initializes a new instance of the <see cref="SecurityConfiguration"/> class.</summary>
      public SecurityConfiguration()
      {
         // Defaults: one Everyone group, permissions indexed, disabled entities reactivated on
         // rebuild, and login and credential updates both performed.
         this.AnonymousUsers = "extranet\\anonymous";
         this.IndexPermissions = true;
         this.ReactivateDisabledSecurityEntitiesOnRebuild = true;
         this.SkipSitecoreLoginCheck = false;
         this.SkipSitecoreCredentialsUpdate = false;
      }
   }
}
