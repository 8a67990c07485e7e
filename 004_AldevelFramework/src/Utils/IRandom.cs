/*
 * Internal random source returning an integer between two bounds.
 */
namespace Aldevel.Framework.Utils
{
  internal interface IRandom
  {
    int Next(int p_LowerBound, int p_UpperBound);
  }
}
