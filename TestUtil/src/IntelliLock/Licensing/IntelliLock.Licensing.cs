/*
 * Declares two enums whose members carry no explicit numbers: ten status values and three location
 * values.
 */
using System.Management;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Security.Principal;
using System.Web.Services;
using System.Windows.Forms;

namespace IntelliLock.Licensing
{
	[Obfuscation(Exclude = true, ApplyToMembers = true, StripAfterObfuscation = true)]
	internal enum LicenseStatus
	{
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)]
		NotChecked,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)]
		Licensed,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)]
		EvaluationMode,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)]
		EvaluationExpired,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)]
		LicenseFileNotFound,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)]
		HardwareNotMatched,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)]
		InvalidSignature,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)]
		ServerValidationFailed,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)]
		Deactivated,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)]
		Reactivated
	}
	[Obfuscation(Exclude = true, ApplyToMembers = true, StripAfterObfuscation = true)]
	internal enum LicenseLocation
	{
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)]
		Inbuilt,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)]
		ExternalAssembly,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)]
		HDD
	}
}
