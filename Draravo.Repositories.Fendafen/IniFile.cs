/*
 * Reads and writes Windows INI files through the kernel32 profile functions. ReadString throws
 * FileNotFoundException when the file is missing. WriteString returns the Win32 success flag.
 * SectionNames reads every section name into an unmanaged buffer and splits them apart.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using Draravo.Model;

namespace Draravo.Repositories.Fendafen
{
    public class IniFile : IIniFile
    {
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(
            string section,
            string key,
            string def,
            StringBuilder retVal,
            int size,
            string filePath);

        [DllImport("kernel32.dll")]
        private static extern UInt32 GetPrivateProfileSectionNames(IntPtr lpszReturnBuffer, UInt32 nSize,
            string lpFileName);

        [DllImport("kernel32.dll")]
        static extern bool WritePrivateProfileString(string section, string key, string value, string fileName);

        public string ReadString(string iniFileName, string section, string key)
        {
            if (!File.Exists(iniFileName))
            {
                throw new FileNotFoundException(iniFileName + " does not exist", iniFileName);
            }
            var retVal = new StringBuilder(255);
            // The return value is ignored. A missing section or key yields the empty default, and
            // values longer than the 255-character buffer are cut short.
            GetPrivateProfileString(section, key, "", retVal, 255, iniFileName);
            return retVal.ToString();
        }

        public bool WriteString(string iniFileName, string section, string key, string value)
        {
            return WritePrivateProfileString(section, key, value, iniFileName);
        }

        public string[] SectionNames(string path)
        {
            // Allocate some unmanaged memory for those section names.
            IntPtr pReturnedString = Marshal.AllocCoTaskMem(32767);
            // Read the sections into the unmanaged memory.
            UInt32 bytesReturned = GetPrivateProfileSectionNames(pReturnedString, 32767, path);
            // A zero count is treated as failure, which includes a file that has no sections at
            // all.
            if (bytesReturned == 0)
            {
                // Something went wrong, clean up and throw.
                Marshal.FreeCoTaskMem(pReturnedString);
                throw new ApplicationException("Something went wrong reading the INI file " + path);
            }
            // Convert the string from unmanaged memory and split it.
            string local = Marshal.PtrToStringAnsi(pReturnedString, (int) bytesReturned);
            Marshal.FreeCoTaskMem(pReturnedString);
            // The count excludes the final terminator, so the last kept character is the NUL after
            // the last name. For example, "A\0B\0" drops that NUL to become "A\0B", which splits
            // into "A" and "B".
            return local.Substring(0, local.Length - 1).Split('\0');
        }
    }
}
