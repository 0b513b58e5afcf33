/*
 * Two static entry points each pass a byte array to a new license key provider's Process call
 * while holding the provider's shared SyncRoot lock. VerifySignature returns true when Process
 * returns non-null, and DecryptData returns whatever the static decrypted field holds after the
 * call.
 */
using System;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Security.Principal;
using System.Threading;

namespace IntelliLock.Licensing
{
	[Obfuscation(Exclude = true, ApplyToMembers = true, StripAfterObfuscation = true)]
	internal class DataSignHelper
	{
		/// <summary>
		/// Shared by all callers. DecryptData empties it before each call, so the caller gets an
		/// empty array back when processing stores nothing here.
		/// </summary>
		internal static byte[] decrypted = new byte[0];
		public static bool VerifySignature(byte[] receivedsig)
		{
			object obj;
			// The Exit in finally releases the lock even when Process throws, and the exception
			// still reaches the caller.
			Monitor.Enter(obj = global::Licensing.LicenseKeyProvider.SyncRoot);
			try
			{
				if (new global::Licensing.LicenseKeyProvider().Process(null, Type.GetTypeFromHandle(global::Handles.MetadataTokenResolver.ResolveTypeHandle(33554484)), null, true, false, false, false, "", "", receivedsig, false, true, false) != null)
				{
					return true;
				}
				return false;
			}
			finally
			{
				Monitor.Exit(obj);
			}
		}
		public static byte[] DecryptData(byte[] data)
		{
			DataSignHelper.decrypted = new byte[0];
			object obj;
			Monitor.Enter(obj = global::Licensing.LicenseKeyProvider.SyncRoot);
			try
			{
				new global::Licensing.LicenseKeyProvider().Process(null, Type.GetTypeFromHandle(global::Handles.MetadataTokenResolver.ResolveTypeHandle(33554484)), null, true, false, false, false, "", "", data, false, false, true);
			}
			finally
			{
				Monitor.Exit(obj);
			}
			return DataSignHelper.decrypted;
		}
	}
}
