// Module1 members that call names existing nowhere and that nothing calls. They cannot
// compile, so this file is left out of the build.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using braderio;

internal unsafe partial class Module1
{
	// (from Module1.DpntFloatArrays.cs)
    // operator=
    unsafe internal static FVCL.fq* fyr(FVCL.fq* a, FVCL.fq* ope) {
        // Both pointers are reinterpreted as FVCL.fr and handed to fyq. The &(*p) form yields the
        // same address, so no struct is copied here, and fq must share fr's layout at every field
        // fyq touches.
        fyq(&(*((FVCL.fr*)a)), &(*((FVCL.fr*)ope)));
        // Returning the left-hand pointer lets the result feed another call. For example, fyr(x,
        // fyr(y, z)) first passes z as the source for y, then passes y as the source for x.
        return a;
    }
    // operator=
    unsafe internal static FVCL.mc* fze(FVCL.mc* a, FVCL.mc* ope) {
        // This follows fyr's pattern: mc pointers reach gah as oy, so mc must match oy's layout at
        // the fields gah uses. The result is a, never ope.
        gah(&(*((FVCL.oy*)a)), &(*((FVCL.oy*)ope)));
        return a;
    }
    // operator=
    unsafe internal static FVCL.CFvFCOMPLEX_ARRAY* gcc(FVCL.CFvFCOMPLEX_ARRAY* a, FVCL.CFvFCOMPLEX_ARRAY* ope) {
        // The CFvFCOMPLEX_ARRAY record is passed to gdf as pc. When a and ope are the same
        // pointer, gdf receives the same address twice, and whatever it does then applies here
        // unchanged.
        gdf(&(*((FVCL.pc*)a)), &(*((FVCL.pc*)ope)));
        return a;
    }
    // operator=
    unsafe internal static FVCL.pi* gex(FVCL.pi* a, FVCL.pi* ope) {
        // pi goes through gga as oi. A pointer cast performs no runtime check, so a pointer to any
        // other record would be passed on as it is.
        gga(&(*((FVCL.oi*)a)), &(*((FVCL.oi*)ope)));
        return a;
    }
	// (from Module1.UShortUIntArrays.cs)
    internal static unsafe FVCL.CFvUINT_ARRAY* CopyFrom(FVCL.CFvUINT_ARRAY* obj, FVCL.CFvUINT_ARRAY* ope)
    {
        // Both CFvUINT_ARRAY pointers go to gsz as ga, and obj comes back even when obj and ope
        // are equal.
        gsz((FVCL.ga*)obj, (FVCL.ga*)ope);
        return obj;
    }
    /// <summary>
    /// Overload resolution picks this method by pointer type. A CFvUSHORT_ARRAY* argument routes
    /// through gui as oc, not through gsz, so the two record types never share a copy path.
    /// </summary>
    internal static unsafe FVCL.CFvUSHORT_ARRAY* CopyFrom(FVCL.CFvUSHORT_ARRAY* obj, FVCL.CFvUSHORT_ARRAY* ope)
    {
        gui((FVCL.oc*)obj, (FVCL.oc*)ope);
        return obj;
    }
    /// <summary>
    /// The pr overload forwards to gxf with ps pointers. Like its siblings, it returns obj so the
    /// call can be used as an expression.
    /// </summary>
    internal static unsafe FVCL.pr* CopyFrom(FVCL.pr* obj, FVCL.pr* ope)
    {
        gxf((FVCL.ps*)obj, (FVCL.ps*)ope);
        return obj;
    }
	// (from Module1.BlobFpmGSearch.cs)
	/// <summary>
	/// Assignment goes through the dr copy with both pointers reinterpreted as dr, so dq must share
	/// dr's layout at the copied fields.
	/// </summary>
	internal static unsafe FVCL.dq* flf(FVCL.dq* self, FVCL.dq* ope)
	{
		// The cast only relabels the pointer, so changes to the dr copy in fmb also change what dq
		// assignment does.
		fmb((FVCL.dr*)self, (FVCL.dr*)ope);
		return self;
	}
	// (from Module1.IntPntArrays.cs)
	// (from Module1.IntPntArrays.cs)
    /// <summary>
    /// ディープコピー
    /// </summary>
    /// <param name="a">自構造体アドレス</param>
    /// <param name="ope">コピー対象構造体アドレス</param>
    /// <returns>自構造体アドレス</returns>
    unsafe internal static FVCL.CFvHCD_CIRCLE_T_ARRAY* Assign(FVCL.CFvHCD_CIRCLE_T_ARRAY* a, FVCL.CFvHCD_CIRCLE_T_ARRAY* ope)
    {
        // Both CFvHCD_CIRCLE_T_ARRAY pointers are reinterpreted as pk for gjc, with no address
        // adjustment.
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
        // ea shares the fmb path with dq in flf, so ea and dq both reach fmb as dr. Any change to
        // fmb alters both assignments at once.
        fmb(((FVCL.dr*)(a)), ((FVCL.dr*)(ope)));
        return a;
    }
	// (from Module1.DataRecords.cs)
	/// <summary>
	/// Assignment delegates to the base record copy and returns self, so calls can be chained.
	/// </summary>
	internal static FVCL.CFvUCHAR_ARRAY* efb(FVCL.CFvUCHAR_ARRAY* self, FVCL.CFvUCHAR_ARRAY* ope)
	{
		// RETURN starts as the null pointer and is overwritten with self after the copy. The
		// method therefore returns null only when self itself was null.
		FVCL.CFvUCHAR_ARRAY* RETURN = default;
		// eko receives both pointers as eh. The casts keep the addresses as they are, so
		// CFvUCHAR_ARRAY must begin with eh's layout.
		eko((FVCL.eh*)(self), (FVCL.eh*)(ope));
		RETURN = self;
		return RETURN;
	}
	/// <summary>
	/// efo has efb's shape: kh is forwarded to egj as ki, and self is returned.
	/// </summary>
	internal static FVCL.kh* efo(FVCL.kh* self, FVCL.kh* ope)
	{
		FVCL.kh* RETURN = default;
		egj((FVCL.ki*)(self), (FVCL.ki*)(ope));
		RETURN = self;
		return RETURN;
	}
	/// <summary>
	/// CFvPNT_T_ARRAY assignment forwards through emd as fw, and self is the value returned.
	/// </summary>
	internal static FVCL.CFvPNT_T_ARRAY* ekt(FVCL.CFvPNT_T_ARRAY* self, FVCL.CFvPNT_T_ARRAY* ope)
	{
		FVCL.CFvPNT_T_ARRAY* RETURN = default;
		emd((FVCL.fw*)(self), (FVCL.fw*)(ope));
		RETURN = self;
		return RETURN;
	}
	/// <summary>
	/// lw forwards to eoh as jp. The RETURN local adds no behaviour beyond returning self.
	/// </summary>
	internal static FVCL.lw* eom(FVCL.lw* self, FVCL.lw* ope)
	{
		FVCL.lw* RETURN = default;
		eoh((FVCL.jp*)(self), (FVCL.jp*)(ope));
		RETURN = self;
		return RETURN;
	}
	/// <summary>
	/// CFvDOUBLE_ARRAY forwards to erv as cp. fho below also uses erv, for co, so both record types
	/// must fit cp's layout at the copied fields.
	/// </summary>
	internal static FVCL.CFvDOUBLE_ARRAY* eql(FVCL.CFvDOUBLE_ARRAY* self, FVCL.CFvDOUBLE_ARRAY* ope)
	{
		FVCL.CFvDOUBLE_ARRAY* RETURN = default;
		erv((FVCL.cp*)(self), (FVCL.cp*)(ope));
		RETURN = self;
		return RETURN;
	}
	// (from Module1.FilterHoughMorphology.cs)
    internal static FVCL.co* fho(FVCL.co* obj, FVCL.co* ope)
    {
        // co goes through the same erv call as CFvDOUBLE_ARRAY does in eql.
        erv((FVCL.cp*)obj, (FVCL.cp*)ope);
        return obj;
    }
	// (from Module1.Display.cs)
    internal static unsafe FVCL.mz* AssignList(FVCL.mz* list, FVCL.mz* ope)
    {
        // Both mz list pointers reach evf as mw, and list is returned.
        evf((FVCL.mw*)list, (FVCL.mw*)ope);
        return list;
    }
	// (from Module1.Edge.cs)
    internal static unsafe du* faf(du* a, du* ope)
    {
        // du and dv are named without the FVCL prefix here. Both pointers go to fbp as dv, and a
        // is returned.
        fbp((dv*)a, (dv*)ope);
        return a;
    }
	// (from Module1.UCharShortArrays.cs)
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmm(object src, PNT_T_ARRAY dst)
	{
		// Each F_SEARCH_RESULT in src is converted by gmf and stored in dst at indexes 0, 1, 2 and
		// on. For a three-item source, dst[0] through dst[2] are set and num ends at 3. dst must
		// already have room for every item, because nothing here grows it.
		int result;
		// The is test is false for null, so a null src takes the else branch and returns false
		// without writing to dst.
		if (src is IEnumerable<F_SEARCH_RESULT>)
		{
			IEnumerable<F_SEARCH_RESULT> enumerable = (IEnumerable<F_SEARCH_RESULT>)src;
			int num = 0;
			// enumerator starts as null and GetEnumerator runs inside the try. If GetEnumerator
			// throws, finally sees null and skips Dispose.
			IEnumerator<F_SEARCH_RESULT> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					F_SEARCH_RESULT current = enumerator.Current;
					// If gmf or the indexer throws partway through, the slots already written stay
					// written, and the enumerator is still disposed.
					dst[num] = gmf(current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		// result is narrowed to a byte and compared with 0, so 1 gives true. MarshalAs U1 makes
		// the bool cross interop as a single byte.
		return (byte)result != 0;
	}
	/// <summary>
	/// gmn through gmz repeat gmm's body for other element types. Each one relies on a gmf overload
	/// for its element type, chosen at compile time from the static type of Current.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmn(object src, PNT_T_ARRAY dst)
	{
		int result;
		// Only one element type is tested per method. A caller holding a src of unknown type can
		// try these copiers in turn until one returns true.
		if (src is IEnumerable<F_GS_RESULT>)
		{
			IEnumerable<F_GS_RESULT> enumerable = (IEnumerable<F_GS_RESULT>)src;
			int num = 0;
			IEnumerator<F_GS_RESULT> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					F_GS_RESULT current = enumerator.Current;
					dst[num] = gmf(current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmo(object src, PNT_T_ARRAY dst)
	{
		int result;
		// Sequences of Point land here, and each dst[num] receives gmf's result for that point.
		if (src is IEnumerable<Point>)
		{
			IEnumerable<Point> enumerable = (IEnumerable<Point>)src;
			int num = 0;
			IEnumerator<Point> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					Point current = enumerator.Current;
					dst[num] = gmf(current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmp(object src, PNT_T_ARRAY dst)
	{
		int result;
		// PointF sources take this path. gmp differs from gmo only in the element type tested and
		// the gmf overload selected.
		if (src is IEnumerable<PointF>)
		{
			IEnumerable<PointF> enumerable = (IEnumerable<PointF>)src;
			int num = 0;
			IEnumerator<PointF> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					PointF current = enumerator.Current;
					dst[num] = gmf(current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmq(object src, PNT_T_ARRAY dst)
	{
		int result;
		// fut copies CFviPoint sources too, but into a DEDGE_T_ARRAY. Which copier applies is
		// decided by the dst parameter type as well as by src.
		if (src is IEnumerable<CFviPoint>)
		{
			IEnumerable<CFviPoint> enumerable = (IEnumerable<CFviPoint>)src;
			int num = 0;
			IEnumerator<CFviPoint> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					CFviPoint current = enumerator.Current;
					dst[num] = gmf(current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmr(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviBarcodeData>)
		{
			IEnumerable<CFviBarcodeData> enumerable = (IEnumerable<CFviBarcodeData>)src;
			int num = 0;
			IEnumerator<CFviBarcodeData> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					// Current is passed straight to gmf with no local. The result matches the
					// copiers that store Current in a variable first.
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gms(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviEdgeData>)
		{
			IEnumerable<CFviEdgeData> enumerable = (IEnumerable<CFviEdgeData>)src;
			int num = 0;
			IEnumerator<CFviEdgeData> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					// CFviEdgeData items are written in enumeration order, so dst order follows
					// the source's own order.
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmt(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviBlobData>)
		{
			IEnumerable<CFviBlobData> enumerable = (IEnumerable<CFviBlobData>)src;
			int num = 0;
			IEnumerator<CFviBlobData> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					// A CFviBlobData source fills dst from index 0 and leaves every slot beyond
					// the item count as it was.
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmu(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviQRData>)
		{
			IEnumerable<CFviQRData> enumerable = (IEnumerable<CFviQRData>)src;
			int num = 0;
			IEnumerator<CFviQRData> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					// For CFviQRData the index again starts at 0, so earlier contents of dst[0]
					// onward are overwritten.
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmv(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviDMData>)
		{
			IEnumerable<CFviDMData> enumerable = (IEnumerable<CFviDMData>)src;
			int num = 0;
			IEnumerator<CFviDMData> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					// CFviDMData items go through their own gmf overload, and each one fills a
					// single slot.
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmw(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviFPMData>)
		{
			IEnumerable<CFviFPMData> enumerable = (IEnumerable<CFviFPMData>)src;
			int num = 0;
			IEnumerator<CFviFPMData> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					// CFviFPMData sources write one slot per item, with num counting the items
					// copied.
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmx(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviFPM2Data>)
		{
			IEnumerable<CFviFPM2Data> enumerable = (IEnumerable<CFviFPM2Data>)src;
			int num = 0;
			IEnumerator<CFviFPM2Data> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					// CFviFPM2Data is a separate element type, so a CFviFPMData sequence returns
					// false here and must go to gmw.
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmy(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviGSearchData>)
		{
			IEnumerable<CFviGSearchData> enumerable = (IEnumerable<CFviGSearchData>)src;
			int num = 0;
			IEnumerator<CFviGSearchData> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					// CFviGSearchData items are converted by gmf and stored as they are
					// enumerated.
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool gmz(object src, PNT_T_ARRAY dst)
	{
		int result;
		if (src is IEnumerable<CFviGS2Data>)
		{
			IEnumerable<CFviGS2Data> enumerable = (IEnumerable<CFviGS2Data>)src;
			int num = 0;
			IEnumerator<CFviGS2Data> enumerator = null;
			try
			{
				enumerator = enumerable.GetEnumerator();
				while (enumerator.MoveNext())
				{
					// CFviGS2Data is handled the same way. An empty sequence writes nothing and
					// still returns true.
					dst[num] = gmf(enumerator.Current);
					num++;
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
			result = 1;
		}
		else
		{
			result = 0;
		}
		return (byte)result != 0;
	}
	internal unsafe static CFvSHORT_ARRAY* gne(CFvSHORT_ARRAY* a, CFvSHORT_ARRAY* ope)
	{
		// Both CFvSHORT_ARRAY pointers are passed to goh as of, and a comes back for chaining.
		goh((of*)a, (of*)ope);
		return a;
	}
	// (from Module1.Fpm2CodeReaders.cs)
internal static unsafe FVCL . CFvDEDGE_T_ARRAY* AssignEdgeArray ( FVCL . CFvDEDGE_T_ARRAY* a , FVCL . CFvDEDGE_T_ARRAY* ope ) { ftj ( ( FVCL . np *) a , ( FVCL . np *) ope );
// ftj receives both CFvDEDGE_T_ARRAY pointers as np, and a is returned afterwards.
return a ; }
	// (from Module1.DpntDoubleArrays.cs)
  /// <summary>
  /// Copies each CFviPoint into dst in enumeration order, starting at index 0, converting through
  /// frv. Returns false without touching dst when src is not a sequence of CFviPoint, so callers
  /// can try several copiers in turn until one accepts the source. dst must already hold at least
  /// as many slots as src yields, because nothing here grows or checks its length.
  /// </summary>
  internal static bool fut(object src, DEDGE_T_ARRAY dst) {
    if (src is System.Collections.Generic.IEnumerable<CFviPoint>) {
      System.Collections.Generic.IEnumerable<CFviPoint> srcv = (System.Collections.Generic.IEnumerable<CFviPoint>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            CFviPoint ope = it.Current;
            {
              // dst_idx captures the index before dstp advances, so the first item lands in slot 0
              // and dstp ends equal to the number of items copied.
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              DEDGE_T conv = frv(ope);
              dst[dst_idx] = conv;
            }
          }
        } finally {
          // it is assigned outside the try, so a throwing GetEnumerator never reaches this
          // finally. The null test only matters if GetEnumerator returned null: MoveNext then
          // throws inside the try, and Dispose is skipped.
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  /// <summary>
  /// fuu through fuz follow fut exactly. Each tests one element type and relies on the frv overload
  /// for that type to build a DEDGE_T.
  /// </summary>
  internal static bool fuu(object src, DEDGE_T_ARRAY dst) {
    // The fully qualified System.Drawing.Point pins this test to that type, whatever a bare Point
    // resolves to elsewhere in the file.
    if (src is System.Collections.Generic.IEnumerable<System.Drawing.Point>) {
      System.Collections.Generic.IEnumerable<System.Drawing.Point> srcv = (System.Collections.Generic.IEnumerable<System.Drawing.Point>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            System.Drawing.Point ope = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              DEDGE_T conv = frv(ope);
              dst[dst_idx] = conv;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool fuv(object src, DEDGE_T_ARRAY dst) {
    // A PointF sequence takes this path, and each point is converted by frv before it is stored.
    if (src is System.Collections.Generic.IEnumerable<PointF>) {
      System.Collections.Generic.IEnumerable<PointF> srcv = (System.Collections.Generic.IEnumerable<PointF>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            PointF ope = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              DEDGE_T conv = frv(ope);
              dst[dst_idx] = conv;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool fuw(object src, DEDGE_T_ARRAY dst) {
    // DPNT_T sources are converted item by item into DEDGE_T and written from index 0.
    if (src is System.Collections.Generic.IEnumerable<DPNT_T>) {
      System.Collections.Generic.IEnumerable<DPNT_T> srcv = (System.Collections.Generic.IEnumerable<DPNT_T>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            DPNT_T ope = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              DEDGE_T conv = frv(ope);
              dst[dst_idx] = conv;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool fux(object src, DEDGE_T_ARRAY dst) {
    // PNT_T items follow the same path. An empty sequence leaves dst untouched and still returns
    // true.
    if (src is System.Collections.Generic.IEnumerable<PNT_T>) {
      System.Collections.Generic.IEnumerable<PNT_T> srcv = (System.Collections.Generic.IEnumerable<PNT_T>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            PNT_T ope = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              DEDGE_T conv = frv(ope);
              dst[dst_idx] = conv;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool fuy(object src, DEDGE_T_ARRAY dst) {
    // F_DEDGE items go through their own frv overload into DEDGE_T.
    if (src is System.Collections.Generic.IEnumerable<F_DEDGE>) {
      System.Collections.Generic.IEnumerable<F_DEDGE> srcv = (System.Collections.Generic.IEnumerable<F_DEDGE>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            F_DEDGE ope = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              DEDGE_T conv = frv(ope);
              dst[dst_idx] = conv;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
  internal static bool fuz(object src, DEDGE_T_ARRAY dst) {
    // F_EDGE sources are the last type these copiers test. Anything else returns false from every
    // one of them.
    if (src is System.Collections.Generic.IEnumerable<F_EDGE>) {
      System.Collections.Generic.IEnumerable<F_EDGE> srcv = (System.Collections.Generic.IEnumerable<F_EDGE>)src;
      int dstp = 0;
      {
        var it = srcv.GetEnumerator();
        try {
          while (it.MoveNext()) {
            F_EDGE ope = it.Current;
            {
              System.Int32 dst_idx = dstp;
              dstp = dstp + 1;
              DEDGE_T conv = frv(ope);
              dst[dst_idx] = conv;
            }
          }
        } finally {
          if (ReferenceEquals(it, null)) {

          } else {
            it.Dispose();
          }
        }
      }
      return true;
    }
    return false;
  }
	// (from Module1.Edge.cs)
    internal static FVIL.ScanDirection fcf(SerializationInfo info, string name, FVIL.ScanDirection src)
    {
        // GetValue looks the entry up by name and returns it as an object, and the cast unboxes it
        // as ScanDirection. If no entry has that name, GetValue throws SerializationException.
        return (FVIL.ScanDirection)info.GetValue(name, typeof(FVIL.ScanDirection));
    }
}
