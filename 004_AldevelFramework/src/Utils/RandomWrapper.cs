using System;

namespace Aldevel.Framework.Utils
{
  /// <summary>
  /// Class that provides random numbers
  /// </summary>
  internal class RandomWrapper : IRandom
  {
    private readonly Random m_Random;

    /// <summary>
    /// Creates an instance of the RandomWrapper structure
    /// </summary>
    public RandomWrapper()
    {
      // Time-seeded, so instances created within the same clock tick give the same sequence.
      m_Random = new Random();
    }

    /// <summary>
    /// Returns a random number
    /// </summary>
    /// <param name="p_LowerBound">Lower bound for the random pick</param>
    /// <param name="p_UpperBound">Upper bound for the random pick</param>
    public int Next(int p_LowerBound, int p_UpperBound)
    {
      // Lower bound inclusive, upper bound exclusive; throws if the lower bound exceeds the upper.
      return m_Random.Next(p_LowerBound, p_UpperBound);
    }
  }
}
