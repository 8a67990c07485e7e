namespace Aldevel.Framework.Fields
{
    public interface IToSitecoreFieldTranslator
    {
        /// <summary>
        /// Reverse of TranslateToAldevelFormat.
        /// </summary>
        string TranslateToSitecoreFormat(string p_AldevelFieldName);
    }
}
