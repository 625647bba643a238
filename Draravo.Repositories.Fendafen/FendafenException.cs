using System;

namespace Draravo.Repositories.Fendafen
{
    public class FendafenException : Exception
    {
        private readonly string _table;
        private readonly DraravoStatus _errorCode;

        public FendafenException(string message, string table, int errorCode)
            : base(message)
        {
            _table = table;
            // The raw int is cast to DraravoStatus; a code with no matching member still prints
            // as its number in Message.
            _errorCode = (DraravoStatus) errorCode;
        }

        public override string Message
        {
            get
            {
                // Message is overridden so table and error code appear wherever only Message is
                // logged or shown.
                return "Table: " + _table + "\r\n" + "Error code: " + _errorCode + "\r\n" + "Errormessage: " + base.Message;
            }
        }
    }
}
