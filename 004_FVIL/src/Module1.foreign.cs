// Module1 helpers over another product's types (MainWndCustomerPanel*, DwgFv*, FviO*, ...).
// Nothing calls them and those types exist nowhere here: this file is left out of the build.
using System;
using System.Runtime.InteropServices;
using stdcall = System.Runtime.InteropServices.CallingConvention;
using cdecl = System.Runtime.InteropServices.CallingConvention;
using int8_t = System.SByte;
using uint8_t = System.Byte;
using int16_t = System.Int16;
using uint16_t = System.UInt16;
using int32_t = System.Int32;
using uint32_t = System.UInt32;
using int64_t = System.Int64;
using uint64_t = System.UInt64;
using size_t = System.UInt32;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using System.Drawing;
using FVIL.GDI;
using FVIL.Data;
using FVIL.Edge;
using FVCL;
using FVCL.Data;
using braderio;
using Object = System.Object;
using System.Collections;
using System.Collections.Generic;

internal partial class Module1
{
/// <summary>
/// Only the first 32-bit word of the parent is copied into the iterator, and the iterator's other
/// bytes keep their values. Whenever _Parent is non-null, a must point to at least four writable
/// bytes.
/// </summary>
internal static unsafe void dra(std._Iterator_base12* a, std._Container_base12* _Parent)
{
// With a null parent the iterator is left unchanged; otherwise its first word takes the parent's
// first word.
if (_Parent != null)
	{
	*(uint32_t*)a = *(uint32_t*)_Parent;
	}
}
/// <summary>
/// Copies just the two 32-bit words at offsets 12 and 16 (an element pointer and a count in the
/// vector readers below); any other bytes of the target are left as they were, so this is a shallow
/// copy and both objects then share the same element storage.
/// </summary>
internal static unsafe FviO_VectorType* duf(FviO_VectorType* a, FviO_VectorType* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
// Returning the target lets the copy be used inside a larger expression, the way an assignment
// operator is.
return a;
}
/// <summary>
/// This copy uses the same offsets 12 and 16 as duf, so afterwards source and target point at one
/// element store. Both arguments must be non-null, because each is dereferenced directly.
/// </summary>
internal static unsafe MainWndCustomerPanel3* dug(MainWndCustomerPanel3* a, MainWndCustomerPanel3* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe MainWndCustomerPanel5* duh(MainWndCustomerPanel5* a, MainWndCustomerPanel5* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe MainWndCustomerPanel* dui(MainWndCustomerPanel* a, MainWndCustomerPanel* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe MainWndCustomerPanel4* duj(MainWndCustomerPanel4* a, MainWndCustomerPanel4* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
/// <summary>
/// Only bytes 12 through 19 of the target change, so any words before offset 12 keep the target's
/// own values.
/// </summary>
internal static unsafe DwgFvPlugins* duk(DwgFvPlugins* a, DwgFvPlugins* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe DwgFvPlugin* dul(DwgFvPlugin* a, DwgFvPlugin* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe DwgFvPage* dum(DwgFvPage* a, DwgFvPage* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe DwgFvComponent* dun(DwgFvComponent* a, DwgFvComponent* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe DwgFvComponents* duo(DwgFvComponents* a, DwgFvComponents* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
/// <summary>
/// For example, if ope holds 0x1000 at offset 12 and 7 at offset 16, a ends with the same 0x1000
/// and 7, while a's bytes 0 to 11 and from 20 on stay as they were.
/// </summary>
internal static unsafe DwgFvCurveData* dup(DwgFvCurveData* a, DwgFvCurveData* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe DwgFvCalcGroups* duq(DwgFvCalcGroups* a, DwgFvCalcGroups* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe DwgFvCalcGroupItem* dur(DwgFvCalcGroupItem* a, DwgFvCalcGroupItem* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe DwgFvCalcParts* dus(DwgFvCalcParts* a, DwgFvCalcParts* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe DwgFvCalcPart* dut(DwgFvCalcPart* a, DwgFvCalcPart* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe FviOItem* duu(FviOItem* a, FviOItem* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe FviOs* duv(FviOs* a, FviOs* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe FviLineItem* duw(FviLineItem* a, FviLineItem* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe FviLinesItem* dux(FviLinesItem* a, FviLinesItem* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe FviPolyline* duy(FviPolyline* a, FviPolyline* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe FviPolylinesItem* duz(FviPolylinesItem* a, FviPolylinesItem* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
/// <summary>
/// The type names differ by container kind, but this copy is the same eight bytes as the vector
/// copies above; nothing in it depends on the kind.
/// </summary>
internal static unsafe FviBline_VectorType* dva(FviBline_VectorType* a, FviBline_VectorType* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe FviO_ListType* dvb(FviO_ListType* a, FviO_ListType* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
/// <summary>
/// The deque variants follow the same layout, so a copied deque also shares its storage with the
/// source.
/// </summary>
internal static unsafe FviEdgeBsplineData_DequeType* dvc(FviEdgeBsplineData_DequeType* a, FviEdgeBsplineData_DequeType* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe FviEdgeData_DequeType* dvd(FviEdgeData_DequeType* a, FviEdgeData_DequeType* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe FviPoly_ListType* dve(FviPoly_ListType* a, FviPoly_ListType* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe FviPoly_DequeType* dvf(FviPoly_DequeType* a, FviPoly_DequeType* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
/// <summary>
/// The result is marshalled as a one-byte boolean when it crosses to native code.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool dvs(FvRpmCalcAlgData* a)
{
// The flag at offset 28 must be non-zero before the count is touched; when it is zero nothing
// changes and false is returned.
if ((*(uint32_t*)((uint8_t*)a + 28)) == 0)
	{
	return false;
	}
// Worked case: with the flag at offset 28 set and a count of 3 at offset 12, the count becomes 2
// and true is returned. Two more calls bring it to 0, and every call after that returns false.
uint32_t uiRefCount = *(uint32_t*)((uint8_t*)a + 12);
// A count already at zero is left as is and reports false, so the unsigned decrement below can
// never wrap to 0xFFFFFFFF.
if (uiRefCount == 0)
	{
	return false;
	}
*(uint32_t*)((uint8_t*)a + 12) = unchecked(uiRefCount-1);
// True means exactly one decrement happened. Nothing else is released or cleared, even when the
// count reaches zero.
return true;
}
internal static unsafe int32_t dwb(DwgFvCalcGroup* a)
{
// Always reports 10, the only id the matching query method accepts.
return 10;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool dwc(DwgFvCalcGroup* a, int32_t id, void** val)
{
// Only interface id 10 is answered; any other id leaves val untouched and returns false, and on
// success val receives this object's own address truncated to 32 bits.
if (10!=id)
	{
	return false;
	}
*(uint32_t*)val = (uint32_t)a;
return true;
}
internal static unsafe DwgFvCalcGroup* dwd(DwgFvCalcGroup* a, DwgFvCalcGroup* ope)
{
// Assignment for this type only forwards to the base-type copy, so it inherits the same shallow,
// two-word behaviour.
Module1.dwz((DwgFvCalcGroupBase*)a, (DwgFvCalcGroupBase*)ope);
// The method returns a rather than the base-type pointer, so the result keeps the derived type for
// chaining.
return a;
}
/// <summary>
/// The 32-bit word at offset 12 is reinterpreted as an FviO pointer without being dereferenced, so
/// a zero word yields a null pointer.
/// </summary>
internal static unsafe FviO* dwo(DwgFvCalcGroupBase* a)
{
return (FviO*)*(uint32_t*)((uint8_t*)a + 12);
}
/// <summary>
/// This reads the same offset as dwo, so both return the same pointer for any given object.
/// </summary>
internal static unsafe FviO* kna(DwgFvCalcGroupBase* a)
{
return (FviO*)*(uint32_t*)((uint8_t*)a + 12);
}
/// <summary>
/// This is the element-pointer word that duf copies, so after such a copy both vectors return the
/// same address here.
/// </summary>
internal static unsafe FviO* dwv(FviO_VectorType* a)
{
return (FviO*)*(uint32_t*)((uint8_t*)a + 12);
}
/// <summary>
/// The element count lives at offset 16 and the element pointer at offset 12, the same two words
/// the copy methods transfer.
/// </summary>
internal static unsafe size_t dww(FviO_VectorType* a)
{
return *(uint32_t*)((uint8_t*)a + 16);
}
internal static unsafe size_t dxc(FviO* a)
{
// The word at offset 12 is treated as a one-past-the-end position; the last valid index is one
// less, and an empty container reports 0 rather than wrapping, so 0 is returned for both an empty
// container and a single element.
size_t uiEndpos = *(uint32_t*)((uint8_t*)a + 12);
if (uiEndpos == 0)
	{
	return 0;
	}
else
	{
	// For example, a stored word of 5 gives 4, and a stored word of 1 gives 0.
	return uiEndpos-1;
	}
}
/// <summary>
/// Offset 16 sits beside the end position at offset 12 that dxc and dxi read.
/// </summary>
internal static unsafe size_t dxd(FviO* a)
{
return *(uint32_t*)((uint8_t*)a + 16);
}
/// <summary>
/// Stores the growth step at offset 24 and echoes it back, so a caller can set and use the value in
/// one expression.
/// </summary>
internal static unsafe size_t dxe(FviO* a, size_t uiIncrease)
{
*(uint32_t*)((uint8_t*)a + 24) = unchecked(uiIncrease);
return uiIncrease;
}
/// <summary>
/// This returns whatever dxe last stored at offset 24, with no default applied and no check of its
/// own.
/// </summary>
internal static unsafe size_t dxf(FviO* a)
{
return *(uint32_t*)((uint8_t*)a + 24);
}
/// <summary>
/// Unlike dxc, this returns the raw word at offset 12 with no adjustment, so for a stored 5 dxi
/// gives 5 while dxc gives 4.
/// </summary>
internal static unsafe uint32_t dxi(FviO* a)
{
return *(uint32_t*)((uint8_t*)a + 12);
}
internal static unsafe FviLine* dxz(FviLines_VectorType* a)
{
return (FviLine*)*(uint32_t*)((uint8_t*)a + 12);
}
/// <summary>
/// This uses the same offset as dxz, so the two readers give identical results.
/// </summary>
internal static unsafe FviLine* knh(FviLines_VectorType* a)
{
return (FviLine*)*(uint32_t*)((uint8_t*)a + 12);
}
/// <summary>
/// Like dwb, this returns a fixed 10 that matches the only id dyn accepts.
/// </summary>
internal static unsafe int32_t dym(FviLines* a)
{
return 10;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool dyn(FviLines* a, int32_t id, void** val)
{
// Any id other than 10 fails before val is written, so on failure val keeps whatever the caller
// had in it.
if (10!=id)
	{
	return false;
	}
*(uint32_t*)val = (uint32_t)a;
return true;
}
/// <summary>
/// Both pointers are reinterpreted as the vector type and passed to dyj. The method then returns a
/// unchanged so calls can be chained.
/// </summary>
internal static unsafe FviLines* dyo(FviLines* a, FviLines* ope)
{
Module1.dyj((FviLines_VectorType*)a, (FviLines_VectorType*)ope);
return a;
}
/// <summary>
/// This is the same flag-gated countdown as dvs, with the flag at offset 28 and the count at offset
/// 12.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool dze(FviLinesHandle* a)
{
if ((*(uint32_t*)((uint8_t*)a + 28)) == 0)
	{
	return false;
	}
uint32_t uiRefCount = *(uint32_t*)((uint8_t*)a + 12);
// False comes both from a clear flag and from an exhausted count, so a caller cannot tell the two
// cases apart from the result alone.
if (uiRefCount == 0)
	{
	return false;
	}
*(uint32_t*)((uint8_t*)a + 12) = unchecked(uiRefCount-1);
return true;
}
/// <summary>
/// This repeats that countdown for this handle type, with identical offsets and results.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool dzt(FviPolylinesHandle* a)
{
if ((*(uint32_t*)((uint8_t*)a + 28)) == 0)
	{
	return false;
	}
uint32_t uiRefCount = *(uint32_t*)((uint8_t*)a + 12);
if (uiRefCount == 0)
	{
	return false;
	}
*(uint32_t*)((uint8_t*)a + 12) = unchecked(uiRefCount-1);
return true;
}
/// <summary>
/// This is the raw word at offset 12 for FviLine, matching dxi for FviO.
/// </summary>
internal static unsafe size_t eab(FviLine* a)
{
return *(uint32_t*)((uint8_t*)a + 12);
}
/// <summary>
/// The end-position rule is the same as in dxc: stored values of 1 and 0 both give 0, and 3 gives
/// 2.
/// </summary>
internal static unsafe size_t eac(FviLine* a)
{
size_t uiEndpos = *(uint32_t*)((uint8_t*)a + 12);
if (uiEndpos == 0)
	{
	return 0;
	}
else
	{
	return uiEndpos-1;
	}
}
internal static unsafe size_t ead(FviLine* a)
{
return *(uint32_t*)((uint8_t*)a + 16);
}
/// <summary>
/// Offset 24 is overwritten unconditionally, so storing 0 replaces any earlier growth step.
/// </summary>
internal static unsafe size_t eae(FviLine* a, size_t uiIncrease)
{
*(uint32_t*)((uint8_t*)a + 24) = unchecked(uiIncrease);
return uiIncrease;
}
internal static unsafe size_t eaf(FviLine* a)
{
return *(uint32_t*)((uint8_t*)a + 24);
}
/// <summary>
/// The word at offset 12 is returned as is, typed as an FviLine pointer.
/// </summary>
internal static unsafe FviLine* eai(FviPolylines_VectorType* a)
{
return (FviLine*)*(uint32_t*)((uint8_t*)a + 12);
}
/// <summary>
/// The count is read from offset 16, the second of the two words the vector copies transfer.
/// </summary>
internal static unsafe size_t eaj(FviPolylines_VectorType* a)
{
return *(uint32_t*)((uint8_t*)a + 16);
}
/// <summary>
/// This is the same two-stage countdown: a clear flag at offset 28 or a zero count at offset 12
/// returns false and changes nothing.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool eau(FviPolylines* a)
{
if ((*(uint32_t*)((uint8_t*)a + 28)) == 0)
	{
	return false;
	}
uint32_t uiRefCount = *(uint32_t*)((uint8_t*)a + 12);
if (uiRefCount == 0)
	{
	return false;
	}
*(uint32_t*)((uint8_t*)a + 12) = unchecked(uiRefCount-1);
return true;
}
/// <summary>
/// This is the shared two-word copy at offsets 12 and 16, so the target ends up referring to the
/// same data as ope.
/// </summary>
internal static unsafe FvRpmNode65535* ebk(FvRpmNode65535* a, FvRpmNode65535* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe FviPolylines_VectorType* ebm(FviPolylines_VectorType* a, FviPolylines_VectorType* ope)
{
*(uint32_t*)((uint8_t*)a + 12) = *(uint32_t*)((uint8_t*)ope + 12);
*(uint32_t*)((uint8_t*)a + 16) = *(uint32_t*)((uint8_t*)ope + 16);
return a;
}
internal static unsafe int32_t ebo(FviBsplines* a)
{
return 10;
}
/// <summary>
/// The query follows the dyn pattern: only 10 succeeds, and only then is val written.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool ebp(FviBsplines* a, int32_t id, void** val)
{
if (10!=id)
	{
	return false;
	}
*(uint32_t*)val = (uint32_t)a;
return true;
}
/// <summary>
/// Both pointers are cast to the vector type and passed to ecm, and a is returned whatever ecm
/// changes.
/// </summary>
internal static unsafe FviBsplines* ebq(FviBsplines* a, FviBsplines* ope)
{
Module1.ecm((FviBsplines_VectorType*)a, (FviBsplines_VectorType*)ope);
return a;
}
internal static unsafe FviBline* ecb(FviBsplines_VectorType* a)
{
return (FviBline*)*(uint32_t*)((uint8_t*)a + 12);
}
/// <summary>
/// kno reads the same word as ecb, so both give the same pointer.
/// </summary>
internal static unsafe FviBline* kno(FviBsplines_VectorType* a)
{
return (FviBline*)*(uint32_t*)((uint8_t*)a + 12);
}
/// <summary>
/// The pointer word at offset 12 pairs with the count at offset 16 that ecj reads.
/// </summary>
internal static unsafe FviBline* eci(FviBline_VectorType* a)
{
return (FviBline*)*(uint32_t*)((uint8_t*)a + 12);
}
internal static unsafe size_t ecj(FviBline_VectorType* a)
{
return *(uint32_t*)((uint8_t*)a + 16);
}
/// <summary>
/// For example, a stored 4 gives 3, and an empty container with 0 gives 0 rather than wrapping.
/// </summary>
internal static unsafe size_t ecp(FviBline* a)
{
size_t uiEndpos = *(uint32_t*)((uint8_t*)a + 12);
if (uiEndpos == 0)
	{
	return 0;
	}
else
	{
	return uiEndpos-1;
	}
}
internal static unsafe size_t ecq(FviBline* a)
{
return *(uint32_t*)((uint8_t*)a + 16);
}
/// <summary>
/// This stores the step and returns it unchanged, so ecs afterwards reads back the same value.
/// </summary>
internal static unsafe size_t ecr(FviBline* a, size_t uiIncrease)
{
*(uint32_t*)((uint8_t*)a + 24) = unchecked(uiIncrease);
return uiIncrease;
}
internal static unsafe size_t ecs(FviBline* a)
{
return *(uint32_t*)((uint8_t*)a + 24);
}
/// <summary>
/// This returns the unadjusted word at offset 12, one more than ecp reports whenever that word is
/// non-zero.
/// </summary>
internal static unsafe size_t ecv(FviBline* a)
{
return *(uint32_t*)((uint8_t*)a + 12);
}
/// <summary>
/// The fixed 10 pairs with ecz, which accepts only that id.
/// </summary>
internal static unsafe int32_t ecy(FvRpmNode65535Items* a)
{
return 10;
}
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool ecz(FvRpmNode65535Items* a, int32_t id, void** val)
{
if (10!=id)
	{
	return false;
	}
*(uint32_t*)val = (uint32_t)a;
return true;
}
/// <summary>
/// Both objects are treated as FviStrokeA14PointSet and passed to edw, and a is returned for
/// chaining.
/// </summary>
internal static unsafe FvRpmNode65535Items* eda(FvRpmNode65535Items* a, FvRpmNode65535Items* ope)
{
Module1.edw((FviStrokeA14PointSet*)a, (FviStrokeA14PointSet*)ope);
return a;
}
/// <summary>
/// The word at offset 12 is read as a pointer to the vector type, with no dereference.
/// </summary>
internal static unsafe FviStrokeA14PointSet_VectorType* edl(FviStrokeA14PointSet* a)
{
return (FviStrokeA14PointSet_VectorType*)*(uint32_t*)((uint8_t*)a + 12);
}
/// <summary>
/// knv is the same read as edl, so the two helpers give equal results.
/// </summary>
internal static unsafe FviStrokeA14PointSet_VectorType* knv(FviStrokeA14PointSet* a)
{
return (FviStrokeA14PointSet_VectorType*)*(uint32_t*)((uint8_t*)a + 12);
}
/// <summary>
/// The same offset-12 read is applied here to a component, returning its stored vector pointer.
/// </summary>
internal static unsafe FviStrokeA14PointSet_VectorType* eds(DwgFvComponent* a)
{
return (FviStrokeA14PointSet_VectorType*)*(uint32_t*)((uint8_t*)a + 12);
}
/// <summary>
/// The count at offset 16 is returned raw, with no end-position adjustment.
/// </summary>
internal static unsafe size_t edt(DwgFvComponent* a)
{
return *(uint32_t*)((uint8_t*)a + 16);
}
/// <summary>
/// The adjustment follows the rule of the other end-position readers: 2 gives 1, and 0 stays 0.
/// </summary>
internal static unsafe size_t edz(FviStrokeA14PointSet_VectorType* a)
{
size_t uiEndpos = *(uint32_t*)((uint8_t*)a + 12);
if (uiEndpos == 0)
	{
	return 0;
	}
else
	{
	return uiEndpos-1;
	}
}
internal static unsafe size_t eea(FviStrokeA14PointSet_VectorType* a)
{
return *(uint32_t*)((uint8_t*)a + 16);
}
/// <summary>
/// The step goes to offset 24, where eec reads it back.
/// </summary>
internal static unsafe size_t eeb(FviStrokeA14PointSet_VectorType* a, size_t uiIncrease)
{
*(uint32_t*)((uint8_t*)a + 24) = unchecked(uiIncrease);
return uiIncrease;
}
internal static unsafe size_t eec(FviStrokeA14PointSet_VectorType* a)
{
return *(uint32_t*)((uint8_t*)a + 24);
}
/// <summary>
/// This returns the raw end word, so it exceeds edz by one whenever the word is non-zero.
/// </summary>
internal static unsafe size_t eef(FviStrokeA14PointSet_VectorType* a)
{
return *(uint32_t*)((uint8_t*)a + 12);
}
}
