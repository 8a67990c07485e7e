/*
 * Splits the version string reported by IAbout into three cached parts and exposes boolean checks
 * on them. The parts are the major number, "major.minor", and the last dot-separated segment as
 * the revision. Every check first calls EnsureVersions, which reads and splits the string on first
 * use. After that the fields are non-null, so the string is read once per instance, even when it
 * could not be parsed. For "9.0.171002" the parts are "9", "9.0" and "171002".
 */
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.Compatibility
{
  public class SitecoreVersionResolver
  {
    private const char VERSION_SEPARATOR = '.';
    private readonly IAbout m_About;

    private string m_MajorVersionNumber;
    private string m_RevisionNumber;
    private string m_SmallVersionNumber;

    public bool IsRevisionValid
    {
      get
      {
        EnsureVersions();
        // False when the revision is empty or not numeric, as it is for a two-part version.
        return int.TryParse(m_RevisionNumber, out var _);
      }
    }

    public bool IsSitecore7X
    {
      get
      {
        return IsMajorVersion("7");
      }
    }

    public bool IsSitecore8X
    {
      get
      {
        return IsMajorVersion("8");
      }
    }

    public bool IsSitecore80
    {
      get
      {
        return IsVersion("8.0");
      }
    }

    public bool IsSitecore82
    {
      get
      {
        return IsVersion("8.2");
      }
    }

    public bool IsSitecore81AndUp
    {
      get
      {
        // && binds tighter than ||, so this is any 8.x except 8.0, or any 9.x or 10.x.
        return IsSitecore8X && !IsSitecore80 || IsSitecore9X || IsSitecore10X;
      }
    }

    public bool IsSitecore81Update1AndUp
    {
      get
      {
        return IsRevisionNewerOrEqualTo("151207") || IsSitecore9XAndUp;
      }
    }

    public bool IsSitecore81Update2AndUp
    {
      get
      {
        return IsRevisionNewerOrEqualTo("160302") || IsSitecore9XAndUp;
      }
    }

    public bool IsSitecore90Initial
    {
      get
      {
        return IsRevision("171002");
      }
    }

    public bool IsSitecore9X
    {
      get
      {
        return IsMajorVersion("9");
      }
    }

    public bool IsSitecore10X
    {
      get
      {
        return IsMajorVersion("10");
      }
    }

    public bool IsSitecore91X
    {
      get
      {
        return IsVersion("9.1");
      }
    }

    public bool IsSitecore92X
    {
      get
      {
        return IsVersion("9.2");
      }
    }

    public bool IsSitecore93X
    {
      get
      {
        return IsVersion("9.3");
      }
    }

    public bool IsSitecore9XAndUp
    {
      get
      {
        return IsSitecore9X || IsSitecore10X;
      }
    }

    public bool IsSitecore100X
    {
      get
      {
        return IsVersion("10.0");
      }
    }

    public SitecoreVersionResolver()
      : this(new AboutWrapper())
    {
    }

    public SitecoreVersionResolver(IAbout p_About)
    {
      Precondition.NotNull(p_About, () => p_About);
      
      m_About = p_About;
    }

    private void EnsureVersions()
    {
      if (m_MajorVersionNumber == null || m_SmallVersionNumber == null || m_RevisionNumber == null)
      {
        var splitVersion = this.GetSplitVersion();
        // Empty strings, not null, mark the parse as done. A version with fewer than two parts
        // therefore leaves every check false without the source being read again.
        m_MajorVersionNumber = "";
        m_SmallVersionNumber = "";
        m_RevisionNumber = "";
        if (splitVersion.Length >= 2)
        {
          m_MajorVersionNumber = splitVersion[0];
          m_SmallVersionNumber = splitVersion[0] + "." + splitVersion[1];
          if (splitVersion.Length >= 3)
          {
            // Last() takes the final segment, so "9.0.1.171002" gives revision "171002".
            m_RevisionNumber = splitVersion.Last();
          }
        }
      }
    }

    private string[] GetSplitVersion(bool p_IncludeRevision = true)
    {
      string versionAsString = m_About.GetVersionNumber(p_IncludeRevision);
      var splitVersionString = new string[0];
      // "[unknown]" and an empty string both give an empty array.
      if (!string.IsNullOrEmpty(versionAsString) && versionAsString != "[unknown]")
      {
        splitVersionString = versionAsString.Split(VERSION_SEPARATOR);
      }
      return splitVersionString;
    }

    private bool IsMajorVersion(string p_SitecoreMajorVersion)
    {
      EnsureVersions();
      // The comparison is on exact strings, so major "10" does not match "1".
      return m_MajorVersionNumber == p_SitecoreMajorVersion;
    }

    private bool IsVersion(string p_SitecoreVersion)
    {
      EnsureVersions();
      return m_SmallVersionNumber == p_SitecoreVersion;
    }

    private bool IsRevision(string p_SitecoreRevision)
    {
      EnsureVersions();
      return m_RevisionNumber == p_SitecoreRevision;
    }

    private bool IsRevisionNewerOrEqualTo(string p_SitecoreRevision)
    {
      EnsureVersions();
      // A revision that does not parse, such as an empty one, becomes 0. For revision "160302"
      // compared with "151207", the test is 160302 >= 151207, which is true.
      int.TryParse(m_RevisionNumber, out var actualRevision);
      int.TryParse(p_SitecoreRevision, out var revisionToCompare);
      return actualRevision >= revisionToCompare;
    }
  }
}
