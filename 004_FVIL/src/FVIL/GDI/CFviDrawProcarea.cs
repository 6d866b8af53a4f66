/*
 * Draws a translucent fill, an outline and a coordinate label over the image's display window, and
 * lets the user drag the outline's edges, corners or whole body to change that window. Each Play
 * call rebuilds the figures from Image.Window, and each drag writes the new rectangle back to
 * Image.Window, so the window is the single shared source of the geometry. CanMouseGrip starts a
 * drag by recording a snapshot in the mouse state, and OnMouseMove applies offsets to that
 * snapshot. OnMouseUp or OnMouseLeave ends the drag, and each step reports to Notify along with
 * the last recorded keyboard state. The control's input events reach these handlers only after
 * AddMouseEventHandler has been called.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Forms;
using System.Xml.Serialization;
using FVIL.Data;
#pragma warning disable CS0168
#pragma warning disable CS0169
#pragma warning disable CS0649
#pragma warning disable CS8632
#pragma warning disable CS1584
#pragma warning disable CS1658

#pragma warning disable CA1816
#pragma warning disable IDE0060
#pragma warning disable CS9113

namespace FVIL.GDI
{
/// <summary>
/// Overlay with identifier 3, serialized through GetObjectData and the protected deserializing
/// constructor.
/// </summary>
[Serializable()]
public sealed class CFviDrawProcarea : CFviOverlay
{
	// 識別番号
	public const int OverlayID = 3;
	/// <summary>
	/// The callback and the input snapshots are not serialized, so a restored object starts with no
	/// Notify handler.
	/// </summary>
	[NonSerialized()]
	private FigureEventHandler m_Notify;
	[NonSerialized()]
	private KeyboardInfo m_KeyboardInfo;
	[NonSerialized()]
	private MouseInfo m_MouseInfo;
	/// <summary>
	/// 候補に該当するマウス座標との距離
	/// </summary>
	double m_GripMargin;

	// 作業エリアプロシージャー
	[XmlIgnore()]
	internal CFviGdiRectangle m_procarea;

	// 枠
	[XmlIgnore()]
	internal CFviGdiImage m_pFill;
	[XmlIgnore()]
	internal CFviGdiRectangle m_pFrame;
	[XmlIgnore()]
	internal CFviGdiString m_pText;


	// デフォルトコンストラクタ
	public CFviDrawProcarea()
	{
		try
		{
			// If building the figures fails, base resources are released before the exception is
			// rethrown, so no half-built overlay escapes.
			_Constructor();
		}
		catch
		{
			base.Dispose(true);
			throw;
		}
	}


	// 逆シリアル化を行うコンストラクタ
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	protected CFviDrawProcarea(SerializationInfo info, StreamingContext context)
	{
		try {
			_Constructor();
			// Any exception while restoring is only written to the debug output, so a partly
			// restored object can still be returned to the caller.
			_Deserialize(info, context);

			// フォーカスマークの初期化
			if(m_pFrame != null)
				m_pFrame.FocusMarkParam = CFviGdiFigure.DefaultFocusMarkParam;
		}
		catch (Exception ex) {
			Debug.WriteLine(ex.Message);
		}
	}


	[System.Security.Permissions.SecurityPermission(
		System.Security.Permissions.SecurityAction.Demand,
		SerializationFormatter=true
	)]
	public sealed override void GetObjectData(
		SerializationInfo info, StreamingContext context)
	{
		// Only the three drawn figures and GripMargin are stored; the work area is restored on the
		// next Play from Image.Window.
		base.GetObjectData(info, context);
		info.AddValue("m_pFill", m_pFill);
		info.AddValue("m_pFrame", m_pFrame);
		info.AddValue("m_pText", m_pText);
		object gripMargin = this.GripMargin;
		info.AddValue("GripMargin", gripMargin);
	}


	/// <summary>
	/// 消滅時の後処理
	/// </summary>
	private void Cleanup()
	{
	}


	/// <summary>
	/// 自体のクローンを作成する
	/// </summary>
	public sealed override object Clone()
	{
		// クローンを作成する
		var pobject = new CFviDrawProcarea();

		// 複写を行う
		pobject.CopyFrom(this);
		return pobject;
	}


	/// <summary>
	/// 他のオブジェクトを複写する
	/// </summary>
	public sealed override object CopyFrom(object @object)
	{
		// 複写が不要か調べる
		if(object.ReferenceEquals(@object, this))
			return this;

		// 複写対象が正当でなければエラー
		if(object.ReferenceEquals(@object, default))
			throw new CFviException(FVIL.ErrorCode.INVALID_PARAMETER, "DRAVELIN::GDI::CFviDrawProcarea::CopyFrom");


		// 基底クラスを複写する
		base.CopyFrom(@object);

		return this;
	}


	/// <summary>
	/// ２つのオブジェクトが等しいか判定する(==)
	/// </summary>
	public static bool operator == (
		CFviDrawProcarea ope1, CFviDrawProcarea ope2)
	{
		// null チェック
		if(ReferenceEquals(ope1, default)) {
			// Two null operands are equal; a null paired with a non-null operand is not equal.
			return ReferenceEquals(ope2, default);
		}
		// 同じ型か調べながら比較
		return ope1.Equals(ope2);
	}


	/// <summary>
	/// ２つのオブジェクトが等しくないか判定する(!=)
	/// </summary>
	public static bool operator != (
		CFviDrawProcarea ope1, CFviDrawProcarea ope2)
	{
		return !(ope1 == ope2) ? true : false;
	}


	/// <summary>
	/// ２つのオブジェクトが等しいか判定する
	/// </summary>
	public sealed override bool Equals(object @object)
	{
		// 型チェック (Null はfalseになる)
		if(!GetType().IsInstanceOfType(@object))	{
			// Rejects null and objects of any other type; each figure is then compared with its
			// own != operator, and any exception counts as not equal.
			return false;
		}
		try {
			var poverlay = (CFviDrawProcarea)@object;

			// 枠
			if((m_pFill != poverlay.m_pFill))
				return false;
			if((m_pFrame != poverlay.m_pFrame))
				return false;
			if((m_pText != poverlay.m_pText))
				return false;

			if((this.GripMargin != poverlay.GripMargin))
				return false;

			return base.Equals(@object);
		}
		catch (Exception) {
			return false;
		}
	}


	/// <summary>
	/// ハッシュコードを返す
	/// </summary>
	public sealed override int GetHashCode()
	{
		// Returns the same value for every instance, which stays consistent with the value-based
		// Equals but places all instances in one hash bucket.
		return 0;
	}


	/// <summary>
	/// オーバレイ ID を返す
	/// </summary>
	public sealed override int GetOverlayID()
	{
		return OverlayID;
	}

	/// <summary>
	/// Each call attaches another copy of every handler, so it should be paired with exactly one
	/// DelMouseEventHandler call on the same control.
	/// </summary>
	public sealed override void AddMouseEventHandler(Control forms)
	{
		forms.KeyDown += OnKeyDown;
		forms.KeyUp += OnKeyUp;
		forms.PreviewKeyDown += OnPreviewKeyDown;
		forms.MouseDown += OnMouseDown;
		forms.MouseMove += OnMouseMove;
		forms.MouseUp += OnMouseUp;
		forms.MouseLeave += OnMouseLeave;
	}


	public sealed override void DelMouseEventHandler(Control forms)
	{
		forms.KeyDown -= OnKeyDown;
		forms.KeyUp -= OnKeyUp;
		forms.PreviewKeyDown -= OnPreviewKeyDown;
		forms.MouseDown -= OnMouseDown;
		forms.MouseMove -= OnMouseMove;
		forms.MouseUp -= OnMouseUp;
		forms.MouseLeave -= OnMouseLeave;
	}


	public sealed override void CanMouseGrip(
		object sender, MouseEventArgs e, ref bool AllowGrip)
	{
		// ドロップモード
		if(!Active || object.ReferenceEquals(m_procarea, default))
			return;
		// A false AllowGrip means another figure has already claimed this press, so nothing is
		// recorded here.
		if(!AllowGrip)
			return;

		var point = e.Location;
		var ipoint = DPtoIP(point, this.ScalingMode);

		// 透かし面？
		var position = CheckFocusMarkPosition(ipoint);
		// Grabbing only starts when the point falls within the margin of the frame's focus marks.
		if(position == RectPosition.None)
			return;

		// 選択情報
		m_MouseInfo.IsGrippedBody = true;
		m_MouseInfo.IsGrippedAxis = true;
		// Origin is stored in image coordinates and ClipRect is a snapshot of the area, so
		// OnMouseMove measures each offset from the press point and applies it to this snapshot
		// instead of adding it to the last moved position.
		m_MouseInfo.GripPosition = (int)position;      // 枠
		m_MouseInfo.Current = e.Location;
		m_MouseInfo.Origin = ipoint;
		object pfigure = m_procarea;
		m_MouseInfo.Figure = (CFviGdiRectangle)pfigure;
		CFviPoint ppoint = ((CFviGdiRectangle)pfigure).Position;
		m_MouseInfo.Position = ppoint;
		m_MouseInfo.Axis = m_procarea.Axis;
		m_MouseInfo.Angle = m_procarea.Angle;
		m_MouseInfo.ClipRect = m_procarea.GetClipRect();

		// 選択不可
		AllowGrip = false;
		if(Notify != default) {
			var keyboardInfo = this.KeyboardInfo;
			var mouseInfo = this.MouseInfo;
			Notify(this,
				   new FigureEventArgs(FigureEventType.GripFigure, ipoint, mouseInfo, keyboardInfo));
		}
	}


	public sealed override void CanChangeCursor(
		object sender, MouseEventArgs e, ref bool AllowChange)
	{
		//    影響を受けない仕様
		if(!Active)
			return;

		try {
			System.Windows.Forms.Cursor savedCursor = Cursors.Default;

			//    サンチェック
			if(object.ReferenceEquals(sender, default))
				return;
			if(object.ReferenceEquals(e, default))
				return;

			// オブジェクトの型は指定の型か調べる
			var pcontrol = (Control)sender;

			// 移動中？
			var point = e.Location;
			var ipoint = DPtoIP(point, this.ScalingMode);
			RectPosition position;
			// While dragging, the cursor keeps the shape chosen at grip time even if the pointer
			// runs ahead of the frame.
			if(m_MouseInfo.IsGrippedBody) {
				// ドラッグ移動中
				position = (RectPosition)m_MouseInfo.GripPosition;
			}
			else {
				// 域内チェック
				position = CheckFocusMarkPosition(ipoint);
			}

			//    適切なカーソルを設定する
			switch(position) {
				case RectPosition.Left:
				case RectPosition.Right:
					savedCursor = Cursors.SizeWE;
					break;
				case RectPosition.Top:
				case RectPosition.Bottom:
					savedCursor = Cursors.SizeNS;
					break;
				case RectPosition.LeftTop:
				case RectPosition.RightBottom:
					savedCursor = Cursors.SizeNWSE;
					break;
				case RectPosition.RightTop:
				case RectPosition.LeftBottom:
					savedCursor = Cursors.SizeNESW;
					break;
				case RectPosition.ALL:
				case RectPosition.Center:
					savedCursor = Cursors.SizeAll;
					break;
			}
			// A cursor is still chosen when AllowChange is false, but it is only applied to the
			// control when the right to change it is still held.
			if(AllowChange)
				pcontrol.Cursor = savedCursor;

			if(!m_MouseInfo.IsGrippedBody) {
				// マウスカーソルが枠付近？
				bool isRefresh = false;
				if(!AllowChange)
					m_MouseInfo.GripPosition = 0;
				if(m_MouseInfo.GripPosition != (int)position) {
					m_MouseInfo.GripPosition = (int)position;  // 枠外
					isRefresh = true;
				}

				// 表示の更新
				bool select = position == RectPosition.None ? false : true;
				// Highlights the frame while the pointer is near it, and calls Refresh only when
				// the highlight or the hover position actually changed.
				if(m_pFrame.Select != select) {
					m_pFrame.Select = select;  // 枠表示
					isRefresh = true;
				}

				if(isRefresh)
					((Control)sender).Refresh();
			}

			// カーソルがデフォルトじゃない？
			if(pcontrol.Cursor != Cursors.Default)
				AllowChange = false;    // 権利を破棄

			// ドラッグ移動中？
			if(m_MouseInfo.IsGrippedBody)
				AllowChange = false;    // 権利を破棄
		}
		catch (Exception) {
		}
	}


	public sealed override int Play(
		IntPtr hdc, Rectangle region)
	{
		// 有効が否か調べる
		if(!Enable && !Active)
			return 0;

		// イメージ枠座標を作る
		_DrawArea();

		return base.Play(hdc, region);
	}

	// フォーカスマークの位置を調べる
	public RectPosition CheckFocusMarkPosition(
		CFviPoint mouse)
	{
		try {
			// 有効域の大きさ
			double margin = CalcMargin();

			// フォーカスマークをチェックする
			var position = (RectPosition)m_pFrame.CheckFocusMarkPosition(mouse, margin);

			// 有効域内に中間枠が含まれないように調整！
			position &= ~RectPosition.Center;

			// The Center bits are cleared, so the middle of the area is never reported as a grip
			// position.
			return position;
		}
		catch (CFviException ex) {
			// Rewraps only CFviException with this method's name; other exception types pass
			// through unchanged.
			throw new CFviException(ex.ErrorCode,
				"DRAVELIN::GDI::CFviDrawProcarea::CheckFocusMarkPosition");
		}
	}

	[Browsable(false)]
	[CFviDescription("P:DRAVELIN.GDI.CFviDrawProcarea.Notify")]
	[XmlIgnore()]
	public FigureEventHandler Notify { get => m_Notify; set => m_Notify = value; }

	// キーボード情報
	[XmlIgnore()]
	[CFviDescription("P:DRAVELIN.GDI.CFviDrawProcarea.KeyboardInfo")]
	[Browsable(false)]
	public KeyboardInfo KeyboardInfo { get => m_KeyboardInfo; set => m_KeyboardInfo = value; }

	// マウス情報
	[Browsable(false)]
	[XmlIgnore()]
	[CFviDescription("P:DRAVELIN.GDI.CFviDrawProcarea.MouseInfo")]
	public MouseInfo MouseInfo { get => m_MouseInfo; set => m_MouseInfo = value; }

	// 候補に該当するマウス座標との距離
	[CFviDescription("P:DRAVELIN.GDI.CFviDrawProcarea.GripMargin")]
	public double GripMargin { get => m_GripMargin; set => m_GripMargin = value; }


	private double CalcMargin()
	{
		// The margin is kept at 1 or more. When scaling is on and magnification is between 0 and
		// 1, the margin is divided by the magnification; for example, GripMargin 4 at 0.5 becomes
		// 8 image pixels, which is still 4 screen pixels.
		double CalcMargin = default, magnific = default;
		// 有効域の大きさを調整
		if(GripMargin < 1)
			CalcMargin = 1;
		else
			CalcMargin = GripMargin;

		if(this.Scaling) {
			// 倍率１００％未満では倍率に応じて有効域の大きさを求める
			magnific = Magnification;
			if(0 < magnific && magnific < 1)
				CalcMargin = CalcMargin / magnific;
		}

		return CalcMargin;
	}

	/// <summary>
	/// 図形オブジェクトの複写処理
	/// </summary>
	/// <remarks>
	/// 図形固有のデータを複写する処理を記述する。
	/// </remarks>
	protected sealed override void CopyFigures(CFviOverlay @object)
	{
		if(!GetType().IsInstanceOfType(@object))
			return;
		// The work area is not copied, because the next _DrawArea derives it from Image.Window.
		var poverlay = (CFviDrawProcarea)@object;

		// 枠
		m_pFill.CopyFrom(poverlay.m_pFill);
		m_pFrame.CopyFrom(poverlay.m_pFrame);
		m_pText.CopyFrom(poverlay.m_pText);

		// プロパティの複写
		GripMargin = poverlay.GripMargin;
	}

	protected void OnKeyDown(object sender, KeyEventArgs e)
	{
		// Altキーが押されているかどうか
		m_KeyboardInfo.IsDown = true;
		// Modifier and key values are kept so that each Notify event can report the keyboard state
		// at the moment of the mouse action.
		m_KeyboardInfo.Alt = e.Alt;
		// Ctrlキーが押されているかどうか
		m_KeyboardInfo.Control = e.Control;
		// Shiftキーが押されているかどうか
		m_KeyboardInfo.Shift = e.Shift;
		// KeyDownイベント時に押されたキー
		m_KeyboardInfo.KeyCode = e.KeyCode;
		// 修飾キーを含むキーデータ
		m_KeyboardInfo.KeyData = e.KeyData;
		// KeyCodeを整数で表現したもの（Keysの値が返ります）
		m_KeyboardInfo.KeyValue = e.KeyValue;
	}


	protected void OnKeyUp(object sender, KeyEventArgs e)
	{
		// Altキーが押されているかどうか
		m_KeyboardInfo.IsDown = false;
		m_KeyboardInfo.Alt = e.Alt;
		// Ctrlキーが押されているかどうか
		m_KeyboardInfo.Control = e.Control;
		// Shiftキーが押されているかどうか
		m_KeyboardInfo.Shift = e.Shift;
		// KeyUpイベント時のキー
		m_KeyboardInfo.KeyCode = e.KeyCode;
		// 修飾キーを含むキーデータ
		m_KeyboardInfo.KeyData = e.KeyData;
		// KeyCodeを整数で表現したもの（Keysの値が返ります）
		m_KeyboardInfo.KeyValue = e.KeyValue;
	}

	// キーストロークを特別に処理するコードを追加
	protected void OnPreviewKeyDown(
		object sender, PreviewKeyDownEventArgs e)
	{
	}


	/// <summary>
	/// マウスのボタンが押されたときの処理
	/// </summary>
	protected void OnMouseDown(object sender, MouseEventArgs e)
	{
	}

	/// <summary>
	/// マウスのボタンが離されたときの処理
	/// </summary>
	protected void OnMouseUp(object sender, MouseEventArgs e)
	{
		// The grip flag is cleared before Notify runs, so the MouseInfo passed with LeaveFigure
		// already shows the drag as released.
		var isGrippedBody = m_MouseInfo.IsGrippedBody;

		// 選択を解除
		m_MouseInfo.IsGrippedBody = false;

		// 透かし枠から下ろされた？
		if(isGrippedBody) {
			MouseInfo mouseInfo;
			KeyboardInfo keyboardInfo;
			CFviPoint ipoint;
			var point = e.Location;
			ipoint = DPtoIP(point, this.ScalingMode);
			if(Notify != default) {
				keyboardInfo = this.KeyboardInfo;
				mouseInfo = this.MouseInfo;
				Notify(this,
					   new FigureEventArgs(FigureEventType.LeaveFigure, ipoint, mouseInfo, keyboardInfo));
			}
		}
	}


	protected void OnMouseLeave(object sender, EventArgs e)
	{
		MouseInfo mouseInfo;
		KeyboardInfo keyboardInfo;
		CFviPoint ipoint;
		// MouseEventArgs gives no pointer location on leave, so the last recorded Current position
		// is converted and used instead.
		var isGrippedBody = m_MouseInfo.IsGrippedBody;

		// 選択を解除
		m_MouseInfo.IsGrippedBody = false;

		// 透かし表示停止
		m_pFrame.Select = false;

		// ドラッグ移動中？
		if(isGrippedBody) {
			mouseInfo = this.MouseInfo;
			ipoint = DPtoIP(mouseInfo.Current, this.ScalingMode);
			if(Notify != default) {
				keyboardInfo = this.KeyboardInfo;
				mouseInfo = this.MouseInfo;
				Notify(
					this,
					new FigureEventArgs(FigureEventType.LeaveFigure, ipoint, mouseInfo, keyboardInfo));
			}
		}
	}


	/// <summary>
	/// マウスが移動したときの処理
	/// </summary>
	protected void OnMouseMove(object sender, MouseEventArgs e)
	{
		// イメージが有り？
		if(object.ReferenceEquals(Image, default))
			return;

		// 機能を有効にする？
		if(!Active)
			return;

		var point = e.Location;
		CFviPoint ipoint;

		// Current is updated even when nothing is gripped, which keeps the position that
		// OnMouseLeave reports up to date.
		m_MouseInfo.Current = e.Location;

		// 移動中？
		if(m_MouseInfo.IsGrippedBody) {
			// マウスの移動量
			ipoint = DPtoIP(point, this.ScalingMode);
			// The offset is taken in whole image pixels from the press point.
			var shiftx = (int)ipoint.X - (int)m_MouseInfo.Origin.X;
			var shifty = (int)ipoint.Y - (int)m_MouseInfo.Origin.Y;

			// 開始枠
			var position = (RectPosition)m_MouseInfo.GripPosition;
			var st = m_MouseInfo.ClipRect.St;
			var ed = m_MouseInfo.ClipRect.Ed;
			// When the whole area moves, it keeps its size and is pushed back inside the image.
			// For example, an area from X 10 to 110 shifted by -30 becomes -20 to 80, and then 0
			// to 100. The last two clamps only take effect when the area is wider or taller than
			// the image.
			if(position == RectPosition.ALL) {
				// 全体移動
				double dx, dy;
				dx = shiftx;
				st.X += dx;
				dy = shifty;
				st.Y += dy;
				ed.X += dx;
				ed.Y += dy;
				if(st.X < 0) {
					ed.X -= st.X;
					st.X = 0;
				}
				if(st.Y < 0) {
					ed.Y -= st.Y;
					st.Y = 0;
				}
				if(ed.X > Image.Size.Width) {
					st.X -= ed.X - Image.Size.Width;
					ed.X = Image.Size.Width;
				}
				if(ed.Y > Image.Size.Height) {
					st.Y -= ed.Y - Image.Size.Height;
					ed.Y = Image.Size.Height;
				}
				if(st.X < 0) {
					st.X = 0;
				}
				if(st.Y < 0) {
					st.Y = 0;
				}
			}
			else {
				// 局所移動
				if((position & RectPosition.Left) != 0) {
					// 左移動
					st.X += shiftx;
					// A horizontal and a vertical bit are tested separately, so a corner can move
					// one X edge and one Y edge at once. Left takes priority over Right, and the
					// edge is held between 0 and one pixel short of the opposite edge, which keeps
					// a width of at least 1.
					if(st.X < 0) {
						st.X = 0;
					}
					if(st.X > ed.X - 1) {
						st.X = ed.X - 1;
					}
				}
				else if((position & RectPosition.Right) != 0) {
					// 右移動
					ed.X += shiftx;
					// For example, Ed.X 200 shifted by 500 on an image 640 wide stops at 640.
					if(ed.X > Image.Size.Width) {
						ed.X = Image.Size.Width;
					}
					if(ed.X < st.X + 1) {
						ed.X = st.X + 1;
					}
				}
				if((position & RectPosition.Top) != 0) {
					st.Y += shifty;
					if(st.Y < 0) {
						st.Y = 0;
					}
					if(st.Y > ed.Y - 1) {
						st.Y = ed.Y - 1;
					}
				}
				else if((position & RectPosition.Bottom) != 0) {
					// 下移動
					ed.Y += shifty;
					if(ed.Y > Image.Size.Height) {
						ed.Y = Image.Size.Height;
					}
					if(ed.Y < st.Y + 1) {
						ed.Y = st.Y + 1;
					}
				}
				// A position of 0 leaves the area and the image window unchanged and sends no
				// event.
				if(position == 0)
					return;
			}
			// 作業枠の座標値を変更
			m_procarea.St = st;
			m_procarea.Ed = ed;

			// イメージの表示窓を
			var rect = m_procarea.ToRectangle();
			// Writing the image window is what makes the change visible, because _DrawArea reads
			// the geometry back from Image.Window on the next paint.
			Image.Window = rect;

			// イベントを発生させる
			if(position == RectPosition.ALL) {
				// A whole-area translation reports MoveFigure, and an edge or corner drag reports
				// ModifyFigure.
				if(Notify != default) {
					var keyboardInfo = this.KeyboardInfo;
					var mouseInfo = this.MouseInfo;
					Notify(this,
						   new FigureEventArgs(FigureEventType.MoveFigure, ipoint, mouseInfo, keyboardInfo));
				}
			}
			else if(Notify != default) {
				var keyboardInfo = this.KeyboardInfo;
				var mouseInfo = this.MouseInfo;
				Notify(this,
					   new FigureEventArgs(FigureEventType.ModifyFigure, ipoint, mouseInfo, keyboardInfo));
			}

			// 画面更新を行う
			((Control)sender).Refresh();
		}
	}

	internal void _Constructor()
	{
		// メンバ変数の初期化
		Active = false;
		// Both Active and Enable start as false, so nothing is drawn or handled until the caller
		// turns one of them on.
		Enable = false;
		Scaling = true;
		this.ScalingMode = ScalingMode.TopLeft;
		m_GripMargin = 4;

		// 枠


		// 半透明
		var color = System.Drawing.Color.FromArgb(255, 0x7F, 0x7F, 0xFF);
		CFviPixel pixel = new CFviPixel(color, ImageType.RGB32, 8);
		var image = new CFviGdiImage();
		m_pFill = image;
		// The fill is a single 32-bit pixel that _DrawArea later stretches over the whole area,
		// with Alpha set to make the stretch translucent.
		image.SetSize(1, 1, 32);
		m_pFill.SetPixel(0, 0, pixel);
		m_pFill.AlphaFormat = 1;
		m_pFill.Alpha = 0x3F;

		// 枠線
		m_pFrame = new CFviGdiRectangle();
		var color1 = System.Drawing.Color.FromArgb(0x7F, 0x7F, 0xFF);
		m_pFrame.Pen.Color = color1;

		// テキスト
		m_pText = new CFviGdiString();
		var color2 = System.Drawing.Color.Red;
		m_pText.Color = color2;
		m_pText.Font.FaceName = "Terminal";
		System.Drawing.Size size = new System.Drawing.Size(8, 14);
		m_pText.Font.Size = size;
		m_pText.Align = TextAlign.Center;
		// The label is not scaled, so its text keeps the same screen size at any magnification.
		m_pText.Scaling = false;

		// 枠座標
		_ArrangeFigures();

		// 作業エリア
		m_procarea = new CFviGdiRectangle();

		// The work area is created after the figures are arranged, so it stays out of Figures and
		// is never drawn.
		m_Notify = default;
	}

	internal void _ArrangeFigures()
	{
		// Only _Constructor calls this; calling it again would add the same figures to Figures a
		// second time.
		Figures.Add(m_pFill);
		Figures.Add(m_pFrame);
		Figures.Add(m_pText);
	}

	/// <summary>
	/// 描画枠の作成
	/// </summary>
	internal void _DrawArea()
	{
		// イメージが有り？
		if(Image == null)
			return;

		// 倍率に影響を受けない
		Scaling = true;

		// 描画の基準点を左上に設定する
		this.ScalingMode = ScalingMode.TopLeft;

		//    表示窓の座標をコピーする
		var rect = Image.Window;
		m_procarea.CopyFrom(rect);

		// 透かし矩形
		// 横
		if(m_pFill != default) {
			int width = (int)(m_procarea.Ed.X - m_procarea.St.X);
			// Negative extents are clamped to 0, so an inverted window produces an empty fill
			// instead of a negative stretch.
			if(width < 0)
				width = 0;
			// 縦
			int height = (int)(m_procarea.Ed.Y - m_procarea.St.Y);
			if(height < 0)
				height = 0;
			m_pFill.StretchHorzSize = width;
			m_pFill.StretchVertSize = height;
			m_pFill.Position = m_procarea.St;
		}
		// 枠作成
		if(m_pFrame != default) {
			m_pFrame.St = m_procarea.St;
			m_pFrame.Ed = m_procarea.Ed;
		}

		// 座標値表示
		if(m_pText != default) {
			var rect1 = VisibleRect;
			// The label is centred on the visible rectangle, not on the area, and reads for
			// example "x,y-w,h=10,20-100,50".
			var mid = (rect1.St + rect1.Ed) / 2;

			// 座標値作成
			string pos = string.Format("{0},{1}", m_procarea.X, m_procarea.Y);
			string size = string.Format("{0},{1}", m_procarea.Width, m_procarea.Height);
			m_pText.Position = mid;
			m_pText.Text = string.Format("x,y-w,h={0}-{1}", pos, size);
			bool ret = Active ? true : false;
			// The label is shown only while the overlay is Active.
			m_pText.Enable = ret;
			// 倍率に影響を受けない
			m_pText.Scaling = false;
		}
	}

	protected sealed override void Dispose(bool disposing)
	{
		if(disposing) {
			try {
				Cleanup();
			}
			finally {
				// The base object is released even if Cleanup throws.
				base.Dispose(true);
			}
		}
		else {
			base.Dispose(false);
		}
	}
}
}
