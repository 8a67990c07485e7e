/*
 * Validates the search box initialization file name in two stages. A blank name gets one error and
 * stops there. A non-blank name is mapped to a physical path, and an error is added if no file
 * exists at that path. At most one error is ever added per call, and both messages are fixed
 * English constants.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Files;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Components.ModelProperties.SearchBoxes;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Strings;

namespace Aldevel.UI.Components.ModelValidators.SearchBoxes
{
  public class SearchBoxPropertiesValidator : IComponentModelValidator
  {
    private readonly ISearchBoxProperties m_Properties;
    private readonly IFileUtil m_FileUtil;
    private readonly IFileInfoFactory m_FileInfoFactory;

    internal const string FILE_DOES_NOT_EXIST_ERROR_MESSAGE = @"The ""{0}"" file does not exist. You must specify a file name that matches a .cshtml file in your search box init folder.";
    internal const string INIT_FILE_EMPTY_ERROR_MESSAGE = @"The initilization field is empty. You must specifiy an initilization file.";
    
    /// <summary>
    /// Resolves the file utility and file info factory through the static service fetcher. The
    /// internal constructor accepts them directly.
    /// </summary>
    public SearchBoxPropertiesValidator(ISearchBoxProperties p_Properties)
      : this(p_Properties, StaticComponentsServiceFetcher.GetService<IFileUtil>(), StaticComponentsServiceFetcher.GetService<IFileInfoFactory>())
    {
    }

    internal SearchBoxPropertiesValidator(ISearchBoxProperties p_Properties, IFileUtil p_FileUtil, IFileInfoFactory p_FileInfoFactory)
    {
      Precondition.NotNull(() => p_Properties);
      Precondition.NotNull(() => p_FileUtil);
      Precondition.NotNull(() => p_FileInfoFactory);

      m_Properties = p_Properties;
      m_FileUtil = p_FileUtil;
      m_FileInfoFactory = p_FileInfoFactory;
    }
    
    public void AddToReport(IErrorReport p_ErrorReport)
    {
      Precondition.NotNull(() => p_ErrorReport);

      // IsNullOrWhiteSpace means a name of only spaces counts as empty here, unlike the field-name
      // checks elsewhere.
      if (string.IsNullOrWhiteSpace(m_Properties.InitializationFileName))
      {
        p_ErrorReport.AddError(INIT_FILE_EMPTY_ERROR_MESSAGE);
        // The early return skips the existence check, so a blank name never reaches MapPath and
        // never produces a second error.
        return;
      }

      if (FileDoesNotExist(m_Properties.InitializationFileName))
      {
        p_ErrorReport.AddError(string.Format(FILE_DOES_NOT_EXIST_ERROR_MESSAGE, m_Properties.InitializationFileName));
      }
    }
    
    /// <summary>
    /// The name is mapped through the file utility first, then the existence flag of the resulting
    /// file info is negated.
    /// </summary>
    private bool FileDoesNotExist(string p_FileName)
    {
      string mappedPath = m_FileUtil.MapPath(p_FileName);
      return !m_FileInfoFactory.GetFileInfo(mappedPath).Exists;
    }
  }
}
