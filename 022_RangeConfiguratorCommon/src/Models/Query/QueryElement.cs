/*
 * Compiles a Dynamic LINQ filter string into a predicate over T. Construct it with the query and
 * the parameter name the query refers to, then call Parse before using ExpressionDelegate.
 * Compiled and ExpressionDelegate are JsonIgnore, so an instance read back from JSON must be
 * parsed again.
 */
using System;
using System.Linq.Expressions;
using System.Text.Json.Serialization;
using System.Linq.Dynamic.Core;
using System.Linq.Dynamic.Core.Exceptions;

namespace RangeConfigurator.Common.Models.Query
{
    public class QueryElement<T>
    {
        public string Query { get; }

        [JsonIgnore]
        public bool Compiled => ExpressionDelegate != null;

        public string ParameterName { get; }

        [JsonIgnore]
        public Expression<Func<T, bool>> ExpressionDelegate { get; private set; }

        public ParseException ParseException { get; set; }

        public QueryElement(string query, string parameterName)
        {
            Query = query;
            ParameterName = parameterName;
        }
        public bool Parse()
        {
            try
            {
                var parameter = Expression.Parameter(typeof(T), ParameterName);
                // A null or empty Query yields a null delegate, yet Parse still returns true,
                // which leaves Compiled false.
                var delegateExpression = !string.IsNullOrEmpty(Query) ? DynamicExpressionParser.ParseLambda(
                    false,
                    new[] { parameter },
                    typeof(bool),
                    Query): null;

                ExpressionDelegate = (Expression<Func<T, bool>>)delegateExpression;

                return true;
            }
            catch (Exception ex)
            {
                // Any failure, including a failed cast, keeps only the message, and Parse returns
                // false.
                var parseException = new ParseException(ex.Message);
                ParseException = parseException;
                return false;
            }
        }
    }
}
