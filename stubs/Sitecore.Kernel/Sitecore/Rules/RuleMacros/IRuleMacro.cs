// Stand-in for the host's Sitecore.Rules.RuleMacros.IRuleMacro: the editor action behind a rule's clickable word.
using System.Xml.Linq;
using Sitecore.Text;

namespace Sitecore.Rules.RuleMacros
{
    public interface IRuleMacro
    {
        void Execute(XElement element, string name, UrlString parameters, string value);
    }
}
