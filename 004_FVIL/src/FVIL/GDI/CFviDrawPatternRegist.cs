/*
 * Provides an overlay that lets a user place and resize a registration rectangle and a
 * cross-shaped mark over an image by dragging them with the mouse. The rectangle and the mark are
 * two figures that go into the overlay's Figures list at construction. They stay the same
 * instances for the overlay's life, because setters and CopyFrom copy values into them. A drag
 * runs in order: CanChangeCursor picks the cursor and highlight from the hit position, and
 * CanMouseGrip records the hit, the pointer and the starting shapes in the shared down-status
 * object. OnMouseMove then applies the offset from that start, clamped to the image, and OnMouseUp
 * or OnMouseLeave ends the grip. UpdateCenterMark pins the mark to the rectangle's top-left or
 * centre unless its mode is Manual.
 */
#define DEBUG
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using FVIL;
using FVIL.Data;
using FVIL.GDI;

using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace FVIL.GDI
{
  [Serializable]
  public sealed partial class CFviDrawPatternRegist : CFviOverlay 
  {
    /// <summary>
    /// Value GetOverlayID returns to identify this kind of overlay.
    /// </summary>
    public const int OverlayID = 4;
    
    internal CFviGdiRectangle     m_RegistRect;
    internal CFviGdiPoint         m_CenterMark;
    /// <summary>
    /// Chooses whether UpdateCenterMark ties the mark to the rectangle (TopLeft, Center) or leaves
    /// it where the user puts it (Manual); the mark can be gripped only in Manual.
    /// </summary>
    internal CenterMarkPosition   m_CenterMarkPosition;

    /// <summary>
    /// Hit tolerance for grabbing an edge or the mark; CalcMargin raises it to at least 1 and
    /// widens it when zoomed out.
    /// </summary>
    internal Double               m_GripMargin;

    [XmlIgnore]
    internal readonly DOWN_STATUS_PATTERNREGIST m_DownStatus;

    public CFviDrawPatternRegist() 
        : base() 
    {
      this.m_DownStatus = new DOWN_STATUS_PATTERNREGIST();
      // If setup fails, the base part is disposed before the exception is rethrown, so the
      // half-built object's base is released.
      try 
      {
        this._Constructor();
      } 
      catch (Exception)
      {
        base.Dispose(true);
        throw;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    protected CFviDrawPatternRegist(SerializationInfo info, StreamingContext context)
    {
      this.m_DownStatus = new DOWN_STATUS_PATTERNREGIST();
      try
      {
        // _Constructor runs first so the figures and defaults exist before _Deserialize;
        // focus-mark settings are then reset to the default instead of whatever the stream held.
        this._Constructor();
        this._Deserialize(info, context);

        if (this.m_RegistRect != null)
        {
          this.m_RegistRect.FocusMarkParam = CFviGdiFigure.DefaultFocusMarkParam;
        }
        if (this.m_CenterMark != null)
        {
          this.m_CenterMark.FocusMarkParam = CFviGdiFigure.DefaultFocusMarkParam;
        }
      }
      catch (Exception err)
      {
        Debug.WriteLine(err.Message);
      }
    }

    [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter = true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      base.GetObjectData(info, context);
      Object tmp;
      // Each value is stored under its property name as key; renaming a key changes the stored
      // form.
      tmp = this.RegistRect;       info.AddValue("RegistRect",         tmp);
      tmp = this.CenterMark;       info.AddValue("CenterMark",         tmp);
      tmp = this.CenterMarkPosition; info.AddValue("CenterMarkPosition", tmp);
      tmp = this.GripMargin;       info.AddValue("GripMargin",         tmp);
    }

    private void _Destructor()
    {
    }

    protected override void Dispose(Boolean disposing)
    {
      // Managed disposal runs _Destructor, and base disposal still happens in finally even if that
      // throws.
      if (disposing)
      {
        try
        {
          this._Destructor();
        }
        finally
        {
          base.Dispose(true);
        }
      }
      else
      {
        base.Dispose(false);
      }
    }

    //---------------------------------------------------------------------------
    // - Copy & Equal & HashCord
    //---------------------------------------------------------------------------

    public override Object Clone()
    {
      // Builds a fresh overlay with its own figures, then copies values into them through
      // CopyFrom.
      CFviDrawPatternRegist result = new CFviDrawPatternRegist();
      result.CopyFrom(this);
      return result;
    }

    public override Object CopyFrom(Object @object)
    {
      if (Object.ReferenceEquals(@object, this))
        return this;

      if (Object.ReferenceEquals(@object, null))
        throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::GDI::CFviDrawPatternRegist::CopyFrom");

      // Base state is copied for any overlay; the pattern values are copied only when the source
      // is this type or derived from it, and through setters that copy into this overlay's own
      // figures.
      base.CopyFrom(@object);

      if (this.GetType().IsInstanceOfType(@object)) 
      {
        CFviDrawPatternRegist temp = (CFviDrawPatternRegist)@object;
        this.RegistRect           = temp.RegistRect;
        this.CenterMark           = temp.CenterMark;
        this.CenterMarkPosition   = temp.CenterMarkPosition;
        this.GripMargin           = temp.GripMargin;
      }
      return this;
    }

    public static bool operator ==(CFviDrawPatternRegist ope1, CFviDrawPatternRegist ope2)
    {
      // Two nulls are equal, a null left side never equals a non-null right side, and otherwise
      // Equals decides.
      if (Object.ReferenceEquals(ope1, null))
        return Object.ReferenceEquals(ope2, null);
      return ope1.Equals(ope2);
    }

    public static bool operator !=(CFviDrawPatternRegist ope1, CFviDrawPatternRegist ope2)
    {
      return !(ope1 == ope2);
    }

    public override Boolean Equals(Object @object)
    {
      if (!this.GetType().IsInstanceOfType(@object)) return false;
      try
      {
        CFviDrawPatternRegist temp = (CFviDrawPatternRegist)@object;
        if (this.RegistRect != temp.RegistRect)         return false;
        if (this.CenterMark != temp.CenterMark)         return false;
        if (this.CenterMarkPosition != temp.CenterMarkPosition) return false;
        if (this.GripMargin != temp.GripMargin)         return false;
        if (!base.Equals(@object)) return false;
      }
      catch (Exception)
      {
        // Any exception while comparing counts as not equal.
        return false;
      }
      return true;
    }

    public override Int32 GetHashCode()
    {
      // A constant hash keeps objects that Equals calls equal in the same bucket, even though the
      // compared fields change during dragging.
      return 0;
    }

    //---------------------------------------------------------------------------
    // - Overlayの各メソッドの実装

    public override Int32 GetOverlayID()
    {
      return CFviDrawPatternRegist.OverlayID;
    }

    public override void AddMouseEventHandler(Control forms)
    {
      // Must be paired with DelMouseEventHandler on the same control, or the drag handlers stay
      // attached.
      forms.MouseDown  += this.OnMouseDown;
      forms.MouseMove  += this.OnMouseMove;
      forms.MouseUp    += this.OnMouseUp;
      forms.MouseLeave += this.OnMouseLeave;
    }

    public override void DelMouseEventHandler(Control forms)
    {
      forms.MouseDown  -= this.OnMouseDown;
      forms.MouseMove  -= this.OnMouseMove;
      forms.MouseUp    -= this.OnMouseUp;
      forms.MouseLeave -= this.OnMouseLeave;
    }

    public override void CanMouseGrip(Object sender, MouseEventArgs e, ref Boolean AllowGrip)
    {
      // AllowGrip false on entry means another handler already took the press, so nothing is
      // recorded.
      if (this.Active && AllowGrip)
      {
        RectPosition  position;
        CFviPoint     mark;
        CFviRectangle rect;
        Point         downLocation;
        CFviPoint     downMouse;
        Point         location = e.Location;
        CFviPoint     mouse = new CFviPoint(location);
        position = this.CheckFocusMarkPosition(mouse);
        // A press that hits no rectangle edge, no rectangle body and no manual mark returns
        // without starting a drag.
        if (position == RectPosition.None) return;

        this.m_DownStatus.bGrip         = true;
        this.m_DownStatus.iGripPosition = position;

        downLocation = e.Location;
        // The press point is kept in image coordinates; OnMouseMove measures dx and dy from it.
        downMouse = this.DPtoIP(downLocation, this.ScalingMode);
        this.m_DownStatus.mouse = downMouse;

        rect = this.m_RegistRect.ToCFviRectangle();
        // Starting rectangle and mark are stored here; OnMouseMove adds the drag offsets to these.
        this.m_DownStatus.rect = rect;

        mark = this.m_CenterMark.ToCFviPoint();
        this.m_DownStatus.mark = mark;

        // Clearing the flag tells the caller that this overlay took the press.
        AllowGrip = false;
      }
    }

    public override void CanChangeCursor(Object sender, MouseEventArgs e, ref Boolean AllowChange)
    {
      if (this.Active)
      {
        try
        {
          Cursor      cur = Cursors.Default;
          if (Object.ReferenceEquals(sender, null)) return;
          if (Object.ReferenceEquals(e, null)) return;

          Control     ctrl  = (Control)sender;
          Boolean     changed;
          Boolean     rectSelect;
          Boolean     markSelect;
          RectPosition    position;
          DOWN_STATUS_PATTERNREGIST    status;
          Point       location = e.Location;
          CFviPoint   mouse;
          status = this.m_DownStatus;
          // During a drag the cursor follows the part gripped at press time, not what is under the
          // pointer now.
          if (status.bGrip)
          {
            position = status.iGripPosition;
          }
          else
          {
            mouse = new CFviPoint(location);
            position = this.CheckFocusMarkPosition(mouse);
          }
          // Example: a hit of Left|Top gives the NW-SE diagonal cursor; Handle and ALL (the mark
          // and the rectangle body) give the move cursor; None and other combinations keep
          // Default.
          switch (position)
          {
            case RectPosition.Left:
            case RectPosition.Right:
              cur = Cursors.SizeWE;                     break;
            case RectPosition.Top:
            case RectPosition.Bottom:
              cur = Cursors.SizeNS;                     break;
            case RectPosition.Left | RectPosition.Top:
            case RectPosition.Right | RectPosition.Bottom:
              cur = Cursors.SizeNWSE;                   break;
            case RectPosition.Right | RectPosition.Top:
            case RectPosition.Left | RectPosition.Bottom:
              cur = Cursors.SizeNESW;                   break;
            case RectPosition.Handle:
              cur = Cursors.SizeAll;                    break;
            case RectPosition.ALL:
              cur = Cursors.SizeAll;                    break;
          }
          if (AllowChange) ctrl.Cursor = cur;

          status = this.m_DownStatus;
          if (!status.bGrip)
          {
            changed = false;
            // When the caller disallows a cursor change, the stored position is reset so that the
            // comparison below reports a change.
            if (!AllowChange)
            {
              status.iGripPosition = RectPosition.None;
            }
            status = this.m_DownStatus;
            if (status.iGripPosition != position)
            {
              status.iGripPosition = position;
              changed = true;
            }
            rectSelect = false;
            markSelect = false;

            // Hovering the mark highlights only the mark, any rectangle hit highlights only the
            // rectangle, and no hit clears both.
            switch (position)
            {
              case RectPosition.None:
                { rectSelect = false; markSelect = false; }
                break;
              case RectPosition.Handle:
                { rectSelect = false; markSelect = true; }
                break;
              default:
                { rectSelect = true; markSelect = false; }
                break;
            }
            if (this.m_RegistRect.Select != rectSelect)
            {
              this.m_RegistRect.Select = rectSelect;
              changed = true;
            }
            if (this.m_CenterMark.Select != markSelect)
            {
              this.m_CenterMark.Select = markSelect;
              changed = true;
            }

            // The control is repainted only when the hover position or a highlight flag actually
            // changed.
            if (changed)
              ((Control)sender).Refresh();
          }

          // A non-default cursor or an active drag stops the caller from changing the cursor
          // again.
          if (ctrl.Cursor != Cursors.Default) AllowChange = false;
          if (this.m_DownStatus.bGrip == true) AllowChange = false;

        }
        catch (Exception)
        {}
      }
    }

    public override Int32 Play(IntPtr hdc, Rectangle region)
    {
      // Drawing happens when the overlay is either enabled or active.
      if (!this.Enable && !this.Active) return 0;
      return base.Play(hdc, region);
    }

    //---------------------------------------------------------------------------
    // - 描画領域のメンバ

    public RectPosition CheckFocusMarkPosition(CFviPoint mouse)
    {
      try
      {
        RectPosition result;
        CFviPoint    imagePoint;
        Double       margin;
        // Example: GripMargin 4 at magnification 0.5 gives 8; at magnification 2.0 it stays 4.
        margin  = this.CalcMargin();

        Point location = mouse.ToPoint();
        // Hit tests run in image coordinates, the same space OnMouseMove clamps the shapes to.
        imagePoint = this.DPtoIP(location, this.ScalingMode);

        result = RectPosition.None;
        // The mark takes precedence over the rectangle, but only in Manual mode; otherwise a hit
        // on it falls through to the rectangle.
        if (this.m_CenterMark.Enable &&
            this.m_CenterMark.CheckFocusMarkPosition(imagePoint, margin) != 0 &&
            this.m_CenterMarkPosition == CenterMarkPosition.Manual)
        {
          result = RectPosition.Handle;
        }
        else if (this.m_RegistRect.Enable)
        {
          result = (RectPosition)this.m_RegistRect.CheckFocusMarkPosition(imagePoint, margin);
          // The Handle bit is cleared from the rectangle's result, so Handle always means the
          // centre mark.
          result = result & (~RectPosition.Handle);
        }
        return  result;
      }
      catch (CFviException e)
      {
        throw new CFviException(e.ErrorCode, "DRAVELIN::GDI::CFviDrawPatternRegist::CheckFocusMarkPosition");
      }
    }

    public void ResetRegistRect()
    {
      CFviRectangle visible;
      CFviPoint     visibleEnd;
      CFviRectangle rect;

      CFviPoint point;
      Size size;

      visible = this.VisibleRect;
      visibleEnd = visible.Ed;
      // Example: with a centre of (320,240) and a 640x480 visible area, the rectangle runs from
      // (240,180) to (400,300), an eighth of the view to each side.
      point = (visible.St + visibleEnd) / 2.0D;
      rect = new CFviRectangle();
      rect.Left = Math.Round(point.X - visible.Width  * 0.125);
      rect.Top  = Math.Round(point.Y - visible.Height * 0.125);
      rect.Right = Math.Round(point.X + (visible.Width  * 0.125));
      rect.Bottom = Math.Round(point.Y + (visible.Height * 0.125));

      this.RegistRect.CopyFrom(rect);
      this.CenterMark.CopyFrom(point);
      // The mark's size is a quarter of the rectangle plus one, so a Width of 160 gives 41;
      // UpdateCenterMark then moves the mark unless the mode is Manual.
      size = new Size((Int32)(rect.Width  * 0.25 + 1), (Int32)(rect.Height * 0.25 + 1));
      this.CenterMark.Size = size;

      this.UpdateCenterMark();
    }

    public void UpdateCenterMark()
    {
      CFviPoint position;
      // Manual and any other value leave the mark where it is.
      switch (this.CenterMarkPosition)
      {
        case CenterMarkPosition.TopLeft:
          position = this.RegistRect.St;
          this.CenterMark.Position = position;
          break;
        case CenterMarkPosition.Center:
          CFviPoint end;
          end = this.RegistRect.Ed;
          position = (this.RegistRect.St + end) / 2.0D;
          this.CenterMark.Position = position;
          break;
      }
    }

    [Category("Parameter"),
     CFviDescription("P:DRAVELIN.GDI.CFviDrawPatternRegist.RegistRect")]
    public CFviGdiRectangle RegistRect
    {
      get{return this.m_RegistRect;}
      // Setters copy into the existing figure instead of replacing it, so the instances in Figures
      // stay the ones that are drawn and edited.
      set{this.m_RegistRect.CopyFrom(value);}
    }

    [Category("Parameter"),
     CFviDescription("P:DRAVELIN.GDI.CFviDrawPatternRegist.CenterMark")]
    public CFviGdiPoint CenterMark
    {
      get{return this.m_CenterMark;}
      set{this.m_CenterMark.CopyFrom(value);}
    }

    [Category("Parameter"),
     CFviDescription("P:DRAVELIN.GDI.CFviDrawPatternRegist.CenterMarkPosition")]
    public CenterMarkPosition CenterMarkPosition
    {
      get{return this.m_CenterMarkPosition;}
      set{this.m_CenterMarkPosition = value;}
    }

    [CFviDescription("P:DRAVELIN.GDI.CFviDrawPatternRegist.GripMargin")]
    public Double GripMargin
    {
      get{return this.m_GripMargin;}
      set{this.m_GripMargin = value;}
    }

    protected override void CopyFigures(CFviOverlay @object)
    {
      if (this.GetType().IsInstanceOfType(@object))
      {
        //継承しない.
        CFviDrawPatternRegist temp = (CFviDrawPatternRegist)@object;
      }
    }

    protected void OnMouseDown(Object sender, MouseEventArgs e)
    {
    }

    protected void OnMouseMove(Object sender,  MouseEventArgs e)
    {
      // Moves only while a grip from CanMouseGrip is active and an image exists to bound it.
      if (Object.ReferenceEquals(this.Image, null)) return;
      if (!this.Active) return;
      if (!this.m_DownStatus.bGrip) return;

      Int32 dx;
      Int32 dy;
      RectPosition  position;
      DOWN_STATUS_PATTERNREGIST status;
      CFviPoint current;

      if (this.Scaling) 
      {
        Point location = e.Location;
        current = this.DPtoIP(location, this.ScalingMode);
      }
      else
      {
        Point location = e.Location;
        current  = new CFviPoint(location);
      }

      Point minPoint;
      Point maxPoint;
      Size  imageSize;
      minPoint = new Point(0, 0);
      imageSize = this.Image.Size;
      // Shapes are clamped to pixel indices 0..Width-1 and 0..Height-1 of the image.
      maxPoint = new Point(imageSize.Width - 1, imageSize.Height - 1);

      // Offsets are measured from the press point and applied to the shapes saved at press time,
      // so each move recomputes from the start instead of accumulating.
      dx  = (Int32)current.X - (Int32)this.m_DownStatus.mouse.X;
      dy  = (Int32)current.Y - (Int32)this.m_DownStatus.mouse.Y;

      status = this.m_DownStatus;
      position = status.iGripPosition;

      if (position == RectPosition.Handle)
      {
        CFviPoint mark = status.mark;
        mark.X += dx;
        mark.Y += dy;

        // Example: on a 640x480 image, dragging the mark to (700,-5) puts it at (639,0).
        if (mark.X < minPoint.X) mark.X = minPoint.X;
        if (mark.Y < minPoint.Y) mark.Y = minPoint.Y;
        if (mark.X > maxPoint.X) mark.X = maxPoint.X;
        if (mark.Y > maxPoint.Y) mark.Y = maxPoint.Y;
       
        this.m_CenterMark.Position = mark;
      }
      // 矩形移動
      else if (position == RectPosition.ALL)
      {
        CFviPoint st, ed;

        st = status.rect.St;
        ed = this.m_DownStatus.rect.Ed;
        st.X += dx;
        st.Y += dy;
        ed.X += dx;
        ed.Y += dy;

        // Moving the whole rectangle keeps its size. For example, (10,10)-(100,100) dragged by dx
        // -20 gives st.X -10, which shifts both ends right by 10 to st.X 0 and ed.X 90.
        if (st.X < minPoint.X)
        {
          ed.X -= (st.X - minPoint.X);
          st.X = minPoint.X;
        }
        if (st.Y < minPoint.Y)
        {
          ed.Y -= (st.Y - minPoint.Y);
          st.Y = minPoint.Y;
        }
        if (ed.X > maxPoint.X)
        {
          st.X -= (ed.X - maxPoint.X);
          ed.X = maxPoint.X;
        }
        if (ed.Y > maxPoint.Y)
        {
          st.Y -= (ed.Y - maxPoint.Y);
          ed.Y = maxPoint.Y;
        }

        // If the rectangle is larger than the image, shifting it back from the right or bottom can
        // push the start below zero, so the start is clamped again at the cost of size.
        if (st.X < minPoint.X) st.X = minPoint.X;
        if (st.Y < minPoint.Y) st.Y = minPoint.Y;

        this.m_RegistRect.St = st;
        this.m_RegistRect.Ed = ed;
      }
      else
      {
        // 矩形変更
        if (position == RectPosition.None) return;

        CFviPoint st, ed;
        st = status.rect.St;
        ed = this.m_DownStatus.rect.Ed;
        // An edge grip moves only that edge, with Left taking precedence over Right and Top over
        // Bottom; each edge stays at least one pixel from the opposite edge.
        if ((position & RectPosition.Left) != 0)
        {
          st.X += dx;
          if (st.X < minPoint.X) st.X = minPoint.X;
          if (st.X > ed.X - 1) st.X = ed.X - 1;
        }
        else if ((position & RectPosition.Right) != 0)
        {
          ed.X += dx;

          if (ed.X > maxPoint.X) ed.X = maxPoint.X;
          if (ed.X < st.X + 1) ed.X = st.X + 1;
        }

        if ((position & RectPosition.Top) != 0)
        {
          st.Y += dy;

          if (st.Y < minPoint.Y) st.Y = minPoint.Y;
          if (st.Y > ed.Y - 1) st.Y = ed.Y - 1;
        }
        else if ((position & RectPosition.Bottom) != 0)
        {
          ed.Y += dy;

          if (ed.Y > maxPoint.Y) ed.Y = maxPoint.Y;
          if (ed.Y < st.Y + 1) ed.Y = st.Y + 1;
        }

        this.m_RegistRect.St = st;
        this.m_RegistRect.Ed = ed;
      }
      // After any change the mark is pinned to the rectangle again, unless the mode is Manual.
      this.UpdateCenterMark();

      // Repaints only when the sender is a control.
      if (typeof(Control).IsInstanceOfType(sender))
        ((Control)sender).Refresh();
    }

    protected void OnMouseUp(Object sender, MouseEventArgs e)
    {
      // Ending the grip stops OnMouseMove; highlights remain until the next hover update.
      this.m_DownStatus.bGrip = false;
    }

    protected void OnMouseLeave(Object sender, EventArgs e)
    {
      // Leaving the control ends any drag and clears both highlights.
      this.m_DownStatus.bGrip = false;
      this.m_RegistRect.Select = false;
      this.m_CenterMark.Select = false;
    }

    //---------------------------------------------------------------------------
    // - 内部メソッド

    internal void _Constructor()
    {
      // A new overlay starts inactive and disabled, scaled about the centre, with a grip margin of
      // 4.
      this.Active          = false;
      this.Enable            = false;
      this.Scaling            = true;
      this.ScalingMode = ScalingMode.Center;

      this.m_GripMargin = 4.0;

      this.m_RegistRect = new CFviGdiRectangle();
      this.m_RegistRect.Pen.Color = Color.FromArgb(0, 255, 0);
      this.m_RegistRect.FillEnable = true;
      this.m_RegistRect.FillAlpha = 63;
      this.m_RegistRect.FillColor = this.m_RegistRect.Pen.Color;
      this.m_RegistRect.St = new CFviPoint(10.0, 10.0);
      this.m_RegistRect.Ed = new CFviPoint(100.0, 100.0);
      this.m_RegistRect.AxisVisible = false;

      this.m_CenterMark = new CFviGdiPoint();
      this.m_CenterMark.Pen.Color = Color.FromArgb(255, 0, 0);
      this.m_CenterMark.Style = FigureStyle.Cross;
      this.m_CenterMark.Position = new CFviPoint(10.0, 10.0);
      this.m_CenterMark.Size = new Size(10,10);
      // In Manual mode the mark can be dragged independently of the rectangle.
      this.m_CenterMarkPosition = CenterMarkPosition.Manual;

      // Both figures join the overlay's Figures list, the rectangle before the mark.
      this._ArrangeFigures();
    }

    internal void _ArrangeFigures()
    {
      this.Figures.Add(this.m_RegistRect);
      this.Figures.Add(this.m_CenterMark);
    }

    internal double CalcMargin()
    {
      Double   margin;
      // Margins below 1 are raised to 1; for example, 0.3 becomes 1.
      if (this.GripMargin < 1.0)
        margin = 1.0;
      else
        margin = this.GripMargin;

      double	result = margin;

      if (this.Scaling) 
      {
        Double bairitu;
        bairitu=this.Magnification;
        // When zoomed out (0 < magnification < 1) the margin is divided by the magnification, so
        // the grip area keeps its on-screen size; for example, 4 / 0.25 = 16. At 1 or more the
        // margin is left unchanged.
        if (0.0<bairitu&&bairitu<1.0) {
          result = margin / bairitu;
        }
      }
      return result;
    }
  }
}
