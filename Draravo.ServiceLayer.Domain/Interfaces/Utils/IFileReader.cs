/*
 * Reads a file line by line after it is opened by path; disposing releases it.
 */
using System;

namespace Draravo.ServiceLayer.Domain.Interfaces.Utils
{
    public interface IFileReader: IDisposable
    {
        void OpenFile(string path);

        string ReadLine();
    }
}
