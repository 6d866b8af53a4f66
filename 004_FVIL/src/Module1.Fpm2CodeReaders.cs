/*
 * Bridges two object layers: it reads values out of native structures by fixed byte offsets into
 * new managed points, angles, lines, circles, ellipses and rectangles, and it turns a managed
 * object's Body handle into a typed native pointer. Many small wrappers pull named values out of a
 * SerializationInfo or deserialize one XML element, and the Copy*Result helpers share one null,
 * clone or copy-into rule. Paired comparers order search, pattern-search and edge records by one
 * field in either direction. The edge-buffer routines at the end share one slot layout (pointer at
 * 32, count at 16, capacity at 20, requested capacity at 24, attach flag at 40), and
 * ReleaseEdgeBuffer must run before a new pointer is stored in that layout.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using System.Xml.Serialization;
using System . Xml ; using System . Runtime . Serialization ; using System . Drawing ;
internal partial class Module1 {
/// <summary>
/// The point's X and Y are the doubles at byte offsets 16 and 24 of the native object. The same two
/// offsets are read by SearchToFviPoint, DataToFviPoint, DmToFviPoint, Gs2ToFviPoint,
/// GSearchToFviPoint and QrToFviPoint, so a layout change must be made in all seven.
/// </summary>
internal static unsafe FVIL . Data . CFviPoint Fpm2ToFviPoint ( FVCL . Data . CFvPoint* src ) {
return new FVIL . Data . CFviPoint ( *( double *) (( byte *) src + 16 ) , *( double *) (( byte *) src + 24 ) );
}
/// <summary>
/// The angle is not read from a field; GetDegrees reads it from the native object, and the result
/// goes to the managed angle's constructor in degrees.
/// </summary>
internal static unsafe FVIL . Data . CFviAngle Fpm2ToFviAngle ( FVCL . Data . CFvAngle* src ) {
return new FVIL . Data . CFviAngle (GetDegrees ( src ));
}
internal static unsafe FVIL . Data . CFviRectangle Fpm2ToFviRectangle ( FVCL . Data . CFvRectangle* src ) {
FVIL . Data . CFviRectangle dst = new FVIL . Data . CFviRectangle ();
 // The start corner is at 32/40, the end corner at 64/72, the angle object at 80 and the center at
 // 120/128. Each value is copied, so later changes to the
 // native rectangle do not reach dst.
 dst . St = new FVIL . Data . CFviPoint ( *( double *) (( byte *) src + 32 ) , *( double *) (( byte *) src + 40 ) );
 dst . Ed = new FVIL . Data . CFviPoint ( *( double *) (( byte *) src + 64 ) , *( double *) (( byte *) src + 72 ) );
 // The angle is converted through the native GetDegrees call rather than read as a raw field.
 dst . Angle = new FVIL . Data . CFviAngle (GetDegrees (( FVCL . Data . CFvAngle *) (( byte *) src + 80 )));
 dst . Center = new FVIL . Data . CFviPoint ( *( double *) (( byte *) src + 120 ) , *( double *) (( byte *) src + 128 ) );
 // The returned rectangle shares no memory with src, so src may be freed once this returns.
 return dst ;
}
/// <summary>
/// Each *Body helper casts the IntPtr in Body to a typed pointer with no check of the native type
/// behind it. Passing the wrong kind of object yields a pointer that is read with the wrong layout.
/// A null src throws before the cast, and an IntPtr.Zero body gives a null pointer.
/// </summary>
internal static unsafe FVCL . FPM2 . CFvFPM2Template* Fpm2TemplateBody ( FVIL . CFviObject src ) { return ( FVCL . FPM2 . CFvFPM2Template *) src . Body . ToPointer ();
}
internal static unsafe FVCL . Edge . CFvEdgeResultD64* EdgeResultBody ( FVIL . CFviObject src ) { return ( FVCL . Edge . CFvEdgeResultD64 *) src . Body . ToPointer ();
}
internal static unsafe FVCL . FPM2 . CFvFPM2Feature* Fpm2FeatureBody ( FVIL . CFviObject src ) { return ( FVCL . FPM2 . CFvFPM2Feature *) src . Body . ToPointer ();
}
internal static unsafe FVCL . Data . CFvImage* Fpm2ImageBody ( FVIL . CFviObject src ) { return ( FVCL . Data . CFvImage *) src . Body . ToPointer ();
}
internal static unsafe FVCL . FPM2 . CFvFPM2Result* Fpm2ResultBody ( FVIL . CFviObject src ) { return ( FVCL . FPM2 . CFvFPM2Result *) src . Body . ToPointer ();
}
/// <summary>
/// These Get* helpers call SerializationInfo.GetValue with the exact type and cast the result. If
/// no entry has that name, GetValue throws a SerializationException and nothing is returned.
/// </summary>
internal static FVIL . FPM2 . CFviFPM2Param GetFpm2Param ( SerializationInfo info , string name , FVIL . FPM2 . CFviFPM2Param src ) {return ( FVIL . FPM2 . CFviFPM2Param ) info . GetValue ( name , typeof ( FVIL . FPM2 . CFviFPM2Param ) );
}
internal static FVIL . FPM2 . CFviFPM2ParamAreaScore GetFpm2ParamAreaScore ( SerializationInfo info , string name , FVIL . FPM2 . CFviFPM2ParamAreaScore src ) {return ( FVIL . FPM2 . CFviFPM2ParamAreaScore ) info . GetValue ( name , typeof ( FVIL . FPM2 . CFviFPM2ParamAreaScore ) );
}
internal static FVIL . FPM2 . CFviFPM2ParamEssential GetFpm2ParamEssential ( SerializationInfo info , string name , FVIL . FPM2 . CFviFPM2ParamEssential src ) {return ( FVIL . FPM2 . CFviFPM2ParamEssential ) info . GetValue ( name , typeof ( FVIL . FPM2 . CFviFPM2ParamEssential ) );
}
/// <summary>
/// The conversion goes through ReadXmlElement with the enum type, and the result is cast to Polarity.
/// </summary>
internal static FVIL . FPM2 . Polarity ReadPolarity ( XmlReader reader , string name ) {return ( FVIL . FPM2 . Polarity ) ReadXmlElement ( reader , name , typeof ( FVIL . FPM2 . Polarity ) );
}
/// <summary>
/// There are three cases. A null src gives null, whatever dst is. A null dst gives a fresh clone of
/// src. Otherwise dst copies src's contents through IFviCopyable, and the object that CopyFrom
/// returns is the result. The DM, GS2 and QR copy helpers below follow the same rule.
/// </summary>
internal static FVIL . FPM2 . CFviFPM2Result CopyFpm2Result ( FVIL . FPM2 . CFviFPM2Result src , FVIL . FPM2 . CFviFPM2Result dst ) { 
 if ( src == null ) { return null ; }
 if ( dst == null ) { return ( FVIL . FPM2 . CFviFPM2Result ) ((ICloneable)(src)).Clone (); }
 return ( FVIL . FPM2 . CFviFPM2Result ) ((FVIL . IFviCopyable)(dst)).CopyFrom (src); 
}
/// <summary>
/// Same conversion as Fpm2ToFviAngle: the degrees come from GetDegrees, not from a raw field.
/// </summary>
internal static unsafe FVIL . Data . CFviAngle Fpm2ResultToFviAngle ( FVCL . Data . CFvAngle* src ) {
return new FVIL . Data . CFviAngle (GetDegrees ( src ));
}
internal static FVIL . FPM2 . Polarity GetPolarity ( SerializationInfo info , string name , FVIL . FPM2 . Polarity src ) {return ( FVIL . FPM2 . Polarity ) info . GetValue ( name , typeof ( FVIL . FPM2 . Polarity ) );
}
/// <summary>
/// Each Compare* pair returns the field's CompareTo result. The descending variant swaps the
/// operands, so for x values 3 and 5 the ascending form returns a negative number and sorts 3
/// first, while the descending form returns a positive number and sorts 5 first.
/// </summary>
internal static int CompareSearchByXAscending ( braderio . F_SEARCH_RESULT ope1 , braderio . F_SEARCH_RESULT ope2 ) { return ope1 . x . CompareTo ( ope2 . x );
}
internal static int CompareSearchByXDescending ( braderio . F_SEARCH_RESULT ope1 , braderio . F_SEARCH_RESULT ope2 ) { return ope2 . x . CompareTo ( ope1 . x );
}
internal static int CompareSearchByYAscending ( braderio . F_SEARCH_RESULT ope1 , braderio . F_SEARCH_RESULT ope2 ) { return ope1 . y . CompareTo ( ope2 . y );
}
internal static int CompareSearchByYDescending ( braderio . F_SEARCH_RESULT ope1 , braderio . F_SEARCH_RESULT ope2 ) { return ope2 . y . CompareTo ( ope1 . y );
}
internal static int CompareSearchByScoreAscending ( braderio . F_SEARCH_RESULT ope1 , braderio . F_SEARCH_RESULT ope2 ) { return ope1 . score . CompareTo ( ope2 . score );
}
internal static int CompareSearchByScoreDescending ( braderio . F_SEARCH_RESULT ope1 , braderio . F_SEARCH_RESULT ope2 ) { return ope2 . score . CompareTo ( ope1 . score );
}
/// <summary>
/// The s and q comparers keep the same operand order as the x, y and score comparers, so the result
/// sign follows the same rule.
/// </summary>
internal static int CompareSearchBySAscending ( braderio . F_SEARCH_RESULT ope1 , braderio . F_SEARCH_RESULT ope2 ) { return ope1 . s . CompareTo ( ope2 . s );
}
internal static int CompareSearchBySDescending ( braderio . F_SEARCH_RESULT ope1 , braderio . F_SEARCH_RESULT ope2 ) { return ope2 . s . CompareTo ( ope1 . s );
}
internal static int CompareSearchByQAscending ( braderio . F_SEARCH_RESULT ope1 , braderio . F_SEARCH_RESULT ope2 ) { return ope1 . q . CompareTo ( ope2 . q );
}
internal static int CompareSearchByQDescending ( braderio . F_SEARCH_RESULT ope1 , braderio . F_SEARCH_RESULT ope2 ) { return ope2 . q . CompareTo ( ope1 . q );
}
/// <summary>
/// A new XmlSerializer is built on every call. The reader must be positioned where the serialized
/// record begins, and malformed content makes Deserialize throw an InvalidOperationException.
/// </summary>
internal static braderio . F_SEARCH_RESULT DeserializeSearchResult ( XmlReader reader ) { return ( braderio . F_SEARCH_RESULT ) new XmlSerializer ( typeof ( braderio . F_SEARCH_RESULT ) ).Deserialize ( reader ) ;
}
internal static unsafe FVIL . Data . CFviPoint SearchToFviPoint ( FVCL . Data . CFvPoint* src ) {
return new FVIL . Data . CFviPoint ( *( double *) (( byte *) src + 16 ) , *( double *) (( byte *) src + 24 ) );
}
internal static unsafe FVCL . Data . CFvImage* DataImageBody ( FVIL . CFviObject src ) { return ( FVCL . Data . CFvImage *) src . Body . ToPointer ();
}
internal static unsafe FVIL . Data . CFviPoint DataToFviPoint ( FVCL . Data . CFvPoint* src ) {
return new FVIL . Data . CFviPoint ( *( double *) (( byte *) src + 16 ) , *( double *) (( byte *) src + 24 ) );
}
/// <summary>
/// The three doubles at 16, 24 and 32 are passed to the line constructor in that order, so
/// reordering the reads changes the meaning of the resulting line.
/// </summary>
internal static unsafe FVIL . Data . CFviLine ToFviLine ( FVCL . Data . CFvLine* src ) {
return new FVIL . Data . CFviLine ( *( double *) (( byte *) src + 16 ) , *( double *) (( byte *) src + 24 ) , *( double *) (( byte *) src + 32 ) );
}
/// <summary>
/// The circle's centre is read from offsets 32 and 40 and the radius from offset 48. These differ
/// from the point offsets at 16 and 24, so the native circle keeps other data before its centre.
/// </summary>
internal static unsafe FVIL . Data . CFviCircle ToFviCircle ( FVCL . Data . CFvCircle* src ) {
FVIL . Data . CFviCircle dst = new FVIL . Data . CFviCircle ();
 dst . X = *( double *) (( byte *) src + 32 ) ;
 dst . Y = *( double *) (( byte *) src + 40 ) ;
 dst . Radius = *( double *) (( byte *) src + 48 ) ;
 return dst ;
}
/// <summary>
/// The centre comes from the same offsets, 32 and 40, that the circle reader uses.
/// </summary>
internal static unsafe FVIL . Data . CFviEllipse ToFviEllipse ( FVCL . Data . CFvEllipse* src ) {
FVIL . Data . CFviEllipse dst = new FVIL . Data . CFviEllipse ();
 dst . X = *( double *) (( byte *) src + 32 ) ;
 dst . Y = *( double *) (( byte *) src + 40 ) ;
 // The axes are at 48 and 56. The rotation angle is an embedded angle object at offset 64 and is
 // converted through GetDegrees.
 dst . AxisX = *( double *) (( byte *) src + 48 ) ;
 dst . AxisY = *( double *) (( byte *) src + 56 ) ;
 dst . Angle = new FVIL . Data . CFviAngle (GetDegrees (( FVCL . Data . CFvAngle *) (( byte *) src + 64 )));
 return dst ;
}
/// <summary>
/// The four array getters use the same name lookup as the other Get* helpers. Each cast expects the
/// stored entry to be that exact array type.
/// </summary>
internal static FVIL . DPNT_T_ARRAY GetDpntArray ( SerializationInfo info , string name , FVIL . DPNT_T_ARRAY src ) {return ( FVIL . DPNT_T_ARRAY ) info . GetValue ( name , typeof ( FVIL . DPNT_T_ARRAY ) );
}
internal static FVIL . DOUBLE_ARRAY GetDoubleArray ( SerializationInfo info , string name , FVIL . DOUBLE_ARRAY src ) {return ( FVIL . DOUBLE_ARRAY ) info . GetValue ( name , typeof ( FVIL . DOUBLE_ARRAY ) );
}
internal static FVIL . PNT_T_ARRAY GetPntArray ( SerializationInfo info , string name , FVIL . PNT_T_ARRAY src ) {return ( FVIL . PNT_T_ARRAY ) info . GetValue ( name , typeof ( FVIL . PNT_T_ARRAY ) );
}
internal static FVIL . UINT_ARRAY GetUintArray ( SerializationInfo info , string name , FVIL . UINT_ARRAY src ) {return ( FVIL . UINT_ARRAY ) info . GetValue ( name , typeof ( FVIL . UINT_ARRAY ) );
}
internal static FVIL . DM . CFviDMParam GetDmParam ( SerializationInfo info , string name , FVIL . DM . CFviDMParam src ) {return ( FVIL . DM . CFviDMParam ) info . GetValue ( name , typeof ( FVIL . DM . CFviDMParam ) );
}
/// <summary>
/// DM variant of the null, clone or copy-into rule described for CopyFpm2Result.
/// </summary>
internal static FVIL . DM . CFviDMResult CopyDmResult ( FVIL . DM . CFviDMResult src , FVIL . DM . CFviDMResult dst ) { 
 if ( src == null ) { return null ; }
 if ( dst == null ) { return ( FVIL . DM . CFviDMResult ) ((ICloneable)(src)).Clone (); }
 return ( FVIL . DM . CFviDMResult ) ((FVIL . IFviCopyable)(dst)).CopyFrom (src); 
}
internal static unsafe FVIL . Data . CFviPoint DmToFviPoint ( FVCL . Data . CFvPoint* src ) {
return new FVIL . Data . CFviPoint ( *( double *) (( byte *) src + 16 ) , *( double *) (( byte *) src + 24 ) );
}
internal static unsafe FVCL . Data . CFvPolyline* DmPolylineBody ( FVIL . CFviObject src ) { return ( FVCL . Data . CFvPolyline *) src . Body . ToPointer ();
}
internal static braderio . f_dm_color_type GetDmColorType ( SerializationInfo info , string name , braderio . f_dm_color_type src ) {return ( braderio . f_dm_color_type ) info . GetValue ( name , typeof ( braderio . f_dm_color_type ) );
}
internal static braderio . f_dm_symbol_type GetDmSymbolType ( SerializationInfo info , string name , braderio . f_dm_symbol_type src ) {return ( braderio . f_dm_symbol_type ) info . GetValue ( name , typeof ( braderio . f_dm_symbol_type ) );
}
/// <summary>
/// Unlike the other getters, this one takes no existing value and only returns the stored int
/// array.
/// </summary>
internal static int [] GetIntArray ( SerializationInfo info , string name ) {return ( int [] ) info . GetValue ( name , typeof ( int [] ) );
}
/// <summary>
/// The whole element is read as one int through XmlSerializer, and non-numeric content makes it
/// throw.
/// </summary>
internal static int DeserializeInt ( XmlReader reader ) { return ( int ) new XmlSerializer ( typeof ( int ) ).Deserialize ( reader ) ;
}
internal static FVIL . Enhance . CFviLUT GetLut ( SerializationInfo info , string name , FVIL . Enhance . CFviLUT src ) {return ( FVIL . Enhance . CFviLUT ) info . GetValue ( name , typeof ( FVIL . Enhance . CFviLUT ) );
}
internal static FVIL . Enhance . CFviLUT [] GetLutArray ( SerializationInfo info , string name , FVIL . Enhance . CFviLUT [] src ) {return ( FVIL . Enhance . CFviLUT [] ) info . GetValue ( name , typeof ( FVIL . Enhance . CFviLUT [] ) );
}
internal static FVIL . Enhance . CFviLUT DeserializeLut ( XmlReader reader ) { return ( FVIL . Enhance . CFviLUT ) new XmlSerializer ( typeof ( FVIL . Enhance . CFviLUT ) ).Deserialize ( reader ) ;
}
internal static FVIL . GS2 . CFviGS2Param GetGs2Param ( SerializationInfo info , string name , FVIL . GS2 . CFviGS2Param src ) {return ( FVIL . GS2 . CFviGS2Param ) info . GetValue ( name , typeof ( FVIL . GS2 . CFviGS2Param ) );
}
internal static FVIL . GS2 . ExecuteOption GetGs2ExecuteOption ( SerializationInfo info , string name , FVIL . GS2 . ExecuteOption src ) {return ( FVIL . GS2 . ExecuteOption ) info . GetValue ( name , typeof ( FVIL . GS2 . ExecuteOption ) );
}
internal static FVIL . GS2 . ContinueOption GetGs2ContinueOption ( SerializationInfo info , string name , FVIL . GS2 . ContinueOption src ) {return ( FVIL . GS2 . ContinueOption ) info . GetValue ( name , typeof ( FVIL . GS2 . ContinueOption ) );
}
/// <summary>
/// GS2 variant of the same null, clone or copy-into rule.
/// </summary>
internal static FVIL . GS2 . CFviGS2Result CopyGs2Result ( FVIL . GS2 . CFviGS2Result src , FVIL . GS2 . CFviGS2Result dst ) { 
 if ( src == null ) { return null ; }
 if ( dst == null ) { return ( FVIL . GS2 . CFviGS2Result ) ((ICloneable)(src)).Clone (); }
 return ( FVIL . GS2 . CFviGS2Result ) ((FVIL . IFviCopyable)(dst)).CopyFrom (src); 
}
internal static unsafe FVCL . Data . CFvImage* Gs2ImageBody ( FVIL . CFviObject src ) { return ( FVCL . Data . CFvImage *) src . Body . ToPointer ();
}
internal static unsafe FVIL . Data . CFviPoint Gs2ToFviPoint ( FVCL . Data . CFvPoint* src ) {
return new FVIL . Data . CFviPoint ( *( double *) (( byte *) src + 16 ) , *( double *) (( byte *) src + 24 ) );
}
internal static FVIL . GS2 . Precision GetGs2Precision ( SerializationInfo info , string name , FVIL . GS2 . Precision src ) {return ( FVIL . GS2 . Precision ) info . GetValue ( name , typeof ( FVIL . GS2 . Precision ) );
}
internal static FVIL . GS2 . Subpxl GetGs2Subpxl ( SerializationInfo info , string name , FVIL . GS2 . Subpxl src ) {return ( FVIL . GS2 . Subpxl ) info . GetValue ( name , typeof ( FVIL . GS2 . Subpxl ) );
}
internal static unsafe FVIL . Data . CFviPoint GSearchToFviPoint ( FVCL . Data . CFvPoint* src ) {
return new FVIL . Data . CFviPoint ( *( double *) (( byte *) src + 16 ) , *( double *) (( byte *) src + 24 ) );
}
internal static unsafe FVCL . Data . CFvPattern* PatternBody ( FVIL . CFviObject src ) { return ( FVCL . Data . CFvPattern *) src . Body . ToPointer ();
}
internal static unsafe FVCL . Data . CFvImage* GSearchImageBody ( FVIL . CFviObject src ) { return ( FVCL . Data . CFvImage *) src . Body . ToPointer ();
}
/// <summary>
/// The source is typed as the managed search-data class here, while GSearchDataObjectBody below
/// accepts any managed object and does the same cast.
/// </summary>
internal static unsafe FVCL . GSearch . CFvGSearchData* GSearchDataBody ( FVIL . GSearch . CFviGSearchData src ) { return ( FVCL . GSearch . CFvGSearchData *) src . Body . ToPointer ();
}
/// <summary>
/// Comparers for pattern-search records, with the same ascending and swapped descending rule as the
/// search comparers above.
/// </summary>
internal static int CompareGsByXAscending ( braderio . F_GS_RESULT ope1 , braderio . F_GS_RESULT ope2 ) { return ope1 . x . CompareTo ( ope2 . x );
}
internal static int CompareGsByXDescending ( braderio . F_GS_RESULT ope1 , braderio . F_GS_RESULT ope2 ) { return ope2 . x . CompareTo ( ope1 . x );
}
internal static int CompareGsByYAscending ( braderio . F_GS_RESULT ope1 , braderio . F_GS_RESULT ope2 ) { return ope1 . y . CompareTo ( ope2 . y );
}
internal static int CompareGsByYDescending ( braderio . F_GS_RESULT ope1 , braderio . F_GS_RESULT ope2 ) { return ope2 . y . CompareTo ( ope1 . y );
}
internal static int CompareGsByScoreAscending ( braderio . F_GS_RESULT ope1 , braderio . F_GS_RESULT ope2 ) { return ope1 . score . CompareTo ( ope2 . score );
}
internal static int CompareGsByScoreDescending ( braderio . F_GS_RESULT ope1 , braderio . F_GS_RESULT ope2 ) { return ope2 . score . CompareTo ( ope1 . score );
}
internal static unsafe FVCL . GSearch . CFvGSearchData* GSearchDataObjectBody ( FVIL . CFviObject src ) { return ( FVCL . GSearch . CFvGSearchData *) src . Body . ToPointer ();
}
internal static braderio . F_GS_RESULT DeserializeGsResult ( XmlReader reader ) { return ( braderio . F_GS_RESULT ) new XmlSerializer ( typeof ( braderio . F_GS_RESULT ) ).Deserialize ( reader ) ;
}
/// <summary>
/// This returns the body as the generic native base type, for callers that do not need the concrete
/// layout.
/// </summary>
internal static unsafe FVCL . CFvObject* NativeObjectBody ( FVIL . CFviObject src ) { return ( FVCL . CFvObject *) src . Body . ToPointer ();
}
/// <summary>
/// IsInstanceOfType returns false for a null src and for any object that is not an enumerable of
/// F_GS_RESULT, and then nothing is written to dst. When it matches, the items are written to dst
/// in enumeration order from index 0, so three records fill dst[0], dst[1] and dst[2], and the
/// method returns true.
/// </summary>
[return: MarshalAs ( UnmanagedType . U1 )] internal static bool CopyGsResultsTo ( object src , FVIL . GS2 . CFviGS2Result dst ) { if ( typeof ( IEnumerable<braderio . F_GS_RESULT> ) .IsInstanceOfType (src )) { IEnumerable<braderio . F_GS_RESULT> src_ = (IEnumerable<braderio . F_GS_RESULT>) src ; int i = 0 ;
foreach ( braderio . F_GS_RESULT t in src_ ) dst [ i ++ ] = t ; return true ; }
return false ; }
internal static unsafe FVCL . GSearch . CFvGSearchResult* GSearchResultBody ( FVIL . CFviObject src ) { return ( FVCL . GSearch . CFvGSearchResult *) src . Body . ToPointer ();
}
internal static FVIL . QR . CFviQRParam GetQrParam ( SerializationInfo info , string name , FVIL . QR . CFviQRParam src ) {return ( FVIL . QR . CFviQRParam ) info . GetValue ( name , typeof ( FVIL . QR . CFviQRParam ) );
}
internal static FVIL . QR . CFviQRResult CopyQrResult ( FVIL . QR . CFviQRResult src , FVIL . QR . CFviQRResult dst ) { 
 if ( src == null ) { return null ; }
 if ( dst == null ) { return ( FVIL . QR . CFviQRResult ) ((ICloneable)(src)).Clone (); }
 return ( FVIL . QR . CFviQRResult ) ((FVIL . IFviCopyable)(dst)).CopyFrom (src); 
}
internal static unsafe FVCL . Data . CFvImage* QrImageBody ( FVIL . CFviObject src ) { return ( FVCL . Data . CFvImage *) src . Body . ToPointer ();
}
internal static unsafe FVIL . Data . CFviPoint QrToFviPoint ( FVCL . Data . CFvPoint* src ) {
return new FVIL . Data . CFviPoint ( *( double *) (( byte *) src + 16 ) , *( double *) (( byte *) src + 24 ) );
}
internal static unsafe FVCL . Data . CFvPolyline* QrPolylineBody ( FVIL . CFviObject src ) { return ( FVCL . Data . CFvPolyline *) src . Body . ToPointer ();
}
internal static FVIL . QR . EffortLevel GetQrEffortLevel ( SerializationInfo info , string name , FVIL . QR . EffortLevel src ) {return ( FVIL . QR . EffortLevel ) info . GetValue ( name , typeof ( FVIL . QR . EffortLevel ) );
}
internal static FVIL . QR . BinMethod GetQrBinMethod ( SerializationInfo info , string name , FVIL . QR . BinMethod src ) {return ( FVIL . QR . BinMethod ) info . GetValue ( name , typeof ( FVIL . QR . BinMethod ) );
}
/// <summary>
/// Edge data converts itself through ToDEDGE_T. Every other overload builds the record from an x
/// and y and sets the third value to 0.
/// </summary>
internal static braderio . DEDGE_T ToDedge ( FVIL . Edge . CFviEdgeData src ) { return src . ToDEDGE_T ();
}
internal static braderio . DEDGE_T ToDedge ( FVIL . Data . CFviPoint src ) { return braderio . DEDGE_T . init ( src . X , src . Y , 0 );
}
/// <summary>
/// The integer X and Y of a Point and the float X and Y of a PointF go to the same init call, so
/// every source type ends in one record shape with 0 as its third value.
/// </summary>
internal static braderio . DEDGE_T ToDedge ( Point src ) { return braderio . DEDGE_T . init ( src . X , src . Y , 0 );
}
internal static braderio . DEDGE_T ToDedge ( PointF src ) { return braderio . DEDGE_T . init ( src . X , src . Y , 0 );
}
internal static braderio . DEDGE_T ToDedge ( braderio . DPNT_T src ) { return braderio . DEDGE_T . init ( src . x , src . y , 0 );
}
internal static braderio . DEDGE_T ToDedge ( braderio . PNT_T src ) { return braderio . DEDGE_T . init ( src . x , src . y , 0 );
}
/// <summary>
/// Edge comparers follow the same rule as the others: ascending compares ope1 with ope2, and
/// descending swaps them.
/// </summary>
internal static int CompareEdgeByXAscending ( braderio . DEDGE_T ope1 , braderio . DEDGE_T ope2 ) { return ope1 . x . CompareTo ( ope2 . x );
}
internal static int CompareEdgeByXDescending ( braderio . DEDGE_T ope1 , braderio . DEDGE_T ope2 ) { return ope2 . x . CompareTo ( ope1 . x );
}
internal static int CompareEdgeByYAscending ( braderio . DEDGE_T ope1 , braderio . DEDGE_T ope2 ) { return ope1 . y . CompareTo ( ope2 . y );
}
internal static int CompareEdgeByYDescending ( braderio . DEDGE_T ope1 , braderio . DEDGE_T ope2 ) { return ope2 . y . CompareTo ( ope1 . y );
}
internal static int CompareEdgeByQAscending ( braderio . DEDGE_T ope1 , braderio . DEDGE_T ope2 ) { return ope1 . q . CompareTo ( ope2 . q );
}
internal static int CompareEdgeByQDescending ( braderio . DEDGE_T ope1 , braderio . DEDGE_T ope2 ) { return ope2 . q . CompareTo ( ope1 . q );
}
/// <summary>
/// The array pointer is not read. The fixed id 30 is the only value that TryGetEdgeArray accepts.
/// </summary>
internal static unsafe int GetEdgeArrayTypeId ( FVCL . CFvDEDGE_T_ARRAY* a ) { return 30 ; }
/// <summary>
/// This succeeds only when id equals the 30 from GetEdgeArrayTypeId. It then writes a through val.
/// On any other id it returns false and leaves *val as it was.
/// </summary>
[return: MarshalAs ( UnmanagedType . U1 )] internal static unsafe bool TryGetEdgeArray ( FVCL . CFvDEDGE_T_ARRAY* a , int id , void** val ) { if ( 30 != id ) return false ;
*( FVCL . CFvDEDGE_T_ARRAY **) val = a ;
return true ; }
/// <summary>
/// The data pointer is read from offset 16 of the object. The read-only variant below reads the
/// same slot and differs only in name.
/// </summary>
internal static unsafe FVCL . nr* GetEdgeArrayData ( FVCL . np* a ) { return *( FVCL . nr **) (( byte *) a + 16 ); }
internal static unsafe FVCL . nr* GetEdgeArrayDataReadOnly ( FVCL . np* a ) { return *( FVCL . nr **) (( byte *) a + 16 ); }
/// <summary>
/// A null adrs is refused only when count is nonzero, so null with count 0 empties the slots. The
/// old block is released first, which frees it only if it was not attached, and then the new
/// pointer, count and attach flag are stored. With is_attach true, a later release leaves the
/// caller's memory alone. With false, ReleaseEdgeBuffer will Free it.
/// </summary>
[return: MarshalAs ( UnmanagedType . U1 )] internal static unsafe bool AttachEdgeBuffer ( FVCL . nt* a , braderio . DEDGE_T* adrs , UInt32 count , [MarshalAs ( UnmanagedType . U1 )] bool is_attach ) { if ( adrs == null && count != 0 ) { return false; } ReleaseEdgeBuffer ( a );
*( braderio . DEDGE_T **) (( byte *) a + 32 ) = adrs;
*( UInt32 *) (( byte *) a + 16 ) = count;
*( bool *) (( byte *) a + 40 ) = is_attach;
return true ; }
/// <summary>
/// Changing this flag changes ownership: a later ReleaseEdgeBuffer frees the block only while the
/// byte at 40 is zero.
/// </summary>
internal static unsafe void SetEdgeBufferAttached ( FVCL . nt* a , [MarshalAs ( UnmanagedType . U1 )] bool value ) { *( bool *) (( byte *) a + 40 ) = value ;
}
/// <summary>
/// Any nonzero byte at offset 40 counts as attached.
/// </summary>
[return: MarshalAs ( UnmanagedType . U1 )] internal static unsafe bool IsEdgeBufferAttached ( FVCL . nt* a ) { return *(( byte *) a + 40 ) != 0 ;
}
/// <summary>
/// Returns false only when a nonzero capacity cannot be allocated. A zero requested capacity leaves
/// the pointer null, stores 0 at offset 20 and returns true.
/// </summary>
[return: MarshalAs ( UnmanagedType . U1 )] internal static unsafe bool AllocateEdgeBuffer ( FVCL . nt* a ) {
// Releasing first also clears the count and the attach flag, so the new block starts empty and is
// owned, and a later release will free it.
if ( *( void **) (( byte *) a + 32 ) != null ) {
ReleaseEdgeBuffer ( a ); }
// The requested capacity is read from offset 24, while the granted capacity lives at offset 20.
// The granted value is written only after a successful allocation.
UInt32 capacity = *( UInt32 *) (( byte *) a + 24 );
if ( capacity != 0 ) {
 // Calloc is asked for capacity elements of 24 bytes each, so a requested capacity of 10 asks for
 // 240 bytes.
 void* pData = Calloc ( capacity , 24 );
*( void **) (( byte *) a + 32 ) = pData;
// On allocation failure the null pointer has already been stored, and the capacity at offset 20 is
// left untouched. Callers must treat false as "no buffer".
if ( pData == null ) { return false; }
}
*( UInt32 *) (( byte *) a + 20 ) = capacity;
// After success the count at offset 16 is still the zero left by any earlier release, so the
// buffer has room but holds no edges.
return true ; }
/// <summary>
/// AttachEdgeBuffer and AllocateEdgeBuffer both call this before storing a new pointer, so whatever
/// was held before is freed, or dropped if it was attached.
/// </summary>
internal static unsafe void ReleaseEdgeBuffer ( FVCL . nt* a ) { void* pData_ = *( void **) (( byte *) a + 32 );
// A block is freed only when the attach flag at offset 40 is zero, so attached caller memory
// survives a release. The pointer, count, capacity and flag are then reset even when nothing was
// freed.
if ( pData_ != null ) { if ( *(( byte *) a + 40 ) == 0 ) { Free (pData_); }}
*( void **) (( byte *) a + 32 ) = null;
*( UInt32 *) (( byte *) a + 16 ) = 0;
*( UInt32 *) (( byte *) a + 20 ) = 0;
*( bool *) (( byte *) a + 40 ) = false;
}
/// <summary>
/// Fails when there is no buffer or when it is already empty. Otherwise only the count drops, for
/// example from 3 to 2. The removed element's bytes stay in the block until they are overwritten.
/// </summary>
[return: MarshalAs ( UnmanagedType . U1 )] internal static unsafe bool RemoveLastEdge ( FVCL . nt* a ) { if ( *( void **) (( byte *) a + 32 ) == null ) { return false ;
}
UInt32 uiDataLen = *( UInt32 *) (( byte *) a + 16 );
if ( uiDataLen == 0 ) { return false ;
}
*( UInt32 *) (( byte *) a + 16 ) = uiDataLen - 1;
return true ; }
/// <summary>
/// The count is read at offset 16 of this object, the same offset where the buffer routines above
/// keep their count.
/// </summary>
internal static unsafe UInt32 GetEdgeCount ( FVCL . nr* a ) { return *( UInt32 *) (( byte *) a + 16 );
}
/// <summary>
/// A count of 0 and a count of 1 both give index 0, so callers must check GetEdgeCount first to
/// tell an empty array apart. A count of 5 gives 4.
/// </summary>
internal static unsafe UInt32 GetLastEdgeIndex ( FVCL . nr* a ) { UInt32 uiDataLen = *( UInt32 *) (( byte *) a + 16 );
return ( uiDataLen == 0 ? 0 : uiDataLen - 1 ); }
/// <summary>
/// This is the capacity granted by the last successful allocation, not the requested value at
/// offset 24.
/// </summary>
internal static unsafe UInt32 GetEdgeCapacity ( FVCL . nr* a ) { return *( UInt32 *) (( byte *) a + 20 );
}
/// <summary>
/// This only stores the value at offset 28 and returns it unchanged. No range check is done, so
/// zero is stored as given.
/// </summary>
internal static unsafe UInt32 SetEdgeIncrease ( FVCL . nr* a , UInt32 uiIncrease ) {
*( UInt32 *) (( byte *) a + 28 ) = uiIncrease;
return uiIncrease ; }
/// <summary>
/// Reads back the value that SetEdgeIncrease stored at offset 28.
/// </summary>
internal static unsafe UInt32 GetEdgeIncrease ( FVCL . nr* a ) { return *( UInt32 *) (( byte *) a + 28 );
}
/// <summary>
/// This object keeps its item pointer at offset 16 and its size at offset 24 (see
/// GetEdgeArraySize), which differs from the count-at-16 layout used above.
/// </summary>
internal static unsafe FVCL . nr* GetEdgeArrayItems ( FVCL . nq* a ) { return *( FVCL . nr **) (( byte *) a + 16 );
}
internal static unsafe UInt32 GetEdgeArraySize ( FVCL . nq* a ) { return *( UInt32 *) (( byte *) a + 24 );
}
/// <summary>
/// Same per-call XmlSerializer pattern as the other Deserialize* helpers, here for one edge record.
/// </summary>
internal static braderio . DEDGE_T DeserializeEdge ( XmlReader reader ) { return ( braderio . DEDGE_T ) new XmlSerializer ( typeof ( braderio . DEDGE_T ) ).Deserialize ( reader ) ;
}
/// <summary>
/// As with CopyGsResultsTo, src must be an enumerable of DEDGE_T. A null or other input returns
/// false and dst is not written.
/// </summary>
[return: MarshalAs ( UnmanagedType . U1 )] internal static bool CopyEdgesTo ( object src , FVIL . DEDGE_T_ARRAY dst ) { if ( typeof ( IEnumerable<braderio . DEDGE_T> ) .IsInstanceOfType (src )) { IEnumerable<braderio . DEDGE_T> src_ = (IEnumerable<braderio . DEDGE_T>) src ; int i = 0 ;
foreach ( braderio . DEDGE_T t in src_ ) dst [ i ++ ] = t ; return true ; }
return false ; }
/// <summary>
/// Each edge-data item is turned into a record through ToDedge, that is ToDEDGE_T, before it is
/// stored at the next index of dst, starting from 0.
/// </summary>
[return: MarshalAs ( UnmanagedType . U1 )] internal static bool CopyEdgeDataTo ( object src , FVIL . DEDGE_T_ARRAY dst ) { if ( typeof ( IEnumerable<FVIL . Edge . CFviEdgeData> ) .IsInstanceOfType (src )) { IEnumerable<FVIL . Edge . CFviEdgeData> src_ = (IEnumerable<FVIL . Edge . CFviEdgeData>) src ; int i = 0 ;
foreach ( FVIL . Edge . CFviEdgeData t in src_ ) dst [ i ++ ] = ToDedge ( t ); return true ; }
return false ; } }
