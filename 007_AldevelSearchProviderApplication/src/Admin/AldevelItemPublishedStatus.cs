using System;

using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Applications.Admin
{
  /// <summary>
  /// This class contains a Aldevel item path and its published status across databases.
  /// </summary>
  public class AldevelItemPublishedStatus {
    /// <summary>
    /// Maps each tri-state flag to a CSS class: null gives status-undefined, false gives
    /// status-failure and true gives status-success.
    /// </summary>
    private const string UNDEFINED_STYLE_CLASS = "status-undefined";
    private const string FAILURE_STYLE_CLASS = "status-failure";
    private const string SUCCESS_STYLE_CLASS = "status-success";

    private readonly AldevelDatabaseItem m_AldevelItem;

    /// <summary>
    /// Gets the style of the content database indicator.
    /// </summary>
    public string ContentDatabaseStyleClass {
      get {
        // The null check must come first, because reading Value on an empty nullable throws
        // InvalidOperationException.
        if (!IsPublishedInContentDatabase.HasValue) {
          return UNDEFINED_STYLE_CLASS;
        } else if (!IsPublishedInContentDatabase.Value) {
          return FAILURE_STYLE_CLASS;
        } else {
          return SUCCESS_STYLE_CLASS;
        }
      }
    }

    /// <summary>
    /// Gets the style of the database indicator.
    /// </summary>
    public string DatabaseStyleClass {
      get {
        if (!IsPublishedInDatabase.HasValue) {
          return UNDEFINED_STYLE_CLASS;
        } else if (!IsPublishedInDatabase.Value) {
          return FAILURE_STYLE_CLASS;
        } else {
          return SUCCESS_STYLE_CLASS;
        }
      }
    }

    /// <summary>
    /// Gets the item id.
    /// </summary>
    public string Id {
      get {
        return m_AldevelItem.Id;
      }
    }

    /// <summary>
    /// Determines whether the Aldevel item is published in the content database.
    /// Can be undefined.
    /// </summary>
    public bool? IsPublishedInContentDatabase {
      // Stays null until a caller sets it, and null renders as status-undefined.
      get;
      set;
    }

    /// <summary>
    /// Determines whether the Aldevel item is published in the database.
    /// Can be undefined.
    /// </summary>
    public bool? IsPublishedInDatabase {
      get;
      set;
    }

    /// <summary>
    /// Gets the path of the item in Sitecore.
    /// </summary>
    public string Path {
      get {
        return m_AldevelItem.Path;
      }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public AldevelItemPublishedStatus(AldevelDatabaseItem p_AldevelItem) {
      Precondition.NotNull(p_AldevelItem, () => p_AldevelItem);

      m_AldevelItem = p_AldevelItem;
    }

    /// <summary>
    /// Determines whether a specified object is the same as the current object.
    /// </summary>
    /// <param name="p_Other">The object to check.</param>
    /// <returns>True if the objects are identical; otherwise, false.</returns>
    protected bool Equals(AldevelItemPublishedStatus p_Other) {
      // Expects p_Other to be non-null; the public Equals checks this before calling. The wrapped
      // item is compared through its own Equals, then the attributes are compared.
      return (Equals(m_AldevelItem, p_Other.m_AldevelItem) && AreAttributesEqual(p_Other));
    }

    /// <summary>
    /// Determines whether a specified object is the same as the current object.
    /// <param name="obj">The object to check.</param>
    /// <returns>true if the objects are identical; otherwise, false.</returns>
    /// </summary>
    public override bool Equals(object obj) {
      if (obj == null) {
        return false;
      } else if (ReferenceEquals(this, obj)) {
        return true;
      } else if (obj.GetType() != GetType()) {
        return false;
      } else {
        return Equals((AldevelItemPublishedStatus)obj);
      }
    }

    /// <summary>
    /// Determines whether the attribute values are the same between the two instances.
    /// </summary>
    /// <param name="p_Other">The instance to compare against.</param>
    /// <returns>True if they are the same; otherwise, false.</returns>
    private bool AreAttributesEqual(AldevelItemPublishedStatus p_Other) {
      // Uses culture-invariant string comparison. The nullable flags compare so that null equals
      // null, but null does not equal false.
      return (Id.Equals(p_Other.Id, StringComparison.InvariantCulture) &&
        Path.Equals(p_Other.Path, StringComparison.InvariantCulture) &&
        IsPublishedInContentDatabase.Equals(p_Other.IsPublishedInContentDatabase) &&
        IsPublishedInDatabase.Equals(p_Other.IsPublishedInDatabase));
    }

    /// <summary>
    /// Computes a hash code for the current object.
    /// </summary>
    /// <returns>A hash code value.</returns>
    public override int GetHashCode() {
      unchecked {
        // Combines the item and both flags, all of which Equals also compares, so equal instances
        // hash alike. unchecked lets the multiply by 397 wrap on overflow, and a null flag hashes
        // as 0.
        var value = (m_AldevelItem != null ? m_AldevelItem.GetHashCode() : 0);
        value = (value*397) ^ IsPublishedInContentDatabase.GetHashCode();
        value = (value*397) ^ IsPublishedInDatabase.GetHashCode();
        return value;
      }
    }

    /// <summary>
    /// Converts the current object to a string representation.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.</returns>
    public override string ToString() {
      // A null flag prints as empty, e.g. "(id:{...}, path:/sitecore/templates/Aldevel Hive,
      // published:True, publishedincontent:)".
      return String.Format("(id:{0}, path:{1}, published:{2}, publishedincontent:{3})", Id, Path, IsPublishedInDatabase, IsPublishedInContentDatabase);
    }


  }
}
