/*
 * Raises model validation errors as an ApplicationException. The second constructor builds the
 * message with String.Format, so a call with only a message picks the first constructor.
 */
using System;

namespace Draravo.Model
{
    public class DraravoModelValidationException : ApplicationException
    {
        public DraravoModelValidationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Placeholders in message must match the objects given, or String.Format throws
        /// FormatException.
        /// </summary>
        public DraravoModelValidationException(string message, params object[] objects)
            : base(String.Format(message, objects))
        { }
    }
}
