/*
 * Moves one record between a table's current row and a T through Record<T>. FromTable copies the
 * row's transferable properties into a new T and then runs SetDefaults, so defaults see the loaded
 * values. ToTable builds a row from every public property and writes it.
 */
using DraravoRow = Draravo.Model.DraravoRow;

namespace FendafenInterface
{
	public class DraravoConvertible<T> where T : IDefaultSetter, new()
	{
		public T Record { get; set; }

		public void FromTable(BaseTable btable)
		{
			var table = btable.GetBaseTable();
			var row = table.GetRow();

			Record = new T();
			new Record<T>().CreateFieldsFromRow(Record, row);
			Record.SetDefaults();
		}

		public void ToTable(BaseTable btable)
		{
			var table = btable.GetBaseTable();
			var row = new Record<T>().CreateRowFromFields(Record);
			table.WriteRecordFromRow(row);
		}
	}
}
