/*
 * Checks the search interface's initialization file name. An empty or whitespace name yields one
 * error; otherwise the name is mapped to a path through the file utility, and an error is added if
 * the file info factory reports no file there. The public constructor fetches both file services
 * from the static service fetcher, while the internal one takes them directly.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Files;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Components.ModelProperties.SearchInterfaces;

namespace Aldevel.UI.Components.ModelValidators.SearchInterfaces {
  public class SearchInterfacePropertiesValidator : IComponentModelValidator {
    private readonly ISearchInterfaceProperties m_Properties;
    private readonly IFileUtil m_FileUtil;
    private readonly IFileInfoFactory m_FileInfoFactory;
    /// <summary>
    /// {0} is filled with the configured file name as given, not with the mapped path.
    /// </summary>
    internal const string FILE_DOES_NOT_EXIST_ERROR_MESSAGE = "The \"{0}\" file does not exist. You must specify a file name that matches a .cshtml file in your init folder.";
    internal const string INIT_FILE_EMPTY_ERROR_MESSAGE = "The initilization field is empty. You must specifiy an initilization file.";

    public SearchInterfacePropertiesValidator(ISearchInterfaceProperties p_Properties) 
      : this(p_Properties, StaticComponentsServiceFetcher.GetService<IFileUtil>(), StaticComponentsServiceFetcher.GetService<IFileInfoFactory>()) { }

    internal SearchInterfacePropertiesValidator(ISearchInterfaceProperties p_Properties, IFileUtil p_FileUtil, IFileInfoFactory p_FileInfoFactory) {
      Precondition.NotNull(() => p_Properties);
      Precondition.NotNull(() => p_FileUtil);
      Precondition.NotNull(() => p_FileInfoFactory);
      m_Properties = p_Properties;
      m_FileUtil = p_FileUtil;
      m_FileInfoFactory = p_FileInfoFactory;
    }

    public void AddToReport(IErrorReport p_ErrorReport) {
      Precondition.NotNull(() => p_ErrorReport);
      if (string.IsNullOrWhiteSpace(m_Properties.InitializationFileName)) {
        p_ErrorReport.AddError(INIT_FILE_EMPTY_ERROR_MESSAGE);
        // Stopping here means an empty name is never passed to MapPath.
        return;
      }
      if (FileDoesNotExist(m_Properties.InitializationFileName)) {
        p_ErrorReport.AddError(String.Format(FILE_DOES_NOT_EXIST_ERROR_MESSAGE, m_Properties.InitializationFileName));
      }      
    }

    private bool FileDoesNotExist(string p_FileName) {
      // The name is mapped first, so Exists checks the mapped path rather than the raw name.
      string path = m_FileUtil.MapPath(p_FileName);
      return !m_FileInfoFactory.GetFileInfo(path).Exists;
    }

  }
}
