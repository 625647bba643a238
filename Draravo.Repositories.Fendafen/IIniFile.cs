/*
 * Reads and writes INI strings by file, section and key, and writes report success.
 */
namespace Draravo.Repositories.Fendafen
{
    public interface IIniFile
    {
        string ReadString(string iniFileName, string section, string key);
        bool WriteString(string iniFileName, string section, string key, string value);
    }
}
