using MELMEBEX.AddInLib;

namespace MELMEBEX
{
	/// <summary>
	/// Соединение с 1С, полученное компонентой в Init
	/// </summary>
	internal static class V81Data
	{
		public static object V81Object;

		/// <summary>
		/// То же соединение как приёмник внешних событий
		/// </summary>
		public static IAsyncEvent AsyncEvent
		{
			get { return (IAsyncEvent)V81Object; }
		}
	}
}
