using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Reflection;

namespace MELMEBEX
{
	/// <summary>
	/// 1C Objects class
	/// </summary>
	[LicenseProvider(typeof(Licensing.LicenseKeyProvider))]
	internal class OneCObjectWrapper:IDisposable
	{
		private bool disposed=false;
		/// <summary>
		/// Do not delete this object, it may be from 1C
		/// </summary>
		public bool InFrom1C;
		private static object _v81Connector=null;
		private static IntPtr connectionPtr=IntPtr.Zero;
		public object Obj=null;

		public OneCObjectWrapper()
		{
			// Throws a licence exception when the component is not licensed. Every wrapper
			// returned by calls is checked as well.
			LicenseManager.Validate(typeof(OneCObjectWrapper));
			InFrom1C=true;
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			lock(this)
			{
				if(!disposed)
				{
					try
					{
						// Only wrappers returned by GetProperty or InvokeMethod are released. A
						// wrapper built directly keeps InFrom1C true and leaves Obj to its owner.
						if (Obj!=null && !InFrom1C)
						{
							Marshal.Release(Marshal.GetIDispatchForObject(Obj));
							Marshal.FinalReleaseComObject(Obj);
							Obj=null;
						}
					}
					catch(Exception) {}
					disposed=true;
				};
			};
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}


		~OneCObjectWrapper()
		{
			Dispose(false);
		}
		//----------  вспомогательные функции ----------------
		/// <summary>
		/// Call this method at 1C library initialization
		/// </summary>
		/// <param name="_connector">1C connector object to monitor</param>
		public static void Init(object _connector)
		{
			_v81Connector = _connector;
			// Keeps the raw IUnknown pointer so a working wrapper for the connector can be rebuilt
			// from it later, even after the managed reference was released. The reference that a
			// pointer from an earlier Init holds is released first.
			if (!connectionPtr.Equals(IntPtr.Zero)) Marshal.Release(connectionPtr);
			connectionPtr = Marshal.GetIUnknownForObject(_v81Connector);
		}

		protected static void RestoreConnectionRCW()
		{
			if (!connectionPtr.Equals(IntPtr.Zero))
			{
				_v81Connector = Marshal.GetObjectForIUnknown(connectionPtr);
				return;
			}
			// Reached only when Init was never called.
			throw new System.Exception("Не был создан соединитель с 1с");
		}


		/// <summary>
		/// Call it when changing connection object
		/// </summary>
		public static void Done()
		{
			// Rebuilds the connector wrapper from the saved pointer first, so there is a live
			// reference to release.
			RestoreConnectionRCW();
			try
			{
				Marshal.Release(Marshal.GetIDispatchForObject(_v81Connector));
				Marshal.ReleaseComObject(_v81Connector);
			}
			catch (Exception) {}
			// The reference that the raw pointer from Init holds is released last.
			Marshal.Release(connectionPtr);
			connectionPtr = IntPtr.Zero;
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		/// <summary>
		/// Return 1C object property as 1CObject
		/// </summary>
		/// <param name="_propertyName">Property name</param>
		public OneCObjectWrapper GetProperty(string _propertyName)
		{
			// Ensure that multiple threads do not try to use the same
			// instance at the same time.
			lock (this)
			{
				// An empty wrapper gives null instead of a new wrapper.
				if (this.Obj==null) return null;
				OneCObjectWrapper _result=new OneCObjectWrapper();
				// The call goes through the connector's runtime type, so Init must have set the
				// connector first or this throws. The member is looked up by name on Obj at run
				// time. The result is marked owned (InFrom1C false), so disposing it releases the
				// COM object.
				_result.Obj = _v81Connector.GetType().InvokeMember(_propertyName,BindingFlags.Static | BindingFlags.Public |BindingFlags.GetProperty,null,Obj,null);
				_result.InFrom1C=false;
				return _result;
			};
		}

		/// <summary>
		/// Set 1C object proeprty with supplied values array
		/// </summary>
		/// <param name="_propertyName">Property name</param>
		/// <param name="_propertyValue">Properties array</param>
		public object SetProperty(string _propertyName, object[] _propertyValue)
		{
			// Ensure that multiple threads do not try to use the same
			// instance at the same time.
			lock (this)
			{
				if (this.Obj==null) return null;
				// The result is returned as is, not wrapped.
				return _v81Connector.GetType().InvokeMember(_propertyName,BindingFlags.Static | BindingFlags.Public |BindingFlags.SetProperty,null,Obj,_propertyValue);
			}
		}

		/// <summary>
		/// Calls simple 1Cobjet method with no params and returns it as 1CObject
		/// </summary>
		/// <param name="_methodName">Method name</param>
		public OneCObjectWrapper InvokeMethod(string _methodName)
		{
			return InvokeMethod(_methodName,new object[0]);
		}

		/// <summary>
		/// Calls simple 1Cobjet method with 1 param and returns it as 1CObject
		/// </summary>
		/// <param name="_methodName">Method name</param>
		public OneCObjectWrapper InvokeMethod(string _methodName, object value1)
		{
			return InvokeMethod(_methodName, new object[]{value1});
		}


		/// <summary>
		/// Calls simple 1Cobjet method with 2 params and returns it as 1CObject
		/// </summary>
		/// <param name="_methodName">Method name</param>
		public OneCObjectWrapper InvokeMethod(string _methodName, object value1, object value2)
		{
			return InvokeMethod(_methodName, new object[]{value1, value2});
		}

		/// <summary>
		/// Calls 1C object method with supplied parameters and returns it as 1C Object
		/// </summary>
		/// <param name="_methodName">Method name</param>
		/// <param name="_params">Parameters array</param>
		public OneCObjectWrapper InvokeMethod(string _methodName, object[] _params)
		{
			// Ensure that multiple threads do not try to use the same
			// instance at the same time.
			lock (this)
			{
				if (this.Obj==null) return null;
				OneCObjectWrapper _result=new OneCObjectWrapper();
				_result.Obj=_v81Connector.GetType().InvokeMember(_methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.InvokeMethod, null, Obj, _params);
				_result.InFrom1C=false;
				return _result;
			}
		}
		/// <summary>
		/// Convert 1CObject to string
		/// </summary>
		public override string ToString()
		{
			// Ensure that multiple threads do not try to use the same
			// instance at the same time.
			lock (this)
			{
				// An empty wrapper shows as the text "null".
				return (Obj!=null)?Obj.ToString():"null";
			}
		}

	}
}
