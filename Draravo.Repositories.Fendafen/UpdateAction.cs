/*
 * Update callback that receives a matched row and a writer for storing the changed row.
 */
using System;
using Draravo.Model;

namespace Draravo.Repositories.Fendafen
{
	public delegate void UpdateAction(Action<DraravoRow> writeRow, DraravoRow foundRow);
}
