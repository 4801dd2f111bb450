/*
 * Value types shared by the terminal code: a connection-settings struct and enums for transaction
 * outcome, currency, link type, terminal brand, the step that was attempted and an error code.
 */
namespace DagsAvslut
{
	internal struct TerminalConfig
	{
		public CommunicationType CommunicationType;
		public int ComPort;
		public int Baudrate;
		public int Port;
		public string Ip;
	}

	public enum TransactionResult : short
	{
		Approved = 0,
		Declined = 1,
		Cancelled = 2,
		Unknown = 3
	}

	public enum CurrencyCode
	{
		SEK = 752,
		NOK = 578,
		EUR = 978,
		ISK = 352
	}

	public enum CommunicationType : int
	{
		Com = 0,
		Ethernet = 1
	}

	/// <summary>
	/// These values match the item order of cboTerminalType in frmSettings, which compares
	/// SelectedIndex with casts of them.
	/// </summary>
	public enum TerminalType : int
	{
		Nets = 0,
		Bambora = 1,
		Verifone = 2
	}

	public enum AttemptedOperation
	{
		Open,
		ClearPrintBuffer,
		Reconciliation
	}

	public enum ErrorCodes
	{
		NoResponse = 999,
	}
}
