namespace Draravo.Repositories.Fendafen
{
    public enum FatalErrorType
    {	//     Avser parameter F90_TYPE i funktionen F90FATAL()
       /// <summary>
       /// Values up to APP_HENDELSE are implicit from zero, so inserting a member renumbers
       /// everything after it up to 500.
       /// </summary>
       PFIL_SAKNAS = 0,         // Programfil Saknas 
       PFIL_TRASIG,             // Programfil Trasig (Använd Txtload om ni har fått programmet sänt till er) 
       DFIL_SAKNAS,             // Datafil saknas 
       DFIL_TRASIG,             // Datafil felaktig (Kontakta Fendafen om detta uppstår) 
       PROGRAMFEL,              // Allmänt programfel (Kontakta Fendafen om detta uppstår) 
       DATAFEL,                 // Allmänt datafel (Problem med datafilen som ej kan åtgärdas. Kör Inläsning om case) 
       PMINNE_FULLT,            // Strax under 16000, EX: port10, 15948 
       MALLOC_FEL,              // Minnet är fullt (Win ME och Win98) 
       SKIVAN_FULL,             // Skivan/skivorna är fulla 
       NET_BEHOR,               // Nätverks åtkomst nekas (G:\BASFIL\EXE\Draravo.mdb) 
       NET_LASFEL,              // Nätverks-drivrutinen spökar (Man lyckas inte få åtkomst till Draravo.mdb) 
       DOS_FEL,                 // Varierande felmeddelande bl.a vid felaktig installation av Win 3.x (Program ej korrekt installerat) 
       TOO_MANY_FILES,          // Icke godkända drivrutiner 
       SKIVFEL,
       KRITFEL,
       MINNES_FEL,				// Hopp här om ASSERT ! 
       APP_HENDELSE,			// Ex programfel 
	   /// <summary>
	   /// Startup and close codes restart explicitly at 500, separate from the error range.
	   /// </summary>
	   PROGRAMSTART_KORREKT=500, // Avser parameter FFL_STARTUP i funktionen F90FATAL()
	   PROGRAMSTART_EFTER_KRASCH,// Avser parameter FFL_STARTUP i funktionen F90FATAL()
	   PROGRAMAVSLUT,			// Avser parameter FFL_CLOSE i funktionen F90FATAL()
       /// <summary>
       /// Pinned to 503 so it follows PROGRAMAVSLUT at 502 regardless of edits above.
       /// </summary>
       UNDANTAGSFEL=503,
       /// <summary>
       /// Fixed at 9999, well apart from every other code.
       /// </summary>
       KRITFEL_ASSERT=9999,
       Create,
       Information,
       DataAccessLayerException,
       FatalErrorAndHalt,
       NicePrintErrror,
       PotentiallyFatal,
       Terminate,
    }
}
