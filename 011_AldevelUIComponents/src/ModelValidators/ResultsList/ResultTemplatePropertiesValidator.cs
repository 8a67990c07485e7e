/*
 * Reports an error when a result template names a source file that cannot be found. The source
 * name is mapped to a physical path through the file utility, and the file info factory then
 * checks whether that path exists. No localized fetcher is used, so the message is always the
 * English constant with the source name inserted.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Files;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Components.ModelProperties.ResultsList;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Strings;

namespace Aldevel.UI.Components.ModelValidators.ResultsList
{
  public class ResultTemplatePropertiesValidator : IComponentModelValidator
  {
    private readonly IResultTemplateProperties m_Properties;
    private readonly IFileUtil m_FileUtil;
    private readonly IFileInfoFactory m_FileInfoFactory;

    internal const string FILE_DOES_NOT_EXIST_ERROR_MESSAGE = "The \"{0}\" template does not exist. You must specify a file template name that matches a .cshtml file in your templates folder.";

    /// <summary>
    /// Pulls the file utility and file info factory from the static service fetcher. The internal
    /// constructor lets callers supply their own instances instead.
    /// </summary>
    public ResultTemplatePropertiesValidator(IResultTemplateProperties p_Properties)
      : this(p_Properties, StaticComponentsServiceFetcher.GetService<IFileUtil>(), StaticComponentsServiceFetcher.GetService<IFileInfoFactory>())
    {
    }

    internal ResultTemplatePropertiesValidator(IResultTemplateProperties p_Properties, IFileUtil p_FileUtil, IFileInfoFactory p_FileInfoFactory)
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

      // A null, empty or whitespace source is not an error here and skips the file lookup
      // entirely. Only a named but missing template is reported.
      if ((!string.IsNullOrWhiteSpace(m_Properties.Source)) && FileDoesNotExist(m_Properties.Source))
      {
        p_ErrorReport.AddError(string.Format(FILE_DOES_NOT_EXIST_ERROR_MESSAGE, m_Properties.Source));
      }
    }

    /// <summary>
    /// MapPath turns the configured name into a physical path before the existence test. Existence
    /// is checked on every call to AddToReport, not once at construction.
    /// </summary>
    private bool FileDoesNotExist(string p_FileName)
    {
      string mappedPath = m_FileUtil.MapPath(p_FileName);
      return !m_FileInfoFactory.GetFileInfo(mappedPath).Exists;
    }
  }
}
