using Draravo.Model;
using System;

namespace Draravo.Repositories.Fendafen
{
    /// <summary>
    /// Denna Exception var tidigare F90Fatal.
    /// F90Fatal kastades om Fendafen Draravo kraschade.
    /// </summary>
    public class DraravoFatalException : Exception
    {
        /// <summary>
        /// Stays null until the constructor runs, so Message can be null only when info itself is
        /// null.
        /// </summary>
        private string _info = null;

        /// <summary>
        /// Informationen från DRARAVO vid krasch.
        /// Se dokumentationen för DraravoError
        /// </summary>
        public override string Message { get { return _info; } }

        /// <summary>
        /// Message is overridden to return only the info passed in here, so the base message and
        /// inner exception are never set.
        /// </summary>
        public DraravoFatalException(string info)
        {
            _info = info;
        }
    }
}
