// Module1 members that call names existing nowhere and that nothing calls. They cannot
// compile, so this file is left out of the build.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using braderio;

internal unsafe partial class Module1
{
	// (from Module1.9.cs)
    // operator=
    unsafe internal static FVCL.fq* fyr(FVCL.fq* a, FVCL.fq* ope) {
        // Assignment is passed on to the helper for the view type, so both sides are reinterpreted
        // at the same layout.
        fyq(&(*((FVCL.fr*)a)), &(*((FVCL.fr*)ope)));
        return a;
    }
    // operator=
    unsafe internal static FVCL.mc* fze(FVCL.mc* a, FVCL.mc* ope) {
        gah(&(*((FVCL.oy*)a)), &(*((FVCL.oy*)ope)));
        return a;
    }
    // operator=
    unsafe internal static FVCL.kc* gcc(FVCL.kc* a, FVCL.kc* ope) {
        gdf(&(*((FVCL.pc*)a)), &(*((FVCL.pc*)ope)));
        return a;
    }
    // operator=
    unsafe internal static FVCL.pi* gex(FVCL.pi* a, FVCL.pi* ope) {
        gga(&(*((FVCL.oi*)a)), &(*((FVCL.oi*)ope)));
        return a;
    }
	// (from Module1.12.cs)
    internal static unsafe FVCL.fz* CopyFrom(FVCL.fz* obj, FVCL.fz* ope)
    {
        gsz((FVCL.ga*)obj, (FVCL.ga*)ope);
        return obj;
    }
    internal static unsafe FVCL.mb* CopyFrom(FVCL.mb* obj, FVCL.mb* ope)
    {
        gui((FVCL.oc*)obj, (FVCL.oc*)ope);
        return obj;
    }
    internal static unsafe FVCL.pr* CopyFrom(FVCL.pr* obj, FVCL.pr* ope)
    {
        gxf((FVCL.ps*)obj, (FVCL.ps*)ope);
        return obj;
    }
	// (from Module1.7.cs)
	/// <summary>
	/// Assignment goes through the dr copy with both pointers reinterpreted as dr, so dq must share
	/// dr's layout at the copied fields.
	/// </summary>
	internal static unsafe FVCL.dq* flf(FVCL.dq* self, FVCL.dq* ope)
	{
		fmb((FVCL.dr*)self, (FVCL.dr*)ope);
		return self;
	}
	// (from Module1.10.cs)
	// (from Module1.10.cs)
    /// <summary>
    /// ディープコピー
    /// </summary>
    /// <param name="a">自構造体アドレス</param>
    /// <param name="ope">コピー対象構造体アドレス</param>
    /// <returns>自構造体アドレス</returns>
    unsafe internal static FVCL.md* Assign(FVCL.md* a, FVCL.md* ope)
    {
        // The copy itself is done by gjc, with both addresses reinterpreted as FVCL.pk*. Assign
        // returns a so that calls can be chained.
        gjc(((FVCL.pk*)(a)), ((FVCL.pk*)(ope)));
        return a;
    }
    /// <summary>
    /// ディープコピー
    /// </summary>
    /// <param name="a">自構造体アドレス</param>
    /// <param name="ope">コピー対象構造体アドレス</param>
    /// <returns>自構造体アドレス</returns>
    unsafe internal static FVCL.ea* Assign(FVCL.ea* a, FVCL.ea* ope)
    {
        // The copy is done by fmb, with both addresses reinterpreted as FVCL.dr*. Assign returns a
        // so that calls can be chained.
        fmb(((FVCL.dr*)(a)), ((FVCL.dr*)(ope)));
        return a;
    }
}
