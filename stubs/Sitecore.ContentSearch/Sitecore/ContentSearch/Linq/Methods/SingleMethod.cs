// Stand-in for the host's Sitecore.ContentSearch.Linq.Methods.SingleMethod: the only match.
namespace Sitecore.ContentSearch.Linq.Methods
{
  public class SingleMethod : QueryMethod
  {
    public SingleMethod(bool allowDefaultValue)
    {
      AllowDefaultValue = allowDefaultValue;
    }

    public bool AllowDefaultValue { get; private set; }

    public override QueryMethodType MethodType => QueryMethodType.Single;
  }
}
