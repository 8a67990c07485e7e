using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.UI.Core.Strings;

namespace Aldevel.UI.Components.ExperienceEditor.Commands.EditDatasource
{
  /// <summary>
  /// The default implementation of <see cref="IDialogUrlResolver"/>.
  /// </summary>
  public class DialogUrlResolver : IDialogUrlResolver
  {
    internal const string STANDARD_SECTIONS_ITEM_PATH = "/sitecore/Templates/System/Templates/Sections";
    /// <summary>
    /// The logger is static and created once per type. It is used only when the section lookup
    /// fails.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    private readonly ILocalizedStringFetcher m_LocalizedStringFetcher;
    private readonly IRenderingParametersOptionsFactory m_RenderingParametersOptionsFactory;
    private readonly IFieldDescriptorFactory m_FieldDescriptorFactory;

    /// <summary>
    /// Initializes a new instance of the <see cref="DialogUrlResolver"/> class.
    /// </summary>
    /// <param name="p_LocalizedStringFetcher">The localized string fetcher.</param>
    /// <param name="p_RenderingParametersOptionsFactory">The rendering parameters options factory.</param>
    /// <param name="p_FieldDescriptorFactory">The field descriptor factory.</param>
    public DialogUrlResolver(ILocalizedStringFetcher p_LocalizedStringFetcher, IRenderingParametersOptionsFactory p_RenderingParametersOptionsFactory, IFieldDescriptorFactory p_FieldDescriptorFactory)
    {
      Precondition.NotNull(p_LocalizedStringFetcher, () => p_LocalizedStringFetcher);
      Precondition.NotNull(p_RenderingParametersOptionsFactory, () => p_RenderingParametersOptionsFactory);
      Precondition.NotNull(p_FieldDescriptorFactory, () => p_FieldDescriptorFactory);

      m_LocalizedStringFetcher = p_LocalizedStringFetcher;
      m_RenderingParametersOptionsFactory = p_RenderingParametersOptionsFactory;
      m_FieldDescriptorFactory = p_FieldDescriptorFactory;
    }

    /// <summary>
    /// Gets the edit data source dialog URL.
    /// </summary>
    /// <param name="p_DataSource">The p data source.</param>
    /// <param name="p_Title">The p_title.</param>
    /// <param name="p_HandleName">Name of the p_handle.</param>
    /// <returns>System.String.</returns>
    public string GetEditDataSourceDialogUrl(IItem p_DataSource, string p_Title, string p_HandleName)
    {
      Precondition.NotNull(p_DataSource, () => p_DataSource);
      Precondition.NotEmpty(p_Title, () => p_Title);
      Precondition.NotEmpty(p_HandleName, () => p_HandleName);

      IEnumerable<IFieldDescriptor> fieldDescriptors = GetFieldDescriptorsForDatasource(p_DataSource);
      IRenderingParametersFieldEditorOptions fieldEditorOptions = m_RenderingParametersOptionsFactory.GetFieldEditorOptions(fieldDescriptors);
      // Keeps the template sections in the field editor instead of flattening all fields into one
      // list.
      fieldEditorOptions.PreserveSections = true;
      fieldEditorOptions.DialogTitle = p_Title;
      fieldEditorOptions.HandleName = p_HandleName;
      // Produces, for example, "This content item is shared. Item path:
      // /sitecore/content/Shared/Box", using the localized prefix.
      fieldEditorOptions.Parameters["warningtext"] = string.Format("{0} {1}", m_LocalizedStringFetcher["This content item is shared. Item path:"], p_DataSource.Paths.ContentPath);

      return fieldEditorOptions.ToUrlString();
    }

    /// <summary>
    /// Gets the missing data source dialog URL.
    /// </summary>
    /// <returns>System.String.</returns>
    public string GetMissingDataSourceDialogUrl()
    {
      IRenderingParametersFieldEditorOptions fieldEditorOptions = m_RenderingParametersOptionsFactory.GetFieldEditorOptions(new List<IFieldDescriptor>());
      // This warning is not localized, unlike the shared item text in the edit dialog.
      fieldEditorOptions.Parameters["warningtext"] = "You must define a Data Source for this item.";
      fieldEditorOptions.PreserveSections = true;

      return fieldEditorOptions.ToUrlString();
    }

    /// <summary>
    /// Gets the field descriptors for datasource.
    /// </summary>
    /// <param name="p_DataSource">The p data source.</param>
    /// <returns>IEnumerable{IFieldDescriptor}.</returns>
    private IEnumerable<IFieldDescriptor> GetFieldDescriptorsForDatasource(IItem p_DataSource)
    {
      IList<string> sectionsToExclude = GetSectionsToExclude(p_DataSource.Database);

      // Fields named with "__" are standard fields and are always hidden. Standard sections are
      // dropped by display name.
      return p_DataSource.Template.Fields
        .Where(field => !field.Name.StartsWith("__"))
        .Where(field => !sectionsToExclude.Contains(field.Section.DisplayName))
        .Where(field => ItemFieldExists(p_DataSource, field.DisplayName))
        .OrderBy(field => field.Section.SortOrder)
        .GroupBy(field => field.Section.DisplayName, field => field)
        .SelectMany(fields => fields.OrderBy(field => field.SortOrder))
        .Select(field => m_FieldDescriptorFactory.GetFieldDescriptor(p_DataSource, field.DisplayName));
    }

    /// <summary>
    /// Gets all the name of the sections to exclude from the edit datasource field chooser.
    /// </summary>
    /// <returns>List of section names. An empty list is returned if the fetch of standard sections item path fails.</returns>
    private IList<string> GetSectionsToExclude(IDatabaseWrapper p_Database)
    {
      IList<string> displayNames = new List<string>();
      // Any failure, such as a missing sections item, returns an empty list, so no section is
      // excluded and only the "__" filter still applies.
      try
      {
        displayNames = p_Database.GetItem(STANDARD_SECTIONS_ITEM_PATH)
          .GetChildren(Sitecore.Collections.ChildListOptions.AllowReuse)
          .Select(item => item.DisplayName)
          .ToList();
      }
      catch (Exception e)
      {
        s_Logger.Error(string.Format("Could not fetch the standard sections item path {0}. All sections will be shown.", STANDARD_SECTIONS_ITEM_PATH), e);
      }

      return displayNames;
    }

    /// <summary>
    /// Checks if the item fields exist.
    /// </summary>
    /// <param name="p_Item">The item.</param>
    /// <param name="p_FieldName">Name of the field.</param>
    /// <returns>Whether the field exists on the item.</returns>
    private bool ItemFieldExists(IItem p_Item, string p_FieldName)
    {
      // Template fields the item cannot resolve are skipped, so the factory is only called for
      // existing fields.
      return p_Item.GetField(p_FieldName) != null;
    }
  }
}
