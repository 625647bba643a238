/*
 * Maps one Persaldo row: two nullable balances, Dsaldo and Ksaldo, for a Kontonr, a METADIM and a
 * DIM value, a Spec string and a Period, within the Lagringsnyckel given by DbId. PERSALDO_Key
 * holds the same key without DbId, so Key() returns a value that can be compared and hashed apart
 * from the row. Because PERSALDO_Key implements IEquatable and GetHashCode, it works as a
 * dictionary key. SetDefaults only forwards to OnSetDefaults, which another part of the partial
 * class may implement.
 */
#region Using directives

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;

using FendafenInterface;

#endregion

namespace FendafenDatabase
{
	[Table("Persaldo")]
	[DebuggerDisplay("{Kontonr}/{Metadim}/{Dim}/{Spec}")]
	public partial class PERSALDO:
		IEfExtension<PERSALDO_Key>, IDefaultSetter, ISkyddadDbId
	{

		partial void OnSetDefaults();

		public void SetDefaults ()
		{
			OnSetDefaults();
		}

		
		/// <summary>
		/// The application writes this value, since the database generates none, and it is also the
		/// foreign key behind Nyckel.
		/// </summary>
		[Key] 
		[Column(Order=1)] 
		[FendafenTransferIgnore] 
		[DatabaseGenerated(DatabaseGeneratedOption.None)] 
		public Int32 DbId { get; set; } 
		
		[Key] 
		[Column(Order=2)] 
		public System.String Kontonr { get; set; } 
		
		[Key] 
		[Column(Order=3)] 
		public METADIM Metadim { get; set; } 
		
		[Key] 
		[Column(Order=4)] 
		public DIM Dim { get; set; } 
		
		[Key] 
		[Column(Order=5)] 
		public System.String Spec { get; set; } 
		
		/// <summary>
		/// Period is the last key column; Key() includes it, but DebuggerDisplay and ToString leave
		/// it out.
		/// </summary>
		[Key] 
		[Column(Order=6)] 
		[Period()]
		public System.Int32 Period { get; set; } 
		
		public System.Decimal? Dsaldo { get; set; } 
		
		public System.Decimal? Ksaldo { get; set; } 

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }


		#region Denormalisera / Ändra felaktig data

		[FendafenTransferIgnore()]
		public string DebuggerDisplay
		{
		    get { return String.Format("{0}/{1}/{2}/{3}", Kontonr, Metadim, Dim, Spec); }
		}

		#endregion


		/// <summary>
		/// Example: Kontonr "1930", Metadim LOPANDE, Dim DIM_KST, Spec "A", Dsaldo 100 and Ksaldo
		/// null give "1930/LOPANDE/DIM_KST/A:100, ", because enums print by name and a null decimal
		/// prints as nothing.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}/{1}/{2}/{3}:{4}, {5}", Kontonr, Metadim, Dim, Spec, Dsaldo, Ksaldo);
		}

		#region ConstructorGenerator

		public PERSALDO_Key Key()
		{
			return new PERSALDO_Key
			{ Kontonr = Kontonr, Metadim = Metadim, Dim = Dim, Spec = Spec, Period = Period };
		}

		#endregion

		/// <summary>
		/// These numeric values are what the key column holds, so changing them changes how
		/// existing rows are read.
		/// </summary>
		public enum METADIM
		{
		    IB = 2,
			LOPANDE = 4
		}

		public enum DIM
		{
		    DIM_HUVUDKONTO = 0,
		    DIM_KST = 1,
		    DIM_PROJ = 2,
		    DIM_EGFORVARV = 3
		}

	}

	#region Key class 

	public class PERSALDO_Key: IEquatable<PERSALDO_Key>
	{
		public System.String Kontonr { get; set; }

		public PERSALDO.METADIM Metadim { get; set; }

		public PERSALDO.DIM Dim { get; set; }

		public System.String Spec { get; set; }

		public System.Int32 Period { get; set; }


		public override int GetHashCode()
			{ return Kontonr.GetHashCode() ^ Metadim.GetHashCode() ^ Dim.GetHashCode() ^ Spec.GetHashCode() ^ Period.GetHashCode(); }
    
		/// <summary>
		/// Ordinal comparison of the strings, as GetHashCode hashes them; a null other or a null
		/// Kontonr or Spec throws instead of returning false.
		/// </summary>
		public bool Equals(PERSALDO_Key other)
		{
			if (!this.Kontonr.Equals(other.Kontonr, StringComparison.Ordinal))
				return false;

			if (!this.Metadim.Equals(other.Metadim))
				return false;

			if (!this.Dim.Equals(other.Dim))
				return false;

			if (!this.Spec.Equals(other.Spec, StringComparison.Ordinal))
				return false;

			if (!this.Period.Equals(other.Period))
				return false;

			return true;
		}

		public override string ToString()
		{
			return string.Format("{0}, {1}, {2}, {3}, {4}", Kontonr, Metadim, Dim, Spec, Period);
		}

	}

	#endregion
}
