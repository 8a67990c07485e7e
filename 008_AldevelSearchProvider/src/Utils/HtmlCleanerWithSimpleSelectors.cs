using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Utils
{
	/// <summary>
	/// This class cleans Html content with simple selectors.
	/// </summary>
	[Obsolete(
        @"This class is deprecated. Use the ""Aldevel.SearchProvider.Processors.FetchPageContent.PostProcessing.CleanHtml"" processor instead, or use an IPE (see https://docs.example/l3me7215/)."
    )]
    public class HtmlCleanerWithSimpleSelectors : IHtmlCleanerWithSimpleSelectors
	{
		/// <summary>
		/// Both selector strings and class attribute values are split on spaces and tabs only, so a
		/// newline inside a selector or a class list is not treated as a separator.
		/// </summary>
		private static readonly Char[] s_Separator = { ' ', '\t' };
		private readonly IHtmlCleaner m_HtmlCleaner;

		/// <summary>
		/// Initializes a new instance of the <see cref="HtmlCleanerWithSimpleSelectors" /> class.
		/// </summary>
		public HtmlCleanerWithSimpleSelectors() : this(new HtmlCleaner())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HtmlCleanerWithSimpleSelectors" /> class.
		/// </summary>
		/// <param name="p_HtmlCleaner">The HTMLCleaner to use to cleanup html with unmatched tags.</param>
		internal HtmlCleanerWithSimpleSelectors(IHtmlCleaner p_HtmlCleaner)
		{
			Precondition.NotNull(p_HtmlCleaner, () => p_HtmlCleaner);

			m_HtmlCleaner = p_HtmlCleaner;
		}

		/// <summary>
		/// Cleans the HTML content of all elements that match the simple selectors list provided.
		/// </summary>
		/// <param name="p_HtmlContent">The HTML content.</param>
		/// <param name="p_SimpleSelectors">The simple selectors to use.</param>
		/// <returns>The cleaned up content of the HTML.</returns>
		/// <remarks>Symbols handled for selectors : The dot symbol, the hash symbol, CSS Tag names.</remarks>
		public string CleanHtmlContentWithSimpleSelectors(string p_HtmlContent, List<string> p_SimpleSelectors)
		{
			Precondition.NotEmpty(p_HtmlContent, () => p_HtmlContent);
			Precondition.NotEmpty(p_SimpleSelectors, () => p_SimpleSelectors);

			// The markup is sanitized first because XDocument.Parse accepts only well-formed XML.
			// Ampersands and server tags are passed to the cleaner as special tokens, since a raw
			// ampersand or "<%" would make the parse throw.
			XDocument fancyDocument = XDocument.Parse(m_HtmlCleaner.SanitizeHtml(p_HtmlContent, new[] { "&", "<%", "%>" }));

			foreach (string selector in p_SimpleSelectors)
			{
				RemoveNodes(fancyDocument, selector);
			}

			// DisableFormatting keeps the output free of added indentation, so the text content of
			// the remaining elements is not changed by whitespace.
			return fancyDocument.ToString(SaveOptions.DisableFormatting);
		}

		/// <summary>
		/// Remove the nodes that matches the simple selector from the xml document.
		/// </summary>
		/// <param name="p_DocumentNode">The xml document.</param>
		/// <param name="p_SimpleSelector">The CSS simple selector.</param>
		private void RemoveNodes(XDocument p_DocumentNode, string p_SimpleSelector)
		{
			foreach (XElement elementToBeRemoved in QuerySelectorAll(p_DocumentNode, p_SimpleSelector))
			{
				elementToBeRemoved.Remove();
			}
		}

		/// <summary>
		/// Query selector all.
		/// </summary>
		/// <param name="p_DocumentNode">The document node.</param>
		/// <param name="p_SimpleSelector">The simple selector.</param>
		private IEnumerable<XElement> QuerySelectorAll(XDocument p_DocumentNode, string p_SimpleSelector)
		{
			Precondition.NotEmpty(p_SimpleSelector, () => p_SimpleSelector);
			Precondition.NotNull(p_DocumentNode, () => p_DocumentNode);

			if (string.IsNullOrWhiteSpace(p_SimpleSelector))
			{
				return Enumerable.Empty<XElement>();
			}

			// A selector such as "div .nav a" is treated as a descendant chain. Each
			// space-separated part narrows the search to the descendants of the elements the
			// previous part matched.
			string[] selectors = p_SimpleSelector.Trim().Split(s_Separator, StringSplitOptions.RemoveEmptyEntries);
			// If the selector has no parts after splitting, the loop never runs and every
			// descendant is returned. In practice this cannot happen, because whitespace-only
			// selectors are rejected earlier.
			var matchingElements = p_DocumentNode.Descendants().ToList();
			var descendants = p_DocumentNode.Descendants().ToList();

			var previousDescendants = new List<XElement>();
			var nextDescendants = new List<XElement>();

			foreach (string selector in selectors)
			{
				foreach (XElement item in descendants)
				{
					if (IsMatchingSelector(selector, item))
					{
						previousDescendants.Add(item);

						// The descendants of each match become the candidates for the next part.
						// Nested matches add the same elements more than once, so the list is
						// deduplicated below.
						nextDescendants.AddRange(item.Descendants());
					}
				}

				// After the last part, this holds only the elements that matched it. If any part
				// matches nothing, the result is empty.
				matchingElements = new List<XElement>(previousDescendants);
				descendants = new List<XElement>(nextDescendants.Distinct());

				previousDescendants.Clear();
				nextDescendants.Clear();
			}

			return matchingElements;
		}

		/// <summary>
		/// Determines if a node corresponds to the simple selector.
		/// </summary>
		/// <param name="p_Selector">The simple selector.</param>
		/// <param name="p_Node">The node.</param>
		private bool IsMatchingSelector(string p_Selector, XElement p_Node)
		{
			// The selector cannot be empty here, because splitting with RemoveEmptyEntries drops
			// empty parts, so reading index 0 will not throw.
			char specificSelector = p_Selector[0];

			switch (specificSelector)
			{
				case '#': return IsMatchingIdSelector(p_Selector, p_Node);
				case '.': return IsMatchingClassSelector(p_Selector, p_Node);
				default: return IsMatchingTagNameSelector(p_Selector, p_Node);
			}
		}

		/// <summary>
		/// Determines if a node corresponds to the tag name selector.
		/// </summary>
		/// <param name="p_Selector">The tag name selector.</param>
		/// <param name="p_Node">The node.</param>
		private bool IsMatchingTagNameSelector(string p_Selector, XElement p_Node)
		{
			// Tag names are compared ignoring case, so "DIV" matches a div element.
			return p_Node.Name.LocalName.EqualsIgnoreCase(p_Selector);
		}

		/// <summary>
		/// Determines if a node corresponds to the id selector.
		/// </summary>
		/// <param name="p_Selector">The id selector.</param>
		/// <param name="p_Node">The node.</param>
		private bool IsMatchingIdSelector(string p_Selector, XElement p_Node)
		{
			string id = GetId(p_Node);
			// Id matching is ordinal and case-sensitive, unlike tag and class matching. For
			// example, "#Main" does not match id="main".
			return id != null && id.Equals(RemoveFirstCharacter(p_Selector));
		}

		/// <summary>
		/// Determines if a node corresponds to the class selector.
		/// </summary>
		/// <param name="p_Selector">The class selector.</param>
		/// <param name="p_Node">The node.</param>
		private bool IsMatchingClassSelector(string p_Selector, XElement p_Node)
		{
			// Both the class list and the selector are lowercased with the invariant culture, so
			// ".Nav" matches class="nav menu".
			return GetClasses(p_Node).Contains(RemoveFirstCharacter(p_Selector).ToLower(CultureInfo.InvariantCulture));
		}

		/// <summary>
		/// Gets the classes for a node.
		/// </summary>
		/// <param name="p_Node">The node.</param>
		private IList<string> GetClasses(XElement p_Node)
		{
			XAttribute classesAttribute = p_Node.Attribute("class");
			if (classesAttribute == null)
			{
				// An element without a class attribute has no classes, so no class selector can
				// match it.
				return new string[] { };
			}

			return classesAttribute.Value.ToLower(CultureInfo.InvariantCulture)
				.Split(s_Separator, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// Gets the id for a node.
		/// </summary>
		/// <param name="p_Node">The node.</param>
		private string GetId(XElement p_Node)
		{
			XAttribute id = p_Node.Attribute("id");
			return id?.Value;
		}

		/// <summary>
		/// Removes the first character from a string.
		/// </summary>
		/// <param name="p_Selector">The p_ selector.</param>
		private static string RemoveFirstCharacter(string p_Selector)
		{
			return p_Selector.Substring(1);
		}
	}
}
