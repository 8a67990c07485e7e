// Stand-in for the host's Sitecore.ContentSearch.Linq.Methods.ElementAtMethod: the match at a position.
namespace Sitecore.ContentSearch.Linq.Methods
{
  public class ElementAtMethod : QueryMethod
  {
    public ElementAtMethod(int index, bool allowDefaultValue)
    {
      Index = index;
      AllowDefaultValue = allowDefaultValue;
    }

    public int Index { get; private set; }

    public bool AllowDefaultValue { get; private set; }

    public override QueryMethodType MethodType => QueryMethodType.ElementAt;

    public override string ToString()
    {
      return "ElementAt(" + Index + ")";
    }
  }
}
