using System.Xml;
using System.Xml.Serialization;
using braderio;
using FVIL.Data;

// Members of Module1.5.cs that the edge classes call, built here while that file is out of the
// build; drop these when Module1.5.cs enters it.
internal unsafe partial class Module1
{
	internal static CFviRectangle fcd(FVCL.Data.CFvRectangle* src)
	{
		CFviRectangle result = default(CFviRectangle);
		result.St = new CFviPoint(*(double*)((long)src + 32), *(double*)((long)src + 40));
		result.Ed = new CFviPoint(*(double*)((long)src + 64), *(double*)((long)src + 72));
		result.Angle = new CFviAngle(hgk((FVCL.Data.CFvAngle*)((long)src + 80)));
		result.Center = new CFviPoint(*(double*)((long)src + 120), *(double*)((long)src + 128));
		return result;
	}

	internal static CFviLineSegment fch(FVCL.Data.CFvLineSegment* src)
	{
		CFviLineSegment result = default(CFviLineSegment);
		result.St = new CFviPoint(*(double*)((long)src + 32), *(double*)((long)src + 40));
		result.Ed = new CFviPoint(*(double*)((long)src + 64), *(double*)((long)src + 72));
		return result;
	}

	internal static F_DEDGE fdu(XmlReader reader)
	{
		return (F_DEDGE)new XmlSerializer(typeof(F_DEDGE)).Deserialize(reader);
	}
}
