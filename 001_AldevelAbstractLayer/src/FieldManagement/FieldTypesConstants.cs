namespace Aldevel.AbstractLayer.FieldManagement
{
    /// <summary>
    /// The different field types of pushed fields (Integer, Number, datetime, etc.)
    /// </summary>
    public static class FieldTypesConstants
    {
        /// <summary>
        /// The "Integer" type.
        /// </summary>
        public const string INTEGER = "Integer";

        /// <summary>
        /// The "Number" type.
        /// </summary>
        public const string NUMBER = "Number";

        /// <summary>
        /// The "Date" type.
        /// </summary>
        public const string DATE = "date";

        /// <summary>
        /// The "Datetime" type.
        /// </summary>
        public const string DATETIME = "datetime";

        /// <summary>
        /// The "String" type.
        /// </summary>
        public const string STRING = "string";
    }
}
