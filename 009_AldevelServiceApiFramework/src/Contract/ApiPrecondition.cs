/*
 * Guards API input by throwing InvalidApiModelException when a value is null, a string is empty or
 * a condition is false. The overloads that take details pass that text to the exception, or an
 * empty string when the details are null.
 */
using Aldevel.Service.Api.Framework.Exceptions;

namespace Aldevel.Service.Api.Framework.Contract
{
  public static class ApiPrecondition
  {
    public static void NotNull(object p_Object)
    {
      if (p_Object == null)
        throw new InvalidApiModelException();
    }

    public static void NotNull(object p_Object, string p_Details)
    {
      if (p_Object == null)
        throw new InvalidApiModelException(p_Details ?? "");
    }

    public static void NotEmpty(string p_String)
    {
      // A null string goes to NotNull, which throws, so the empty check below only sees non-null
      // values; strings made only of whitespace pass.
      if (p_String == null)
        ApiPrecondition.NotNull(p_String);
      if (p_String == "")
        throw new InvalidApiModelException();
    }

    public static void NotEmpty(string p_String, string p_Details)
    {
      if (p_String == null)
        ApiPrecondition.NotNull(p_String, p_Details);
      if (p_String == "")
        throw new InvalidApiModelException(p_Details ?? "");
    }

    public static void IsTrue(bool p_Condition, string p_Details)
    {
      if (!p_Condition)
        throw new InvalidApiModelException(p_Details ?? "");
    }
  }
}
