/*
 * Debug-only checks that forward to Sitecore's Assert methods with one fixed message. Because of
 * Conditional("DEBUG"), calls to them are omitted, argument evaluation included, from builds where
 * DEBUG is not defined.
 */
using System.Diagnostics;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions
{
    public abstract class SitecoreAssert
    {
        private const string ERROR_MSG = "Aldevel.Connectors.Sitecore2.Sitecore60 assert";

        [Conditional( "DEBUG" )]
        [DebuggerHidden]
        public static void NotEmpty( string p_String )
        {
            Sitecore.Diagnostics.Assert.IsNotNullOrEmpty( p_String, ERROR_MSG );
        }


        [Conditional( "DEBUG" )]
        [DebuggerHidden]
        public static void NotNull( object p_Value )
        {
            Sitecore.Diagnostics.Assert.IsNotNull( p_Value, ERROR_MSG );
        }


        [Conditional( "DEBUG" )]
        [DebuggerHidden]
        public static void Check( bool p_Condition )
        {
            Sitecore.Diagnostics.Assert.IsTrue( p_Condition, ERROR_MSG );
        }
    }
}
