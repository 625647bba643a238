/*
 * Blocks the calling thread for five seconds per Sleep call. Transaction calls it between lock
 * attempts, and a subclass may override it.
 */
using System.Threading;

namespace Draravo.Repositories.Fendafen
{
    public class Sleeper
    {
        public virtual void Sleep()
        {
            Thread.Sleep(5000);
        }
    }
}
