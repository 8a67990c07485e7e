using System;

namespace Aldevel.Framework.CNL
{
  /// <summary>
  /// Describes dependency between method input and assertion condition.
  /// </summary>
  [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
  public sealed class AssertionConditionAttribute : Attribute
  {
    /// <summary>
    /// Readonly, so the condition type is fixed at construction and only exposed through
    /// ConditionType.
    /// </summary>
    private readonly AssertionConditionType myConditionType;

    public AssertionConditionAttribute(AssertionConditionType conditionType)
    {
      myConditionType = conditionType;
    }

    /// <summary>
    /// Gets contition type.
    /// </summary>
    public AssertionConditionType ConditionType
    {
      get
      {
        return myConditionType;
      }
    }
  }
}
