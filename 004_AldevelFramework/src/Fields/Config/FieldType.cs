namespace Aldevel.Framework.Fields.Config
{
    /// <summary>
    /// Storage type of an index field. Long64 is listed next to Long; DateTime is the same type as Date, ShortString as SmallString, LongString as LargeString.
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
        DateTime = Date,
        ShortString = SmallString,
        LongString = LargeString,
        FieldType_Date = Date,
        FieldType_Number = Numerical,
        FieldType_String = String,
        FieldType_ExtendedString = Text
    }
}
