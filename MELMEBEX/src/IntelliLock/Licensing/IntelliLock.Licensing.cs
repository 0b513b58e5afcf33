/*
 * Declares enums for where a license comes from and what a check concluded, plus static tables
 * mapping fixed string keys to consecutive zero-based indexes, filled once at type initialization.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace IntelliLock.Licensing
{
	[Obfuscation(Exclude = true, ApplyToMembers = true, StripAfterObfuscation = true)]
	internal enum LicenseLocation
	{
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)] Inbuilt,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)] ExternalAssembly,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)] HDD
	}
}

namespace IntelliLock.Licensing
{
	[Obfuscation(Exclude = true, ApplyToMembers = true, StripAfterObfuscation = true)]
	internal enum LicenseStatus
	{
		/// <summary>
		/// As the first member, NotChecked is the default value of any unassigned LicenseStatus.
		/// </summary>
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)] NotChecked,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)] Licensed,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)] EvaluationMode,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)] EvaluationExpired,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)] LicenseFileNotFound,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)] HardwareNotMatched,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)] InvalidSignature,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)] ServerValidationFailed,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)] Deactivated,
		[Obfuscation(Exclude = true, StripAfterObfuscation = false)] Reactivated
	}
}

/// <summary>
/// LicenseManager uses this provider only when validation is requested for IndexTables.
/// </summary>
[LicenseProvider(typeof(global::Licensing.LicenseKeyProvider))]
internal class IndexTables
{

	/// <summary>
	/// The argument 5 is only initial capacity; a duplicate key would throw during static
	/// initialization.
	/// </summary>
	internal static Dictionary<string, int> FeatureIndex = new Dictionary<string, int>(5)
		{
			{ @"<^Õÿå×Êâ+ä<+", 0 },
			{ @"¶_xÙîíÇû{9$O", 1 },
			{ @"°yÛö°êÉóÛåÿ´~¿þ2~", 2 },
			{ @"¯/ïÿö¥áß", 3 },
			{ @"0ÿÏµãï´óè>è=æ¾å]~w", 4 },
		};

	/// <summary>
	/// Two entries, indexes 0 and 1.
	/// </summary>
	internal static Dictionary<string, int> ProductIndex = new Dictionary<string, int>(2)
		{
			{ @"ß·?¶çb^äß¼Ø÷¶ÝÓÀ>", 0 },
			{ @"ò¿wöÕÙxÌqðÀ/Ïõ¹", 1 },
		};
}

internal class SymbolIndex
{

	/// <summary>
	/// A single entry; looking up any other key with the indexer throws KeyNotFoundException.
	/// </summary>
	internal static Dictionary<string, int> ModuleIndex = new Dictionary<string, int>(1)
		{
			{ @"wæÄöæ¹âxìÙóf¼î¿", 0 },
		};
}
