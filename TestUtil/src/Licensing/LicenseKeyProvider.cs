using System.ComponentModel;

namespace Licensing
{
	internal partial class LicenseKeyProvider : LicenseProvider
	{
	}
}
