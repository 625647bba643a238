// Stand-in for the host's FatalErrorAdapter (ErrorHandling), Fendafen's F90FATAL bridge: the host
// shows a fatal-error box and restarts the program; here the code, type and message go to
// standard error.
using System;

namespace ErrorHandling
{
    public class FatalErrorAdapter
    {
        public void FatalError(int errorCode, string errorMessage, int errorType)
        {
            Console.Error.WriteLine("F90FATAL kod {0} typ {1}: {2}", errorCode, errorType, errorMessage);
        }
    }
}
