/*
 * Checks that Precondition's null and empty checks take the parameter name from a lambda
 * expression. This includes the nested lambda form, which passes the value separately and uses the
 * lambda only for the name.
 */
using System;
using Aldevel.Framework.CNL;
using Xunit;

namespace Aldevel.Tests.Framework
{
    public class PreconditionTests
    {
        private static void Check(object p_Item, string p_Name)
        {
            Precondition.NotNull(() => p_Item);
            Precondition.NotNull(p_Item, () => () => p_Item);
            Precondition.NotEmpty(() => p_Name);
        }

        [Fact]
        public void FailedChecks_NameTheParameterFromTheExpression()
        {
            Check(new object(), "name");

            Assert.Equal("p_Item", Assert.Throws<ArgumentNullException>(() => Check(null, "name")).ParamName);
            Assert.Equal("p_Name", Assert.Throws<ArgumentException>(() => Check(new object(), "")).ParamName);
            // A local variable works as well, since the name comes from the variable captured in
            // the expression.
            object p_Nested = null;
            Assert.Equal("p_Nested", Assert.Throws<ArgumentNullException>(() => Precondition.NotNull(p_Nested, () => () => p_Nested)).ParamName);
        }
    }
}
