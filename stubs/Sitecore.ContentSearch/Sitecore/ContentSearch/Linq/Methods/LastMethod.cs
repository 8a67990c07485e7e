// Stand-in for the host's Sitecore.ContentSearch.Linq.Methods.LastMethod: the last match.
namespace Sitecore.ContentSearch.Linq.Methods
{
  public class LastMethod : QueryMethod
  {
    public LastMethod(bool allowDefaultValue)
    {
      AllowDefaultValue = allowDefaultValue;
    }

    public bool AllowDefaultValue { get; private set; }

    public override QueryMethodType MethodType => QueryMethodType.Last;
  }
}
