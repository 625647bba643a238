/*
 * Maps one Valuta row, keyed by DbId and the string Valutakod, which Key() returns, holding
 * Valutanamn, a nullable VidAnkomst flag, a nullable Valutakurs decimal, an integer Faktor and a
 * nullable Uppdaterad time.
 */
#region Using directives

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using FendafenInterface;

#endregion

namespace FendafenDatabase
{
	[Table("Valuta")]
	public partial class VALUTA:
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
		public System.String Valutakod { get; set; } 
		
		public System.String Valutanamn { get; set; } 
		
		public System.Boolean? VidAnkomst { get; set; } 
		
		public System.Decimal? Valutakurs { get; set; } 
		
		/// <summary>
		/// Faktor is non-nullable and starts at 0 on a new object, while Valutakurs and Uppdaterad
		/// start as null.
		/// </summary>
		public Int32 Faktor { get; set; } 
		
		public System.DateTime? Uppdaterad { get; set; } 

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

		#region ConstructorGenerator

		public System.String Key()
		{
			return Valutakod;
		}

		#endregion

	}
}
