/*
 * Enumerations for account kinds, account-selection filters and control-account kinds. The
 * selection filter covers all accounts, balance versus profit/loss, the four account types and
 * account classes 0 through 9.
 */
namespace Draravo.CommonTypes
{
	public enum AccountTypeEnum
    {
        ASSET,
        LIABILITY,
        INCOME,
        COST
    }

    public enum AccountsSelectionEnum
    {
		// Used when any account is OK
		ALL,

		// Main types

		BALANCE,
		PROFIT_LOSS,

		// Account types

        ASSET,
        LIABILITY,
        INCOME,
        COST,

		// Class types

        CLASS_0,
        CLASS_1,
        CLASS_2,
        CLASS_3,
        CLASS_4,
        CLASS_5,
        CLASS_6,
        CLASS_7,
        CLASS_8,
        CLASS_9
    }

	public enum ControlAccountTypeEnum
	{
		RECEIVABLES,
		PAYABLES,
		GENERIC_ITEMS,
		RECEIVABLES_GENERIC,
		PAYABLES_GENERIC
	}
}
