using System.Linq.Expressions;

namespace GalmeTec.GoogleWorkspace.UI.Infrastructure.UI {
    /// <summary>
    /// Names the member that a lambda reads, so validation errors are keyed without string literals.
    /// </summary>
    public static class PropertyName {
        public static string For(Expression<Func<object>> expression) {
            return For(expression.Body);
        }

        public static string For<T>(Expression<Func<T, object>> expression) {
            return For(expression.Body);
        }

        private static string For(Expression body) {
            // A value type read as object is wrapped in a Convert node around the member access.
            if (body is UnaryExpression unary) {
                body = unary.Operand;
            }

            return ((MemberExpression) body).Member.Name;
        }
    }
}
