namespace FendafenDatabase
{
    /// <summary>
    /// Anger status för arbetsgivarreklamationsärendena
    /// </summary>
    public enum AGSTATUS_ENUM
    {
        /// <summary>
        /// Saknas totalt, anropet returnerar null!
        /// </summary>
        AGSTATUS_SAKNAS = 1,

        /// <summary>
        /// Registrerat i Skatteverkets filarea, aktivt i e-tjänsten med grönt omslag
        /// </summary>
        AGSTATUS_REGISTRERAT = 2,

        /// <summary>
        /// Äterstår att registrera
        /// </summary>
        AGSTATUS_SKICKAT = 3,

        /// <summary>
        /// Aktivt i e-tjänsten med grönt omslag
        /// </summary>
        AGSTATUS_AKTIVT = 4,

        /// <summary>
        /// Makulerat, ärendet borttaget med orange omslag
        /// </summary>
        AGSTATUS_MAKREG = 5,

        /// <summary>
        /// Sökt makulera, äterstår att använda den i e-tjänsten med gult omslag
        /// </summary>
        AGSTATUS_MAKSKICKAD = 6,

        /// <summary>
        /// Registrerat i Bankens internetbank
        /// </summary>
        AGSTATUS_REGISTRERAT_INTERNETBANK = 7,

        /// <summary>
        /// Registrerat via programmets webbsida
        /// </summary>
        AGSTATUS_REGISTRERAT_WEBBSIDA = 8
    }
}
