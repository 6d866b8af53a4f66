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
}
