/*
 * Holds the fixed set of item ID and path pairs that the admin tools treat as mandatory, and hands
 * them out unchanged through GetMandatoryItems. The parameterless constructor builds a hard-coded
 * list of 23 entries, while the second constructor accepts any caller-supplied list, which lets
 * tests substitute their own set. The list is kept by reference rather than copied, so changes
 * made to a passed-in list show through GetMandatoryItems. Because GetMandatoryItems is virtual, a
 * subclass can supply a different set without touching the stored list.
 */
using System.Collections.Generic;

using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Applications.Admin
{
  /// <summary>
  /// This class contains a list of all the mandatory Aldevel items in Sitecore.
  /// </summary>
  public class AldevelMandatoryItems {

    /// <summary>
    /// Backing list returned as-is by GetMandatoryItems; it is either filled by the default
    /// constructor or taken from the caller.
    /// </summary>
    private readonly IList<AldevelDatabaseItem> m_AldevelItems;

    /// <summary>
    /// Constructor
    /// </summary>
    public AldevelMandatoryItems() {
      // Each entry pairs an item ID with its expected path. GetMandatoryItems returns them in this
      // order, and parent paths come before their children, e.g. Page Events/Aldevel before Page
      // Events/Aldevel/Errors.
      m_AldevelItems = new List<AldevelDatabaseItem>();
      // Entries are in alphabetical path order across the Sitecore tree: layout items first, then
      // media library, then system, then templates.
      m_AldevelItems.Add(new AldevelDatabaseItem("{1556D5B1-7749-4480-A17D-F9BE27591167}", "/sitecore/layout/Layouts/Aldevel Hive"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{41234A99-803F-4898-B3D2-1ACEF5CA9A55}", "/sitecore/layout/Models/Aldevel Hive"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{F3F01516-F163-478B-8721-8EB92487FDEE}", "/sitecore/layout/Placeholder Settings/Aldevel Hive"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{107D0B8D-B6B7-41C0-BB70-3ADCBAAC7999}", "/sitecore/layout/Renderings/Aldevel Hive"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{16614DD2-BD65-4779-BE7A-331AAE99092F}", "/sitecore/media library/Aldevel Hive"));
      // Two separate dictionary roots are listed, one named Aldevel and one named Aldevel Hive;
      // neither is a child of the other.
      m_AldevelItems.Add(new AldevelDatabaseItem("{ADB6A28A-100F-4E9E-8594-2A4BE2976332}", "/sitecore/system/Dictionary/Aldevel"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{E3E003B6-C6C8-46CF-A372-B40AAECFD820}", "/sitecore/system/Dictionary/Aldevel Hive"));
      // The Page Events/Aldevel folder is followed by its seven child items, Document Views
      // through Sort.
      m_AldevelItems.Add(new AldevelDatabaseItem("{EF7020E5-81A7-497A-B8E1-4A47FB114488}", "/sitecore/system/Settings/Analytics/Page Events/Aldevel"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{B8660727-C114-4B19-85EC-5CB8BA7EF6DD}", "/sitecore/system/Settings/Analytics/Page Events/Aldevel/Document Views"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{E04F48F9-FA5D-4D00-8735-4C760C163CC0}", "/sitecore/system/Settings/Analytics/Page Events/Aldevel/Errors"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{69D119F7-AB6D-4E1E-9296-97480E211483}", "/sitecore/system/Settings/Analytics/Page Events/Aldevel/Facets"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{41AEF14B-74C2-441E-867A-01977FF4BC1B}", "/sitecore/system/Settings/Analytics/Page Events/Aldevel/Interface"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{0BD04DF6-8E63-4E8A-B16B-46E7780EDDB1}", "/sitecore/system/Settings/Analytics/Page Events/Aldevel/Misc"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{3B7748AB-80A2-4406-8C0D-16BA9B6283B7}", "/sitecore/system/Settings/Analytics/Page Events/Aldevel/Query"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{EEA32F59-729D-4D08-95F2-801B59843240}", "/sitecore/system/Settings/Analytics/Page Events/Aldevel/Sort"));
      // The Indexing and Search/Aldevel folder is followed by its six child items, Available Sorts
      // through Sorting Directions.
      m_AldevelItems.Add(new AldevelDatabaseItem("{425DF7CC-DB10-479D-935F-CC241B081F23}", "/sitecore/system/Settings/Indexing and Search/Aldevel"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{FCF30F68-7658-4C36-A2CE-B4B87A5E062D}", "/sitecore/system/Settings/Indexing and Search/Aldevel/Available Sorts"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{082A3C08-2107-4633-897C-641BBB508468}", "/sitecore/system/Settings/Indexing and Search/Aldevel/Computed Field Operations"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{7C155042-DC65-43B8-9F2D-D72B0DA822B0}", "/sitecore/system/Settings/Indexing and Search/Aldevel/Facet Accuracy"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{F5C0DED6-45C2-411F-AE95-86D0B8A7C047}", "/sitecore/system/Settings/Indexing and Search/Aldevel/Pager Locations"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{7D161834-FB7A-4B02-9E65-08C2F76E1FD8}", "/sitecore/system/Settings/Indexing and Search/Aldevel/Sort Types"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{C58C5357-52C2-4ECF-BA48-65EECA949041}", "/sitecore/system/Settings/Indexing and Search/Aldevel/Sorting Directions"));
      m_AldevelItems.Add(new AldevelDatabaseItem("{C009CBE4-969E-4F7B-9901-EE72C8E17138}", "/sitecore/templates/Aldevel Hive"));
    }

    /// <summary>
    /// Constructor used mostly for tests.
    /// </summary>
    public AldevelMandatoryItems(IList<AldevelDatabaseItem> p_AldevelItems) {
      // A null list is rejected up front, but an empty list is accepted and makes
      // GetMandatoryItems return an empty sequence.
      Precondition.NotNull(p_AldevelItems, () => p_AldevelItems);

      // Stored by reference, so items the caller adds to this list later also appear in
      // GetMandatoryItems.
      m_AldevelItems = p_AldevelItems;
    }

    /// <summary>
    /// Gets all the mandatory items as a collection of <see cref="AldevelDatabaseItem"/>.
    /// </summary>
    public virtual IEnumerable<AldevelDatabaseItem> GetMandatoryItems() {
      // Returns the stored list itself, in insertion order, typed only as a sequence.
      return m_AldevelItems;
    }
  }
}
