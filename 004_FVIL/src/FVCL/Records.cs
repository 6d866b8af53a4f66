/*
 * Declares fixed 48-byte layouts through which array records and their owner and iterator views
 * are read and written by pointer, along with the ImageSize record. Every array struct repeats the
 * same explicit layout, so a pointer to any of them can be cast to another without any field
 * moving. Because the views overlay each other, the fields that are meaningful at offsets 16 and
 * 24 depend on how the block was written, and a write under one name changes what the other name
 * reads. ImageSize is sequential: seven ints in 28 bytes, with no padding between them.
 */
using System.Runtime.InteropServices;

namespace FVCL
{
	// The array records of Module1 and the typed arrays (one per array kind and view: the array
	// itself, its owner and its iterator). All share one 64-bit layout after the common header:
	//   owner/iterator: v (the array, 16), index (24)
	//   array:          count (16), actual_count (20, capacity), alloc_count (24, requested),
	//                   uiIncrease (28), adrs (32, the item buffer), attach (40, buffer not owned)
	// (32-bit offsets were 12, 16, 16, 20, 24, 28, 32: the buffer pointer is now 8 bytes.)
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct bv { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// co, like every struct below, puts the 8-byte v over bytes 16–23, the same bytes that count
	/// and actual_count occupy in the array view.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct co { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// In cp, index and alloc_count are one four-byte slot at 24–27: storing index 7 makes
	/// alloc_count read 7, and the reverse.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct cp { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// cq keeps uiIncrease at 28–31, so adrs starts at 32, an 8-byte boundary for the pointer.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct cq { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// cr's adrs fills bytes 32–39 and attach is the single byte at 40; Size = 48 leaves 41–47
	/// unused, so sizeof(cr) is 48.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct cr { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// dq's fields start at 16, so CFvObject must fit in bytes 0–15; a larger header would overlap
	/// v and count.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct dq { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// Explicit layout makes the runtime keep dr's offsets exactly as written, so code reading dr
	/// through a pointer finds each field at the listed byte.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct dr { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// ds can overlay v with int fields because neither is a managed reference; an object reference
	/// at an overlapped offset would make the type fail to load.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct ds { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// A zero-filled dt reads as an empty array and a null view at the same time: count,
	/// actual_count and v are all zero, and so are index and alloc_count.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct dt { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// Example for du on a little-endian machine: count 3 and actual_count 8 make v read
	/// 0x0000000800000003, which is not an address.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct du { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// Writing v in dv replaces both count and actual_count, so code that writes v must not expect
	/// either count to keep its value.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct dv { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// dw holds only raw pointers: v and adrs are void*, and must be cast to a typed pointer before
	/// their targets can be read.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct dw { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// In a contiguous block of dz records, element k begins at byte 48·k; element 2, for instance,
	/// starts at 96 and its adrs is at 128.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct dz { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// ea's attach is an sbyte, so it holds -128 to 127; it is the only one-byte field, and nothing
	/// shares its offset.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct ea { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// Adding a field to eh needs an offset from 41 to 47 or a larger Size, and it would break the
	/// identical layout that lets an eh pointer be read as any other struct here.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct eh { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// ei is unmanaged and has a fixed 48-byte size, so a block address held in an IntPtr can be
	/// cast straight to ei*.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct ei { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// In ej, the owner/iterator fields v and index end at byte 27; uiIncrease, adrs and attach at
	/// 28–40 lie beyond them and overlap nothing.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct ej { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// fq's count is the first int at 16; on a little-endian machine, reading it from a block
	/// written through v yields the pointer's low 32 bits.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct fq { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// On a little-endian machine fr's actual_count is the upper half of v, so a pointer below 4
	/// GiB reads back as actual_count 0.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct fr { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// fs keeps actual_count at 20 and alloc_count at 24 in separate slots, so setting one leaves
	/// the other unchanged.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct fs { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// fr's uiIncrease at 28–31 overlaps nothing, so it is the one int between 16 and 31 that no
	/// other name can overwrite.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct ft { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// CFvDOUBLE_ARRAY has the same untyped layout as the structs around it; adrs is void*, so the
	/// struct itself fixes no item type.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct CFvDOUBLE_ARRAY { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// CFvPNT_T_ARRAY shares every offset with its neighbours, so a CFvPNT_T_ARRAY* and a co* to
	/// the same block read identical bytes.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct CFvPNT_T_ARRAY { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// fw's v and count begin at the same address, so &amp;v and &amp;count compare equal once both
	/// are cast to byte*.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct fw { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// fx example: with alloc_count 20 and uiIncrease 4, the ints at 24 and 28 read 20 and 4, and
	/// index also reads 20.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct fx { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// fy keeps both pointers on 8-byte boundaries, v at 16 and adrs at 32, and explicit offsets
	/// must keep that alignment by hand.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct fy { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// CFvUINT_ARRAY declares count and actual_count as int, so neither can hold a value above
	/// 2147483647.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct CFvUINT_ARRAY { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// ga's Size = 48 sets sizeof(ga), even though the last field ends at byte 41.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct ga { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// A debugger shows gb's v, count and actual_count side by side, but they are one 8-byte region
	/// seen three ways.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct gb { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// A 48-byte raw copy of a gc block carries adrs along, so the two records then name the same
	/// item buffer.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct gc { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// CFvRGBQUAD_ARRAY's pointer fields take 8 bytes only in a 64-bit process; in a 32-bit process
	/// void* is four bytes at the same offsets.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct CFvRGBQUAD_ARRAY { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// In CFvINT_ARRAY, index and alloc_count are both ints at 24, so a negative index such as -1
	/// reads back as alloc_count -1.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct CFvINT_ARRAY { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// gj example: v set to 0x0000000200000005 reads as count 5 and actual_count 2 on a
	/// little-endian machine.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct gj { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// gk's attach at 40 sits just after adrs ends at 39, so writing adrs never touches attach.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct gk { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// gl's fields from 16 on are all blittable, so the whole 48 bytes can be copied or zeroed as
	/// raw memory without conversion.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct gl { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// gm has void* fields, so it can only be declared and used in an unsafe context.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct gm { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// jp example: an iterator index of 4 stores 4 at byte 24, which the array view reads as
	/// alloc_count 4.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct jp { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// Zeroing jq through count alone clears only bytes 16–19; v still keeps whatever actual_count
	/// held in its other half.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct jq { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// jr's layout is written out in full rather than shared, so a change to any offset must be
	/// made in every struct here to keep them interchangeable.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct jr { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// CFvFCOMPLEX_ARRAY is a value type and is copied whole on assignment; the copy's adrs and v
	/// still point at the same targets.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct CFvFCOMPLEX_ARRAY { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// CFvUCHAR_ARRAY's attach is signed, so 200 does not fit; an unchecked cast wraps it to -56.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct CFvUCHAR_ARRAY { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// In kh, bytes 41–47 are padding reserved by Size = 48, and no field names them, so nothing
	/// reads or writes them.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct kh { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// ki's count and actual_count sit side by side at 16 and 20, and together they span exactly
	/// the width of v.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct ki { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// kj example: element 5 of a run of kj records starts 240 bytes in, and its attach byte is at
	/// 280.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct kj { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// kk's alloc_count and uiIncrease sit next to each other at 24 and 28; the only overlap is
	/// index on alloc_count.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct kk { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// kl's Header is at offset 0, so a kl* and a CFvObject* to the same block hold the same
	/// address.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct kl { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// In km, count at 16 and adrs at 32 are independent, so setting count neither moves nor
	/// allocates the buffer that adrs names.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct km { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// lw's uiIncrease is an int, so a negative value such as -1 can be stored; nothing in the
	/// struct restricts it.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct lw { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// lx's explicit offsets ignore declaration order: index is declared before count yet lies
	/// above it in memory.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct lx { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// CFvDEDGE_T_ARRAY uses the same offsets; nothing in the struct fixes the size of the items
	/// that adrs points at.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct CFvDEDGE_T_ARRAY { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// In CFvSHORT_ARRAY, none of the fields from 16 on records whether bytes 16–23 hold a pointer
	/// or two counts.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct CFvSHORT_ARRAY { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// CFvUSHORT_ARRAY has the same layout as CFvSHORT_ARRAY, so a pointer cast between them leaves
	/// every value unchanged.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct CFvUSHORT_ARRAY { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// mc example: setting adrs and attach leaves bytes 16–31 untouched, since bytes 32–40 overlap
	/// nothing.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct mc { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// CFvHCD_CIRCLE_T_ARRAY has co's layout across all 48 bytes, so code written against co's
	/// fields reads it unchanged.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct CFvHCD_CIRCLE_T_ARRAY { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// my's v at 16 is 8-byte aligned, so reading it through an mw* needs no unaligned access.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct mw { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// If one block gets index through the owner view and alloc_count through the array view, the
	/// later write wins, since both are at byte 24.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct mx { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// my's explicit Size keeps sizeof(my) at 48 even if its last field were removed.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct my { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// mz example: with v holding 0x7FF612340000 on a little-endian machine, count reads 0x12340000
	/// and actual_count reads 0x7FF6.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct mz { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// na's attach is the last field; at offset 40 it leaves seven bytes before the 48-byte end.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct na { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// Because any field from 16 to 27 of np may be reinterpreted, comparing two np records field
	/// by field only makes sense when both use the same view.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct np { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// A default(np) value has every field zero, including Header, so its ClassId has to be set
	/// separately.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct nq { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// nr example: count 12 written at 16 and index 3 written at 24 can coexist, because those two
	/// fields do not overlap.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct nr { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// nt uses bytes 16 through 40, 25 bytes after the header, and leaves the remaining seven as
	/// padding.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct nt { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// Reading adrs from nz gives whatever bytes 32–39 hold; it is null only if the block was
	/// zeroed.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct nz { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// oc's actual_count at 20 and alloc_count at 24 are separate ints, and nothing in the struct
	/// keeps one above or below the other.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct oc { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// od's index and alloc_count overlap exactly, with the same offset and the same int type, so
	/// no partial bytes mix as they do with v and count.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct od { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// oe example: writing null to v zeros count and actual_count together, and both read 0
	/// afterwards.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct oe { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// of's fields carry only FieldOffset attributes, so no marshalling conversion applies and the
	/// bytes are the values.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct of { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// A run of og records laid end to end must use a stride of 48, not the 41 bytes its fields
	/// reach.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct og { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// oh's two pointers, v at 16 and adrs at 32, never overlap each other, so one block can hold
	/// non-null values in both.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct oh { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// oi example: uiIncrease 8 stored at 28 is unaffected by writes to v and index, which end at
	/// bytes 23 and 27, or to adrs, which starts at 32.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct oi { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// oj's attach takes one byte, so reading offset 40 through a byte* gives the same bits as an
	/// unsigned value.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct oj { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// ok holds raw pointers, not handles, so nothing in it keeps the items at adrs or the record
	/// at v alive.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct ok { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// om example: count 0 with actual_count 32 can be stored, since the two ints are independent
	/// within the 8 bytes they share with v.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct om { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// In oy, offsets 16 and 24 each carry two names, and the name used at each access decides how
	/// those bytes are read.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct oy { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// oz's fields are public, so any code holding an oz* can write count or v directly; no member
	/// here keeps the views consistent.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct oz { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// pa example: a block written as an array with count 4 and alloc_count 4 reads index 4 through
	/// the iterator view.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct pa { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// CFvF_LH_LINE_ARRAY matches co byte for byte, including the seven padding bytes.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct CFvF_LH_LINE_ARRAY { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// In pc, bytes 28–40 belong to the array view alone: uiIncrease, adrs and attach have no
	/// second name.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct pc { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// pd example: index -1 at 24 also reads as alloc_count -1, and as raw bytes it is 0xFFFFFFFF.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct pd { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// pe uses void* rather than typed pointers, and C# allows no arithmetic on void*, so v or adrs
	/// must be cast before any offsetting.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct pe { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// pf's layout depends on pointer size only through v and adrs; every int keeps its offset
	/// whatever the process bitness.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct pf { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// pi example: in a 32-bit process v would span only bytes 16–19, overlapping count but no
	/// longer actual_count.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct pi { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// pj's Size of 48 is a minimum: a larger Header, or a field ending past 48, would enlarge the
	/// struct and change the stride.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct pj { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// pk records can be compared by content only over bytes 0–40; padding bytes 41–47 hold
	/// whatever the memory already contained.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct pk { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// In pl, an index or count read from a block written through the other view is a valid int but
	/// unrelated data, so no range can be assumed for it.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct pl { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// pm example: alloc_count 100 and uiIncrease 10 occupy bytes 24–31 as two separate ints, 100
	/// at 24 and 10 at 28.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct pm { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// pn's v can be cast to co*, cp* or any struct here, since all share one layout; which view
	/// fits depends on how the target block was written.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct pn { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// pp's count at 16 and adrs at 32 are separate fields; knowing one tells nothing about the
	/// other.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct pp { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// pq example: bytes 16–23 holding 01 00 00 00 02 00 00 00 read as count 1, actual_count 2, and
	/// v as 0x0000000200000001 on a little-endian machine.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct pq { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// pr's FieldOffset values count from the start of the struct, Header included, so resizing
	/// Header shifts nothing else automatically.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct pr { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// Because ps uses explicit layout, reordering its field declarations changes nothing in
	/// memory; only the FieldOffset numbers matter.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct ps { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// pt example: two blocks that differ only in attach differ only at byte 40, and all their
	/// other field bytes can match.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct pt { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }
	/// <summary>
	/// CFvCHAR_ARRAY ends the set with the same 48-byte layout, so every offset rule stated for co
	/// holds for it unchanged.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 48)]
	public unsafe struct CFvCHAR_ARRAY { [FieldOffset(0)] public CFvObject Header; [FieldOffset(16)] public void* v; [FieldOffset(24)] public int index; [FieldOffset(16)] public int count; [FieldOffset(20)] public int actual_count; [FieldOffset(24)] public int alloc_count; [FieldOffset(28)] public int uiIncrease; [FieldOffset(32)] public void* adrs; [FieldOffset(40)] public sbyte attach; }

	/// <summary>Image size record: six ints from offset 4 (width, height, type, channel, depth, info).</summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct ImageSize
	{
		/// <summary>
		/// Reserved takes offset 0, which is why the six data ints start at 4; removing it would
		/// shift each of them down by four bytes.
		/// </summary>
		public int Reserved;
		/// <summary>
		/// Offset 4; a sequential layout of ints only adds no padding, so each following field sits
		/// 4 bytes further on.
		/// </summary>
		public int Width;
		/// <summary>
		/// Offset 8.
		/// </summary>
		public int Height;
		/// <summary>
		/// Offset 12.
		/// </summary>
		public int Type;
		/// <summary>
		/// Offset 16.
		/// </summary>
		public int Channel;
		/// <summary>
		/// Offset 20.
		/// </summary>
		public int Depth;
		/// <summary>
		/// Offset 24, the last field, so sizeof(ImageSize) is 28.
		/// </summary>
		public int Info;
	}
}
