/*
 * Collects at most one error message per property name: the first message wins and later ones are
 * dropped. Properties are named by string or by lambda expression, resolved through
 * PropertyName.For. The NotEmpty, NotNull and Number helpers evaluate the expression, record an
 * error on failure and return whether the check passed, so callers can chain or short-circuit
 * checks.
 */
using GalmeTec.GoogleWorkspace.UI.Infrastructure.UI;

namespace GalmeTec.GoogleWorkspace.UI.Infrastructure.Validation
{
    using System;
    using System.Collections.Generic;
    using System.Linq.Expressions;

    public class ValidationResult
    {
        private readonly Dictionary<string, string> _errorsByProps = new Dictionary<string, string>();

        public bool IsValid => _errorsByProps.Count == 0;

        /// <summary>
        /// Returns true when the property has no error yet, so a message may still be added for it.
        /// </summary>
        private bool HasNoError(string propertyName)
        {
            return !_errorsByProps.ContainsKey(propertyName);
        }

        public void AddError(string propertyName, string message)
        {
            if (HasNoError(propertyName))
            {
                _errorsByProps.Add(propertyName, message);                
            }
        }

        public void AddError(Expression<Func<object>> expression, string message)
        {
            AddError(PropertyName.For(expression), message);
        }

        public void Add(ValidationResult other)
        {
            // Merges another result; on a clash the error already here is kept.
            foreach (var each in other._errorsByProps)
            {
                AddError(each.Key, each.Value);
            }
        }

        public string GetError(string propertyName)
        {
            // Returns an empty string, not null, when the property has no error.
            return _errorsByProps.ContainsKey(propertyName) ? _errorsByProps[propertyName] : "";
        }

        public string GetError<T>(Expression<Func<T, object>> expression)
        {
            return GetError(PropertyName.For(expression));
        }

        public void ClearErrors()
        {
            _errorsByProps.Clear();
        }

        public List<string> GetErrors()
        {
            // Builds a new list on each call, so callers can change it without touching the stored
            // errors.
            return new List<string>(_errorsByProps.Values);
        }

        public bool NotEmpty(Expression<Func<object>> expression, string message)
        {
            // Compiles the expression on each call and casts the value to string, so a non-string
            // property throws InvalidCastException; null and empty both fail.
            if (string.IsNullOrEmpty((string) expression.Compile().Invoke()))
            {
                AddError(expression, message);
                return false;
            }
            
            return true;
        }

        public bool NotNull(Expression<Func<object>> expression, string message)
        {
            // Only null fails here; an empty string passes.
            if (expression.Compile().Invoke() == null)
            {
                AddError(expression, message);
                return false;
            }
            
            return true;
        }

        public bool Number(Expression<Func<object>> expression, string message)
        {
            // Passes only text that int.TryParse accepts: "42" and "-7" pass, while "4.2", "",
            // null and values beyond the Int32 range fail.
            if (!int.TryParse((string) expression.Compile().Invoke(), out _))
            {
                AddError(expression, message);
                return false;
            }
            
            return true;
        }
    }
}
