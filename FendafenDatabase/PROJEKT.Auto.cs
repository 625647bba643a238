/*
 * Maps one Projekt row, identified within a Lagringsnyckel (DbId) by the string Projnr, with
 * ProjNamn and an Avslutat flag. Key() returns only Projnr, so rows under different DbId values
 * can give equal keys.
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
	[Table("Projekt")]
	[DebuggerDisplay("{Projnr} - {ProjNamn}")]
	public partial class PROJEKT:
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
		public System.String Projnr { get; set; } 
		
		public System.String ProjNamn { get; set; } 
		
		/// <summary>
		/// This property is non-nullable, so a new object starts with false.
		/// </summary>
		public System.Boolean Avslutat { get; set; } 

		[ForeignKey("DbId")]
		public virtual Lagringsnyckel Nyckel { get; set; }

		#region ConstructorGenerator

		public System.String Key()
		{
			return Projnr;
		}

		#endregion

	}
}
