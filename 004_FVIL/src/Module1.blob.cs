using System;

// Member of Module1.7.cs that the blob classes call, built here while that file is out of the
// build; drop this when Module1.7.cs enters it.
internal unsafe partial class Module1
{
	internal static FVIL.Blob.CFviBlobResult fmr(FVIL.Blob.CFviBlobResult src, FVIL.Blob.CFviBlobResult dst)
	{
		if (src == null)
			return null;
		if (dst == null)
			return (FVIL.Blob.CFviBlobResult)((ICloneable)src).Clone();
		return (FVIL.Blob.CFviBlobResult)((FVIL.IFviCopyable)dst).CopyFrom(src);
	}
}
