/*
 * Maps one row of the Period table, keyed by DbId and Perstart, holding Perslut, Antal and a
 * nullable Overhopp flag. The row belongs to the Lagringsnyckel whose key equals DbId, and Key()
 * returns Perstart alone.
 */
#region Using directives

using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

using FendafenInterface;

#endregion

namespace FendafenDatabase
{
	[Table("Period")]
	public partial class PERIOD:
		IEfExtension<Int32>, IDefaultSetter, ISkyddadDbId
	{

		partial void OnSetDefaults();

		public void SetDefaults ()
		{
			OnSetDefaults();
		}

		
		/// <summary>
		/// The application must set this value, because the database generates none.
		/// </summary>
		[Key] 
		[Column(Order=1)] 
		[FendafenTransferIgnore] 
		[DatabaseGenerated(DatabaseGeneratedOption.None)] 
		public Int32 DbId { get; set; } 
		
		[Key] 
		[Column(Order=2)] 
		[Period] 
		public Int32 Perstart { get; set; } 
		
		[Period] 
		public Int32 Perslut { get; set; } 
		
		public Int32 Antal { get; set; } 
		
		public System.Boolean? Overhopp { get; set; } 

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

		#region ConstructorGenerator

		public Int32 Key()
		{
			return Perstart;
		}

		#endregion

	}
}
