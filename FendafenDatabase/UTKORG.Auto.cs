/*
 * Maps one Utkorg row, keyed by DbId and the string Kortnamn, which Key() returns, holding Namn,
 * Buntnr, a non-nullable Buntbel decimal, Filnamn, Sign and a date.
 */
#region Using directives

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using FendafenInterface;

#endregion

namespace FendafenDatabase
{
	[Table("Utkorg")]
	public partial class UTKORG:
		IEfExtension<System.String>, IDefaultSetter, ISkyddadDbId
	{

		partial void OnSetDefaults();

		public void SetDefaults ()
		{
			OnSetDefaults();
		}

		
		[Key] 
		[Column(Order=1)] 
		[FendafenTransferIgnore] 
		[DatabaseGenerated(DatabaseGeneratedOption.None)] 
		public Int32 DbId { get; set; } 
		
		[Key] 
		[Column(Order=2)] 
		public System.String Kortnamn { get; set; } 
		
		public System.String Namn { get; set; } 
		
		public Int32 Buntnr { get; set; } 
		
		/// <summary>
		/// Datum is a DateTime while Klockan is a separate string, so the two are set and read
		/// independently.
		/// </summary>
		public System.DateTime Datum { get; set; } 
		
		public System.String Klockan { get; set; } 
		
		public System.String Sign { get; set; } 
		
		public System.Decimal Buntbel { get; set; } 
		
		public System.String Filnamn { get; set; } 

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

		#region ConstructorGenerator

		public System.String Key()
		{
			return Kortnamn;
		}

		#endregion

	}
}
