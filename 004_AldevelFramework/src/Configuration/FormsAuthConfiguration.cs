namespace Aldevel.Framework.Configuration
{
   using System.Linq;

   /// <summary>
   /// Represents the configuration of the Forms authentication.
   /// </summary>
   public class FormsAuthConfiguration
   {
      /// <summary>
      /// The default field IDs treated as "isASyncState" fields on Sitecore login pages.
      /// </summary>
      private const string DEFAULT_ASP_NET_STATE_TAGS = "__VIEWSTATE;__VIEWSTATEENCRYPTED;__EVENTVALIDATION;__EVENTTARGET;__EVENTARGUMENT";

      /// <summary>Gets or sets The form fields that should be treated as ASP.NET state fields.</summary>
      /// <value>The form fields that should be treated as ASP.NET state fields.</value>
      public string FormsAspNetStateTags
      {
         get;
         set;
      }

      /// <summary>Gets or sets The name of the command to use when loggin into Sitecore forms (i.e. __DOPOSTBACK).</summary>
      /// <value>The name of the command to use when loggin into Sitecore forms (i.e. __DOPOSTBACK).</value>
      public string FormsAuthLoginCommand
      {
         get;
         set;
      }

      /// <summary>Gets or sets the relative path from the web root to the Sitecore security page used to authenticate.</summary>
      /// <value>The relative path from the web root to the Sitecore security page used to authenticate.</value>
      public string FormsAuthLoginPage
      {
         get;
         set;
      }

      /// <summary>Gets or sets the form control input name of the password field on the login web form.</summary>
      /// <value>The form control input name of the password field on the login web form.</value>
      public string FormsAuthPasswordControl
      {
         get;
         set;
      }

      /// <summary>Gets or sets the form control input name of the username field on the login web form.</summary>
      /// <value>The form control input name of the username field on the login web form.</value>
      public string FormsAuthUserControl
      {
         get;
         set;
      }

      /// <summary>Gets or sets a value indicating whether this instance is forms authentication configured.</summary>
      /// <value>
      ///   <c>true</c> if this instance is forms authentication configured; otherwise, <c>false</c>.
      /// </value>
      public bool IsFormsAuthenticationConfigured
      {
         // Any() treats the string as a character sequence, so it is false for an empty string and
         // throws on null. The state tags start with a default, so only the four attributes
         // usually decide.
         get { return this.FormsAspNetStateTags.Any() && this.AllAttributesAreDefined(); }
      }

      /// <summary>
      /// Validates that all of the attributes are defined.
      /// </summary>
      /// <returns>True if all attributes are defined.</returns>
      private bool AllAttributesAreDefined()
      {
         var requiredSettings = new[] { this.FormsAuthLoginPage, this.FormsAuthUserControl, this.FormsAuthPasswordControl, this.FormsAuthLoginCommand };

         // Null and empty both count as missing; all four are needed for form login.
         return !requiredSettings.Any(string.IsNullOrEmpty);
      }

      /// <summary>Initializes a new instance of the <see cref="FormsAuthConfiguration"/> class.</summary>
      public FormsAuthConfiguration()
      {
         this.FormsAspNetStateTags = DEFAULT_ASP_NET_STATE_TAGS;
      }
   }
}
