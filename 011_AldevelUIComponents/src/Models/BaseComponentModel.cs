/*
 * Abstract base for rendering component models that collects validators and runs them against one
 * shared error report. Derived models register validator factories through AddOnValidationHandler,
 * and Initialize supplies rendering ids before calling the derived hook. ValidateModel drains the
 * pending validators into ErrorReport, and HasErrors, HasWarnings and IsConfigured all read from
 * that same report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Renderings;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core.Strings;
using System.Reflection;
using Aldevel.UI.Components.Dependencies;
using Sitecore.Mvc.Presentation;

namespace Aldevel.UI.Components.Models
{
  public abstract class BaseComponentModel : IBaseComponentModel
  {
    /// <summary>
    /// Validators sit in a stack, so each call to ValidateModel runs the most recently added one
    /// first. Lazy delays creating each validator until it is popped.
    /// </summary>
    private readonly Stack<Lazy<IComponentModelValidator>> m_Validators;
    private readonly IRenderingContextFactory m_RenderingContextFactory;
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    public abstract string Id { get; protected set; }
    public abstract void OnRenderingContextInitialization(IRenderingContext p_RenderingContext);

    protected ILocalizedStringFetcher Labels { get; set; }
    protected IErrorReport ErrorReport { get; private set; }

    public virtual string CssClass
    {
      get { return ""; }
    }

    /// <summary>
    /// Each of these three getters calls ValidateModel, but only the first call runs the pending
    /// validators. Later calls just reread the accumulated report.
    /// </summary>
    public bool HasErrors
    {
      get { return ValidateModel().HasErrors; }
    }

    public bool HasWarnings
    {
      get { return ValidateModel().HasWarnings; }
    }

    public bool IsConfigured
    {
      get { return ValidateModel().IsValid; }
    }

    public string ItemId { get; private set; }

    public string PlaceholderId { get; private set; }

    public bool HasDataSource { get; private set; }

    /// <summary>
    /// Obtains the rendering context factory and the label fetcher from the static service fetcher.
    /// </summary>
    protected BaseComponentModel()
      : this(StaticComponentsServiceFetcher.GetService<IRenderingContextFactory>(), StaticComponentsServiceFetcher.GetService<ILocalizedStringFetcher>())
    {
    }

    protected BaseComponentModel(IRenderingContextFactory p_RenderingContextFactory, ILocalizedStringFetcher p_LocalizedStringFetcher)
    {
      Precondition.NotNull(() => p_RenderingContextFactory);
      Precondition.NotNull(() => p_LocalizedStringFetcher);

      m_RenderingContextFactory = p_RenderingContextFactory;
      Labels = p_LocalizedStringFetcher;
      ErrorReport = new ErrorReport();
      m_Validators = new Stack<Lazy<IComponentModelValidator>>();
    }
    
    public void Initialize(Rendering p_Rendering)
    {
      Precondition.NotNull(() => p_Rendering);

      Initialize(new RenderingWrapper(p_Rendering));
    }

    /// <summary>
    /// ItemId, PlaceholderId and HasDataSource are all set before OnRenderingContextInitialization
    /// runs, so derived models can read them inside that hook.
    /// </summary>
    public void Initialize(IRenderingWithUniqueId p_Rendering)
    {
      IRenderingContext renderingContext = m_RenderingContextFactory.CreateRenderingContext(p_Rendering);

      PlaceholderId = p_Rendering.RenderingItemUniqueId;
      ItemId = renderingContext.Id;
      HasDataSource = renderingContext.HasDataSource;

      OnRenderingContextInitialization(renderingContext);
    }

    /// <summary>
    /// Popping removes each validator, so it adds to the report once. Handlers added after a
    /// validation run on the next call and append to the same report. The outer catch handles
    /// anything that escapes the per-validator handler, adding a localized error.
    /// </summary>
    public IErrorReport ValidateModel()
    {
      try
      {
        while (m_Validators.Any())
        {
          TryAddLazyValidator(m_Validators.Pop(), ErrorReport);
        }
      }
      catch (Exception ex)
      {
        s_Logger.Error("An unhandled exception occurred while validating the model.", ex);
        ErrorReport.AddError(Labels["Unable to validate the component"]);
      }

      return ErrorReport;
    }

    /// <summary>
    /// The exception is caught here for each validator separately, so one failing validator adds an
    /// error message but the remaining validators still run.
    /// </summary>
    private void TryAddLazyValidator(Lazy<IComponentModelValidator> p_LazyValidator, IErrorReport p_ErrorReport)
    {
      try
      {
        p_LazyValidator.Value.AddToReport(p_ErrorReport);
      }
      catch (Exception ex)
      {
        string message = string.Format("Error when executing the validator of type \"{0}\": {1}.", p_LazyValidator.GetType().FullName, ex.Message);
        s_Logger.Error(message);
        p_ErrorReport.AddError(message);
      }
    }

    /// <summary>
    /// The factory is wrapped but not invoked here, so the validator is built only when
    /// ValidateModel pops it.
    /// </summary>
    protected void AddOnValidationHandler(Func<IComponentModelValidator> p_Validator)
    {
      m_Validators.Push(new Lazy<IComponentModelValidator>(p_Validator));
    }
  }
}
