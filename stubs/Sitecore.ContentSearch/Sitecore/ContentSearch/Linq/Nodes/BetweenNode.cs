// Stand-in for the host's Sitecore.ContentSearch.Linq.Nodes.BetweenNode: a field within a range, ends kept as Inclusion says.
namespace Sitecore.ContentSearch.Linq.Nodes
{
  public class BetweenNode : QueryNode
  {
    public BetweenNode(string field, object from, object to, Inclusion inclusion)
    {
      Field = field;
      From = from;
      To = to;
      Inclusion = inclusion;
    }

    public string Field { get; private set; }

    public object From { get; private set; }

    public object To { get; private set; }

    public Inclusion Inclusion { get; private set; }

    public override QueryNodeType NodeType => QueryNodeType.Between;
  }
}
