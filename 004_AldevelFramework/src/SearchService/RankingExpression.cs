/*
 * Serializable pair of an expression string and an int Modifier, both unchecked.
 */
using System;

namespace Aldevel.Framework.SearchService
{
    [Serializable]
    public class RankingExpression
    {
        public string Expression { get; set; }

        public int Modifier { get; set; }
    }
}
