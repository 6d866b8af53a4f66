/*
 * Draws a filled rectangle on an image overlay that marks the part of the image a linked image
 * view currently shows, and lets the user drag it to scroll that view. Each Play copies the view's
 * visible rectangle into the rectangle and shows it only when the view shows less than the whole
 * image. When the rectangle is dragged, HandlingFigure moves the view's control point to the
 * rectangle's centre. Only the rectangle is serialized; the linked view must be set again after
 * loading.
 */
namespace FVIL.Imaging
{
	using System;
	using System.Drawing;
	using System.Reflection;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	using System.Security.Permissions;
	
	using FVIL;
	using FVIL.Data;
	using FVIL.GDI;
	using FVIL.Forms;
	using FVIL.Imaging;
	
	
	[Serializable]
	internal class FocusingOverlay : FVIL.GDI.CFviDrawFigure
	{
		
		/// <summary>
		/// One instance lives as long as the overlay; the Selector setter copies into it rather
		/// than replacing it, so the object added to Figures in Initialize stays the one drawn.
		/// </summary>
		CFviGdiRectangle				m_Selector = new CFviGdiRectangle();
		
		/// <summary>
		/// After deserialization this is null until set, and Play then hides the selector.
		/// </summary>
		[NonSerialized]
		CFviImageView					m_TargetView;
		
		#region Constructor
		
		public FocusingOverlay()
		{
			Initialize();
		}
		public FocusingOverlay(CFviImageView target_view)
		{
			Initialize();
			TargetView	= target_view;
		}
		public FocusingOverlay(CFviImageView target_view, Color selector_color)
		{
			Initialize();
			TargetView		= target_view;
			// Set after Initialize, so this colour replaces the red default.
			Selector.Pen.Color	 = selector_color;
			Selector.FillColor		 = selector_color;
		}
		
		#endregion
		
		/// <summary>
		/// Runs from every constructor, including the deserialization one, so the selector is
		/// always in Figures; the overlay allows moving only.
		/// </summary>
		protected virtual void Initialize()
		{
			EnableMove	= true;
			EnableModify	= false;	// Modify remove
			EnableRotate	= false;	// Rotate remove
			
			Figures.Add(Selector);
			Selector.Pen.Color	 = Color.Red;
			Selector.FillColor		 = Color.Red;
			Selector.FillEnable = true;
			Selector.FillAlpha	= 64;
			Selector.Enable		= true;
		}
		
		#region Serialize
		
		/// <summary>
		/// Initialize runs first so the selector is already in Figures; the stored value is then
		/// applied through the Selector property found by reflection, whose setter copies it into
		/// the existing rectangle.
		/// </summary>
		protected FocusingOverlay(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			Initialize();
			foreach(SerializationEntry entry in info)
			{
				switch(entry.Name)
				{
					case "Selector":
						{
							PropertyInfo prop	= GetType().GetProperty(entry.Name);
							if (prop != null)
							{
								Type prop_type	= prop.PropertyType;
								object obj		= info.GetValue(entry.Name, prop_type);
								prop.SetValue(this, obj, null);
							}
						} break;
				}
			}
		}
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			
			info.AddValue("Selector", this.Selector);
		}
		
		#endregion
		
		public override object Clone()
		{
			FocusingOverlay dup	 = new FocusingOverlay();
			dup.CopyFrom(this);
			return dup;
		}
		public override object CopyFrom(object src)
		{
			if (object.ReferenceEquals(this, src)) return this;
			base.CopyFrom(src);
			return this;
		}
		/// <summary>
		/// The selector is copied by value through its setter, while the target view reference is
		/// shared; a source of any other overlay type leaves both unchanged.
		/// </summary>
		protected override void CopyFigures(CFviOverlay src)
		{
			if (src is FocusingOverlay)
			{
				FocusingOverlay dest	 = (FocusingOverlay)src;
				this.Selector			   = dest.Selector;
				this.TargetView			= dest.TargetView;
			}
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		/// <summary>
		/// A source of another type makes the cast throw, which the catch turns into false.
		/// </summary>
		public override bool Equals(object src)
		{
			if (object.ReferenceEquals(src, null)) return false;
			try
			{
				FocusingOverlay dest	 = (FocusingOverlay)src;
				if (this.Selector != dest.Selector) return false;
				if (this.TargetView != dest.TargetView) return false;
				return base.Equals(src);
			}
			catch(Exception)
			{
				return false;
			}
		}
		public static bool operator == (FocusingOverlay ope1, FocusingOverlay ope2)
		{
			if (object.ReferenceEquals(ope1, null))
				return object.ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		}
		public static bool operator != (FocusingOverlay ope1, FocusingOverlay ope2)
		{
			return ! (ope1 == ope2);
		}
		/// <summary>
		/// The selector is deselected on every draw. With no image or no view it is hidden;
		/// otherwise it is shown only if the rounded visible width or height is below the image
		/// size, e.g. 320x240 visible of a 640x480 image shows it, 640x480 hides it.
		/// </summary>
		public override int Play(nint hdc, Rectangle region)
		{	
			if (! Enable && ! Active) return 0;
			if (Selector != null)
			{
				Selector.Select	= false;
			}
			if (this.Image == null || TargetView == null)
			{
				if (Selector != null)
				{
					Selector.Enable	= false;
				}
				return base.Play(hdc, region);
			}
			
			CFviRectangle	visible_rect	= TargetView.Display.VisibleRect;
			if (Selector != null)
			{
				Selector.CopyFrom(visible_rect);
				Selector.Enable  = (System.Math.Round(Selector.Width ) < this.ImageSize.Width ||
									System.Math.Round(Selector.Height) < this.ImageSize.Height);
			}
			return base.Play(hdc, region);
		}
		/// <summary>
		/// After the base handling moves the rectangle, its centre is (St+Ed)/2, e.g. St (100,50)
		/// and Ed (300,250) give (200,150); the view is updated and refreshed only when that centre
		/// differs from its current control point.
		/// </summary>
		protected override bool HandlingFigure(IFviFigureHandling figure, CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
		{
			bool res = base.HandlingFigure(figure, current, mouse_info, key_info);
			if (figure is CFviGdiRectangle && TargetView != null)
			{
				CFviGdiRectangle	rct		= (CFviGdiRectangle)figure;
				CFviRectangle		drt		= rct.ToCFviRectangle();
				CFviPoint			p1		= TargetView.Display.ControlPoint;
				CFviPoint			p2		= (drt.St + drt.Ed)/2d;
				if (p1 != p2)
				{
					TargetView.Display.ControlPoint	= p2;
					TargetView.Refresh();
				}
			}
			return res;
		}
		
		#region Properties
		
		[CFviDescription("P:FVIL.GDI.FocusingOverlay.Selector")]
		[XmlIgnore()]
		[Browsable(true)]
		[Category("Data")]
		public virtual CFviGdiRectangle Selector
		{
			get	{ return m_Selector; }
			set
			{
				m_Selector.CopyFrom(value);
			}
		}
		
		[Browsable(false)]
		[XmlIgnore()]
		[CFviDescription("P:FVIL.GDI.FocusingOverlay.TargetView")]
		[Category("Data")]
		public virtual CFviImageView TargetView
		{
			get { return m_TargetView; }
			set	{ m_TargetView	= value; }
		}
		#endregion
	}
}
