using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;
using FVIL.Data;
using DRAVELIN.Hough;
using System.Runtime.ExceptionServices;

namespace FVIL.Hough {
	// ========
	// Class Definition (CFviLineHoughData)
	//

	/// <summary>
	/// Data class.
	/// </summary>
	[Serializable]
	public partial class CFviLineHoughData: CFviDataObject
	{
		// Data IDs.
		public const int DataID = 1060;

		// Atributes

		// Constructor/Destructor
		internal void _Constructor()
		{
			// Atributes
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if(disposing){
				try {
					ReleaseBody();
				}
				finally {
					base.Dispose(true);
				}
			}
			else {
				base.Dispose(false);
			}
		}
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviLineHoughData(IntPtr body) : base(body)
		{
		}
		/// <summary>
		/// Outputs serialization data.
		/// </summary>
		/// <param name="info">Additional information.</param>
		/// <param name="context">Destination.</param>
		[SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			// Values are stored under the property names a, b, c and q; the local names are only
			// labels.
			object slope = a;
			info.AddValue("a", slope);
			object offset = b;
			info.AddValue("b", offset);
			object paramP = c;
			info.AddValue("c", paramP);
			object paramQ = q;
			info.AddValue("q", paramQ);
			object score = Score;
			info.AddValue("Score", score);
		}
		private void ReleaseBody()
		{
		}

		/// <summary>
		/// Returns the data IDs.
		/// </summary>
		/// <returns>Data id.</returns>
		public override int GetDataID()
		{
			return DataID;
		}

		/// <summary>
		/// Generates a copy of the specified object.
		/// </summary>
		/// <returns>Object copied.</returns>
		public override object Clone()
		{
			CFviLineHoughData X1;
			// The parameterless constructor is not among the lines here; CopyFrom fills the new
			// object from this one.
			X1 = new CFviLineHoughData();
			X1.CopyFrom(this);
			return X1;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator==(CFviLineHoughData ope1, CFviLineHoughData ope2)
		{
			if(ReferenceEquals(ope1, null)) {
				return ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator!=(CFviLineHoughData ope1, CFviLineHoughData ope2)
		{
			return !(ope1 == ope2);
		}

		/// <summary>
		/// Determines whether or not the specified object is equal to the current object.
		/// </summary>
		/// <param name="object">The object to be compared at equale.</param>
		/// <returns>Returns of value true if the specified object and the current object are the same. Otherwise, returns value false.</returns>
		[return: MarshalAs(UnmanagedType.U1)]
		public override bool Equals(object @object)
		{
			// Any exception thrown while reading the values makes the result false.
			if(!GetType().IsInstanceOfType(@object)) {
				return false;
			}
			try {
				CFviLineHoughData other = (CFviLineHoughData)@object;
				if(a != other.a) {
					return false;
				}
				if(b != other.b) {
					return false;
				}
				// NaN is never equal to itself, so a line whose b or c is NaN is never equal to
				// another, not even to itself.
				if(c != other.c) {
					return false;
				}
				if(q != other.q) {
					return false;
				}
				if(Score != other.Score) {
					return false;
				}
				return base.Equals(@object);
			} catch(Exception) {
			}
			return false;
		}

		/// <summary>
		/// Gets the hash code of the object.
		/// </summary>
		/// <returns>Retrns the hash code of the object.</returns>
		public override int GetHashCode()
		{
			return 0;
		}

		/// <summary>
		/// Copies data to the body.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
		}

		/// <summary>
		/// Restores the value from the body.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
		}
		/// _CustomCodeStart_ , 1, CFviLineHoughData, ManagedCode, a

		/// <summary>
		/// <para>Slope.</para>
		/// <para>The "y = ax + b" has this value as a.</para>
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Hough.CFviLineHoughData.a")]
		public virtual unsafe double a
		{
			get {
				// This reads raw native memory at fixed byte offsets (16, 24, 32 and 40 for
				// doubles, 48 for the int Score), so the layout of the native struct must not
				// change.
				return *(Double*)(((byte*)Body.ToPointer()) + 16);
			}
			set {
				*(Double*)(((byte*)Body.ToPointer()) + 16) = value;
			}
		}
		/// _CustomCodeEnd_

		/// _CustomCodeStart_ , 2, CFviLineHoughData, ManagedCode, b

		/// <summary>
		/// <para>Line offset.</para>
		/// <para>The "y = ax + b" has this value as b.</para>
		/// <para>The "x = pcos(theta) + qsin(theta)" is not valud. When x is not found, this parameteras NAN.</para>
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Hough.CFviLineHoughData.b")]
		public virtual unsafe double b
		{
			get {
				return *(Double*)(((byte*)Body.ToPointer()) + 24);
			}
			set {
				*(Double*)(((byte*)Body.ToPointer()) + 24) = value;
			}
		}
		/// _CustomCodeEnd_

		/// _CustomCodeStart_ , 3, CFviLineHoughData, ManagedCode, c

		/// <summary>
		/// <para>The "x = pcos(theta) + qsin(theta)" has the value as parameter p in this member.</para>
		/// <para>The "y = ax + b" is not valud. When y is not found, this parameteras NAN.</para>
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Hough.CFviLineHoughData.c")]
		public virtual unsafe double c
		{
			get {
				return *(Double*)(((byte*)Body.ToPointer()) + 32);
			}
			set {
				*(Double*)(((byte*)Body.ToPointer()) + 32) = value;
			}
		}
		/// _CustomCodeEnd_

		/// _CustomCodeStart_ , 4, CFviLineHoughData, ManagedCode, q

		/// <summary>
		/// The "x = pcos(theta) + qsin(theta)" has the value as parameter q in this member.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Hough.CFviLineHoughData.q")]
		public virtual unsafe double q
		{
			get {
				return *(Double*)(((byte*)Body.ToPointer()) + 40);
			}
			set {
				*(Double*)(((byte*)Body.ToPointer()) + 40) = value;
			}
		}
		/// _CustomCodeEnd_

		/// _CustomCodeStart_ , 5, CFviLineHoughData, ManagedCode, Score

		/// <summary>
		/// The candidate point.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Hough.CFviLineHoughData.Score")]
		public virtual unsafe int Score
		{
			get {
				return *(Int32*)(((byte*)Body.ToPointer()) + 48);
			}
			set {
				*(Int32*)(((byte*)Body.ToPointer()) + 48) = value;
			}
		}
		/// _CustomCodeEnd_
		// _CustomCodeStart_, 6, CFviLineHoughData, ManagedCode
		public static explicit operator CFviLineHoughData(braderio.F_LH_LINE src)
		{
			// These conversions rely on constructors and ToF_LH_LINE, which are defined elsewhere
			// in the class.
			return new CFviLineHoughData(src);
		}
		public static explicit operator CFviLineHoughData(FVIL.Data.CFviLine src)
		{
			return new CFviLineHoughData(src);
		}
		public static explicit operator FVIL.Data.CFviLine(CFviLineHoughData src)
		{
			// A null src throws NullReferenceException, because the operator calls an instance
			// method directly.
			return src.ToCFviLine();
		}
		public static explicit operator braderio.F_LH_LINE(CFviLineHoughData src)
		{
			return src.ToF_LH_LINE();
		}

		public virtual CFviLine ToCFviLine()
		{
			// Only a, b and c go into the CFviLine; q and Score are dropped, so converting back
			// does not restore them.
			return new CFviLine(a, b, c);
		}
		//
		/// <summary>
		/// Changes to a pointer of the CFvLineHoughData type for FVCL.
		/// </summary>
		/// <returns>Pointer of the CFvLineHoughData class.</returns>
		internal unsafe FVCL.Hough.CFvLineHoughData* _fvcl()
		{
			return ((FVCL.Hough.CFvLineHoughData*)Body.ToPointer());
		}

		// _CustomCodeEnd_
	}
}
