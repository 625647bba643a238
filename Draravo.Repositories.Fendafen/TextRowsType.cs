namespace Draravo.Repositories.Fendafen
{
    /// <summary>
    /// Text row types of RADTEXT (the codes of FendafenDatabase.RADTEXTTYP_ENUM); a coding's own
    /// text is a user text row, RADTEXTTYP_ANV.
    /// </summary>
    public enum TextRowsType
    {
        ContainingText = 2
    }
}
