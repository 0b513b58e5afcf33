using System.Diagnostics;

namespace Garvadex.AssistedClass
{
	/// <summary>
	/// Собирательный класс для настроек системы
	/// </summary>
	public class SystemSetting
	{
		/// <summary>
		/// Таймаут ожидания при работе с оборудованием в секундах
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte timeout;
		/// <summary>
		/// Режим работы ККМ
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ModeKkm mode;
		/// <summary>
		/// Скорость последовательного порта в строковом формате для взаимодействия с ККМ
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string speed;
		/// <summary>
		/// Количество интераций пинга ККМ прежде чем определить ошибку соединения
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private byte iterations;
		/// <summary>
		/// Возвращает режим работы с ККМ
		/// </summary>
		public ModeKkm Mode { get { return mode; } }
		/// <summary>
		/// Скорость подключения
		/// </summary>
		public string Speed { get { return speed; } }
		/// <summary>
		/// Таймаунт ожидания при работе с ККМ
		/// </summary>
		public byte Timeout { get { return timeout; } }
		/// <summary>
		/// Количество итераций пинга ККМ
		/// </summary>
		public byte Iterations { get { return iterations; } }

		/// <summary>
		/// Конструктор по умолчанию настроек системы
		/// </summary>
		public SystemSetting()
		{
			// Defaults describe a register not yet configured: offline mode, speed "0" as a string
			// placeholder, two ping attempts before a connection error, one-second timeout.
			mode = ModeKkm.Offline;
			speed = "0";
			// Iterations is a byte, so the check count stays within 0 to 255; zero is accepted
			// here and by the other constructor.
			iterations = 2;
			timeout = 1;
		}
		/// <summary>
		/// Конструктор настроек системы для сначала добавления в менеджере настроек
		/// </summary>
		/// <param name="mode">Режим работы ККМ</param>
		/// <param name="speed">Скорость взаимодействия</param>
		/// <param name="timeout">Таймаунт в секундах</param>
		/// <param name="iterations">Количество итераций пинга</param>
		public SystemSetting(ModeKkm mode, string speed, byte timeout, byte iterations)
		{
			// Values are stored exactly as passed, with no range or null check; a null speed or
			// zero timeout reaches the Speed and Timeout getters unchanged.
			this.mode = mode;
			this.speed = speed;
			this.timeout = timeout;
			this.iterations = iterations;
		}
	}
}
