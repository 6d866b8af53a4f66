namespace FVIL
{
	/// <summary>Type helpers the value types call.</summary>
	internal static partial class API
	{
		internal static uint CalcBppOfImageType(uint type) => NativeMethods.CalcBpp(type);
		internal static uint CalcDepthOfImageType(uint type) => NativeMethods.CalcDepth(type);
	}

}
