/*
 * Identifies one company's fiscal-year database by company Guid and fiscal year ID. CompanyName is
 * used only by ToString and takes no part in equality or hashing.
 */
using System;

namespace Draravo.CommonTypes
{

	public class DatabaseSelector : IEquatable<DatabaseSelector>
	{
		public Guid CompanyId { get; set; }
		public string FiscalYearId { get; set; }

		public string CompanyName { get; set; }

		public DatabaseSelector(Guid companyId, string fiscalYearId, string name = "?")
		{
			CompanyId = companyId;
			FiscalYearId = fiscalYearId;
			CompanyName = name;
		}

		public override string ToString()
		{
			return CompanyName + " - " + FiscalYearId;
		}

		public bool Equals(DatabaseSelector other)
		{
			if (ReferenceEquals(other, null))
				return false;
			if (CompanyId != other.CompanyId)
				return false;
			if (FiscalYearId != other.FiscalYearId)
				return false;
			return true;
		}

		public override int GetHashCode()
		{
			// Hashes the same two fields Equals compares, combined with bitwise OR; a null year
			// adds nothing.
			var result = CompanyId.GetHashCode();

			if (FiscalYearId != null)
				result |= FiscalYearId.GetHashCode();

			return result;
		}

		public override bool Equals(object obj)
		{
			// Any object that is not a DatabaseSelector becomes null and compares unequal.
			return Equals(obj as DatabaseSelector);
		}
	}
}
