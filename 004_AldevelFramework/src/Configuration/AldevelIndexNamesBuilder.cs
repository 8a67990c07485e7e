namespace Aldevel.Framework.Configuration
{
   using System;
   using System.Globalization;
   using System.Text;

   using Aldevel.Framework.CNL;
   using Aldevel.Framework.Log;
   using Aldevel.Framework.Utils;

   /// <summary>
   /// Class responsible for building Aldevel items names.
   /// </summary>
   public class AldevelIndexNamesBuilder : IIndexNamesBuilder
   {
      /// <summary>Reference to the logger.</summary>
      private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      /// <summary>
      /// The name of the index for which the source is built.
      /// </summary>
      private readonly string m_IndexName;

      /// <summary>
      /// Override the farm name, which, by default, will be deduced from the Sitecore's URL.
      /// </summary>
      private string m_FarmName;

      /// <summary>
      /// Override the name of the Aldevel source, which, by default, will be built from the farm name and the index's name.
      /// </summary>
      private string m_SourceName;

      /// <summary>
      /// Override the name of the Aldevel OAuth security provider, which, by default, will be built from the farm name.
      /// </summary>
      private string m_SecurityProviderName;
      
      /// <summary>
      /// Override the identity of the Aldevel OAuth security provider, which, by default, will be the farm name.
      /// </summary>
      private string m_UserIdentityName;

      /// <summary>The URL utilities.</summary>
      private readonly IUrlUtilities m_UrlUtilities;

      /// <summary>
      /// Initializes a new instance of the <see cref="AldevelIndexNamesBuilder" /> class.
      /// </summary>
      /// <param name="p_IndexName">Name of the index.</param>
      public AldevelIndexNamesBuilder(string p_IndexName) : this(p_IndexName, new UrlUtilities())
      {
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="AldevelIndexNamesBuilder" /> class.
      /// </summary>
      /// <param name="p_IndexName">Name of the index.</param>
      /// <param name="p_UrlUtilities">The URL utilities.</param>
      public AldevelIndexNamesBuilder(string p_IndexName, IUrlUtilities p_UrlUtilities)
      {
         // Every built name embeds the index name, so an empty one is rejected up front.
         Precondition.NotEmpty(p_IndexName, () => p_IndexName);
         Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);

         m_IndexName = p_IndexName;
         m_UrlUtilities = p_UrlUtilities;
      }

      /// <summary>
      /// Builds the hash code of the name of the source that will be indexed in Aldevel for a Sitecore index.
      /// </summary>
      /// <returns>The name of the source.</returns>
      /// <remarks>
      /// The hashcode value must remain consistent across AppDomain since nobody
      /// want to delete and recreate all their sources when the app pool is re-cycled.
      /// </remarks>
      public string BuildHashedSourceName()
      {
         s_Logger.TraceEntering("BuildHashedSourceName");

         // The hash is computed over UTF-16 bytes with fixed arithmetic rather than
         // string.GetHashCode, so the same source name yields the same number in every AppDomain
         // and process. The result lies in 0 to 99999, so Math.Abs never meets int.MinValue.
         string result = Math.Abs(this.ComputeHashCode(this.BuildSourceName())).ToString(CultureInfo.InvariantCulture);

         s_Logger.TraceExiting("BuildHashedSourceName");

         return result;
      }

      /// <summary>
      /// Builds name of Aldevel OAuth security provider item in Sitecore.
      /// </summary>
      /// <returns>The name of the Aldevel OAuth security provider in Sitecore.</returns>
      public virtual string BuildSecurityProviderName()
      {
         s_Logger.TraceEntering("BuildSecurityProviderName");

         string result = m_SecurityProviderName;

         if (string.IsNullOrEmpty(result))
         {
            // With no override this yields, for farm "web01", "Sitecore Security Provider for
            // web01".
            result = string.Format("{0} for {1}", "Sitecore Security Provider", this.GetFarmNameOrDefault());
         }

         s_Logger.TraceExiting("BuildSecurityProviderName");

         return result;
      }

      /// <summary>
      /// Builds Aldevel Cloud security provider item name in Sitecore.
      /// </summary>
      /// <returns>The name of the Aldevel Cloud security provider in Sitecore.</returns>
      public virtual string BuildCloudSecurityProviderName()
      {
         s_Logger.TraceEntering("BuildCloudSecurityProviderName");

         // Builds on BuildSecurityProviderName, so an override set through SetSecurityProviderName
         // also changes this name, e.g. "Expanded Sitecore Security Provider for web01".
         string result = string.Format("{0} {1}", "Expanded", this.BuildSecurityProviderName());

         s_Logger.TraceExiting("BuildCloudSecurityProviderName");

         return result;
      }

      /// <summary>
      /// Builds name of the source that will be indexed in Aldevel.
      /// </summary>
      /// <returns>The name of the source.</returns>
      public virtual string BuildSourceName()
      {
         s_Logger.TraceEntering("BuildSourceName");

         // An empty override counts as unset. Changing this format changes BuildHashedSourceName
         // and therefore the identity of existing sources.
         string result = !string.IsNullOrEmpty(m_SourceName) ? m_SourceName : string.Format("{0} - {1}", m_IndexName, this.GetFarmNameOrDefault());

         s_Logger.TraceExiting("BuildSourceName");

         return result;
      }

      /// <summary>Builds the name of the field set of the source: one field set per source.</summary>
      /// <returns>The name of the field set.</returns>
      public virtual string BuildFieldSetName()
      {
         return this.BuildSourceName();
      }

      /// <summary>Builds the identity of the security provider: the farm name unless overridden.</summary>
      /// <returns>The name of the user identity.</returns>
      public virtual string BuildUserIdentityName()
      {
         return !string.IsNullOrEmpty(m_UserIdentityName) ? m_UserIdentityName : this.GetFarmNameOrDefault();
      }

      /// <summary>Gets the name of the index.</summary>
      /// <returns>The name of the index.</returns>
      public string GetIndexName()
      {
         return m_IndexName;
      }

      /// <summary>Sets the name of the farm.</summary>
      /// <param name="p_FarmName">Name of the farm.</param>
      public void SetFarmName(string p_FarmName)
      {
         m_FarmName = p_FarmName;
      }

      /// <summary>Sets the name of the source.</summary>
      /// <param name="p_SourceName">Name of the source.</param>
      public void SetSourceName(string p_SourceName)
      {
         m_SourceName = p_SourceName;
      }
      
      /// <summary>Sets the name of the security provider.</summary>
      /// <param name="p_SecurityProviderName">Name of the security provider.</param>
      public void SetSecurityProviderName(string p_SecurityProviderName)
      {
         m_SecurityProviderName = p_SecurityProviderName;
      }
      
      /// <summary>Sets the identity of the security provider.</summary>
      /// <param name="p_UserIdentityName">Name of the User Identity.</param>
      public void SetUserIdentityName(string p_UserIdentityName)
      {
         m_UserIdentityName = p_UserIdentityName;
      }

      /// <summary>Gets the name of the farm, or the instance name when no farm name is set.</summary>
      /// <returns>The name of the farm.</returns>
      public string GetFarmNameOrDefault()
      {
         // Empty and null both fall back to the instance name, so SetFarmName("") restores the
         // default.
         if (string.IsNullOrEmpty(m_FarmName))
         {
            return m_UrlUtilities.GetInstanceName();
         }

         return m_FarmName;
      }

      /// <summary>
      /// Computes a hash code for a string.
      /// </summary>
      /// <param name="p_StringValue">The string to get the hashcode from.</param>
      /// <returns>The hash code of the string.</returns>
      private int ComputeHashCode(string p_StringValue)
      {
         // Unsigned arithmetic wraps silently on overflow, which the mixing steps below rely on; a
         // checked context would make them throw.
         UInt32 dwHash = 0;

         // Each UTF-16 code unit contributes two bytes, low byte first, so a name of n characters
         // runs the loop 2n times. An empty name skips the loop and only the final mixing runs on
         // zero.
         foreach (byte c in Encoding.Unicode.GetBytes(p_StringValue))
         {
            dwHash += c;
            dwHash += dwHash << 10;
            dwHash ^= dwHash >> 6;
         }

         // Final mixing spreads the last bytes' influence across all bits before the modulo.
         dwHash += dwHash << 3;
         dwHash ^= dwHash >> 11;
         dwHash += dwHash << 15;

         // The modulo keeps the value below 100000, so names can collide; two different source
         // names may hash to the same string.
         return (int)(dwHash % 100000);
      }
   }
}
