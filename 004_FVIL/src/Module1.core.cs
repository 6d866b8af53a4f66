// CFvObject header thunks (CFviObject.ErrorCode, AllocateOption, DefaultAllocateOption).
internal unsafe partial class Module1
{
	internal static int hfg(FVCL.CFvObject* a)
	{
		return a->ErrorCode;
	}
	internal static void jum(FVCL.CFvObject* a, int value)
	{
		a->ErrorCode = value;
	}
	internal static int jul(FVCL.CFvObject* a)
	{
		return a->AllocateOption;
	}
	/// <summary>Valid options are 0 and 1; false leaves the record unchanged.</summary>
	internal static bool juk(FVCL.CFvObject* a, int value)
	{
		if (value != 0 && value != 1) return false;
		a->AllocateOption = value;
		return true;
	}
	internal static int juj()
	{
		return FVCL.Record.DefaultAllocateOption;
	}
	internal static bool jui(int value)
	{
		if (value != 0 && value != 1) return false;
		FVCL.Record.DefaultAllocateOption = value;
		return true;
	}
}
