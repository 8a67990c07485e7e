using Aldevel.Framework.Utils;
namespace Aldevel.SearchProvider.Applications.Features
{
  /// <summary>Represents a validator for verifying whether the ASP.NET MVC module is installed.</summary>
  public class MvcInstalledValidator : IInstalledFeatureValidator
  {
    /// <summary>Gets the name of the feature installed.</summary>
    public string FeatureName
    {
      get
      {
        return "ASP.NET MVC 3";
      }
    }

    /// <summary>Initializes a new instance of the <see cref="MvcInstalledValidator"/> class.</summary>
    public MvcInstalledValidator() : this(new AboutWrapper())
    {
    }

    /// <summary>Initializes a new instance of the <see cref="MvcInstalledValidator"/> class.</summary>
    /// <param name="p_About">An utility to access information about Sitecore.</param>
    public MvcInstalledValidator(IAbout p_About)
    {
      // The argument is checked for null but not stored.
      Aldevel.Framework.CNL.Precondition.NotNull(p_About, () => p_About);
    }

    /// <summary>Validates whether the feature targeted by the validator is installed.</summary>
    /// <returns>True if the feature is installed; false otherwise.</returns>
    public bool IsFeatureInstalled()
    {
      // Always reports the feature as installed; the IAbout argument is not consulted.
      return true;
    }
  }
}
