/*
 * Declares two small interfaces and many enumerations for the FendafenDatabase namespace.
 * IEfExtension<T_key> is for entities that carry an integer DbId, a Lagringsnyckel and a typed
 * key. ISkyddadDbId declares the same DbId on its own. Every enum member has an explicit number,
 * so reordering members does not renumber them. Changing a number, however, remaps any integer
 * already stored or exchanged. A few enums also carry DataContract/EnumMember attributes for
 * string serialization and Display attributes for human-readable names.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

using FendafenInterface;

namespace FendafenDatabase {
	/// <summary>
	/// Implementers must supply DbId, Nyckel and Key() in addition to whatever IDefaultSetter
	/// requires; T_key is the type that Key() returns.
	/// </summary>
	public interface IEfExtension<T_key> : IDefaultSetter {
		int DbId { get; set; }
		Lagringsnyckel Nyckel { get; set; }
		T_key Key();
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// Declares the same DbId signature as IEfExtension, so a class implementing both can satisfy
	/// both with one public DbId property.
	/// </summary>
	public interface ISkyddadDbId {
		int DbId { get; set; }
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// The NONE member is 0, so an unassigned field of this type, whose default is 0, reads as
	/// MOMSPERIODICITET_NONE.
	/// </summary>
	public enum MOMSPERIODICITET {
		MOMSPERIODICITET_NONE = 0,
		MOMSPERIODICITET_MONTHLY = 1,
		MOMSPERIODICITET_QUARTERLY = 2,
		MOMSPERIODICITET_YEARLY = 3,
	}
}
namespace FendafenDatabase {
			/// <summary>
			/// With DataContract on an enum, DataContractSerializer writes only members marked
			/// EnumMember, using the Value string ("both", "debit", "credit") rather than the
			/// number. Because numbering starts at 1, an unset value of 0 has no EnumMember and
			/// cannot be serialized that way.
			/// </summary>
			[DataContract]
	public enum NORMAL_BALANCE {
				/// <summary>
				/// Display(Name) supplies a display string readable through reflection, for example
				/// GetCustomAttribute&lt;DisplayAttribute&gt;(); it does not affect the serialized
				/// value.
				/// </summary>
				[Display(Name = "Båda")]
		[EnumMember(Value = "both")]
		both = 1,
				[Display(Name = "Debet")]
		[EnumMember(Value = "debit")]
		debit = 2,
				[Display(Name = "Kredit")]
		[EnumMember(Value = "credit")]
		credit = 3,
	}
}
namespace FendafenDatabase {
			/// <summary>
			/// Same numbers and strings as NORMAL_BALANCE, but a separate type, so converting
			/// between the two needs an explicit cast.
			/// </summary>
			[DataContract]
	public enum NORMAL_TRANSACTION {
				[Display(Name = "Båda")]
		[EnumMember(Value = "both")]
		both = 1,
				[Display(Name = "Debet")]
		[EnumMember(Value = "debit")]
		debit = 2,
				[Display(Name = "Kredit")]
		[EnumMember(Value = "credit")]
		credit = 3,
	}
}
namespace FendafenDatabase {
			/// <summary>
			/// Serialized as lowercase strings like the enums above, but without Display
			/// attributes, so no display names are attached.
			/// </summary>
			[DataContract]
	public enum QUANTITY_CHECK {
				[EnumMember(Value = "none")]
		none = 1,
				[EnumMember(Value = "prohibited")]
		prohibited = 2,
				[EnumMember(Value = "mandatory")]
		mandatory = 3,
				[EnumMember(Value = "warnifgiven")]
		warnifgiven = 4,
				[EnumMember(Value = "warnifnotgiven")]
		warnifnotgiven = 5,
				[EnumMember(Value = "autovalue")]
		autovalue = 6,
	}
}
namespace FendafenDatabase {
			/// <summary>
			/// Each member has both a Display name and an EnumMember string; the integers 1–4 are
			/// what a numeric store or cast sees.
			/// </summary>
			[DataContract]
	public enum TYPE {
				[Display(Name = "Tillgång")]
		[EnumMember(Value = "asset")]
		asset = 1,
				[Display(Name = "Skuld")]
		[EnumMember(Value = "liability")]
		liability = 2,
				[Display(Name = "Intäkt")]
		[EnumMember(Value = "income")]
		income = 3,
				[Display(Name = "Kostnad")]
		[EnumMember(Value = "cost")]
		cost = 4,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// Like most enums here it starts at 1, so default(DIAGRAMTYP_ENUM) is 0, which is not a named
	/// member; Enum.IsDefined returns false for it.
	/// </summary>
	public enum DIAGRAMTYP_ENUM {
		DIAGRAMTYP_AUTOMATISK = 1,
		DIAGRAMTYP_CHANGE = 2,
		DIAGRAMTYP_BALANCE = 3,
		DIAGRAMTYP_CHANGE_BUDGET = 4,
		DIAGRAMTYP_CHANGE_LASTYEAR = 5,
		DIAGRAMTYP_BUDGET_DEVIATION = 6,
		DIAGRAMTYP_CUM_BUDGET_DEVIATION = 7,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// Starts at 0, so the default value of this type is DIM_HUVUDKONTO.
	/// </summary>
	public enum DIM {
		DIM_HUVUDKONTO = 0,
		DIM_KST = 1,
		DIM_PROJ = 2,
		DIM_EGFORVARV = 3,
	}
}
namespace FendafenDatabase {
	public enum DISPOSITION_ENUM {
		DISP_EN_PER_OBJ = 1,
		DISP_OBJ_TOTAL = 2,
		DISP_UPPD_PER_OBJ = 3,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// Values leave gaps between neighbours, so new members can fit between them without
	/// renumbering. In the 400s the tens digit groups members and the units digit 0, 1 or 2
	/// separates the variants, for example 410, 411 and 412 for REDUCERAD_MOMS1.
	/// </summary>
	public enum DRADPLACERING {
		DRADPLACERING_VARA = 100,
		DRADPLACERING_VARUNETTO = 190,
		DRADPLACERING_ADMINISTRATIV = 200,
		DRADPLACERING_MOMSUNDERLAG_FULL_MOMS = 400,
		DRADPLACERING_MOMSBELOPP_FULL_MOMS = 401,
		DRADPLACERING_MOMSUNDERLAG_FULL_MOMS_VALUTA = 402,
		DRADPLACERING_MOMSUNDERLAG_REDUCERAD_MOMS1 = 410,
		DRADPLACERING_MOMSBELOPP_REDUCERAD_MOMS1 = 411,
		DRADPLACERING_MOMSUNDERLAG_REDUCERAD_MOMS1_VALUTA = 412,
		DRADPLACERING_MOMSUNDERLAG_REDUCERAD_MOMS2 = 420,
		DRADPLACERING_MOMSBELOPP_REDUCERAD_MOMS2 = 421,
		DRADPLACERING_MOMSUNDERLAG_REDUCERAD_MOMS2_VALUTA = 422,
		DRADPLACERING_MOMSUNDERLAG_MOMSBEFRIAT = 430,
		DRADPLACERING_MOMSUNDERLAG_MOMSBEFRIAT_VALUTA = 432,
		DRADPLACERING_SUMMAMOMS = 490,
		DRADPLACERING_AVRUNDNING = 500,
		DRADPLACERING_FAKTURATOTAL = 600,
		DRADPLACERING_FORFALLODATUM = 700,
	}
}
namespace FendafenDatabase {
	public enum DRADTYP {
		DRADTYP_ARTIKEL = 1,
		DRADTYP_FRITEXT = 2,
		DRADTYP_TOMRAD = 3,
	}
}
namespace FendafenDatabase {
	public enum EG_RADTYP_ENUM {
		RAD_RUBRIK = 1,
		RAD_KONTORAD = 2,
		RAD_FOT = 3,
		RAD_SUMMARAD = 4,
		RAD_TOMRAD = 5,
		RAD_INGEN = 6,
	}
}
namespace FendafenDatabase {
	public enum EG_UPPFORM_ENUM {
		EG_UPPFORM_BFL = 1,
		EG_UPPFORM_ARL = 2,
		EG_UPPFORM_K1 = 3,
		EG_UPPFORM_K2 = 4,
		EG_UPPFORM_K3 = 5,
	}
}
namespace FendafenDatabase {
	public enum FAKTUNDERTYP_ENUM {
		FAKTUNDERTYP_NORMALFAKT = 1,
		FAKTUNDERTYP_KREDITFAKT = 2,
		FAKTUNDERTYP_RENTEFAKT = 3,
	}
}
namespace FendafenDatabase {
	public enum FFORM_ENUM {
		FF_INGEN = 1,
		FF_EF = 2,
		FF_HB = 3,
		FF_KB = 4,
		FF_EB = 5,
		FF_EK = 6,
		FF_AB = 7,
		FF_IF = 8,
		FF_ST = 9,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// The FKURVA members are offset from KURVA_ENUM by two: FKURVA_1 is 3 while KURVA_1 is 1, so a
	/// cast between the types does not keep the curve number.
	/// </summary>
	public enum FORDELN_ENUM {
		JEMN_FORDELN = 1,
		MANUELL_FORDELN = 2,
		FKURVA_1 = 3,
		FKURVA_2 = 4,
		FKURVA_3 = 5,
		FKURVA_4 = 6,
	}
}
namespace FendafenDatabase {
	public enum FORMAT_ENUM {
		FULLST = 1,
		HELA_KR = 2,
		TKR_1 = 3,
		TKR_0 = 4,
		PROCENT = 5,
		FORMAT_KONTONR = 6,
		FORMAT_KONTONAMN = 7,
		PROCENT_1 = 8,
		PROCENT_2 = 9,
	}
}
namespace FendafenDatabase {
	public enum FORT_TYP_ENUM {
		TYP_FORTECKN = 1,
		TYP_KUNDRESK = 2,
		TYP_LEVRESK = 3,
		TYP_KUNDRESK_STOR = 4,
		TYP_LEVRESK_STOR = 5,
	}
}
namespace FendafenDatabase {
	public enum GRUPP_TYP_ENUM {
		NORMAL_GRUPP = 1,
		TOTAL_GRUPP = 2,
		EJNOLL_GRUPP = 3,
	}
}
namespace FendafenDatabase {
	public enum IKONTON_ENUM {
		IKONTON_STANDARD = 1,
		IKONTON_SPECIELLA = 2,
	}
}
namespace FendafenDatabase {
	public enum JOURNAL_ENUM {
		JOURNAL_ANKOMST = 1,
		JOURNAL_ATTEST = 2,
		JOURNAL_BETALNING = 3,
		JOURNAL_ATERRAPPORT = 4,
	}
}
namespace FendafenDatabase {
	public enum KOLTYP_ENUM {
		RESULTAT = 1,
		BUDGET = 2,
		FOREGAR = 3,
		INGBAL = 4,
		UTGBAL = 5,
		FORENDR = 6,
		DIFFERENS = 7,
		ANDEL = 8,
		AVVIKELSE = 9,
		OMS = 10,
		OMSL = 11,
		TOM_KOLUMN = 12,
		KOL_NR = 13,
		KOL_NAMN = 14,
		UTGBAL_FOREGAR = 15,
		INGSALDO = 16,
		UTGSALDO = 17,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// Starts at 0, so an unset field reads as KPI_NORMAL.
	/// </summary>
	public enum KPINNEH {
		KPI_NORMAL = 0,
		KPI_JORDBRUK = 1,
		KPI_FORENING = 2,
		KPI_STOR = 3,
	}
}
namespace FendafenDatabase {
	public enum KPTYP32_ENUM {
		KPTYP32_EGEN = 1,
		KPTYP32_BAS = 2,
		KPTYP32_EUBAS = 3,
		KPTYP32_BASK1 = 4,
	}
}
namespace FendafenDatabase {
	public enum KPTYPRADIO_ENUM {
		KPTYPRADIO_STD = 1,
		KPTYPRADIO_ANNATS = 2,
		KPTYPRADIO_EGEN = 3,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// NYKPTYP_ENUM lists the same names after an extra SAMMA = 1, so each shared name is one
	/// higher there: KPTYP_BAS96 is 3 but NYKPTYP_BAS96 is 4. Map by name, not by cast.
	/// </summary>
	public enum KPTYP_ENUM {
		KPTYP_EGEN = 1,
		KPTYP_BAS95 = 2,
		KPTYP_BAS96 = 3,
		KPTYP_EUBAS97 = 4,
		KPTYP_BASK1 = 5,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// The hundreds digit groups the kinds of row and the tens digit picks the variant within a
	/// group, for example 310, 320 and 330 for the RENTA rows.
	/// </summary>
	public enum KRADTYP {
		KRADTYP_KAPITAL_FAKTURATOTAL = 110,
		KRADTYP_KAPITAL_DETALJ = 120,
		KRADTYP_KAPITAL_INKASSO_FAKTURATOTAL = 210,
		KRADTYP_KAPITAL_INKASSO_DETALJ = 220,
		KRADTYP_RENTA_DOKUMENTTOTAL = 310,
		KRADTYP_RENTA_FAKTURATOTAL = 320,
		KRADTYP_RENTA_DETALJ = 330,
		KRADTYP_AVGIFT_PAMINNELSE = 410,
		KRADTYP_AVGIFT_INKASSO = 420,
		KRADTYP_TOMRAD = 510,
		KRADTYP_FRITEXTRAD = 520,
		KRADTYP_AVRUNDNING = 610,
	}
}
namespace FendafenDatabase {
	public enum KRAVTYP {
		KRAVTYP_PAMINNELSE = 100,
		KRAVTYP_INKASSOKRAV = 200,
	}
}
namespace FendafenDatabase {
	public enum KSTPROJKONTROLL_ENUM {
		KSTPROJKONTROLL_INGEN = 1,
		KSTPROJKONTROLL_MASTE_ANGES = 2,
		KSTPROJKONTROLL_FAR_EJ_ANGES = 3,
		KSTPROJKONTROLL_FAST_VERDE = 4,
	}
}
namespace FendafenDatabase {
	public enum KURVA_ENUM {
		KURVA_1 = 1,
		KURVA_2 = 2,
		KURVA_3 = 3,
		KURVA_4 = 4,
	}
}
namespace FendafenDatabase {
	public enum LEVURVAL_ENUM {
		LEVURVAL_SAMTLIGA = 1,
		LEVURVAL_NUMMER = 2,
		LEVURVAL_KATEGORI = 3,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// Members are numbered 1–12, so each number matches its suffix; MAN7 is 7.
	/// </summary>
	public enum MANTITEL_ENUM {
		MAN1 = 1,
		MAN2 = 2,
		MAN3 = 3,
		MAN4 = 4,
		MAN5 = 5,
		MAN6 = 6,
		MAN7 = 7,
		MAN8 = 8,
		MAN9 = 9,
		MAN10 = 10,
		MAN11 = 11,
		MAN12 = 12,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// From IB upward each value is a single bit (2, 4, 8, 16, 64, 128, 256), with 32 skipped, so
	/// they can be OR-ed: IB | BUDG gives 130. BEL is 0, so it can only be recognised by equality,
	/// not by a bit test.
	/// </summary>
	public enum METADIM {
		BEL = 0,
		KVANT = 1,
		IB = 2,
		LOPANDE = 4,
		BOKSL_1 = 8,
		BOKSL_2 = 16,
		ARSBUDG = 64,
		BUDG = 128,
		KONTOAVSL = 256,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// Parallel to MULTI_ENUM: both use 1–6 for corresponding member names, so a cast between them
	/// keeps the position.
	/// </summary>
	public enum MULTITYP_ENUM {
		MULTITYP_ENGANG = 1,
		MULTITYP_KST = 2,
		MULTITYP_PROJ = 3,
		MULTITYP_PROJ_PAGAENDE = 4,
		MULTITYP_PROJ_AVSLUTAT = 5,
		MULTITYP_FORTECKNPOST = 6,
	}
}
namespace FendafenDatabase {
	public enum MULTI_ENUM {
		MULTI_NEJ = 1,
		MULTI_KST = 2,
		MULTI_PROJ = 3,
		MULTI_PROJ_PAG = 4,
		MULTI_PROJ_AVSL = 5,
		MULTI_FORT = 6,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// Offset by one from KPTYP32_ENUM because SAMMA takes 1: KPTYP32_EGEN is 1 but NYKPTYP32_EGEN
	/// is 2.
	/// </summary>
	public enum NYKPTYP32_ENUM {
		NYKPTYP32_SAMMA = 1,
		NYKPTYP32_EGEN = 2,
		NYKPTYP32_BAS = 3,
		NYKPTYP32_EUBAS = 4,
	}
}
namespace FendafenDatabase {
	public enum NYKPTYP_ENUM {
		NYKPTYP_SAMMA = 1,
		NYKPTYP_EGEN = 2,
		NYKPTYP_BAS95 = 3,
		NYKPTYP_BAS96 = 4,
		NYKPTYP_EUBAS97 = 5,
		NYKPTYP_BASK1 = 6,
	}
}
namespace FendafenDatabase {
	public enum NYKPTYP_RADIO_ENUM {
		NYKPTYP_RADIO_INGEN = 1,
		NYKPTYP_RADIO_EGEN = 2,
		NYKPTYP_RADIO_BAS2EU = 3,
		NYKPTYP_RADIO_EU2BAS = 4,
	}
}
namespace FendafenDatabase {
	public enum OBJGRUPP_ENUM {
		OBJGRUPP_KST = 1,
		OBJGRUPP_PROJ = 2,
	}
}
namespace FendafenDatabase {
	public enum OBJTYP_ENUM {
		VALT_OBJ = 1,
		HUVUDKONTO = 2,
		FAST_KST = 3,
		OSPEC_KST = 4,
		VALT_KST = 5,
		FAST_PROJ = 6,
		OSPEC_PROJ = 7,
		VALT_PROJ = 8,
	}
}
namespace FendafenDatabase {
	public enum OBJVAL_ENUM {
		OBJVAL_KST = 1,
		OBJVAL_PROJ = 2,
		OBJVAL_PPROJ = 3,
		OBJVAL_APROJ = 4,
	}
}
namespace FendafenDatabase {
	public enum OCRKONTROLL_ENUM {
		OCRKONTROLL_INGEN = 1,
		OCRKONTROLL_KONTROLL = 2,
		OCRKONTROLL_KONTROLLLENGD = 3,
	}
}
namespace FendafenDatabase {
	public enum OMFATTNING_ENUM {
		OMFATTN_PERIOD = 1,
		OMFATTN_VERIFIKAT = 2,
	}
}
namespace FendafenDatabase {
	public enum OVERFORINGSSETT_ENUM {
		OVERFORINGSSETT_BGCOM = 1,
		OVERFORINGSSETT_UTKORGEN = 2,
		OVERFORINGSSETT_INGEN = 3,
	}
}
namespace FendafenDatabase {
	public enum OVERFORINGSSETT_PG_ENUM {
		OVERFORINGSSETT_PG_INGEN = 1,
		OVERFORINGSSETT_PG_MODEM = 2,
	}
}
namespace FendafenDatabase {
	public enum PERTYP_ENUM {
		VALD_PERIOD = 1,
		ACKUMULERAT = 2,
		HELA_ARET = 3,
		FAST_PERIOD = 4,
	}
}
namespace FendafenDatabase {
	public enum PRICKFORSLAG_ENUM {
		PRICKFORSLAG_ALLA = 1,
		PRICKFORSLAG_INGA = 2,
		PRICKFORSLAG_INOM_DAGAR = 3,
		PRICKFORSLAG_INTELLIGENT = 4,
	}
}
namespace FendafenDatabase {
	public enum RADTEXTTYP_ENUM {
		RADTEXTTYP_SYSTEM = 1,
		RADTEXTTYP_ANV = 2,
		RADTEXTTYP_STRUKEN_BORTTAGEN = 3,
		RADTEXTTYP_STRUKEN_RETTAD = 4,
		RADTEXTTYP_ELIMINERING = 5,
		RADTEXTTYP_NYRAD_RETTAD = 6,
		RADTEXTTYP_NYRAD_INFORD = 7,
		RADTEXTTYP_FILREFERENS = 8,
		RADTEXTTYP_FILREFERENS_EXT = 9,
		RADTEXTTYP_BETINFO_MOTTKONTO = 10,
		RADTEXTTYP_BETINFO_OCRREFERENS = 11,
	}
}
namespace FendafenDatabase {
	public enum RAPTYP_ENUM {
		RESULTAT_RAP = 1,
		BALANS_RAP = 2,
		COMBO_RAP = 3,
	}
}
namespace FendafenDatabase {
	public enum RRJMF_ENUM {
		RRJMF_FOREGAR = 1,
		RRJMF_BUDGET = 2,
	}
}
namespace FendafenDatabase {
	public enum RURAD_ENUM {
		RU_RUBRIK = 1,
		RU_SALDO = 2,
		RU_SUMMA = 3,
		RU_TKNSALDO = 4,
	}
}
namespace FendafenDatabase {
	public enum SD_ARBAVGKOD_ENUM {
		SD_ARBAVGKOD_INGEN = 1,
		SD_ARBAVGKOD_55 = 2,
		SD_ARBAVGKOD_57 = 3,
		SD_ARBAVGKOD_59 = 4,
		SD_ARBAVGKOD_61 = 5,
		SD_ARBAVGKOD_65 = 6,
	}
}
namespace FendafenDatabase {
	public enum SD_LONEKOD_ENUM {
		SD_LONEKOD_INGEN = 1,
		SD_LONEKOD_50 = 2,
		SD_LONEKOD_51 = 3,
		SD_LONEKOD_52 = 4,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// The numbers run 1–28 in declaration order, unrelated to the name suffixes: SD_MOMSKOD_10 is
	/// 19 and SD_MOMSKOD_50 is 10. Code that needs the suffix must map it by name.
	/// </summary>
	public enum SD_MOMSKOD_ENUM {
		SD_MOMSKOD_05 = 1,
		SD_MOMSKOD_06 = 2,
		SD_MOMSKOD_07 = 3,
		SD_MOMSKOD_08 = 4,
		SD_MOMSKOD_20 = 5,
		SD_MOMSKOD_21 = 6,
		SD_MOMSKOD_22 = 7,
		SD_MOMSKOD_23 = 8,
		SD_MOMSKOD_24 = 9,
		SD_MOMSKOD_50 = 10,
		SD_MOMSKOD_35 = 11,
		SD_MOMSKOD_36 = 12,
		SD_MOMSKOD_37 = 13,
		SD_MOMSKOD_38 = 14,
		SD_MOMSKOD_39 = 15,
		SD_MOMSKOD_40 = 16,
		SD_MOMSKOD_41 = 17,
		SD_MOMSKOD_42 = 18,
		SD_MOMSKOD_10 = 19,
		SD_MOMSKOD_11 = 20,
		SD_MOMSKOD_12 = 21,
		SD_MOMSKOD_30 = 22,
		SD_MOMSKOD_31 = 23,
		SD_MOMSKOD_32 = 24,
		SD_MOMSKOD_60 = 25,
		SD_MOMSKOD_61 = 26,
		SD_MOMSKOD_62 = 27,
		SD_MOMSKOD_48 = 28,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// The same states appear in SD_MOMSSATS_ORDNAD_ENUM in a different order, so casting does not
	/// preserve meaning: SD_MOMSSATS_MOMSFRI (5) cast becomes SD_MOMSSATS_ORDNAD_REDUCERAD_2.
	/// </summary>
	public enum SD_MOMSSATS_ENUM {
		SD_MOMSSATS_OKEND = 1,
		SD_MOMSSATS_OREDUCERAD = 2,
		SD_MOMSSATS_REDUCERAD_1 = 3,
		SD_MOMSSATS_REDUCERAD_2 = 4,
		SD_MOMSSATS_MOMSFRI = 5,
	}
}
namespace FendafenDatabase {
	public enum SD_MOMSSATS_ORDNAD_ENUM {
		SD_MOMSSATS_ORDNAD_OKEND = 1,
		SD_MOMSSATS_ORDNAD_MOMSFRI = 2,
		SD_MOMSSATS_ORDNAD_OREDUCERAD = 3,
		SD_MOMSSATS_ORDNAD_REDUCERAD_1 = 4,
		SD_MOMSSATS_ORDNAD_REDUCERAD_2 = 5,
	}
}
namespace FendafenDatabase {
	public enum SD_REDOVISA_ENUM {
		SD_REDOVISA_NEJ = 1,
		SD_REDOVISA_MOMS = 2,
		SD_REDOVISA_SKATT = 3,
	}
}
namespace FendafenDatabase {
	public enum SD_SKATTEAVDRAGKOD_ENUM {
		SD_SKATTEAVDRAGKOD_INGEN = 1,
		SD_SKATTEAVDRAGKOD_82 = 2,
		SD_SKATTEAVDRAGKOD_84 = 3,
		SD_SKATTEAVDRAGKOD_86 = 4,
	}
}
namespace FendafenDatabase {
	public enum SD_ULG_SKATTEAVDRAGKOD_ENUM {
		SD_ULG_SKATTEAVDRAGKOD_INGEN = 1,
		SD_ULG_SKATTEAVDRAGKOD_81 = 2,
		SD_ULG_SKATTEAVDRAGKOD_83 = 3,
		SD_ULG_SKATTEAVDRAGKOD_85 = 4,
	}
}
namespace FendafenDatabase {
	public enum T_ATG_ENUM {
		ATG_INGEN = 1,
		ATG_FLYTTA = 2,
		ATG_UTGA = 3,
		ATG_SPERRA = 4,
	}
}
namespace FendafenDatabase {
	public enum T_AVIADRESSNR {
		AVIADRESS1 = 1,
		AVIADRESS2 = 2,
		AVIPOSTADR = 3,
		AVILAND = 4,
	}
}
namespace FendafenDatabase {
	public enum T_AVITEXTTYP {
		AVIADRESS = 1,
		AVIMEDDELANDE = 2,
	}
}
namespace FendafenDatabase {
	public enum T_BETSTATUS {
		OBETALD = 1,
		BEVAKAS = 2,
		UTBETALD = 3,
		BETALD = 4,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// The OBSOLETE members still occupy 3–5; if they were removed, stored values 3–5 would have no
	/// named member, while KVITTNING would stay 6.
	/// </summary>
	public enum T_BSETTYP_ENUM {
		BG = 1,
		PG = 2,
		OBSOLETE_KONTANT = 3,
		OBSOLETE_CHECK = 4,
		OBSOLETE_UTL_CHECK = 5,
		KVITTNING = 6,
	}
}
namespace FendafenDatabase {
	public enum T_BUNTSTATUS {
		INGEN = 1,
		BEVAKADE = 2,
		BETALDA = 3,
	}
}
namespace FendafenDatabase {
	public enum T_KONTSTRAT {
		STRAT_GENDAT = 1,
		STRAT_BETDAT = 2,
		STRAT_ATERDAT = 3,
	}
}
namespace FendafenDatabase {
	public enum T_KOPPLING_ENUM {
		T_KOPPLING_Periodisk = 1,
		T_KOPPLING_Direkt = 2,
		T_KOPPLING_Ingen = 3,
	}
}
namespace FendafenDatabase {
	public enum T_KOPPL_ENUM {
		KOPPL_PERIODV = 1,
		KOPPL_DIREKT = 2,
		KOPPL_OKOPPL = 3,
		KOPPL_OKOPPL_R2 = 4,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// Mirrors T_KOPPL_ENUM member for member with the same numbers 1–4.
	/// </summary>
	public enum T_KOPPL_ENUM_NY_ENUM {
		KOPPL_PERIODV_NY = 1,
		KOPPL_DIREKT_NY = 2,
		KOPPL_OKOPPL_NY = 3,
		KOPPL_OKOPPL_R2_NY = 4,
	}
}
namespace FendafenDatabase {
	public enum T_MEDIUM_ENUM {
		MEDIUM_INGET = 1,
		MEDIUM_DISKETT = 2,
		MEDIUM_MODEM = 3,
		MEDIUM_AVIER = 4,
	}
}
namespace FendafenDatabase {
	public enum T_TEMPBUNTUTSKRSTAT {
		EJ_UTSKRIVNA = 1,
		UTSKRIVNA = 2,
	}
}
namespace FendafenDatabase {
	public enum T_TJENST {
		TJENST_LB = 120,
		TJENST_FS = 220,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// SERIE_A to SERIE_Z are 1–26, so a letter series' number is its alphabet position (SERIE_C is
	/// 3), and SERIE_AVSLUT at 0 is the default. The later members are not declared in numeric
	/// order, for example SERIE_BOKORDER 5000 before SERIE_KUNDFAKT 4101. Enum.GetValues returns
	/// them sorted by value, not in declaration order.
	/// </summary>
	public enum T_VERSERIE {
		SERIE_AVSLUT = 0,
		SERIE_A = 1,
		SERIE_B = 2,
		SERIE_C = 3,
		SERIE_D = 4,
		SERIE_E = 5,
		SERIE_F = 6,
		SERIE_G = 7,
		SERIE_H = 8,
		SERIE_I = 9,
		SERIE_J = 10,
		SERIE_K = 11,
		SERIE_L = 12,
		SERIE_M = 13,
		SERIE_N = 14,
		SERIE_O = 15,
		SERIE_P = 16,
		SERIE_Q = 17,
		SERIE_R = 18,
		SERIE_S = 19,
		SERIE_T = 20,
		SERIE_U = 21,
		SERIE_V = 22,
		SERIE_W = 23,
		SERIE_X = 24,
		SERIE_Y = 25,
		SERIE_Z = 26,
		SERIE_BOKORDER = 5000,
		SERIE_KUNDFAKT = 4101,
		SERIE_INBETBUNT = 4201,
		SERIE_AUTOGIROINBET = 4301,
		SERIE_LEVFAKT = 5101,
		SERIE_ENDRING_OBSOLETE = 5102,
		SERIE_BETBUNT = 5103,
		SERIE_ATERRAP = 5104,
		SERIE_GENBET = 5203,
		SERIE_ATERBET = 5204,
		SERIE_BOKS = 9997,
		PERAK = 9998,
		BOKSLUT = 9999,
		SERIE_UTANORDN = 10001,
		SERIE_UB = 10101,
		SERIE_AR = 10102,
		SERIE_BUDGET = 10201,
		SERIE_OGILTIG = 99999,
		SERIE_ALLA = 20000,
		SERIE_INGEN = 20001,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// InitialUploadPending is 0, so a newly defaulted field starts in that state.
	/// </summary>
	public enum UploadStatus {
		InitialUploadPending = 0,
		UploadPending = 1,
		ReplacedUploadPending = 2,
		UploadInProgress = 3,
		UploadDone = 4,
		UploadInvalidRetryPending = 5,
		UploadInvalid = 6,
	}
}
namespace FendafenDatabase {
	/// <summary>
	/// Numbered from 1 like most enums here, so 0 is unnamed.
	/// </summary>
	public enum VANLKONT32_ENUM {
		VANLKONT32_INGEN = 1,
		VANLKONT32_DEBITERING = 2,
		VANLKONT32_KREDITERING = 3,
	}
}
