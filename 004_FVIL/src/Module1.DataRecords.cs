/*
 * Reads and writes fields of native records through fixed byte offsets, so managed code can
 * inspect and manage them without declaring their layouts. Collection records hold a buffer
 * pointer, a count, a capacity, a reserved size, a growth increment and, for some kinds, an
 * attached flag. Iterator records hold a collection pointer and an index. Allocate, Attach and
 * Release share buffer ownership: Allocate and Attach clear the record through Release first, and
 * Release frees only buffers the record owns. Other helpers build FVIL objects from native
 * geometry records, read FVIL values from serialization info or XML, copy numeric sequences into
 * vectors, and read or write bits with position 0 at the top bit of each 32-bit word.
 */
using System;
using System.Runtime.InteropServices;
internal unsafe partial class Module1
{
	/// <summary>
	/// Byte offsets into the native records (FVCL array records, after the 16-byte header). Count
	/// and capacity share offsets 16 and 20 with the collection pointer and index because they
	/// apply to different record kinds: iterators hold a collection and an index, while
	/// collections hold a count and a capacity. The collection and buffer pointers take 8 bytes.
	/// </summary>
	private const int NativeCollectionOffset = 16;
	/// <summary>
	/// The iterator index sits directly after the 8-byte collection pointer that starts at 16.
	/// </summary>
	private const int NativeIndexOffset = 24;
	private const int NativeCountOffset = 16;
	private const int NativeCapacityOffset = 20;
	/// <summary>
	/// The reserved element count that Allocate sizes the buffer from. It shares offset 24 with the
	/// iterator index.
	/// </summary>
	private const int NativeReservedOffset = 24;
	/// <summary>
	/// In the code shown, the growth increment is only stored and read back, by SetIncrease and
	/// GetIncrease.
	/// </summary>
	private const int NativeIncreaseOffset = 28;
	private const int NativeBufferOffset = 32;
	/// <summary>
	/// A single byte placed just after the 8-byte buffer pointer at 32. Zero means the record owns
	/// its buffer.
	/// </summary>
	private const int NativeAttachedOffset = 40;

	/// <summary>
	/// Reads six 4-byte ints at offsets 4 through 24 and passes them in record order to the
	/// ImageSize constructor. The third and sixth are cast to the ImageType and ImageInfo enums.
	/// </summary>
	internal static FVIL.ImageSize eeu(FVCL.ImageSize* src)
	{
		byte* p = (byte*)src;
		return new FVIL.ImageSize(*(int*)(p + 4), *(int*)(p + 8), (FVIL.ImageType)(*(int*)(p + 12)), *(int*)(p + 16), *(int*)(p + 20), (FVIL.ImageInfo)(*(int*)(p + 24)));
	}
	/// <summary>
	/// Type id for this record kind. It must match the id accepted by QueryType.
	/// </summary>
	internal static int GetTypeId(FVCL.CFvUCHAR_ARRAY* self)
	{
		return 30;
	}
	/// <summary>
	/// When the id matches, stores self in *val and returns true. Otherwise returns false and
	/// leaves *val unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool QueryType(FVCL.CFvUCHAR_ARRAY* self, int id, void** val)
	{
		if (30 != id)
		{
			return false;
		}
		*val = self;
		return true;
	}
	/// <summary>
	/// Returns 10, the only id that QueryType(FVCL.kh*) accepts.
	/// </summary>
	internal static int GetTypeId(FVCL.kh* self)
	{
		return 10;
	}
	/// <summary>
	/// Same query pattern with id 10, matching GetTypeId.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool QueryType(FVCL.kh* self, int id, void** val)
	{
		if (10 != id)
		{
			return false;
		}
		*val = self;
		return true;
	}
	/// <summary>
	/// Reads the pointer stored at offset 16 and treats it as the owning collection. A record that
	/// has no collection gives null.
	/// </summary>
	internal static FVCL.kk* GetContainer(FVCL.ki* self)
	{
		return (FVCL.kk*)*(void**)((byte*)self + NativeCollectionOffset);
	}
	/// <summary>
	/// Returns the same pointer as GetContainer(FVCL.ki*), read from the same offset.
	/// </summary>
	internal static FVCL.kk* GetContainerRef(FVCL.ki* self)
	{
		return (FVCL.kk*)*(void**)((byte*)self + NativeCollectionOffset);
	}
	/// <summary>
	/// Puts an external 1-byte-element buffer into the record. If is_attach is true, later Release
	/// calls leave it alone. If false, the record takes ownership and Release will pass it to Free.
	/// Example: Attach(self, buf, 5, true) leaves buffer = buf, count 5, capacity 0 and the
	/// attached byte set.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Attach(FVCL.kl* self, byte* adrs, uint count, [MarshalAs(UnmanagedType.U1)] bool is_attach)
	{
		byte* p = (byte*)self;
		// A null address is accepted only together with a zero count, and that call simply empties
		// the record.
		if (adrs == null && 0u != count)
		{
			return false;
		}
		// Frees or drops the previous buffer before its pointer is overwritten. It also resets
		// capacity to zero, and capacity stays at zero after attaching.
		Release(self);
		*(void**)(p + NativeBufferOffset) = adrs;
		*(int*)(p + NativeCountOffset) = (int)(count);
		*(bool*)(p + NativeAttachedOffset) = is_attach;
		return true;
	}
	/// <summary>
	/// Changes ownership without touching the buffer. Setting it to false on a borrowed buffer
	/// makes the next Release free that buffer.
	/// </summary>
	internal static void SetAttached(FVCL.kl* self, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		*(bool*)((byte*)self + NativeAttachedOffset) = value;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsAttached(FVCL.kl* self)
	{
		// Any nonzero byte counts as attached.
		return 0 != *((byte*)self + NativeAttachedOffset);
	}
	/// <summary>
	/// Rebuilds the buffer as reserved-count zero-filled bytes. Existing contents are not kept,
	/// because Release drops the buffer and sets count to zero. Example: reserved 100 gives
	/// Calloc(100, 1) and capacity 100. Reserved 0 gives no buffer and capacity 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Allocate(FVCL.kl* self)
	{
		byte* p = (byte*)self;
		void* adrs;
		uint adrs_;
		// Release runs only when a buffer exists. Without one, count and capacity keep their old
		// values until capacity is overwritten below.
		if (null != *(void**)(p + NativeBufferOffset))
		{
			Release(self);
		}
		// Reserved is stored as an int and read as unsigned, so a negative value becomes a large
		// count.
		adrs_ = (uint)*(int*)(p + NativeReservedOffset);
		if (0u != adrs_)
		{
			adrs = Calloc(adrs_, 1u);
			*(void**)(p + NativeBufferOffset) = adrs;
			// On failure the null pointer is already stored and capacity is not updated.
			if (null == adrs)
			{
				return false;
			}
		}
		*(int*)(p + NativeCapacityOffset) = *(int*)(p + NativeReservedOffset);
		return true;
	}
	/// <summary>
	/// Frees the buffer only when the record owns it. It then clears the pointer, count, capacity
	/// and attached flag in every case, so the record ends up empty and owning nothing. A second
	/// call finds a null buffer and only zeroes the fields again.
	/// </summary>
	internal static void Release(FVCL.kl* self)
	{
		byte* p = (byte*)self;
		void* adrs = *(void**)(p + NativeBufferOffset);
		if (null != adrs && 0 == *(p + NativeAttachedOffset))
		{
			Free(adrs);
		}
		*(void**)(p + NativeBufferOffset) = null;
		*(int*)(p + NativeCountOffset) = 0;
		*(int*)(p + NativeCapacityOffset) = 0;
		*(p + NativeAttachedOffset) = 0;
	}
	/// <summary>
	/// Drops the last element by lowering count only. The buffer bytes and capacity stay as they
	/// are. Fails when there is no buffer or the count is zero. Example: count 3 becomes 2.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool RemoveLast(FVCL.kl* self)
	{
		byte* p = (byte*)self;
		uint vli;
		if (null == *(void**)(p + NativeBufferOffset))
		{
			return false;
		}
		vli = (uint)*(int*)(p + NativeCountOffset);
		if (0u == vli)
		{
			return false;
		}
		*(int*)(p + NativeCountOffset) = (int)vli - 1;
		return true;
	}
	/// <summary>
	/// Same release-then-allocate flow as Allocate(FVCL.kl*), but with 4-byte elements from Malloc,
	/// so the new buffer is not zero-filled. Example: reserved 1000 requests 4000 bytes.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Allocate(FVCL.km* self)
	{
		byte* p = (byte*)self;
		void* adrs;
		uint size;
		uint adrs_;
		if (null != *(void**)(p + NativeBufferOffset))
		{
			Release(self);
		}
		adrs_ = (uint)*(int*)(p + NativeReservedOffset);
		if (0u != adrs_)
		{
			// 0x3FFFFFFF is the largest count whose byte size, count << 2, still fits in 32 bits.
			// Above that, uint.MaxValue is requested instead of a wrapped-around size, for example
			// 0xFFFFFFFF for reserved 0x40000000.
			if (adrs_ <= 0x3FFFFFFFu)
			{
				size = adrs_ << 2;
			}
			else
			{
				size = uint.MaxValue;
			}
			adrs = Malloc(size);
			*(void**)(p + NativeBufferOffset) = adrs;
			if (null == adrs)
			{
				return false;
			}
		}
		*(int*)(p + NativeCapacityOffset) = *(int*)(p + NativeReservedOffset);
		return true;
	}
	/// <summary>
	/// Here the buffer is freed whenever present. This record kind has no attached flag, unlike
	/// Release(FVCL.kl*).
	/// </summary>
	internal static void Release(FVCL.km* self)
	{
		byte* p = (byte*)self;
		void* adrs;
		adrs = *(void**)(p + NativeBufferOffset);
		if (null != adrs)
		{
			Free(adrs);
			*(void**)(p + NativeBufferOffset) = null;
		}
		*(int*)(p + NativeCountOffset) = 0;
		*(int*)(p + NativeCapacityOffset) = 0;
	}
	/// <summary>
	/// Same removal rule as RemoveLast(FVCL.kl*): fails on no buffer or zero count.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool RemoveLast(FVCL.km* self)
	{
		byte* p = (byte*)self;
		uint vli;
		if (null == *(void**)(p + NativeBufferOffset))
		{
			return false;
		}
		vli = (uint)*(int*)(p + NativeCountOffset);
		if (0u == vli)
		{
			return false;
		}
		*(int*)(p + NativeCountOffset) = (int)vli - 1;
		return true;
	}
	/// <summary>
	/// The stored int is reinterpreted as unsigned.
	/// </summary>
	internal static uint GetCount(FVCL.kk* self)
	{
		return (uint)*(int*)((byte*)self + NativeCountOffset);
	}
	/// <summary>
	/// Returns count minus one, but also returns 0 for an empty collection, so 0 means either one
	/// element or none. Use GetCount to tell them apart. Example: count 4 gives 3, count 1 gives 0,
	/// count 0 gives 0.
	/// </summary>
	internal static uint GetLastIndex(FVCL.kk* self)
	{
		uint ret;
		ret = (uint)*(int*)((byte*)self + NativeCountOffset);
		return (0u == ret) ? 0u : ret - 1u;
	}
	internal static uint GetCapacity(FVCL.kk* self)
	{
		return (uint)*(int*)((byte*)self + NativeCapacityOffset);
	}
	/// <summary>
	/// Stores the increment unchecked, cast to int, and returns the value it was given.
	/// </summary>
	internal static uint SetIncrease(FVCL.kk* self, uint uiIncrease)
	{
		*(int*)((byte*)self + NativeIncreaseOffset) = (int)uiIncrease;
		return uiIncrease;
	}
	internal static uint GetIncrease(FVCL.kk* self)
	{
		return (uint)*(int*)((byte*)self + NativeIncreaseOffset);
	}
	/// <summary>
	/// Iterator records of this kind point to collections of kind kk.
	/// </summary>
	internal static FVCL.kk* GetContainer(FVCL.kj* self)
	{
		return (FVCL.kk*)*(void**)((byte*)self + NativeCollectionOffset);
	}
	internal static uint GetIndex(FVCL.kj* self)
	{
		return (uint)*(int*)((byte*)self + NativeIndexOffset);
	}
	/// <summary>
	/// Copies the collection pointer and index from ope and returns self for chaining. Afterwards
	/// both iterators refer to the same collection at the same position.
	/// </summary>
	internal static FVCL.kj* Assign(FVCL.kj* self, FVCL.kj* ope)
	{
		*(void**)((byte*)self + NativeCollectionOffset) = *(void**)((byte*)ope + NativeCollectionOffset);
		*(int*)((byte*)self + NativeIndexOffset) = *(int*)((byte*)ope + NativeIndexOffset);
		return self;
	}
	/// <summary>
	/// The result comes only from info.GetValue under name, cast to ImageInfo.
	/// SerializationInfo.GetValue throws SerializationException when the name is absent.
	/// </summary>
	internal static FVIL.ImageInfo GetSerializedImageInfo(System.Runtime.Serialization.SerializationInfo info, System.String name, FVIL.ImageInfo src)
	{
		return (FVIL.ImageInfo)(info.GetValue(name, typeof(FVIL.ImageInfo)));
	}
	internal static System.Drawing.Rectangle GetDrawingRectangle(System.Runtime.Serialization.SerializationInfo info, System.String name, System.Drawing.Rectangle src)
	{
		return (System.Drawing.Rectangle)(info.GetValue(name, typeof(System.Drawing.Rectangle)));
	}
	/// <summary>
	/// Returns whatever array was stored under name, or throws the same way if the name is missing.
	/// </summary>
	internal static System.Byte[] GetByteArray(System.Runtime.Serialization.SerializationInfo info, System.String name)
	{
		return (System.Byte[])(info.GetValue(name, typeof(System.Byte[])));
	}
	/// <summary>
	/// Copies the inclusive bit range src_st..src_ed from src into dst starting at dst_st. Bits are
	/// numbered from the most significant bit of each word, as GetBit reads them. It returns
	/// without writing when a pointer is null, a range is reversed, or the source range is longer
	/// than the destination range. A shorter source leaves the rest of the destination range
	/// unchanged.
	/// </summary>
	internal static void CopyBits(uint* src, uint src_st, uint src_ed, uint* dst, uint dst_st, uint dst_ed)
	{
		uint word;
		uint uiDstMp, uiSrcMp, src_len;
		if (null == src || null == dst || src_st > src_ed || dst_st > dst_ed)
		{
			return;
		}
		// The range is inclusive. Example: src_st 3 and src_ed 10 give 8 bits.
		src_len = src_ed - src_st + 1u;
		if (src_len > dst_ed - dst_st + 1u)
		{
			return;
		}
		// Moves each pointer to the word holding its first bit. Example: position 37 is in word 1.
		src = src + (src_st >> 5);
		dst = dst + (dst_st >> 5);
		// Builds the mask for the first bit, counted from the top. Example: position 37 gives 37 &
		// 31 = 5, so the mask is 1u << 26.
		uiDstMp = 1u << (31 - ((int)dst_st & 31));
		uiSrcMp = 1u << (31 - ((int)src_st & 31));
		// src_len wraps to zero only for the full range 0..uint.MaxValue, and then nothing is
		// copied.
		if (0u < src_len)
			for (word = src_len; ; )
			{
				// Sets or clears the destination bit so it ends up equal to the source bit.
				if (0u != (*src & uiSrcMp))
				{
					*dst |= uiDstMp;
				}
				else
				{
					*dst &= ~uiDstMp;
				}
				// Each mask moves one bit to the right. When it shifts out of the word, the
				// pointer advances and the mask starts again at the top bit. Source and
				// destination do this independently, so unaligned ranges work.
				uiSrcMp >>= 1;
				if (0u == uiSrcMp)
				{
					src = src + 1;
					uiSrcMp = 1u << 31;
				}
				uiDstMp >>= 1;
				if (0u == uiDstMp)
				{
					dst = dst + 1;
					uiDstMp = 1u << 31;
				}
				// Counts down so that exactly src_len bits are copied.
				word--;
				if (!(word > 0u)) break;
			}
	}
	/// <summary>
	/// Reads a named XML value through ReadXmlElement and casts it to the image type enum.
	/// </summary>
	internal static FVIL.ImageType ReadXmlImageType(System.Xml.XmlReader reader, System.String name)
	{
		return (FVIL.ImageType)(ReadXmlElement(reader, name, typeof(FVIL.ImageType)));
	}
	/// <summary>
	/// Same pattern as ReadXmlImageType, cast to ImageInfo.
	/// </summary>
	internal static FVIL.ImageInfo ReadXmlImageInfo(System.Xml.XmlReader reader, System.String name)
	{
		return (FVIL.ImageInfo)(ReadXmlElement(reader, name, typeof(FVIL.ImageInfo)));
	}
	internal static System.Drawing.Rectangle ReadXmlDrawingRectangle(System.Xml.XmlReader reader, System.String name)
	{
		return (System.Drawing.Rectangle)(ReadXmlElement(reader, name, typeof(System.Drawing.Rectangle)));
	}
	/// <summary>
	/// Same rule as the other RemoveLast overloads: only count is decremented, and it fails on no
	/// buffer or zero count.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool RemoveLast(FVCL.gl* self)
	{
		byte* p = (byte*)self;
		uint vli;
		if (null == *(void**)(p + NativeBufferOffset))
		{
			return false;
		}
		vli = (uint)*(int*)(p + NativeCountOffset);
		if (0u == vli)
		{
			return false;
		}
		*(int*)(p + NativeCountOffset) = (int)vli - 1;
		return true;
	}
	/// <summary>
	/// Reallocates with 8-byte elements, using the same release-then-allocate and failure rules as
	/// Allocate(FVCL.kl*).
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Allocate(FVCL.gl* self)
	{
		byte* p = (byte*)self;
		void* adrs;
		uint adrs_;
		if (null != *(void**)(p + NativeBufferOffset))
		{
			Release(self);
		}
		adrs_ = (uint)*(int*)(p + NativeReservedOffset);
		if (0u != adrs_)
		{
			adrs = Calloc(adrs_, 8u);
			*(void**)(p + NativeBufferOffset) = adrs;
			if (null == adrs)
			{
				return false;
			}
		}
		*(int*)(p + NativeCapacityOffset) = *(int*)(p + NativeReservedOffset);
		return true;
	}
	/// <summary>
	/// Same offset-28 increment store as SetIncrease(FVCL.kk*).
	/// </summary>
	internal static uint SetIncrease(FVCL.ej* self, uint uiIncrease)
	{
		*(int*)((byte*)self + NativeIncreaseOffset) = (int)uiIncrease;
		return uiIncrease;
	}
	internal static uint GetIncrease(FVCL.ej* self)
	{
		return (uint)*(int*)((byte*)self + NativeIncreaseOffset);
	}
	/// <summary>
	/// Returns 0 for both empty and single-element collections, as GetLastIndex(FVCL.kk*) does.
	/// </summary>
	internal static uint GetLastIndex(FVCL.ej* self)
	{
		uint ret;
		ret = (uint)*(int*)((byte*)self + NativeCountOffset);
		return (0u == ret) ? 0u : ret - 1u;
	}
	/// <summary>
	/// Iterators of kind eh and ei point to collections of kind ej, stored at offset 16.
	/// </summary>
	internal static FVCL.ej* GetContainer(FVCL.eh* self)
	{
		return (FVCL.ej*)*(void**)((byte*)self + NativeCollectionOffset);
	}
	internal static FVCL.ej* GetContainerRef(FVCL.eh* self)
	{
		return (FVCL.ej*)*(void**)((byte*)self + NativeCollectionOffset);
	}
	internal static FVCL.ej* GetContainer(FVCL.ei* self)
	{
		return (FVCL.ej*)*(void**)((byte*)self + NativeCollectionOffset);
	}
	internal static uint GetIndex(FVCL.ei* self)
	{
		return (uint)*(int*)((byte*)self + NativeIndexOffset);
	}
	internal static uint GetCapacity(FVCL.ej* self)
	{
		return (uint)*(int*)((byte*)self + NativeCapacityOffset);
	}
	internal static uint GetCount(FVCL.ej* self)
	{
		return (uint)*(int*)((byte*)self + NativeCountOffset);
	}
	/// <summary>
	/// Type id 30, matched by QueryType.
	/// </summary>
	internal static int GetTypeId(FVCL.CFvPNT_T_ARRAY* self)
	{
		return 30;
	}
	/// <summary>
	/// Accepts only id 30, giving self through *val. Otherwise returns false with *val unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool QueryType(FVCL.CFvPNT_T_ARRAY* self, int id, void** val)
	{
		if (30 != id)
		{
			return false;
		}
		*val = self;
		return true;
	}
	/// <summary>
	/// Same ownership rule as Release(FVCL.kl*): attached buffers are never freed here.
	/// </summary>
	internal static void Release(FVCL.gl* self)
	{
		byte* p = (byte*)self;
		void* adrs = *(void**)(p + NativeBufferOffset);
		if (null != adrs && 0 == *(p + NativeAttachedOffset))
		{
			Free(adrs);
		}
		*(void**)(p + NativeBufferOffset) = null;
		*(int*)(p + NativeCountOffset) = 0;
		*(int*)(p + NativeCapacityOffset) = 0;
		*(p + NativeAttachedOffset) = 0;
	}
	/// <summary>
	/// Same ownership and empty-record rules as Attach(FVCL.kl*). Here count is a number of PNT_T
	/// elements.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Attach(FVCL.gl* self, braderio.PNT_T* adrs, uint count, [MarshalAs(UnmanagedType.U1)] bool is_attach)
	{
		byte* p = (byte*)self;
		if (adrs == null && 0u != count)
		{
			return false;
		}
		Release(self);
		*(void**)(p + NativeBufferOffset) = adrs;
		*(int*)(p + NativeCountOffset) = (int)(count);
		*(bool*)(p + NativeAttachedOffset) = is_attach;
		return true;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsAttached(FVCL.gl* self)
	{
		return 0 != *((byte*)self + NativeAttachedOffset);
	}
	internal static void SetAttached(FVCL.gl* self, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		*(bool*)((byte*)self + NativeAttachedOffset) = value;
	}
	/// <summary>
	/// Iterators of kind fw and fx point to collections of kind fy.
	/// </summary>
	internal static FVCL.fy* GetContainer(FVCL.fw* self)
	{
		return (FVCL.fy*)*(void**)((byte*)self + NativeCollectionOffset);
	}
	internal static FVCL.fy* GetContainerRef(FVCL.fw* self)
	{
		return (FVCL.fy*)*(void**)((byte*)self + NativeCollectionOffset);
	}
	internal static FVCL.fy* GetContainer(FVCL.fx* self)
	{
		return (FVCL.fy*)*(void**)((byte*)self + NativeCollectionOffset);
	}
	internal static uint GetIndex(FVCL.fx* self)
	{
		return (uint)*(int*)((byte*)self + NativeIndexOffset);
	}
	/// <summary>
	/// The fy accessors read the same count, capacity and increment offsets as the kk ones.
	/// </summary>
	internal static uint GetCount(FVCL.fy* self)
	{
		return (uint)*(int*)((byte*)self + NativeCountOffset);
	}
	/// <summary>
	/// Returns 0 for both empty and single-element collections.
	/// </summary>
	internal static uint GetLastIndex(FVCL.fy* self)
	{
		uint ret;
		ret = (uint)*(int*)((byte*)self + NativeCountOffset);
		return (0u == ret) ? 0u : ret - 1u;
	}
	internal static uint GetCapacity(FVCL.fy* self)
	{
		return (uint)*(int*)((byte*)self + NativeCapacityOffset);
	}
	internal static uint SetIncrease(FVCL.fy* self, uint uiIncrease)
	{
		*(int*)((byte*)self + NativeIncreaseOffset) = (int)uiIncrease;
		return uiIncrease;
	}
	internal static uint GetIncrease(FVCL.fy* self)
	{
		return (uint)*(int*)((byte*)self + NativeIncreaseOffset);
	}
	/// <summary>
	/// Passes the two doubles at offsets 16 and 24, in order, to the point constructor. Same result
	/// as FromNative(FVCL.Data.CFvPoint*).
	/// </summary>
	internal static FVIL.Data.CFviPoint emn(FVCL.Data.CFvPoint* src)
	{
		byte* p = (byte*)src;
		return new FVIL.Data.CFviPoint(*(double*)(p + 16), *(double*)(p + 24));
	}
	/// <summary>
	/// Builds the start point from offsets 32/40 and the end point from 64/72. The angle record
	/// embedded at 80 is converted with GetDegrees, and the center comes from 120/128. Same result
	/// as FromNative(FVCL.Data.CFvRectangle*).
	/// </summary>
	internal static FVIL.Data.CFviRectangle emn(FVCL.Data.CFvRectangle* src)
	{
		FVIL.Data.CFviRectangle RETURN = default;
		byte* p = (byte*)src;
		RETURN = new FVIL.Data.CFviRectangle();
		RETURN.St = new FVIL.Data.CFviPoint(*(double*)(p + 32), *(double*)(p + 40));
		RETURN.Ed = new FVIL.Data.CFviPoint(*(double*)(p + 64), *(double*)(p + 72));
		RETURN.Angle = new FVIL.Data.CFviAngle(GetDegrees((FVCL.Data.CFvAngle*)(p + 80)));
		RETURN.Center = new FVIL.Data.CFviPoint(*(double*)(p + 120), *(double*)(p + 128));
		return RETURN;
	}
	/// <summary>
	/// Only the value stored under name is used, cast to the rectangle type.
	/// </summary>
	internal static FVIL.Data.CFviRectangle GetRectangle(System.Runtime.Serialization.SerializationInfo info, System.String name, FVIL.Data.CFviRectangle src)
	{
		return (FVIL.Data.CFviRectangle)(info.GetValue(name, typeof(FVIL.Data.CFviRectangle)));
	}
	internal static FVIL.Data.CFviPoint GetPoint(System.Runtime.Serialization.SerializationInfo info, System.String name, FVIL.Data.CFviPoint src)
	{
		return (FVIL.Data.CFviPoint)(info.GetValue(name, typeof(FVIL.Data.CFviPoint)));
	}
	internal static FVIL.Data.CFviRectangle ReadXmlRectangle(System.Xml.XmlReader reader, System.String name)
	{
		return (FVIL.Data.CFviRectangle)(ReadXmlElement(reader, name, typeof(FVIL.Data.CFviRectangle)));
	}
	internal static FVIL.Data.CFviPoint ReadXmlPoint(System.Xml.XmlReader reader, System.String name)
	{
		return (FVIL.Data.CFviPoint)(ReadXmlElement(reader, name, typeof(FVIL.Data.CFviPoint)));
	}
	/// <summary>
	/// Word index is pos &gt;&gt; 5 and the bit is 31 - (pos &amp; 31), counted from the top.
	/// Example: pos 33 reads word 1 with mask 1u &lt;&lt; 30 and returns 0 or 1.
	/// </summary>
	internal static uint GetBit(uint* adrs, int pos)
	{
		return (0u == ((1u << (31 - (pos & 31))) & *(adrs + ((uint)pos >> 5)))) ? 0u : 1u;
	}
	/// <summary>
	/// 32-bit word counterpart of SetBit(byte*, int, byte), matching the layout GetBit(uint*, int)
	/// reads.
	/// </summary>
	internal static void SetBit(uint* adrs, int pos, uint value)
	{
		uint mp;
		mp = 1u << (31 - (pos & 31));
		adrs = adrs + ((uint)pos >> 5);
		// Any nonzero value sets the bit, and zero clears it.
		if (0u != value)
		{
			*adrs |= mp;
		}
		else
		{
			*adrs &= ~mp;
		}
	}
	internal static System.Double[] GetDoubleArray(System.Runtime.Serialization.SerializationInfo info, System.String name)
	{
		return (System.Double[])(info.GetValue(name, typeof(System.Double[])));
	}
	/// <summary>
	/// Writes each element to dst at indices 0, 1, 2 and so on, in enumeration order. Returns false
	/// without touching dst when src is not an IEnumerable&lt;double&gt;, including when src is
	/// null. The vector's length is not checked here, so out-of-range writes depend on the vector
	/// indexer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyDoubleToVector(System.Object src, FVIL.Data.CFviVector dst)
	{
		int dat_num = 0;
		// The type match is on the exact generic interface, so a sequence of float is handled by
		// CopySingleToVector, not here.
		if (typeof(System.Collections.Generic.IEnumerable<double>).IsInstanceOfType(src))
		{
			System.Collections.Generic.IEnumerable<double> ienumdouble = ((System.Collections.Generic.IEnumerable<double>)(src));
			foreach (var dat in ienumdouble)
			{
				dst[dat_num++] = dat;
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same pattern for float sequences.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopySingleToVector(System.Object src, FVIL.Data.CFviVector dst)
	{
		int dat_num = 0;
		if (typeof(System.Collections.Generic.IEnumerable<float>).IsInstanceOfType(src))
		{
			System.Collections.Generic.IEnumerable<float> ienumfloat = ((System.Collections.Generic.IEnumerable<float>)(src));
			foreach (var dat in ienumfloat)
			{
				dst[dat_num++] = dat;
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same pattern for int sequences.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyInt32ToVector(System.Object src, FVIL.Data.CFviVector dst)
	{
		int dat_num = 0;
		if (typeof(System.Collections.Generic.IEnumerable<int>).IsInstanceOfType(src))
		{
			System.Collections.Generic.IEnumerable<int> ienumint = ((System.Collections.Generic.IEnumerable<int>)(src));
			foreach (var dat in ienumint)
			{
				dst[dat_num++] = dat;
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same pattern for uint sequences.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyUInt32ToVector(System.Object src, FVIL.Data.CFviVector dst)
	{
		int dat_num = 0;
		if (typeof(System.Collections.Generic.IEnumerable<uint>).IsInstanceOfType(src))
		{
			System.Collections.Generic.IEnumerable<uint> ienumuint = ((System.Collections.Generic.IEnumerable<uint>)(src));
			foreach (var dat in ienumuint)
			{
				dst[dat_num++] = dat;
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same pattern for short sequences.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyInt16ToVector(System.Object src, FVIL.Data.CFviVector dst)
	{
		int dat_num = 0;
		if (typeof(System.Collections.Generic.IEnumerable<short>).IsInstanceOfType(src))
		{
			System.Collections.Generic.IEnumerable<short> ienumshort = ((System.Collections.Generic.IEnumerable<short>)(src));
			foreach (var dat in ienumshort)
			{
				dst[dat_num++] = dat;
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same pattern for ushort sequences, converting each element to uint before storing it.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool CopyUInt16ToVector(System.Object src, FVIL.Data.CFviVector dst)
	{
		int dat_num = 0;
		if (typeof(System.Collections.Generic.IEnumerable<ushort>).IsInstanceOfType(src))
		{
			System.Collections.Generic.IEnumerable<ushort> ienumushort = ((System.Collections.Generic.IEnumerable<ushort>)(src));
			foreach (var dat in ienumushort)
			{
				dst[dat_num++] = (uint)dat;
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Reads the point's two doubles from offsets 16 and 24, after the 16-byte header.
	/// </summary>
	internal static FVIL.Data.CFviPoint FromNative(FVCL.Data.CFvPoint* src)
	{
		byte* p = (byte*)src;
		return new FVIL.Data.CFviPoint(*(double*)(p + 16), *(double*)(p + 24));
	}
	/// <summary>
	/// Center coordinates come from offsets 32 and 40, and the radius from 48.
	/// </summary>
	internal static FVIL.Data.CFviCircle FromNative(FVCL.Data.CFvCircle* src)
	{
		FVIL.Data.CFviCircle RETURN = default;
		byte* p = (byte*)src;
		RETURN = new FVIL.Data.CFviCircle();
		RETURN.X = *(double*)(p + 32);
		RETURN.Y = *(double*)(p + 40);
		RETURN.Radius = *(double*)(p + 48);
		return RETURN;
	}
	/// <summary>
	/// Center at 32/40, axis lengths at 48/56, and the angle from the embedded angle record at 64
	/// via GetDegrees.
	/// </summary>
	internal static FVIL.Data.CFviEllipse FromNative(FVCL.Data.CFvEllipse* src)
	{
		FVIL.Data.CFviEllipse RETURN = default;
		byte* p = (byte*)src;
		RETURN = new FVIL.Data.CFviEllipse();
		RETURN.X = *(double*)(p + 32);
		RETURN.Y = *(double*)(p + 40);
		RETURN.AxisX = *(double*)(p + 48);
		RETURN.AxisY = *(double*)(p + 56);
		RETURN.Angle = new FVIL.Data.CFviAngle(GetDegrees((FVCL.Data.CFvAngle*)(p + 64)));
		return RETURN;
	}
	internal static FVIL.Data.CFviRectangle FromNative(FVCL.Data.CFvRectangle* src)
	{
		FVIL.Data.CFviRectangle RETURN = default;
		byte* p = (byte*)src;
		RETURN = new FVIL.Data.CFviRectangle();
		RETURN.St = new FVIL.Data.CFviPoint(*(double*)(p + 32), *(double*)(p + 40));
		RETURN.Ed = new FVIL.Data.CFviPoint(*(double*)(p + 64), *(double*)(p + 72));
		RETURN.Angle = new FVIL.Data.CFviAngle(GetDegrees((FVCL.Data.CFvAngle*)(p + 80)));
		RETURN.Center = new FVIL.Data.CFviPoint(*(double*)(p + 120), *(double*)(p + 128));
		return RETURN;
	}
	/// <summary>
	/// Three ints from offset 16 (after the header), passed in record order to the run-length constructor.
	/// </summary>
	internal static FVIL.Data.CFviRunLength FromNative(FVCL.Data.CFvRunLength* src)
	{
		byte* p = (byte*)src;
		return new FVIL.Data.CFviRunLength(*(int*)(p + 16), *(int*)(p + 20), *(int*)(p + 24));
	}
	/// <summary>
	/// Iterators of kind jp and jq point to collections of kind jr.
	/// </summary>
	internal static FVCL.jr* GetContainer(FVCL.jp* self)
	{
		return (FVCL.jr*)*(void**)((byte*)self + NativeCollectionOffset);
	}
	internal static FVCL.jr* GetContainerRef(FVCL.jp* self)
	{
		return (FVCL.jr*)*(void**)((byte*)self + NativeCollectionOffset);
	}
	/// <summary>
	/// Type id 10, matched by QueryType.
	/// </summary>
	internal static int GetTypeId(FVCL.lw* self)
	{
		return 10;
	}
	/// <summary>
	/// Accepts only id 10. Otherwise returns false with *val unchanged.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool QueryType(FVCL.lw* self, int id, void** val)
	{
		if (10 != id)
		{
			return false;
		}
		*val = self;
		return true;
	}
	internal static uint GetCount(FVCL.jr* self)
	{
		return (uint)*(int*)((byte*)self + NativeCountOffset);
	}
	/// <summary>
	/// Returns 0 for both empty and single-element collections.
	/// </summary>
	internal static uint GetLastIndex(FVCL.jr* self)
	{
		uint ret;
		ret = (uint)*(int*)((byte*)self + NativeCountOffset);
		return (0u == ret) ? 0u : ret - 1u;
	}
	internal static uint GetCapacity(FVCL.jr* self)
	{
		return (uint)*(int*)((byte*)self + NativeCapacityOffset);
	}
	internal static uint SetIncrease(FVCL.jr* self, uint uiIncrease)
	{
		*(int*)((byte*)self + NativeIncreaseOffset) = (int)uiIncrease;
		return uiIncrease;
	}
	internal static uint GetIncrease(FVCL.jr* self)
	{
		return (uint)*(int*)((byte*)self + NativeIncreaseOffset);
	}
	internal static FVCL.jr* GetContainer(FVCL.jq* self)
	{
		return (FVCL.jr*)*(void**)((byte*)self + NativeCollectionOffset);
	}
	internal static uint GetIndex(FVCL.jq* self)
	{
		return (uint)*(int*)((byte*)self + NativeIndexOffset);
	}
	/// <summary>
	/// Decrements count only, and fails on no buffer or zero count.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool RemoveLast(FVCL.lx* self)
	{
		byte* p = (byte*)self;
		uint vli;
		if (null == *(void**)(p + NativeBufferOffset))
		{
			return false;
		}
		vli = (uint)*(int*)(p + NativeCountOffset);
		if (0u == vli)
		{
			return false;
		}
		*(int*)(p + NativeCountOffset) = (int)vli - 1;
		return true;
	}
	/// <summary>
	/// Creates a new XmlSerializer for CFviRunLength on every call and deserializes from the
	/// reader's current position. XmlSerializer throws InvalidOperationException when the XML does
	/// not match.
	/// </summary>
	internal static FVIL.Data.CFviRunLength DeserializeRunLength(System.Xml.XmlReader reader)
	{
		System.Xml.Serialization.XmlSerializer ser = default;
		System.Object val = default;
		ser = new System.Xml.Serialization.XmlSerializer(typeof(FVIL.Data.CFviRunLength));
		val = ser.Deserialize(reader);
		return (FVIL.Data.CFviRunLength)(val);
	}
	/// <summary>
	/// Decrements count only, and fails on no buffer or zero count.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool RemoveLast(FVCL.gk* self)
	{
		byte* p = (byte*)self;
		uint vli;
		if (null == *(void**)(p + NativeBufferOffset))
		{
			return false;
		}
		vli = (uint)*(int*)(p + NativeCountOffset);
		if (0u == vli)
		{
			return false;
		}
		*(int*)(p + NativeCountOffset) = (int)vli - 1;
		return true;
	}
	/// <summary>
	/// 8-byte element reallocation with the same rules as Allocate(FVCL.kl*).
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Allocate(FVCL.gk* self)
	{
		byte* p = (byte*)self;
		void* adrs;
		uint adrs_;
		if (null != *(void**)(p + NativeBufferOffset))
		{
			Release(self);
		}
		adrs_ = (uint)*(int*)(p + NativeReservedOffset);
		if (0u != adrs_)
		{
			adrs = Calloc(adrs_, 8u);
			*(void**)(p + NativeBufferOffset) = adrs;
			if (null == adrs)
			{
				return false;
			}
		}
		*(int*)(p + NativeCapacityOffset) = *(int*)(p + NativeReservedOffset);
		return true;
	}
	/// <summary>
	/// Type id 30, matched by QueryType.
	/// </summary>
	internal static int GetTypeId(FVCL.CFvDOUBLE_ARRAY* self)
	{
		return 30;
	}
	/// <summary>
	/// Accepts only id 30, giving self through *val.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool QueryType(FVCL.CFvDOUBLE_ARRAY* self, int id, void** val)
	{
		if (30 != id)
		{
			return false;
		}
		*val = self;
		return true;
	}
	/// <summary>
	/// Frees the buffer only when owned, then always zeroes the pointer, count, capacity and
	/// attached flag.
	/// </summary>
	internal static void Release(FVCL.gk* self)
	{
		byte* p = (byte*)self;
		void* adrs = *(void**)(p + NativeBufferOffset);
		if (null != adrs && 0 == *(p + NativeAttachedOffset))
		{
			Free(adrs);
		}
		*(void**)(p + NativeBufferOffset) = null;
		*(int*)(p + NativeCountOffset) = 0;
		*(int*)(p + NativeCapacityOffset) = 0;
		*(p + NativeAttachedOffset) = 0;
	}
	/// <summary>
	/// Attaches a double buffer under the same rules as Attach(FVCL.kl*, ...).
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool Attach(FVCL.gk* self, double* adrs, uint count, [MarshalAs(UnmanagedType.U1)] bool is_attach)
	{
		byte* p = (byte*)self;
		if (adrs == null && 0u != count)
		{
			return false;
		}
		Release(self);
		*(void**)(p + NativeBufferOffset) = adrs;
		*(int*)(p + NativeCountOffset) = (int)(count);
		*(bool*)(p + NativeAttachedOffset) = is_attach;
		return true;
	}
	/// <summary>
	/// Any nonzero attached byte counts as attached.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsAttached(FVCL.gk* self)
	{
		return 0 != *((byte*)self + NativeAttachedOffset);
	}
	/// <summary>
	/// Changes ownership only. Clearing it on a borrowed buffer makes the next Release free that
	/// buffer.
	/// </summary>
	internal static void SetAttached(FVCL.gk* self, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		*(bool*)((byte*)self + NativeAttachedOffset) = value;
	}
}
