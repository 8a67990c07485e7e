// Replacement for the cloud search platform: the search API (tokens, queries with q/aq/cq over the
// pushed documents filtered by the token's identities, facets, query suggestions) and the
// usage-analytics API, which keeps the events it is sent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using Newtonsoft.Json.Linq;

namespace CloudPlatform
{
    public class Search
    {
        private const string TOKEN_PREFIX = "token-";
        private static readonly string[] s_HiddenKeys = { Platform.CONTENT_KEY, "Permissions", "OrderingId" };

        private readonly Server m_Server;
        private Store Store => m_Server.Store;

        public Search(Server server)
        {
            m_Server = server;
        }

        public Response Route(Request request)
        {
            string[] path = request.Segments;
            if (path[1] == "ua")
            {
                return Analytics(request, path);
            }
            JObject parameters = Parameters(request);
            if (path.Length == 3 && path[2] == "token")
            {
                return CreateToken(request, parameters);
            }
            SearchToken token = Authenticate(request);
            Organization organization = Store.GetOrganization(token?.OrganizationId ?? (string) parameters["organizationId"] ?? (Store.Organizations.Count == 1 ? Store.Organizations.Keys.First() : null));
            if (path.Last().Equals("querySuggest", StringComparison.OrdinalIgnoreCase))
            {
                return QuerySuggest(organization, (string) parameters["q"] ?? "", (int?) parameters["count"] ?? 5);
            }
            if (path.Length == 2 || path.Length == 3 && path[2] == "v2")
            {
                return Query(organization, token, parameters);
            }
            throw new ApiException(404, "NOT_FOUND", $"No search route /{string.Join("/", path)}.");
        }

        /// <summary>
        /// Query string, form and JSON body parameters together.
        /// </summary>
        private static JObject Parameters(Request request)
        {
            var parameters = new JObject();
            foreach (var pair in request.Query)
            {
                parameters[pair.Key] = pair.Value;
            }
            if (request.Bytes.Length > 0 && request.ContentType.Contains("json"))
            {
                parameters.Merge(request.Json);
            }
            else if (request.Bytes.Length > 0)
            {
                var form = HttpUtility.ParseQueryString(request.Text);
                foreach (string key in form.AllKeys.Where(key => key != null))
                {
                    parameters[key] = form[key];
                }
            }
            return parameters;
        }

        private Response CreateToken(Request request, JObject parameters)
        {
            // Any non-empty bearer that is not a search token is taken here as the API key, with
            // no check that the key exists or may create tokens, whereas the service refuses such
            // keys.
            if (string.IsNullOrEmpty(request.Bearer) || request.Bearer.StartsWith(TOKEN_PREFIX))
                throw new ApiException(401, "INVALID_TOKEN", "A search token is created with an API key.");
            string organizationId = (string) parameters["organizationId"] ?? (Store.Organizations.Count == 1 ? Store.Organizations.Keys.First() : null);
            Store.GetOrganization(organizationId);
            var identities = ((JArray) parameters["userIds"] ?? new JArray()).Cast<JObject>().ToList();
            if (!identities.Any())
                throw new ApiException(400, "INVALID_PARAMETER", "A search token needs at least one identity.");
            string token = TOKEN_PREFIX + Guid.NewGuid().ToString("N");
            Store.Tokens[token] = new SearchToken { OrganizationId = organizationId, Identities = identities, Expires = DateTime.UtcNow.AddMilliseconds((long?) parameters["validFor"] ?? 86400000) };
            return Response.Json(new JObject { ["token"] = token });
        }

        private SearchToken Authenticate(Request request)
        {
            string bearer = request.Bearer ?? request.Get("access_token");
            if (string.IsNullOrEmpty(bearer))
                throw new ApiException(401, "INVALID_TOKEN", "A search token or API key is required.");
            if (!bearer.StartsWith(TOKEN_PREFIX))
                return null;
            SearchToken token;
            if (!Store.Tokens.TryGetValue(bearer, out token))
                throw new ApiException(401, "INVALID_TOKEN", "The search token is unknown.");
            if (token.Expires < DateTime.UtcNow)
                throw new ApiException(401, "EXPIRED_TOKEN", "The search token has expired.");
            return token;
        }

        private Response Query(Organization organization, SearchToken token, JObject parameters)
        {
            organization.NumberOfQueries++;
            string q = (string) parameters["q"] ?? "";
            if (q.Trim().Length > 0)
                Store.Queries.Add(q.Trim());
            HashSet<string> identities = ExpandIdentities(organization, token);
            var expressions = new[] { q, (string) parameters["aq"], (string) parameters["cq"] }.Where(expression => !string.IsNullOrWhiteSpace(expression)).Select(expression => new QueryExpression(expression)).ToList();
            var matches = new List<KeyValuePair<JObject, int>>();
            foreach (var source in organization.Sources.Values)
            {
                foreach (JObject document in organization.SourceDocuments(source).Values)
                {
                    JObject view = View(document, source);
                    if (!IsAllowed(document, identities))
                        continue;
                    // The score here is only a count of bare keywords that matched, summed over q,
                    // aq and cq, so results are ordered differently from the service, which ranks
                    // them by its own relevance computation.
                    int score = 0;
                    if (expressions.All(expression => expression.Matches(view, ref score)))
                        matches.Add(new KeyValuePair<JObject, int>(view, score));
                }
            }
            IEnumerable<KeyValuePair<JObject, int>> sorted = Sort(matches, (string) parameters["sortCriteria"] ?? "relevancy");
            int first = (int?) parameters["firstResult"] ?? 0;
            int count = (int?) parameters["numberOfResults"] ?? 10;
            // Here duration and indexDuration are always 0 and totalCountFiltered always equals
            // totalCount, while the service reports the real time each query took.
            return Response.Json(new JObject
            {
                ["totalCount"] = matches.Count,
                ["totalCountFiltered"] = matches.Count,
                ["duration"] = 0,
                ["indexDuration"] = 0,
                ["results"] = new JArray(sorted.Skip(first).Take(count).Select(match => Result(match.Key, match.Value))),
                ["groupByResults"] = new JArray(GroupBy(matches.Select(match => match.Key).ToList(), parameters["groupBy"]))
            });
        }

        private static JObject View(JObject document, JObject source)
        {
            var view = (JObject) document.DeepClone();
            view["source"] = source["name"];
            view["sysuri"] = document["DocumentId"];
            view["uri"] = document["DocumentId"];
            return view;
        }

        /// <summary>
        /// The excerpt here is only the first 200 characters of the content, and percentScore is
        /// fixed at 100 for every result, where the service builds the excerpt from the query terms
        /// and computes percentScore for each result.
        /// </summary>
        private static JObject Result(JObject document, int score)
        {
            string content = (string) document[Platform.CONTENT_KEY] ?? "";
            return new JObject
            {
                ["title"] = document["title"] ?? document["DocumentId"],
                ["uri"] = document["DocumentId"],
                ["printableUri"] = document["printableUri"] ?? document["DocumentId"],
                ["clickUri"] = document["clickableUri"] ?? document["DocumentId"],
                ["uniqueId"] = document["DocumentId"],
                ["excerpt"] = content.Length > 200 ? content.Substring(0, 200) : content,
                ["summary"] = null,
                ["score"] = score,
                ["percentScore"] = 100,
                ["isTopResult"] = false,
                ["hasHtmlVersion"] = false,
                ["flags"] = "",
                ["raw"] = new JObject(document.Properties().Where(property => !s_HiddenKeys.Contains(property.Name)))
            };
        }

        private static IEnumerable<KeyValuePair<JObject, int>> Sort(List<KeyValuePair<JObject, int>> matches, string sortCriteria)
        {
            IOrderedEnumerable<KeyValuePair<JObject, int>> sorted = null;
            foreach (string criterion in sortCriteria.Split(',').Select(criterion => criterion.Trim().ToLowerInvariant()).Where(criterion => criterion.Length > 0))
            {
                bool descending = criterion.EndsWith("descending");
                string field = criterion.Replace("descending", "").Replace("ascending", "").Trim().TrimStart('@');
                // Here nosort and qre order results like relevancy, by descending score, whereas
                // the service returns nosort results without sorting them by relevance.
                if (field == "relevancy" || field == "nosort" || field == "qre")
                {
                    sorted = sorted == null ? matches.OrderByDescending(match => match.Value) : sorted.ThenByDescending(match => match.Value);
                    continue;
                }
                Func<KeyValuePair<JObject, int>, IComparable> key = match => QueryExpression.Comparable(QueryExpression.Values(match.Key, field).FirstOrDefault());
                sorted = sorted == null ? (descending ? matches.OrderByDescending(key) : matches.OrderBy(key))
                                        : (descending ? sorted.ThenByDescending(key) : sorted.ThenBy(key));
            }
            return (IEnumerable<KeyValuePair<JObject, int>>) sorted ?? matches;
        }

        private static IEnumerable<JObject> GroupBy(List<JObject> documents, JToken groupBy)
        {
            if (groupBy != null && groupBy.Type == JTokenType.String)
                groupBy = string.IsNullOrWhiteSpace((string) groupBy) ? null : JToken.Parse((string) groupBy);
            foreach (JObject request in (groupBy as JArray ?? new JArray()).OfType<JObject>())
            {
                string field = ((string) request["field"] ?? "").TrimStart('@');
                var counts = documents.SelectMany(document => QueryExpression.Values(document, field).Distinct(StringComparer.OrdinalIgnoreCase))
                    .GroupBy(value => value, StringComparer.OrdinalIgnoreCase)
                    .Select(group => new { Value = group.Key, Count = group.Count() });
                counts = ((string) request["sortCriteria"] ?? "").ToLowerInvariant().StartsWith("alpha")
                    ? counts.OrderBy(count => count.Value, StringComparer.OrdinalIgnoreCase)
                    : counts.OrderByDescending(count => count.Count).ThenBy(count => count.Value, StringComparer.OrdinalIgnoreCase);
                yield return new JObject
                {
                    ["field"] = field,
                    ["values"] = new JArray(counts.Take((int?) request["maximumNumberOfValues"] ?? 10).Select(count => new JObject { ["value"] = count.Value, ["lookupValue"] = count.Value, ["numberOfResults"] = count.Count, ["score"] = count.Count }))
                };
            }
        }

        /// <summary>
        /// The token's identities, with the groups that hold them as members, the identities mapped
        /// to them and their well-known groups in the pushed security identities, until no more are added.
        /// </summary>
        private static HashSet<string> ExpandIdentities(Organization organization, SearchToken token)
        {
            var names = new HashSet<string>((token?.Identities ?? new List<JObject>()).Select(identity => (string) identity["name"]).Where(name => name != null), StringComparer.OrdinalIgnoreCase);
            var entities = organization.Identities.Values.SelectMany(provider => provider.Values).ToList();
            bool added = true;
            while (added)
            {
                added = false;
                foreach (JObject entity in entities)
                {
                    string name = (string) entity["Identity"]?["Name"];
                    var related = ((JArray) entity["Members"] ?? new JArray()).Concat((JArray) entity["Mappings"] ?? new JArray()).Select(member => (string) member["Name"]).ToList();
                    if (!names.Contains(name) && related.Any(names.Contains))
                        added |= names.Add(name);
                    if (names.Contains(name) && entity["Mappings"] != null)
                        foreach (string mapped in related)
                            added |= names.Add(mapped);
                    if (names.Contains(name))
                        foreach (JObject wellKnown in (JArray) entity["WellKnowns"] ?? new JArray())
                            added |= names.Add((string) wellKnown["Name"]);
                }
            }
            return names;
        }

        /// <summary>
        /// The permission levels in their order of precedence: the first level that denies one of
        /// the identities (in one of its sets) or allows anonymous or one of them decides.
        /// </summary>
        private static bool IsAllowed(JObject document, HashSet<string> identities)
        {
            var levels = document["Permissions"] as JArray;
            if (levels == null || levels.Count == 0)
                return true;
            Func<JToken, bool> anyIdentity = list => (list as JArray ?? new JArray()).Any(identity => identities.Contains((string) identity["Identity"] ?? ""));
            foreach (JToken level in levels)
            {
                var sets = (level["PermissionSets"] as JArray ?? new JArray()).ToList();
                if (sets.Any(set => anyIdentity(set["DeniedPermissions"])))
                    return false;
                if (sets.Any(set => (bool?) set["AllowAnonymous"] == true || anyIdentity(set["AllowedPermissions"])))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Suggestions here come only from earlier query texts (from queries and analytics events)
        /// and words of document titles, ranked by how often each occurs, while the service draws
        /// them from a trained suggestion model.
        /// </summary>
        private Response QuerySuggest(Organization organization, string q, int count)
        {
            string prefix = q.Trim();
            var titleWords = organization.AllDocuments.SelectMany(document => Regex.Split((string) document["title"] ?? "", @"\W+"));
            var completions = Store.Queries.Concat(titleWords)
                .Where(candidate => candidate.Length > 0 && prefix.Length > 0 && candidate.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                .GroupBy(candidate => candidate.ToLowerInvariant())
                .OrderByDescending(group => group.Count()).ThenBy(group => group.Key)
                .Take(count)
                .Select(group => new JObject { ["expression"] = group.Key, ["score"] = group.Count(), ["highlighted"] = "[" + group.Key.Substring(0, prefix.Length) + "]" + group.Key.Substring(prefix.Length), ["executableConfidence"] = 1.0 });
            return Response.Json(new JObject { ["completions"] = new JArray(completions) });
        }

        private Response Analytics(Request request, string[] path)
        {
            // Any non-empty key or token is accepted here without being checked, unlike the
            // service, which rejects unknown credentials.
            if (string.IsNullOrEmpty(request.Bearer ?? request.Get("access_token")))
                throw new ApiException(401, "INVALID_TOKEN", "Usage analytics calls need a key or token.");
            if (request.Method == "POST")
            {
                JToken body = request.Bytes.Length > 0 ? request.Json : new JObject();
                foreach (JObject analyticsEvent in body is JArray ? body.OfType<JObject>() : new[] { (JObject) body })
                {
                    analyticsEvent["eventType"] = path.Last();
                    Store.AnalyticsEvents.Add(analyticsEvent);
                    if (analyticsEvent["queryText"] != null && ((string) analyticsEvent["queryText"]).Trim().Length > 0)
                        Store.Queries.Add(((string) analyticsEvent["queryText"]).Trim());
                }
            }
            return Response.Json(new JObject { ["visitId"] = "visit-" + Store.AnalyticsEvents.Count, ["visitorId"] = request.Get("visitor", "visitor") });
        }
    }

    /// <summary>
    /// A query expression: keywords, quoted phrases, @field tests (==, =, &lt;&gt;, *=, ~=, %=, /=,
    /// &lt;, &lt;=, &gt;, &gt;=, value lists and ranges), parentheses, NOT, AND, OR, $extensions(...).
    /// </summary>
    public class QueryExpression
    {
        private static readonly string[] s_Operators = { "==", "<>", "!=", "*=", "~=", "%=", "/=", "<=", ">=", "=", "<", ">" };
        private readonly string m_Text;
        private int m_Position;
        private JObject m_Document;
        private int m_Score;

        public QueryExpression(string text)
        {
            m_Text = text;
        }

        public bool Matches(JObject document, ref int score)
        {
            m_Document = document;
            m_Position = 0;
            m_Score = 0;
            bool result = ParseOr();
            score += m_Score;
            return result;
        }

        public static IEnumerable<string> Values(JObject document, string field)
        {
            JToken value = document.GetValue(field, StringComparison.OrdinalIgnoreCase)
                           ?? (field.StartsWith("sys", StringComparison.OrdinalIgnoreCase) ? document.GetValue(field.Substring(3), StringComparison.OrdinalIgnoreCase) : null);
            if (value == null || value.Type == JTokenType.Null)
                return Enumerable.Empty<string>();
            return value is JArray ? value.Select(item => item.ToString()) : new[] { value.Type == JTokenType.Date ? ((DateTime) value).ToString("yyyy/MM/dd@HH:mm:ss") : value.ToString() };
        }

        public static IComparable Comparable(string value)
        {
            double number;
            DateTime date;
            if (value == null)
                return "";
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return number;
            if (DateTime.TryParseExact(value.Replace('@', ' '), new[] { "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
                return date.Ticks;
            return value.ToLowerInvariant();
        }

        private void SkipSpaces()
        {
            while (m_Position < m_Text.Length && char.IsWhiteSpace(m_Text[m_Position]))
                m_Position++;
        }

        private bool AtWord(string word)
        {
            SkipSpaces();
            if (string.Compare(m_Text, m_Position, word, 0, word.Length, StringComparison.Ordinal) == 0
                && (m_Position + word.Length == m_Text.Length || char.IsWhiteSpace(m_Text[m_Position + word.Length]) || m_Text[m_Position + word.Length] == '('))
            {
                m_Position += word.Length;
                return true;
            }
            return false;
        }

        private bool ParseOr()
        {
            bool result = ParseAnd();
            while (AtWord("OR"))
                result |= ParseAnd();
            return result;
        }

        private bool ParseAnd()
        {
            bool result = true;
            while (true)
            {
                SkipSpaces();
                if (m_Position >= m_Text.Length || m_Text[m_Position] == ')' || AtWordPeek("OR"))
                    return result;
                AtWord("AND");
                result &= ParseUnary();
            }
        }

        private bool AtWordPeek(string word)
        {
            int position = m_Position;
            bool found = AtWord(word);
            m_Position = position;
            return found;
        }

        private bool ParseUnary()
        {
            if (AtWord("NOT"))
                return !ParseUnary();
            SkipSpaces();
            char next = m_Text[m_Position];
            if (next == '(')
            {
                m_Position++;
                bool result = ParseOr();
                SkipSpaces();
                if (m_Position < m_Text.Length && m_Text[m_Position] == ')')
                    m_Position++;
                return result;
            }
            if (next == '$')
            {
                // A query extension such as $qrf(...) only ranks the results: it matches every document.
                int depth = 0;
                // The stub applies no ranking from the extension either: its text is skipped up to
                // the closing parenthesis and never read.
                do
                {
                    depth += m_Text[m_Position] == '(' ? 1 : m_Text[m_Position] == ')' ? -1 : 0;
                    m_Position++;
                } while (m_Position < m_Text.Length && (depth > 0 || m_Text[m_Position - 1] != ')'));
                return true;
            }
            if (next == '@')
                return ParseFieldTest();
            string keyword = ReadValue();
            // A bare keyword matches when any field value except Permissions contains it as a
            // substring, ignoring case, while the service matches indexed words, so the set of
            // results here can differ.
            bool found = Contains(m_Document.Properties().Where(property => property.Name != "Permissions").SelectMany(property => Values(m_Document, property.Name)), keyword);
            if (found)
                m_Score++;
            return found;
        }

        private bool ParseFieldTest()
        {
            m_Position++;
            int start = m_Position;
            while (m_Position < m_Text.Length && (char.IsLetterOrDigit(m_Text[m_Position]) || m_Text[m_Position] == '_' || m_Text[m_Position] == '.'))
                m_Position++;
            List<string> fieldValues = Values(m_Document, m_Text.Substring(start, m_Position - start)).ToList();
            SkipSpaces();
            string op = s_Operators.FirstOrDefault(candidate => string.Compare(m_Text, m_Position, candidate, 0, candidate.Length, StringComparison.Ordinal) == 0);
            if (op == null)
                return fieldValues.Any(value => value.Length > 0);
            m_Position += op.Length;
            SkipSpaces();
            var expected = new List<string>();
            if (m_Position < m_Text.Length && m_Text[m_Position] == '(')
            {
                m_Position++;
                do
                {
                    expected.Add(ReadValue());
                    SkipSpaces();
                } while (m_Position < m_Text.Length && m_Text[m_Position++] == ',');
            }
            else
            {
                expected.Add(ReadValue());
            }
            bool matched = expected.Any(value => fieldValues.Any(fieldValue => Test(fieldValue, op, value)));
            return op == "<>" || op == "!=" ? expected.All(value => fieldValues.All(fieldValue => Test(fieldValue, op, value))) : matched;
        }

        private string ReadValue()
        {
            SkipSpaces();
            if (m_Position < m_Text.Length && m_Text[m_Position] == '"')
            {
                int end = m_Text.IndexOf('"', m_Position + 1);
                end = end < 0 ? m_Text.Length : end;
                string quoted = m_Text.Substring(m_Position + 1, end - m_Position - 1);
                m_Position = Math.Min(m_Text.Length, end + 1);
                if (m_Position + 1 < m_Text.Length && m_Text.Substring(m_Position, 2) == "..")
                {
                    m_Position += 2;
                    return quoted + ".." + ReadValue();
                }
                return quoted;
            }
            int start = m_Position;
            while (m_Position < m_Text.Length && !char.IsWhiteSpace(m_Text[m_Position]) && m_Text[m_Position] != ')' && m_Text[m_Position] != '(' && m_Text[m_Position] != ',')
                m_Position++;
            return m_Text.Substring(start, m_Position - start);
        }

        private static bool Test(string fieldValue, string op, string value)
        {
            int range = value.IndexOf("..", StringComparison.Ordinal);
            switch (op)
            {
                case "==":
                    return string.Equals(fieldValue, value, StringComparison.OrdinalIgnoreCase);
                case "<>":
                case "!=":
                    return !string.Equals(fieldValue, value, StringComparison.OrdinalIgnoreCase);
                case "*=":
                    return Regex.IsMatch(fieldValue, "^" + Regex.Escape(value).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
                case "/=":
                    return Regex.IsMatch(fieldValue, value, RegexOptions.IgnoreCase);
                case "<":
                case "<=":
                case ">":
                case ">=":
                    int comparison = Compare(fieldValue, value);
                    return op == "<" ? comparison < 0 : op == "<=" ? comparison <= 0 : op == ">" ? comparison > 0 : comparison >= 0;
                default:
                    if (range > 0)
                        return Compare(fieldValue, value.Substring(0, range)) >= 0 && Compare(fieldValue, value.Substring(range + 2)) <= 0;
                    return Contains(new[] { fieldValue }, value);
            }
        }

        private static int Compare(string left, string right)
        {
            IComparable a = Comparable(left), b = Comparable(right);
            return a.GetType() == b.GetType() ? a.CompareTo(b) : string.Compare(left, right, StringComparison.OrdinalIgnoreCase);
        }

        private static bool Contains(IEnumerable<string> texts, string keyword)
        {
            if (keyword.Contains("*"))
            {
                var pattern = new Regex(@"\b" + Regex.Escape(keyword).Replace(@"\*", @"\w*"), RegexOptions.IgnoreCase);
                return texts.Any(pattern.IsMatch);
            }
            return texts.Any(text => text.IndexOf(keyword, StringComparison.OrdinalIgnoreCase) >= 0);
        }
    }
}
