/*
 * Draws a translucent rectangle over an image that marks which part of it another image view
 * currently shows, and lets the user steer that view by clicking or dragging the rectangle. Each
 * time Play runs, it reads the target view's visible rectangle, copies it into the selector, and
 * shows the selector only when the visible area is smaller than the image. A left click, or moving
 * the rectangle, writes a new control point back into the target view and refreshes it. The
 * selector is a single owned instance: the property setter, cloning and deserialization all copy
 * values into it rather than replacing it.
 */
using System;
using FVIL.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.ConstrainedExecution;
using System.Windows.Forms;
using System.Runtime.Serialization;
using FVIL.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace FVIL.GDI
{
	[Serializable()]
	public class CFviDrawVisibleRect : CFviDrawFigure
	{
		#region Memeber

		/// <summary>
		/// Kept out of binary serialization and XML, so a restored or deserialized object has no
		/// target view until one is assigned again.
		/// </summary>
		[NonSerialized]
		private FVIL.Forms.CFviImageView m_TargetView = null;

		/// <summary>
		/// Created once and never replaced, because Initialize adds this exact instance to Figures.
		/// </summary>
		private CFviGdiRectangle  m_Selector = new CFviGdiRectangle();
		
		#endregion //Memeber

		#region Constructor/Destructor

		public CFviDrawVisibleRect()
		{
			Initialize();
		}
		public CFviDrawVisibleRect(FVIL.Forms.CFviImageView target_view)
		{
			Initialize();
			TargetView = target_view;
		}
		/// <summary>
		/// The colour is applied after Initialize so it overrides the red default set there.
		/// </summary>
		public CFviDrawVisibleRect(FVIL.Forms.CFviImageView target_view, Color selector_color)
		{
			Initialize();
			TargetView = target_view;
			Selector.Pen.Color = selector_color;
			Selector.FillColor = selector_color;
		}

		/// <summary>
		/// Only moving is allowed: the rectangle's size always comes from the view, so modifying or
		/// rotating it by hand would be undone on the next Play.
		/// </summary>
		protected virtual void Initialize()
		{
			this.EnableMove = true;
			this.EnableModify = false;
			this.EnableRotate = false;

			Figures.Add(Selector);
			Selector.Pen.Color = Color.Red;
			Selector.FillColor = Color.Red; 
			Selector.FillEnable = true;
			Selector.FillAlpha = 64;
			Selector.Enable = true;
		}


		/// <summary>
		/// Initialize runs first so the selector is already in Figures; the saved selector is then
		/// applied through the property setter, which copies it into that instance.
		/// </summary>
		protected CFviDrawVisibleRect(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			Initialize();

			SerializationInfoEnumerator e = info.GetEnumerator();
			while (e.MoveNext())
			{
				SerializationEntry entry = e.Current;

				System.Reflection.PropertyInfo propertyInfo;
				Type type;
				object value;

				switch (entry.Name)
				{

					case "Selector":
						propertyInfo = this.GetType().GetProperty(entry.Name);

						if (propertyInfo != null)
						{
							type = propertyInfo.PropertyType;
							value = info.GetValue(entry.Name, type);
							propertyInfo.SetValue(this, value, null);
						}
						break;
				}
			}
		}

		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Selector", Selector);
		}
		#endregion //Constructor/Destructor
				
		#region Override Method

		/// <summary>
		/// The copy gets its own selector because the setter copies values, but it points to the
		/// same target view.
		/// </summary>
		public override object Clone()
		{
			CFviDrawVisibleRect obj = new CFviDrawVisibleRect();
			obj.CopyFrom(this);
			return obj;
		}
		
		public override object CopyFrom(object src)
		{
			if (object.ReferenceEquals(this, src)) return this;

			base.CopyFrom(src);
			
			if (src is CFviDrawVisibleRect)
			{
				CFviDrawVisibleRect copy = (CFviDrawVisibleRect)src;
				this.Selector= copy.Selector;
				this.TargetView = copy.TargetView;
			}
			
			return this;
		}

		protected override void CopyFigures(CFviOverlay src)
		{
			if (src is CFviDrawVisibleRect)
			{
				CFviDrawVisibleRect copy = (CFviDrawVisibleRect)src;
			}
		}


		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
		
		/// <summary>
		/// A non-matching type makes the cast throw, which is caught and reported as not equal.
		/// Target views must be the very same object, not merely equal.
		/// </summary>
		public override bool Equals(object src)
		{
			if (object.ReferenceEquals(src, null)) return false;
			
			try
			{
				CFviDrawVisibleRect copy = (CFviDrawVisibleRect)src;
				if (Selector != copy.Selector) return false;
				if (!object.ReferenceEquals(TargetView, copy.TargetView)) return false;
				return base.Equals(src);
			}
			catch (System.Exception e)
			{
				e.ToString();
				return false;
			}
		}		

		public static bool	operator == (CFviDrawVisibleRect ope1, CFviDrawVisibleRect ope2)
		{
			if (object.ReferenceEquals(ope1, null)) return object.ReferenceEquals(ope2, null);
			return ope1.Equals(ope2);
		}
		
		public static bool	operator != (CFviDrawVisibleRect ope1, CFviDrawVisibleRect ope2)
		{
			return !(ope1 == ope2);
		}		
				
		/// <summary>
		/// Returns 0 without drawing when the figure is neither enabled nor active.
		/// </summary>
		public override int Play (IntPtr hdc, Rectangle region)
		{
			
			if (!Enable && !Active) return 0;

			// Cleared on every draw, so the selector never appears in a selected state.
			if (Selector != null) Selector.Select = false;

			#region CheckValid

			// Without an image or a target view there is nothing to compare, so the selector is
			// hidden while the other figures still draw.
			if (Image == null || TargetView == null) 
			{
				if (Selector != null) Selector.Enable = false;
				return base.Play (hdc, region);
			}

			#endregion //CheckValid

			CFviRectangle rect = TargetView.Display.VisibleRect;
			if (Selector != null) 
			{
				Selector.CopyFrom(rect);
				// Visible only when the view shows part of the image: with a 640x480 image, a
				// 320x240 visible rect shows it, while 640x480 hides it.
				Selector.Enable = (FVIL.Math.Round(Selector.Width) < ImageSize.Width || FVIL.Math.Round(Selector.Height) < ImageSize.Height) ? true : false;
			}

			return base.Play(hdc, region);
		}				
		#endregion //Override Method
		
		#region Event Method

		/// <summary>
		/// A left click recentres the target view on the clicked image point before any dragging
		/// starts.
		/// </summary>
		protected override void OnMouseDown(object sender, MouseEventArgs e)
		{
			base.OnMouseDown (sender, e);

			if (e.Button == MouseButtons.Left) 
			{
				FVIL.Forms.CFviImageView target_view = TargetView;
				if (target_view != null && target_view.Image != null)
				{
					target_view.Display.ControlPoint = DPtoIP(e.Location, ScalingMode.Impact);
					target_view.Refresh();
				}
				
				bool can_grip = true;
				CanMouseGrip(sender, e, ref can_grip);
			}
		}

		/// <summary>
		/// After the base class moves the rectangle, its centre becomes the view's new control
		/// point; St (100,50) and Ed (300,250) give (200,150). The view is refreshed only when that
		/// point actually changes.
		/// </summary>
		protected override bool HandlingFigure (IFviFigureHandling figure, CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
		{
			bool ret = base.HandlingFigure (figure, current, mouse_info, key_info);

			if (figure is CFviGdiRectangle && TargetView != null)
			{
				CFviGdiRectangle rect = (CFviGdiRectangle)figure;
				CFviRectangle cf_rect = rect.ToCFviRectangle();
				CFviPoint orginal_c_point = TargetView.Display.ControlPoint;
				CFviPoint current_c_point = (cf_rect.St + cf_rect.Ed)/2d;

				if (orginal_c_point != current_c_point)
				{
					TargetView.Display.ControlPoint = current_c_point;
					TargetView.Refresh();
				}
			}			

			return ret;
		}
		#endregion //Event Method

		#region Propertys

		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.Category("Data")]
		[FVIL.CFviDescription("P:FVIL.GDI.CFviDrawVisibleRect.Selector")]
		public virtual CFviGdiRectangle Selector
		{
			// The setter copies into the existing rectangle instead of replacing it, so the
			// instance in Figures stays current.
			get{return m_Selector;}
			set{m_Selector.CopyFrom(value);}
		}

		[FVIL.CFviDescription("P:FVIL.GDI.CFviDrawVisibleRect.TargetView")]
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.Category("Data")]
		[XmlIgnore]
		public virtual FVIL.Forms.CFviImageView TargetView 
		{
			get {return m_TargetView;}
			set 
			{
				// Not serialized; the view must be set again after loading.
				m_TargetView = value;
			}
		}


		#endregion //Property
	}
}
