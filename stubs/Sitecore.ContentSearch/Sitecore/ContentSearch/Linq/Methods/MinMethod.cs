// Stand-in for the host's Sitecore.ContentSearch.Linq.Methods.MinMethod: the smallest value of a field.
namespace Sitecore.ContentSearch.Linq.Methods
{
  public class MinMethod : QueryMethod
  {
    public MinMethod(bool allowDefaultValue)
    {
      AllowDefaultValue = allowDefaultValue;
    }

    public bool AllowDefaultValue { get; private set; }

    public override QueryMethodType MethodType => QueryMethodType.Min;
  }
}
