/*
 * Wraps a native points figure reached through Body and lets it be drawn, edited with the mouse,
 * enumerated and saved. Point values live in the native object and are read through Count and the
 * indexer; ToArray, ToList, the enumerators, GetObjectData and WriteXml all copy them out that
 * way. WriteXml puts every point inside one Item element after the base content, and _ReadElement
 * reads that element back and replaces the points through CopyFrom. The drawing and hit-test
 * overrides defer to CFviGdiFigure and only relabel its errors.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using FVIL.Data;

namespace FVIL.GDI
{
	/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Class[@name="CFviGdiPoints"]/*' />
	[Serializable()]
	unsafe public partial class CFviGdiPoints  : CFviGdiFigure, ISerializable, IXmlSerializable,IEnumerable<CFviPoint>
	{
		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Field[@name="DataID"]/*' />

		public const  int	DataID = 4;

		internal FVCL.GDI.CFvGdiPoints* _fvcl()
		{
			return (FVCL.GDI.CFvGdiPoints*)Body.ToPointer();
		}
		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Constructor[@name="t3"]/*' />

		internal void _Constructor()
		{
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Constructor[@name="t4"]/*' />

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public CFviGdiPoints(IntPtr body):base(body)
		{
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="_ReadElement"]/*' />

		[return: MarshalAs(UnmanagedType.U1)]
		protected override bool _ReadElement(XmlReader reader)
		{
			CFviPoint xpoint;
			List<CFviPoint> xpoints;
			
			// The base class reads its own part first. Only an element named Item is handled here,
			// and any other name still returns true.
			base._ReadElement(reader);

			if(reader.Name=="Item"){
				// An empty Item element means no points were written; it is consumed and the
				// current points are cleared.
				if(reader.IsEmptyElement){
					reader.ReadStartElement(reader.Name);
					Clear();
				}else{
					xpoints=new List<CFviPoint>();
					reader.ReadStartElement(reader.Name);
					if(reader.NodeType!=XmlNodeType.EndElement){
						// Each call to Module1.DeserializePoint is expected to advance the reader past one
						// point, otherwise this loop never reaches the end element.
						do{
							xpoint=Module1.DeserializePoint(reader);
							xpoints.Add(xpoint);
						}while( reader.NodeType!=XmlNodeType.EndElement);
					}
					// The collected points replace the current ones in one CopyFrom call; an Item
					// holding only its end tag yields an empty list.
					CopyFrom(xpoints);
					xpoints.Clear();
					// Consumes the closing Item tag so the reader stops past this element.
					reader.ReadEndElement();
				}
			}
			return true;
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="GetObjectData"]/*' />

		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info,StreamingContext context)
		{
			int		i;
			string	s;
			object	o;

			base.GetObjectData(info ,context);
			{
			CFviPoint	BasePosition=this.BasePosition;
			info.AddValue("BasePosition" ,BasePosition);
			}
			{
			CFviPoint	Size=this.Size;
			info.AddValue("Size" ,Size);
			}
			{
			object	Style=this.Style;
			info.AddValue("Style" ,Style);
			}
			{
			// Count is stored first and the points follow under keys Points0 to Points(Count-1);
			// for example, three points give Points0, Points1 and Points2.
			object	Count=this.Count;
			info.AddValue("Count" ,Count);
			}
			for(i=0;i<Count;i++)
			{
				o=this[i];
				s=string.Format("Points{0}" ,i);
				info.AddValue(s ,o);
			}
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="WriteXml"]/*' />

		public override void WriteXml(XmlWriter writer)
		{
			// Base content comes first, then one Item element, which is the layout _ReadElement
			// expects. With no points, this writes an empty Item element, which _ReadElement reads
			// as a clear.
			base.WriteXml(writer);
			writer.WriteStartElement("Item");
			foreach(CFviPoint xpoint in (IEnumerable<CFviPoint>)this)
			{
				Module1.Serialize(writer, xpoint, null, null);
			}
			writer.WriteEndElement();
		}

		private void _Destructor()
		{
			// Points are cleared only while a native object is attached; when Body is zero,
			// nothing is cleared.
			if(Body!=IntPtr.Zero){
				Clear();
			}
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="Clone"]/*' />

		public override object Clone()
		{
			CFviGdiPoints xfigure;

			xfigure = new CFviGdiPoints();
			xfigure.CopyFrom(this);
			return xfigure;
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="op_Equality"]/*' />

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator ==(CFviGdiPoints ope1,CFviGdiPoints ope2)
		{
			if(ReferenceEquals(ope1 ,null)){
				return ReferenceEquals(ope2 ,null);
			}
			return ope1.Equals(ope2);
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="op_Inequality"]/*' />

		[return: MarshalAs(UnmanagedType.U1)]
		public static bool operator !=(CFviGdiPoints ope1,CFviGdiPoints ope2)
		{
			return !(ope1==ope2);
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="GetHashCode"]/*' />

		public override int GetHashCode()
		{
			return 0;
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="SaveToBody"]/*' />

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void SaveToBody()
		{
			base.SaveToBody();
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="LoadFromBody"]/*' />

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void LoadFromBody()
		{
			base.LoadFromBody();
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="Play_t4"]/*' />

		public override Int32 Play(IntPtr hdc,Double magnification)
		{
			Int32	Play_return_;
			// Base errors are rethrown with the same ErrorCode but this method's location text;
			// the original exception is not attached.
			try {
				Play_return_ = base.Play(hdc, magnification);
			}
			catch(CFviException ex)
			{
				throw new CFviException(ex.ErrorCode,"FVIL::GDI::CFviGdiPoints::Play");
			}
			return Play_return_;
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="Play"]/*' />

		public override Int32 Play(Graphics graphics,Double magnification)
		{
			// Applies the same relabelling as the device-context overload, for a Graphics target.
			Int32	Play_return_;
			try {
				Play_return_ = base.Play(graphics, magnification);
			}
			catch(CFviException ex)
			{
				throw new CFviException(ex.ErrorCode,"FVIL::GDI::CFviGdiPoints::Play");
			}
			return Play_return_;
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="GetClipRect"]/*' />

		public override CFviRectangle GetClipRect()
		{
			CFviRectangle	GetClipRect_return_;
			try {
				GetClipRect_return_ = base.GetClipRect();
			}
			catch(CFviException ex)
			{
				throw new CFviException(ex.ErrorCode,"FVIL::GDI::CFviGdiPoints::GetClipRect");
			}
			return GetClipRect_return_;
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="CheckFocusMarkPosition"]/*' />

		public override Int32 CheckFocusMarkPosition(CFviPoint mouse,Double margin)
		{
			Int32	CheckFocusMarkPosition_return_;
			try {
				CheckFocusMarkPosition_return_ = base.CheckFocusMarkPosition(mouse, margin);
			}
			catch(CFviException ex)
			{
				throw new CFviException(ex.ErrorCode,"FVIL::GDI::CFviGdiPoints::CheckFocusMarkPosition");
			}
			return CheckFocusMarkPosition_return_;
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="ChangeCursor"]/*' />

		public override void ChangeCursor(object sender,MouseEventArgs e,Int32 grip_position)
		{
			// The sender must be a Control or the cast throws. A grip position of 0 leaves the
			// cursor unchanged, and any other value shows the SizeAll cursor.
			Control	control=(Control)sender;

			if(grip_position!=0){
				control.Cursor = Cursors.SizeAll;
			}
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="ModifyFigure"]/*' />

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool ModifyFigure(CFviPoint current,MouseInfo mouse_info,KeyboardInfo key_info)
		{
			// Edits take the same path as a move.
			return this.MoveFigure(current, mouse_info, key_info);
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="MoveFigure"]/*' />

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool MoveFigure(CFviPoint current,MouseInfo mouse_info,KeyboardInfo key_info)
		{
			return base.MoveFigure(current, mouse_info, key_info);
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="Rotate"]/*' />

		[return: MarshalAs(UnmanagedType.U1)]
		public override bool RotateFigure(CFviPoint current,MouseInfo mouse_info,KeyboardInfo key_info)
		{
			bool	RotateFigure_return_;
			// Returns the base result unchanged; unlike Play, errors here pass through without
			// relabelling.
			RotateFigure_return_ = base.RotateFigure(current, mouse_info, key_info);
			return RotateFigure_return_;
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="GetEnumerator"]/*' />

		virtual public IEnumerator GetEnumerator()
		{
			// Count is read once here and becomes the enumerator's fixed length.
			return new CFviGdiPointsEnumerator(this, Count);
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="GetEnumeratorExplicit"]/*' />

		virtual public IEnumerator<CFviPoint> GetEnumeratorExplicit()
		{
			return new CFviGdiPointsEnumerator(this, Count);
		}

		/// <summary>
		/// The generic interface goes through the virtual GetEnumeratorExplicit, so an override
		/// there also changes foreach over IEnumerable&lt;CFviPoint&gt;.
		/// </summary>
		IEnumerator<CFviPoint> IEnumerable<CFviPoint>.GetEnumerator() => GetEnumeratorExplicit();

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="ToArray"]/*' />

		virtual public CFviPoint[] ToArray()
		{
			CFviPoint[]	xarray;
			int			index;

			// Each point is copied out through the indexer in index order.
			xarray = new CFviPoint[Count];
			for(index=0;index<Count;index++)
			{
				xarray[index] = this[index];
			}
			return xarray;
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="ToList"]/*' />

		virtual public List<CFviPoint> ToList()
		{
			List<CFviPoint>	xlist;
			int				index;

			// The list is sized from Count up front and filled through the indexer, the same path
			// ToArray uses.
			xlist = new List<CFviPoint>(Count);
			for(index=0;index<Count;index++)
			{
				xlist.Add(this[index]);
			}
			return xlist;
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="ConvertFrom"]/*' />
		virtual public Object ConvertFrom(Object object_)
		{
			// Behaves exactly as CopyFrom and returns what it returns.
			return CopyFrom(object_);
		}

		/// <include file='Manual/Gdi/CFviGdiPoints.xml' path='Manual/Method[@name="Dispose"]/*' />

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The managed path clears the points through _Destructor before base.Dispose(true),
			// which the finally still runs if clearing throws; the finalizer path goes straight to
			// base.Dispose(false).
			if (disposing){
				try {
					_Destructor();
				} finally {
					base.Dispose(true);
				}
			}else {
				base.Dispose(false);
			}
		}
	}
}
