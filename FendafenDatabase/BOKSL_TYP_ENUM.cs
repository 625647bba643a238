namespace FendafenDatabase
{
    /// <summary>
    /// Anger om verifikationen gällar Delårs eller Årsbokslut
    /// </summary>
    public enum BOKSL_TYP_ENUM
    {
        /// <summary>
        /// Hanteras som en normal verifikation dvs kan visas, rapporteras på sedvanligt sätt
        /// </summary>
        DELARS_BOKSLUT = 1,

        /// <summary>
        /// Avser Årsbokslut
        /// </summary>
        ARS_BOKSLUT = 2
    }
}
