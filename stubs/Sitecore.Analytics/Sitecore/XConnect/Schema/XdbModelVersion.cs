// Stand-in for the host's Sitecore.XConnect.Schema.XdbModelVersion: the major.minor version of an xConnect model.
namespace Sitecore.XConnect.Schema
{
  public class XdbModelVersion
  {
    public XdbModelVersion(int major, int minor)
    {
      Major = major;
      Minor = minor;
    }

    public int Major { get; }

    public int Minor { get; }

    public override string ToString() => Major + "." + Minor;
  }
}
