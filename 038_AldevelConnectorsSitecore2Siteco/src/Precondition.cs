/*
 * Argument guards that throw ArgumentNullException or ArgumentException. The offending parameter
 * is named by evaluating a lambda such as () => () => p_Name, and the outer Func is invoked only
 * when a check fails.
 */
using System;
using System.Linq.Expressions;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService
{
    public static class Precondition
    {
        public static void NotNull(object p_ParameterValue, Func<Expression<Func<object>>> p_ParameterExpression)
        {
            if (p_ParameterValue == null)
            {
                var parameterName = ExtractParameterNameFromExpression(p_ParameterExpression);
                throw new ArgumentNullException(parameterName);
            }
        }

        public static void NotEmpty(string p_ParameterValue, Func<Expression<Func<object>>> p_ParameterExpression)
        {
            // A null value throws ArgumentNullException here, so the check below ends up firing
            // for "" only.
            NotNull(p_ParameterValue, p_ParameterExpression);
            if (string.IsNullOrEmpty(p_ParameterValue))
            {
                var parameterName = ExtractParameterNameFromExpression(p_ParameterExpression);
                throw new ArgumentException(string.Format("The parameter '{0}' must not be an empty string.", parameterName), parameterName);
            }
        }

        /// <summary>
        /// Throws ArgumentException with the given message and no parameter name.
        /// </summary>
        public static void IsTrue(bool p_ParameterValue, string p_Message)
        {
            if (!p_ParameterValue)
            {
                throw new ArgumentException(p_Message);
            }
        }

        private static string ExtractParameterNameFromExpression(Func<Expression<Func<object>>> p_ParameterExpression)
        {
            string toReturn;
            try
            {
                // Works only when the body is a plain member access; for example, () =>
                // p_Args.UserName yields "UserName". A value-type member is wrapped in a
                // conversion node, so the cast fails and "UNKNOWN" is returned instead.
                toReturn = ((MemberExpression)p_ParameterExpression().Body).Member.Name;
            }
            catch (Exception)
            {
                toReturn = "UNKNOWN";
            }
            return toReturn;
        }
    }
}
