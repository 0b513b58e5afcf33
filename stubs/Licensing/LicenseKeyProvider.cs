// Stand-in for the licensing engine's provider (Licensing.LicenseKeyProvider), outside code that
// can't be had here; TestUtil and the 1C add-in both compile this one file. It grants nothing:
// GetLicense gives no licence, so LicenseManager.Validate throws LicenseException; Check() is
// false; Process verifies and decrypts nothing and returns null.
using System;
using System.ComponentModel;

namespace Licensing
{
	internal partial class LicenseKeyProvider : LicenseProvider
	{
		internal static readonly object SyncRoot = new object();

		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			return null;
		}

		internal static bool Check()
		{
			return false;
		}

		internal object Process(object instance, Type type, object context, bool flag1, bool flag2, bool flag3, bool flag4,
			string text1, string text2, byte[] data, bool flag5, bool flag6, bool flag7)
		{
			return null;
		}
	}
}
