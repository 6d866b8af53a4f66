using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Xml.Serialization;
using FVIL.Data;
using DRAVELIN.Hough;
using System.Runtime.ExceptionServices;

namespace FVIL.Hough {
	// ========
	// Class Definition (CFviLineHoughParam)
	//

	/// <summary>
	/// Class that stores parameter used in Hough transformation.
	/// </summary>
	[Serializable]
	public partial class CFviLineHoughParam: CFviDataObject
	{
		// Data IDs.
		public const int DataID = 1062;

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
					// Disposal order matches the other FVIL objects: the managed release runs
					// first, then the base class frees the body, even if the release throws.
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
		public CFviLineHoughParam(IntPtr body) : base(body)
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
			// Area, AngleSt and AngleEd have getters only, so they are stored here but are never
			// restored through a setter.
			CFviRectangle area = Area;
			info.AddValue("Area", area);
			CFviAngle angleSt = AngleSt;
			info.AddValue("AngleSt", angleSt);
			CFviAngle angleEd = AngleEd;
			info.AddValue("AngleEd", angleEd);
			// The int values are boxed into object before they are added to the serialization
			// info.
			object requestNum = RequestNum;
			info.AddValue("RequestNum", requestNum);
			object voteWidth = VoteWidth;
			info.AddValue("VoteWidth", voteWidth);
			object regionR = RegionR;
			info.AddValue("RegionR", regionR);
			object regionQ = RegionQ;
			info.AddValue("RegionQ", regionQ);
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
		/// Generates the Clone of the CFviLineHoughParam class.
		/// </summary>
		/// <returns>New CFviLineHoughParam object.</returns>
		public override object Clone()
		{
			CFviLineHoughParam X1;
			// The parameterless constructor is not among the lines here; CopyFrom fills the new
			// object from this one.
			X1 = new CFviLineHoughParam();
			X1.CopyFrom(this);
			return X1;
		}

		/// <summary>
		/// Generates a copy of the specified object.
		/// </summary>
		/// <param name="object">CFviLineHoughParam object.</param>
		/// <returns>Object copied.</returns>
		public override object CopyFrom(object @object)
		{
			if(ReferenceEquals(@object, this)) {
				return this;
			}
			// The base class is copied first, so the base state is in place before the property
			// setters run.
			base.CopyFrom(@object);
			CFviLineHoughParam X2;
			X2 = (CFviLineHoughParam)@object;
			Area = X2.Area;
			AngleSt = X2.AngleSt;
			AngleEd = X2.AngleEd;
			// Each setter below can throw when the native call rejects the value, which leaves the
			// copy partly done.
			RequestNum = X2.RequestNum;
			VoteWidth = X2.VoteWidth;
			RegionR = X2.RegionR;
			RegionQ = X2.RegionQ;
			return this;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator==(CFviLineHoughParam ope1, CFviLineHoughParam ope2)
		{
			if(ReferenceEquals(ope1, null)) {
				return ReferenceEquals(ope2, null);
			}
			return ope1.Equals(ope2);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator!=(CFviLineHoughParam ope1, CFviLineHoughParam ope2)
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
			if(!GetType().IsInstanceOfType(@object)) {
				return false;
			}
			// Any exception thrown by a getter or by the base comparison makes the result false.
			try {
				CFviLineHoughParam other = (CFviLineHoughParam)@object;
				// Area and the two angles are compared with their own == operators; the value
				// returned by each getter is a fresh object.
				if(Area != other.Area) {
					return false;
				}
				if(AngleSt != other.AngleSt) {
					return false;
				}
				if(AngleEd != other.AngleEd) {
					return false;
				}
				if(RequestNum != other.RequestNum) {
					return false;
				}
				if(VoteWidth != other.VoteWidth) {
					return false;
				}
				if(RegionR != other.RegionR) {
					return false;
				}
				if(RegionQ != other.RegionQ) {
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
		/// _CustomCodeStart_ , 1, CFviLineHoughParam, ManagedCode, Area

		/// <summary>
		/// Get the search region.
		/// </summary>
		[CFviDescription("P:FVIL.Hough.CFviLineHoughParam.Area")]
		[Category("Option")]
		public virtual unsafe FVIL.Data.CFviRectangle Area
		{
			get {
				// Each read builds a new rectangle from the native input region; changing the
				// returned object has no effect on the parameters.
				return Module1.MeasureToFviRectangle(Module1.CFvLineHoughParam_GetInputRegion(Body.ToPointer()));
			}
			set {
				FVCL.Data.CFvRectangle* r = Module1.CFvLineHoughParam_GetInputRegion(Body.ToPointer());
				r->St.X = value.St.X; r->St.Y = value.St.Y; r->Ed.X = value.Ed.X; r->Ed.Y = value.Ed.Y;
				r->Angle.Radian = value.Angle.Radian; r->Center.X = value.Center.X; r->Center.Y = value.Center.Y;
			}
		}
		/// _CustomCodeEnd_

		/// _CustomCodeStart_ , 2, CFviLineHoughParam, ManagedCode, AngleSt

		/// <summary>
		/// Start angle.
		/// </summary>
		[Category("Parameter")]
		[CFviDescription("P:FVIL.Hough.CFviLineHoughParam.AngleSt")]
		public virtual unsafe FVIL.Data.CFviAngle AngleSt
		{
			get {
				FVIL.Data.CFviAngle angle;
				FVCL.Data.CFvAngle* ptr;
				ptr = Module1.CFvLineHoughParam_GetSearchStart(Body.ToPointer());
				// The angle is read in radians from native memory on every access; the returned
				// CFviAngle is a separate copy.
				angle = new FVIL.Data.CFviAngle { Radian = Module1.GetDegrees(ptr) };
				return angle;
			}	set { Module1.CFvLineHoughParam_GetSearchStart(Body.ToPointer())->Radian = value.Radian; }
		}
		/// _CustomCodeEnd_

		/// _CustomCodeStart_ , 3, CFviLineHoughParam, ManagedCode, AngleEd

		/// <summary>
		/// Last angle.
		/// </summary>
		[CFviDescription("P:FVIL.Hough.CFviLineHoughParam.AngleEd")]
		[Category("Parameter")]
		public virtual unsafe FVIL.Data.CFviAngle AngleEd
		{
			get {
				FVIL.Data.CFviAngle angle;
				FVCL.Data.CFvAngle* ptr;
				ptr = Module1.CFvLineHoughParam_GetSearchEnd(Body.ToPointer());
				angle = new FVIL.Data.CFviAngle { Radian = Module1.GetDegrees(ptr) };
				return angle;
			}	set { Module1.CFvLineHoughParam_GetSearchEnd(Body.ToPointer())->Radian = value.Radian; }
		}
		/// _CustomCodeEnd_

		/// _CustomCodeStart_ , 4, CFviLineHoughParam, ManagedCode, RequestNum

		/// <summary>
		/// The requested candidate's number.
		/// </summary>
		[CFviDescription("P:FVIL.Hough.CFviLineHoughParam.RequestNum")]
		[Category("Parameter")]
		public virtual unsafe int RequestNum
		{
			get {
				return Module1.CFvLineHoughParam_GetRequestNum(Body.ToPointer());
			}
			set {
				// The range check is done natively; a false return becomes a CFviException with
				// code 11, and the old value is kept.
				if(!Module1.CFvLineHoughParam_SetRequestNum(Body.ToPointer(), value)) {
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Hough::CFviLineHoughParam::RequestNum::set");
				}
			}
		}
		/// _CustomCodeEnd_

		/// _CustomCodeStart_ , 5, CFviLineHoughParam, ManagedCode, VoteWidth

		/// <summary>
		/// The vote width.
		/// </summary>
		[CFviDescription("P:FVIL.Hough.CFviLineHoughParam.VoteWidth")]
		[Category("Parameter")]
		public virtual unsafe int VoteWidth
		{
			get {
				return Module1.CFvLineHoughParam_GetVoteWidth(Body.ToPointer());
			}
			set {
				if(!Module1.CFvLineHoughParam_SetVoteWidth(Body.ToPointer(), value)) {
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Hough::CFviLineHoughParam::VoteWidth::set");
				}
			}
		}
		/// _CustomCodeEnd_

		/// _CustomCodeStart_ , 6, CFviLineHoughParam, ManagedCode, RegionR

		/// <summary>
		/// The area size on polar coordinates distance axis.
		/// </summary>
		[CFviDescription("P:FVIL.Hough.CFviLineHoughParam.RegionR")]
		[Category("Parameter")]
		public virtual unsafe int RegionR
		{
			get {
				return Module1.CFvLineHoughParam_GetRegionR(Body.ToPointer());
			}
			set {
				if(!Module1.CFvLineHoughParam_SetRegionR(Body.ToPointer(), value)) {
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Hough::CFviLineHoughParam::RegionR::set");
				}
			}
		}
		/// _CustomCodeEnd_

		/// _CustomCodeStart_ , 7, CFviLineHoughParam, ManagedCode, RegionQ

		/// <summary>
		/// The area angle on the polar coordinates angle axis.
		/// </summary>
		[CFviDescription("P:FVIL.Hough.CFviLineHoughParam.RegionQ")]
		[Category("Parameter")]
		public virtual unsafe int RegionQ
		{
			get {
				return Module1.CFvLineHoughParam_GetRegionQ(Body.ToPointer());
			}
			set {
				// Casting to unsigned also rejects negative values, so only 0 to 179 inclusive
				// gets through; for example, -1 becomes 4294967295 and is refused.
				if((uint)(value) > 179) {
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Hough::CFviLineHoughParam::RegionQ::set");
				}
				if(!Module1.CFvLineHoughParam_SetRegionQ(Body.ToPointer(), value)) {
					throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "FVIL::Hough::CFviLineHoughParam::RegionQ::set");
				}
			}
		}
		/// _CustomCodeEnd_
		// _CustomCodeStart_, 8, CFviLineHoughParam, ManagedCode

		//
		/// <summary>
		/// Changes to a pointer of the CFvLineHoughParam type for FVCL.
		/// </summary>
		/// <returns>Pointer of the CFvLineHoughParam class.</returns>
		internal unsafe FVCL.Hough.CFvLineHoughParam* _fvcl()
		{
			return ((FVCL.Hough.CFvLineHoughParam*)Body.ToPointer());
		}

		// _CustomCodeEnd_
	}
}
