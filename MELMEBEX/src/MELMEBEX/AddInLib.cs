using System;
using System.Runtime.InteropServices;

namespace MELMEBEX.AddInLib
{
	/// <summary>
	/// Интерфейс инициализации компоненты, который вызывает 1С
	/// </summary>
	[ComVisible(true)]
	public interface IInitDone
	{
		/// <summary>
		/// The host's own object arrives here marshalled as IDispatch, so later calls back into the
		/// host are late-bound.
		/// </summary>
		void Init([MarshalAs(UnmanagedType.IDispatch)] Object disp);
		void Done();
		void GetInfo(ref object pInfo);
	}

	/// <summary>
	/// Интерфейс расширения встроенного языка 1С: свойства и методы компоненты
	/// </summary>
	[ComVisible(true)]
	public interface ILanguageExtender
	{
		/// <summary>
		/// Scripts reach the component under the name written into this parameter.
		/// </summary>
		void RegisterExtensionAs(ref string bstrExtensionName);
		void GetNProps(ref Int32 plProps);
		void FindProp(String bsPropName, ref Int32 plPropNum);
		void GetPropName(Int32 lPropNum, Int32 lPropAlias, ref String pbsPropName);
		/// <summary>
		/// Property and method numbers in these calls are the values that FindProp and FindMethod
		/// hand out.
		/// </summary>
		void GetPropVal(Int32 lPropNum, ref Object pvarPropVal);
		void SetPropVal(Int32 lPropNum, ref Object varPropVal);
		void IsPropReadable(Int32 lPropNum, ref Boolean pboolPropRead);
		void IsPropWritable(Int32 lPropNum, ref Boolean pboolPropWrite);
		void GetNMethods(ref Int32 plMethods);
		void FindMethod(String bsMethodName, ref Int32 plMethodNum);
		void GetMethodName(Int32 lMethodNum, Int32 lMethodAlias, ref String pbsMethodName);
		void GetNParams(Int32 lMethodNum, ref Int32 plParams);
		void GetParamDefValue(Int32 lMethodNum, Int32 lParamNum, ref Object pvarParamDefValue);
		void HasRetVal(Int32 lMethodNum, ref Boolean pboolRetValue);
		/// <summary>
		/// Parameters arrive as one array, so a method can write results back into the caller's
		/// arguments by position.
		/// </summary>
		void CallAsProc(Int32 lMethodNum, ref System.Array paParams);
		void CallAsFunc(Int32 lMethodNum, ref Object pvarRetValue, ref System.Array paParams);
	}

	/// <summary>
	/// Интерфейс соединения с 1С для передачи внешних событий
	/// </summary>
	[ComVisible(true)]
	public interface IAsyncEvent
	{
		/// <summary>
		/// The three strings are passed to the host as the external event's source, message and
		/// data.
		/// </summary>
		void ExternalEvent(String source, String message, String data);
	}
}
