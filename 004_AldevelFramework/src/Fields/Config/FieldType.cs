namespace Aldevel.Framework.Fields.Config
{
    /// <summary>
    /// Storage type of an index field. Long64 is listed next to Long; DateTime is the same type as Date.
    /// </summary>
    public enum FieldType
    {
        Long,
        Long64,
        Double,
        SmallString,
        Date,
        LargeString,
        String,
        Text,
        AnalyzedString,
        StringCollection,
        Integer,
        IntegerForSorting,
        Numerical,
        Float,
        STRING,
        DATE,
        INT,
        Boolean,
        Int,
        DateTime = Date
    }
}
