/*
 * Maps one Rekar row, keyed by DbId and Start_man, holding Slut_man, an ARS_STATUS_ENUM status and
 * several period fields, some nullable. Unlike the other entities here it does not list
 * ISkyddadDbId, yet DbId is still a key column and the foreign key for Nyckel.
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
	[Table("Rekar")]
	[DebuggerDisplay("{Start_man}-{Slut_man}")]
	public partial class REKAR:
		IEfExtension<Int32>, IDefaultSetter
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
		[Period()]
		public Int32 Start_man { get; set; } 
		
		[Period()]
		public Int32 Slut_man { get; set; } 
		
		public ARS_STATUS_ENUM Status { get; set; } 
		
		[Period()]
		public System.Int32? Bokslut { get; set; } 
		
		[Period()]
		public System.Int32? Foreg_ar { get; set; } 
		
		[Period()]
		public Int32 Forsta_ar { get; set; } 
		
		public System.Boolean? Ofullst { get; set; } 
		
		public Int32 Datavers { get; set; } 
		
		public Int32 Kptyp { get; set; } 
		
		public System.Int32? Uppform { get; set; } 

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

		#region ConstructorGenerator

		/// <summary>
		/// Returns only Start_man, so a caller must know DbId separately to find the row.
		/// </summary>
		public Int32 Key()
		{
			return Start_man;
		}

		#endregion

	}
}
