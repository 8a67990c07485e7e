using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

using Aldevel.Framework.Log;

namespace Aldevel.Framework.CNL
{
    /// <summary>
    ///     Helper class to check the correctness of method parameters.
    /// </summary>
    public static class Precondition
    {
        #region Constants and Fields

        /// <summary>
        /// Fallback name used when the caller passes a null or empty name, or when the name cannot
        /// be read from an expression.
        /// </summary>
        private const string UNKNOWN_PARAM_NAME = "UNKNOWN";

        private const string PRECONDITION_PREFIX_MSG = "Precondition failed";

        /// <summary>
        /// Unlike the other formats, this one takes the prefix as its first placeholder, because
        /// NotNull throws directly instead of going through RaiseArgumentException. Example:
        /// "Precondition failed: The parameter 'p_Key' must not be null".
        /// </summary>
        private const string ARG_NULL_EXCEPTION_MSG_FORMAT = "{0}: The parameter '{1}' must not be null";

        private const string EMPTY_STRING_EXCEPTION_MSG_FORMAT = "The parameter '{0}' must not be an empty string";

        private const string EMPTY_COLLECTION_EXCEPTION_MSG_FORMAT = "The collection '{0}' must contain at least one element";

        private const string INSTANCEOF_EXCEPTION_MSG_FORMAT = "The parameter '{0}' is of type '{1}' when type '{2}' was expected.";

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Methods and Events

        /// <summary>
        ///     Check that a given condition is true. Simple way to check a expression that would not raise an exception.
        /// </summary>
        /// <param name="p_Condition">Condition to check.</param>
        /// <param name="p_ConditionInfo">
        ///     Name of the condition.
        /// </param>
        /// <example>
        ///     Precondition.IsTrue(SystemIsReady(), "Unable to start because the sytem is not ready")
        /// </example>
        [AssertionMethod]
        public static void IsTrue([AssertionCondition(AssertionConditionType.IS_TRUE)]
                                    bool p_Condition, string p_ConditionInfo)
        {
            // An empty parameter name is passed, so the exception's ParamName is empty and the
            // message is "Precondition failed: " followed by p_ConditionInfo.
            if (!p_Condition)
            {
                RaiseArgumentException(p_ConditionInfo, "");
            }
        }

        /// <summary>
        ///     Check that a given condition is false. Simple way to check a expression that would not raise an exception.
        /// </summary>
        /// <param name="p_Condition">Condition to check.</param>
        /// <param name="p_ConditionInfo">Name of the condition.</param>
        /// <example>
        ///     Precondition.IsFalse(SystemIsBusy(), "Unable to start because the sytem is busy")
        /// </example>
        public static void IsFalse(bool p_Condition, string p_ConditionInfo)
        {
            if (p_Condition)
            {
                RaiseArgumentException(p_ConditionInfo, "");
            }
        }

        /// <summary>
        ///     Check that parameter is not null.
        /// </summary>
        /// <param name="p_Parameter">Method parameter to check.</param>
        /// <param name="p_ParameterName">Method parameter name.</param>
        /// <exception cref="ArgumentNullException">If parameter is null.</exception>
        [AssertionMethod]
        public static void NotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)]
                                    object p_Parameter, string p_ParameterName)
        {
            if (p_Parameter == null)
            {
                // Log at Warn before throwing, so the failure shows up in the log even if a caller
                // catches the exception.
                var parameterName = !string.IsNullOrEmpty(p_ParameterName) ? p_ParameterName : UNKNOWN_PARAM_NAME;
                var message = string.Format(ARG_NULL_EXCEPTION_MSG_FORMAT, PRECONDITION_PREFIX_MSG, parameterName);

                s_Logger.Warn(message);

                throw new ArgumentNullException(parameterName, message);
            }
        }

        /// <summary>
        ///     Check that parameter is not null.
        /// </summary>
        /// <param name="p_Parameter">Method parameter to check.</param>
        /// <param name="p_ParameterExpression">Expression containing the method parameters.</param>
        /// <exception cref="ArgumentNullException">If parameter is null.</exception>
        [AssertionMethod]
        public static void NotNull([AssertionCondition(AssertionConditionType.IS_NOT_NULL)]
                                    this object p_Parameter, Expression<Func<object>> p_ParameterExpression)
        {
            if (p_Parameter == null)
            {
                // The name is read from the expression only when the check fails, so passing
                // checks skip that work.
                var paramName = ExtractParameterNameFromExpression(p_ParameterExpression);
                NotNull(p_Parameter, paramName);
            }
        }

        /// <summary>
        ///     Check that parameter is not null; the value and the name both come from the expression.
        /// </summary>
        /// <param name="p_ParameterExpression">Expression of the method parameter, as in () => p_Value.</param>
        /// <exception cref="ArgumentNullException">If parameter is null.</exception>
        public static void NotNull(Expression<Func<object>> p_ParameterExpression)
        {
            NotNull(GetValueFromExpression(p_ParameterExpression), p_ParameterExpression);
        }

        /// <summary>
        ///     Check that a string or collection parameter is not null and not empty; the value and
        ///     the name both come from the expression.
        /// </summary>
        /// <param name="p_ParameterExpression">Expression of the method parameter, as in () => p_Value.</param>
        /// <exception cref="ArgumentNullException">If parameter is null.</exception>
        /// <exception cref="ArgumentException">If parameter is empty.</exception>
        public static void NotEmpty(Expression<Func<object>> p_ParameterExpression)
        {
            object parameter = GetValueFromExpression(p_ParameterExpression);
            if (parameter is ICollection)
            {
                NotEmpty((ICollection)parameter, p_ParameterExpression);
            }
            else
            {
                NotEmpty(parameter == null ? null : parameter.ToString(), p_ParameterExpression);
            }
        }

        /// <summary>
        ///     Check string parameter is not null and not empty.
        /// </summary>
        /// <param name="p_Parameter">Method parameter to check.</param>
        /// <param name="p_ParameterName">Method parameter name.</param>
        /// <exception cref="ArgumentNullException">If parameter is null.</exception>
        /// <exception cref="ArgumentException">If parameter is empty.</exception>
        public static void NotEmpty(string p_Parameter, string p_ParameterName)
        {
            if (p_Parameter == null)
            {
                // NotNull always throws here because the value is null, so the checks below never
                // see a null string.
                NotNull(p_Parameter, p_ParameterName);
            }

            // String == compares values, so any zero-length string fails. Whitespace-only strings
            // pass.
            if (p_Parameter == string.Empty)
            {
                var parameterName = !string.IsNullOrEmpty(p_ParameterName) ? p_ParameterName : UNKNOWN_PARAM_NAME;

                RaiseArgumentException(string.Format(EMPTY_STRING_EXCEPTION_MSG_FORMAT, parameterName), parameterName);
            }
        }

        /// <summary>
        ///     Check string parameter is not null and not empty.
        /// </summary>
        /// <param name="p_Parameter">Method parameter to check.</param>
        /// <param name="p_ParameterExpression">Expression containing the method parameters.</param>
        /// <exception cref="ArgumentNullException">If parameter is null.</exception>
        /// <exception cref="ArgumentException">If parameter is empty.</exception>
        public static void NotEmpty(this string p_Parameter, Expression<Func<object>> p_ParameterExpression)
        {
            if (string.IsNullOrEmpty(p_Parameter))
            {
                var paramName = ExtractParameterNameFromExpression(p_ParameterExpression);
                NotEmpty(p_Parameter, paramName);
            }
        }

        /// <summary>
        ///     Check collection parameter is not null and not empty.
        /// </summary>
        /// <param name="p_Parameter">Method parameter to check.</param>
        /// <param name="p_ParameterName">Method parameter name.</param>
        /// <exception cref="ArgumentNullException">If parameter is null.</exception>
        /// <exception cref="ArgumentException">If parameter is empty.</exception>
        public static void NotEmpty(ICollection p_Parameter, string p_ParameterName)
        {
            if (p_Parameter == null)
            {
                NotNull(p_Parameter, p_ParameterName);
            }

            // A null collection never reaches this line because NotNull has already thrown.
            if (p_Parameter.Count <= 0)
            {
                var parameterName = !string.IsNullOrEmpty(p_ParameterName) ? p_ParameterName : UNKNOWN_PARAM_NAME;

                RaiseArgumentException(string.Format(EMPTY_COLLECTION_EXCEPTION_MSG_FORMAT, parameterName), parameterName);
            }
        }

        /// <summary>
        ///     Check collection parameter is not null and not empty.
        /// </summary>
        /// <param name="p_Parameter">Method parameter to check.</param>
        /// <param name="p_ParameterExpression">Expression containing the method parameters.</param>
        /// <exception cref="ArgumentNullException">If parameter is null.</exception>
        /// <exception cref="ArgumentException">If parameter is empty.</exception>
        public static void NotEmpty(this ICollection p_Parameter, Expression<Func<object>> p_ParameterExpression)
        {
            if ((p_Parameter == null) || (p_Parameter.Count <= 0))
            {
                var paramName = ExtractParameterNameFromExpression(p_ParameterExpression);
                NotEmpty(p_Parameter, paramName);
            }
        }

        /// <summary>
        ///     Check that the given collection is not empty.
        /// </summary>
        /// <typeparam name="T">Type of collection element.</typeparam>
        /// <param name="p_Parameter">Method parameter to check.</param>
        /// <param name="p_ParameterName">Method parameter name.</param>
        /// <exception cref="ArgumentNullException">If param is null.</exception>
        /// <exception cref="ArgumentException">If param is empty.</exception>
        public static void EnumerableNotEmpty<T>(IEnumerable<T> p_Parameter, string p_ParameterName)
        {
            if (p_Parameter == null)
            {
                NotNull(p_Parameter, p_ParameterName);
            }

            // Any() starts enumerating the source. For a lazy sequence this runs its first step,
            // and a sequence that can be read only once has already started being consumed.
            if (!p_Parameter.Any())
            {
                var paramName = !string.IsNullOrEmpty(p_ParameterName) ? p_ParameterName : UNKNOWN_PARAM_NAME;

                RaiseArgumentException(string.Format(EMPTY_COLLECTION_EXCEPTION_MSG_FORMAT, paramName), paramName);
            }
        }

        /// <summary>
        ///     Check that the given collection is not empty.
        /// </summary>
        /// <typeparam name="T">Type of collection element.</typeparam>
        /// <param name="p_Parameter">Method parameter to check.</param>
        /// <param name="p_ParameterExpression">Expression containing the method parameters.</param>
        /// <exception cref="ArgumentNullException">If param is null.</exception>
        /// <exception cref="ArgumentException">If param is empty.</exception>
        public static void EnumerableNotEmpty<T>(IEnumerable<T> p_Parameter, Expression<Func<object>> p_ParameterExpression)
        {
            // Any() may run again inside the named overload, so the source can be enumerated twice
            // on failure.
            if ((p_Parameter == null) || !p_Parameter.Any())
            {
                var name = ExtractParameterNameFromExpression(p_ParameterExpression);
                EnumerableNotEmpty(p_Parameter, name);
            }
        }

        public static void InstanceOf<TExpected>(object p_Parameter, string p_ParameterName)
        {
            // `is` is false for null, so a null argument fails here with an ArgumentException and
            // type name "null", not an ArgumentNullException.
            if (!(p_Parameter is TExpected))
            {
                var parameterName = !string.IsNullOrEmpty(p_ParameterName) ? p_ParameterName : UNKNOWN_PARAM_NAME;
                var parameterTypeName = p_Parameter != null ? p_Parameter.GetType().FullName : "null";
                var expectedType = typeof (TExpected);

                RaiseArgumentException(string.Format(INSTANCEOF_EXCEPTION_MSG_FORMAT, parameterName, parameterTypeName, expectedType.FullName), parameterName);
            }
        }

        public static void InstanceOf<TExpected>(object p_Parameter, Expression<Func<object>> p_ParameterExpression)
        {
            if (!(p_Parameter is TExpected))
            {
                var paramName = ExtractParameterNameFromExpression(p_ParameterExpression);
                InstanceOf<TExpected>(p_Parameter, paramName);
            }
        }

        /// <summary>
        ///     Raises an ArgumentException.
        /// </summary>
        /// <param name="p_Message">A message explaining the exception.</param>
        /// <param name="p_ParameterName">The name parameter that caused the exception.</param>
        private static void RaiseArgumentException(string p_Message, string p_ParameterName)
        {
            // Message shape: "Precondition failed" alone when p_Message is null or empty,
            // otherwise "Precondition failed: " + p_Message.
            var argumentExceptionMessage = PRECONDITION_PREFIX_MSG;

            if (!string.IsNullOrEmpty(p_Message))
            {
                argumentExceptionMessage += ": " + p_Message;
            }

            s_Logger.Warn(argumentExceptionMessage);
            throw new ArgumentException(argumentExceptionMessage, p_ParameterName);
        }

        /// <summary>
        ///     Reads the value of the parameter an expression such as () => p_Value stands for.
        /// </summary>
        private static object GetValueFromExpression(Expression<Func<object>> p_ParameterExpression)
        {
            var member = p_ParameterExpression.Body as MemberExpression;
            if (member != null && member.Member is FieldInfo && member.Expression is ConstantExpression)
            {
                // A captured parameter is a field of the closure object: read it without compiling.
                return ((FieldInfo)member.Member).GetValue(((ConstantExpression)member.Expression).Value);
            }
            return p_ParameterExpression.Compile()();
        }

        /// <summary>
        ///     Extract the method parameter name from an expression.
        /// </summary>
        /// <param name="p_ParameterExpression">The expression containing the parameter.</param>
        /// <returns>The parameter name of the method.</returns>
        private static string ExtractParameterNameFromExpression(Expression<Func<object>> p_ParameterExpression)
        {
            try
            {
                // Works only when the lambda body is a member access, as in () => p_Value, where
                // the captured parameter keeps its name. A value-type parameter is boxed to
                // object, which wraps the body in a conversion, so the cast fails and UNKNOWN is
                // returned.
                // In the nested form () => () => p_Value the name is in the innermost lambda.
                Expression body = p_ParameterExpression.Body;
                while (body is LambdaExpression || (body is UnaryExpression && ((UnaryExpression)body).Operand is LambdaExpression))
                {
                    body = body is LambdaExpression ? ((LambdaExpression)body).Body : ((UnaryExpression)body).Operand;
                }
                return ((MemberExpression)body).Member.Name;
            }
            catch (Exception e)
            {
                // Log and fall back rather than throw, so a bad expression never hides the
                // precondition failure being reported.
                s_Logger.Error("{0}", e);
                return UNKNOWN_PARAM_NAME;
            }
        }

        #endregion
    }
}
