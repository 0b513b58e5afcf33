using System;

namespace Garvadex
{
	/// <summary>
	/// Аргументы события при закрытии кассовой смены
	/// </summary>
	public class CloseSessionEventArgs : EventArgs
	{
		/// <summary>
		/// Приватное поле для чтения номера смены
		/// </summary>
		private int _numberSession;
		/// <summary>
		/// Приватное поле для чтения суммы смены
		/// </summary>
		private double _sumSession;
		/// <summary>
		/// Приватное поле для чтения номера кассира
		/// </summary>
		private int _numberCashier;

		/// <summary>
		/// Номер смены
		/// </summary>
		public int NumberSession { get { return _numberSession; } protected set { _numberSession = value; } }
		/// <summary>
		/// Сумма смены
		/// </summary>
		public double SumSession { get { return _sumSession; } protected set { _sumSession = value; } }
		/// <summary>
		/// Номер кассира
		/// </summary>
		public int NumberCashier { get { return _numberCashier; } private set { _numberCashier = value; } }

		/// <summary>
		/// Конструктор аргументов события при закрытии смены
		/// </summary>
		/// <param name="NumSession">Номер смены</param>
		/// <param name="Session">Сумма смены</param>
		/// <param name="NumCashier">Номер кассира</param>
		internal CloseSessionEventArgs(int NumSession, double Session, int NumCashier)
		{
			// The constructor is internal and the setters are protected or private, so only this
			// assembly creates these arguments and subscribers see read-only values.
			this.NumberSession = NumSession;
			// The shift sum is a double, so amounts with kopecks may not be exact; compare with a
			// tolerance rather than by equality.
			this.SumSession = Session;
			// NumberCashier has a private setter, unlike the protected setters above, so a derived
			// class can change the shift number and sum but not the cashier.
			this.NumberCashier = NumCashier;
		}
	}
	/// <summary>
	/// Аргументы события при выплате средств из кассы
	/// </summary>
	public class OutCashierEventArgs : EventArgs
	{
		/// <summary>
		/// Приватное поле для чтения суммы выплаты
		/// </summary>
		private double _sum;

		/// <summary>
		/// Сумма выплаты из денежного ящика
		/// </summary>
		public double Sum { get { return _sum; } protected set { _sum = value; } }

		/// <summary>
		/// Конструктор аргументов события при выплате средств из денежного ящика
		/// </summary>
		/// <param name="sum">Сумма выплаты</param>
		internal OutCashierEventArgs(double sum)
		{
			// The sum is stored without a sign or range check; a payout amount is passed as given,
			// so zero or negative values reach handlers unchanged.
			this.Sum = sum;
		}
	}
	/// <summary>
	/// Аргументы события при внесении средств в кассу
	/// </summary>
	public class PutCashierEventArgs : EventArgs
	{
		/// <summary>
		/// Приватное поле для чтения суммы внесения в кассу
		/// </summary>
		private double _sum;

		/// <summary>
		/// Сумма внесения в денежный ящик
		/// </summary>
		public double Sum { get { return _sum; } protected set { _sum = value; } }

		/// <summary>
		/// Конструктор аргументов события при внесении средств в кассу
		/// </summary>
		/// <param name="sum">Сумма внесения в кассу</param>
		internal PutCashierEventArgs(double sum)
		{
			// Same storage as the payout arguments; the event type, not the sign of the sum, tells
			// a deposit from a payout.
			this.Sum = sum;
		}
	}
	/// <summary>
	/// Аргументы события отмена чека
	/// </summary>
	public class CancelReceiptEventArgs: EventArgs
	{
		/// <summary>
		/// Приватное поле для чтения номера чека
		/// </summary>
		private int _numberReceipt;

		/// <summary>
		/// Номер чека
		/// </summary>
		public int NumberReceipt { get { return _numberReceipt; } protected set { _numberReceipt = value; } }

		/// <summary>
		/// Конструктор аргументов события при отмене чека
		/// </summary>
		/// <param name="NumberReceipt">Номер чека</param>
		internal CancelReceiptEventArgs(int NumberReceipt)
		{
			// The parameter shares the property's name, so the this prefix is what assigns the
			// property rather than the parameter to itself.
			this.NumberReceipt = NumberReceipt;
		}
	}
	/// <summary>
	/// Аргументы события при закрытии чека
	/// </summary>
	public class CloseReceiptEventArgs : EventArgs
	{
		/// <summary>
		/// Приватное поле для чтения номера чека
		/// </summary>
		private int _numberReceipt;

		/// <summary>
		/// Номер чека
		/// </summary>
		public int NumberReceipt { get { return _numberReceipt; } protected set { _numberReceipt = value; } }

		/// <summary>
		/// Конструктор аргументов события при закрытии чека
		/// </summary>
		/// <param name="NumberReceipt">Номер чека</param>
		internal CloseReceiptEventArgs(int NumberReceipt)
		{
			// Closing and cancelling carry the same receipt number field but are separate types so
			// handlers can subscribe to each outcome apart.
			this.NumberReceipt = NumberReceipt;
		}
	}
	/// <summary>
	/// Аргументы события при обработке запроса штрихкода
	/// </summary>
	public class QueryBarcodeEventArgs : EventArgs
	{
		/// <summary>
		/// Приватное поле для чтения штрихкода
		/// </summary>
		private string _Barcode;

		/// <summary>
		/// Штрихкод
		/// </summary>
		public string Barcode { get { return _Barcode; } private set { _Barcode = value; } }

		/// <summary>
		/// Конструктор аргументов события при обработке запроса штрихкода
		/// </summary>
		/// <param name="Barcod">Штрихкод</param>
		internal QueryBarcodeEventArgs(string Barcod)
		{
			// The barcode is kept as given, including null or empty text, and its private setter
			// fixes it for the lifetime of the arguments.
			this.Barcode = Barcod;
		}
	}
}
