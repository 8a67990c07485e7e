namespace Aldevel.Framework.Utils
{
    /// <summary>
    /// Provides a set of usefull methods for string operations.
    /// </summary>
    public static class Utilities
    {
        #region Public Methods

        /// <summary>
        /// Remove the first character of a string.
        /// </summary>
        /// <param name="p_Value">The string value.</param>
        /// <returns>The new string.</returns>
        public static string RemoveFirstCharacter(this string p_Value)
        {
            // Throws on null; an empty string also throws, and one character gives "".
            return p_Value.Substring(1);
        }

        /// <summary>
        /// Remove the last character of a string.
        /// </summary>
        /// <param name="p_Value">The string value.</param>
        /// <returns>The new string.</returns>
        public static string RemoveLastCharacter(this string p_Value)
        {
            // Throws on null and on an empty string, since the length-minus-one index would be -1.
            return p_Value.Remove(p_Value.Length - 1);
        }

        /// <summary>
        /// Calculate the hashcode based on an array of objects.
        /// </summary>
        /// <param name="p_Values">The array of objects to get the hascode from.</param>
        /// <returns>The hashcode calculated.</returns>
        public static int ComputeHashCode(object[] p_Values)
        {
            // Seed 17 and factor 23 combine in order, so { 1, 2 } gives (17*23+1)*23+2 = 9018, and
            // swapping the items changes the hash. The arithmetic is unchecked, so overflow wraps.
            // Null items add 0, and a null array throws.
            int hash = 17;

            foreach (object value in p_Values)
            {
                hash = hash * 23 + (value != null ? value.GetHashCode() : 0);
            }
            return hash;
        }

        #endregion
    }
}
