/*
 * Exception for model validation warnings; one constructor builds its message with string.Format
 * from arguments.
 */
using System;

namespace Draravo.Model
{
    public class DraravoModelValidationWarningException : Exception
    {
        public DraravoModelValidationWarningException(string message) : base(message) { }
        public DraravoModelValidationWarningException(string message, params object[] objects) : base(string.Format(message, objects)) { }
    }
}
