namespace Draravo.Repositories.Fendafen
{
    // Motsvarar Var\_Status i Draravo Fendafen
    public enum DraravoStatus
    {
        /// <summary>
        /// Values are implicit from zero and must keep their order to match the status codes Draravo
        /// returns.
        /// </summary>
        Ok = 0,             		// Allt i sin ordning
        TabellSlut,         		// Inget ytterligare record kan adderas
        EjUnik,             		// Recordet som skall adderas finns redan (Mer än UNIC_MAX)
        SkivaFull,          		// Det finns ingen plats på skivan
        FannsEj,            		// Efterfrågat record finns inte
        Oforandrad,         		// Vid uppdatering, information densamma
        LasKonflikt,    			// Någon (annan) user jobbar i tabellen
        BehorKonflikt,  			// Ni saknar nödvändiga rättigheter
        /// <summary>
        /// Adding a member anywhere but the end would shift every value after it.
        /// </summary>
        TpLasKonflikt   			// Konflikt vid låsning av tabellpost (gäller 4.2)
    }
}
