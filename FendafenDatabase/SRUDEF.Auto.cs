/*
 * Maps one Srudef row, keyed by DbId and the integer Ref, which Key() returns. Except for Radtyp,
 * the other columns are nullable or strings, so a row read from the database can leave them null.
 */
#region Using directives

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using FendafenInterface;

#endregion

namespace FendafenDatabase
{
	[Table("Srudef")]
	public partial class SRUDEF:
		IEfExtension<Int32>, IDefaultSetter, ISkyddadDbId
	{

		partial void OnSetDefaults();

		public void SetDefaults ()
		{
			OnSetDefaults();
		}

		
		/// <summary>
		/// The code that creates the row must set this value, because the database supplies none.
		/// </summary>
		[Key] 
		[Column(Order=1)] 
		[FendafenTransferIgnore] 
		[DatabaseGenerated(DatabaseGeneratedOption.None)] 
		public Int32 DbId { get; set; } 
		
		[Key] 
		[Column(Order=2)] 
		public Int32 Ref { get; set; } 
		
		/// <summary>
		/// SRUkod and SRUkod2 are separate nullable codes, and neither is part of the key.
		/// </summary>
		public System.Int32? SRUkod { get; set; } 
		
		public System.String Text1 { get; set; } 
		
		public System.String Text2 { get; set; } 
		
		public System.Int32? Placering1 { get; set; } 
		
		public System.Int32? Placering2 { get; set; } 
		
		public System.Int32? Placering3 { get; set; } 
		
		public System.Int32? Placering4 { get; set; } 
		
		public System.Int32? Placering5 { get; set; } 
		
		public System.String EUBAS1 { get; set; } 
		
		public System.String EUBAS2 { get; set; } 
		
		public System.String BAS1 { get; set; } 
		
		public System.String BAS2 { get; set; } 
		
		/// <summary>
		/// Radtyp is the only non-nullable column outside the key, so a new object starts with 0
		/// here.
		/// </summary>
		public Int32 Radtyp { get; set; } 
		
		public System.Boolean? Dubbl { get; set; } 
		
		public System.Boolean? TeckenVend { get; set; } 
		
		public System.String BlankTecken { get; set; } 
		
		public System.Boolean? Sidbyte { get; set; } 
		
		public System.Int32? RadForegAr { get; set; } 
		
		public System.Boolean? Undertr { get; set; } 
		
		public System.Int32? SRUkod2 { get; set; } 
		
		public System.Boolean? Tabu { get; set; } 
		
		public System.String SRUvisad { get; set; } 

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

		#region ConstructorGenerator

		public Int32 Key()
		{
			return Ref;
		}

		#endregion

	}
}
