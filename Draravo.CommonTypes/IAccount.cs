/*
 * Account contracts: IAccount adds type, control-account classification, balances, neighbouring
 * accounts and copying to the basic ID and name. IAccountCollection is an enumerable of accounts
 * with keyed lookup by account ID.
 */
using System.Collections.Generic;

namespace Draravo.CommonTypes
{
	public interface IAccount : IBasicAccount
	{
		          string InternalId { get; }
		          string LedgerReferenceAsUrlSegment { get; }

		          AccountTypeEnum Type { get; }
		          string TypeSvenskText { get; }
		          ControlAccountTypeEnum? ControlAccountType { get; }

		          IAccount MainControlAccount { get; }
		          bool IsPayableAccount { get; }
		          bool IsReceivableAccount { get; }
		          bool IsGenericItemAccount { get; }
		          bool IsPayableGenericAccount { get; }
		          bool IsReceivableGenericAccount { get; }
		          bool IsUsedOrHasClosingBalance { get; }
		          bool IsBalanceAccount { get; }
		          bool IsAssetAccount { get; }
		          bool IsLiabilityAccount { get; }
		          bool IsProfitOrLossAccount { get; }
			      bool IsIncomeAccount { get; }
		          bool IsCostAccount { get; }

				  IAccount PreviousAccount { get; }
				  IAccount NextAccount { get; }

		          decimal OpeningBalance { get; }
				  decimal ClosingBalance { get; }
		          string PlacedAs { get; }

		          IAccount Copy();
	}

	/// <summary>
	/// Interface för lokala AccountController
	/// </summary>
	public interface IAccountCollection : IEnumerable<IAccount>
	{
		/// <summary>
		/// Lookup by account ID; ContainsKey lets callers test for an ID before indexing.
		/// </summary>
		IAccount this[string id] { get; }
		bool ContainsKey(string id);
	}
}
