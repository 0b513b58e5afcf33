// Stand-in for ResourceLookup, the store that TestUtil takes its hidden strings from (captions,
// control names, the default port name, the goods-database path prefixes, the test barcodes).
// It decodes nothing: GetString returns a marker made from the id alone, "res-id-" and the id,
// distinct per id and longer than the seven characters that TestForm cuts off its caption.
internal static class ResourceLookup
{
	internal static string GetString(int id)
	{
		return "res-id-" + id;
	}
}
