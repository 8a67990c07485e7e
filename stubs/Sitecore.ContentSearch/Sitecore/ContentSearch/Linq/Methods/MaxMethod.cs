// Stand-in for the host's Sitecore.ContentSearch.Linq.Methods.MaxMethod: the largest value of a field.
namespace Sitecore.ContentSearch.Linq.Methods
{
  public class MaxMethod : QueryMethod
  {
    public MaxMethod(bool allowDefaultValue)
    {
      AllowDefaultValue = allowDefaultValue;
    }

    public bool AllowDefaultValue { get; private set; }

    public override QueryMethodType MethodType => QueryMethodType.Max;
  }
}
