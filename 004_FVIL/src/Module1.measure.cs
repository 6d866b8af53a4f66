using System;
using System.Xml;
using System.Xml.Serialization;
using FVIL.Data;

// Members of Module1.6.cs / Module1.7.cs that the measure classes call, built here while those
// files are out of the build; drop these when Module1.6.cs and Module1.7.cs enter it.
internal unsafe partial class Module1
{
	internal static FVIL.Measure.CFviHistogramResult fhr(FVIL.Measure.CFviHistogramResult src, FVIL.Measure.CFviHistogramResult dst)
	{
		if (src == (FVIL.Measure.CFviHistogramResult)null)
			return null;
		if (dst == (FVIL.Measure.CFviHistogramResult)null)
			return (FVIL.Measure.CFviHistogramResult)((ICloneable)src).Clone();
		return (FVIL.Measure.CFviHistogramResult)((FVIL.IFviCopyable)dst).CopyFrom(src);
	}

	internal static CFviRectangle fhx(FVCL.Data.CFvRectangle* src)
	{
		CFviRectangle ret = default(CFviRectangle);
		ret.St = new CFviPoint(*(double*)((byte*)src + 32), *(double*)((byte*)src + 40));
		ret.Ed = new CFviPoint(*(double*)((byte*)src + 64), *(double*)((byte*)src + 72));
		ret.Angle = new CFviAngle(hgk((FVCL.Data.CFvAngle*)((byte*)src + 80)));
		ret.Center = new CFviPoint(*(double*)((byte*)src + 120), *(double*)((byte*)src + 128));
		return ret;
	}

	internal static FVIL.Data.CFviRectangle ems(XmlReader reader)
	{
		return (FVIL.Data.CFviRectangle)new XmlSerializer(typeof(FVIL.Data.CFviRectangle)).Deserialize(reader);
	}

	internal static FVIL.Measure.Direction fim(XmlReader reader)
	{
		return (FVIL.Measure.Direction)new XmlSerializer(typeof(FVIL.Measure.Direction)).Deserialize(reader);
	}

	internal static FVIL.Statistics fin(XmlReader reader)
	{
		return (FVIL.Statistics)new XmlSerializer(typeof(FVIL.Statistics)).Deserialize(reader);
	}
}
