// Stand-in for the host's Sitecore.ContentSearch.Linq.Methods.FirstMethod: the first match.
namespace Sitecore.ContentSearch.Linq.Methods
{
  public class FirstMethod : QueryMethod
  {
    public FirstMethod(bool allowDefaultValue)
    {
      AllowDefaultValue = allowDefaultValue;
    }

    public bool AllowDefaultValue { get; private set; }

    public override QueryMethodType MethodType => QueryMethodType.First;
  }
}
