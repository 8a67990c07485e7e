#region using directives

using Aldevel.Framework.CNL;
using System.IO;
using System.Reflection;


#endregion using directives

namespace Aldevel.Framework.Utils
{
  /// <summary>
  /// Resources utilities.
  /// </summary>
  public static class ResourcesUtilities
  {
    /// <summary>
    /// Copies to path.
    /// </summary>
    /// <param name="p_Resource">The p_ resource.</param>
    /// <param name="p_Path">Name of the output file.</param>
    public static void CopyToPath(string p_Resource, string p_Path)
    {
      Precondition.NotEmpty(p_Resource, () => p_Resource);
      Precondition.NotEmpty(p_Path, () => p_Path);
      
      // This overload reads resources from the assembly that called it, not from this one. Calling
      // it through a helper in another assembly changes which resources are searched.
      CopyToPath(p_Resource, p_Path, Assembly.GetCallingAssembly());
    }

    /// <summary>
    /// Copies to path.
    /// </summary>
    /// <param name="p_Resource">The resource to copy.</param>
    /// <param name="p_Path">Name of the output file.</param>
    /// <param name="p_Assembly">Calling assembly.</param>
    public static void CopyToPath(string p_Resource, string p_Path, Assembly p_Assembly)
    {
      Precondition.NotEmpty(p_Resource, () => p_Resource);
      Precondition.NotEmpty(p_Path, () => p_Path);
      Precondition.NotNull(p_Assembly, () => p_Assembly);

      // The file is created or truncated before the resource is read, so a missing resource still
      // leaves a file behind.
      using (var outfile = new FileStream(p_Path, FileMode.Create, FileAccess.Write))
      {
        // LoadBytes returns null for a missing resource and an empty array for a short read. The
        // null case makes the Write that follows throw.
        byte[] buff = LoadBytes(p_Resource, p_Assembly);
        outfile.Write(buff, 0, buff.Length);
        outfile.Close();
      }

    }

    /// <summary>
    /// Reads the resource content.
    /// </summary>
    /// <param name="p_ResourceName">Name of the p_ resource.</param>
    /// <returns>The resource content</returns>
    public static string ReadResourceContent(string p_ResourceName)
    {
      Precondition.NotEmpty(p_ResourceName, () => p_ResourceName);
      
      string content;

      // A missing resource gives a null stream, and the StreamReader constructor then throws.
      using (Stream stream = Assembly.GetCallingAssembly().GetManifestResourceStream(p_ResourceName))
      {
        using (var streamReader = new StreamReader(stream))
        {
          content = streamReader.ReadToEnd();
        }
      }

      return content;
    }

    /// <summary>
    /// Loads the bytes.
    /// </summary>
    /// <param name="p_Name">Name of the p_.</param>
    /// <param name="p_Assembly">The p_.</param>
    /// <returns></returns>
    private static byte[] LoadBytes(string p_Name, Assembly p_Assembly)
    {
      Stream stream = p_Assembly.GetManifestResourceStream(p_Name);

      byte[] buff;

      if (stream != null)
      {
        buff = new byte[stream.Length];
        // A single Read call can return fewer bytes than the stream length. In that case an empty
        // array is returned instead of partial content.
        if (stream.Read(buff, 0, buff.Length) != stream.Length)
        {
          buff = new byte[0];
        }
      }
      else
      {
        buff = null;
      }

      return buff;
    }
  }
}
