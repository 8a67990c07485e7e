/*
 * Base for wizard state objects whose values live in a StateBag handed over through
 * SetServerProperties. SetServerProperties must be called before any getter or setter, because
 * StateBag is null until then.
 */
using Aldevel.Framework.CNL;
using System.Web.UI;

namespace Aldevel.SearchProvider.Applications.States
{
  public class AbstractWizardState : IWizardState
  {
    #region Properties

    private StateBag StateBag { get; set; }

    #endregion

    #region IWizardState Members

    public void SetServerProperties(StateBag p_StateBag)
    {
      Precondition.NotNull(p_StateBag, () => p_StateBag);

      StateBag = p_StateBag;
    }

    #endregion

    #region Protected methods

    protected T GetProperty<T>(string p_Name)  where T : class
    {
      Precondition.NotEmpty(p_Name, () => p_Name);

      // A missing key, or a value of another type, gives null rather than an exception.
      return StateBag[p_Name] as T;
    }

    protected bool GetBoolProperty(string p_Name)
    {
      Precondition.NotEmpty(p_Name, () => p_Name);

      // Returns false when the key is missing or holds a value that is not a bool.
      return StateBag[p_Name] is bool && (bool)StateBag[p_Name];
    }

    protected void SetProperty(string p_Name, object p_Value)
    {
      Precondition.NotEmpty(p_Name, () => p_Name);

      StateBag[p_Name] = p_Value;
    }

    #endregion
  }
}
