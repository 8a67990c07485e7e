/*
 * Maps one URI string to another URI string.
 */
using System;

namespace Aldevel.Framework.Utils
{
  public interface IUiUtil
  {
    String GetUri(String p_Uri);
  }
}
