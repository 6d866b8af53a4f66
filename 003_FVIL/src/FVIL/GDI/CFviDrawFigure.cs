/*
 * Provides an overlay that lets the user pick, drag, resize, rotate and nudge the figures in its
 * Figures list with the mouse and arrow keys, raising Notify for each change. CanMouseGrip
 * hit-tests the pointer against each figure's focus marks and, in Transform mode, its axis point.
 * It then records the grabbed figure and a snapshot of its position, axis, angle and clip
 * rectangle in the shared mouse state; CanChangeCursor uses the same hit test to pick a cursor.
 * OnMouseMove, OnMouseUp, OnMouseLeave and the arrow-key handler pass converted positions to
 * HandlingFigure, which chooses rotate, axis move, move or modify from HandlingMode, the enable
 * flags and the held modifiers. Dragging does nothing until CanMouseGrip has set a grip flag. Only
 * the mode, the three enable flags and the grip margin are serialized, copied and compared; the
 * keyboard and mouse state are not.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using FVIL;
using FVIL.Data;

namespace FVIL.GDI
{
    /// <summary>
    /// 図形描画オーバーレイフィル
    /// </summary>
    [Serializable()]
    public class CFviDrawFigure : CFviOverlay
    {
        /// <summary>
        /// Base handling mode; Transform turns on the axis grip and Rotate routes drags to
        /// RotateFigure. It starts at the enum's default value, since no constructor sets it.
        /// </summary>
        private FigureHandlingMode m_HandlingMode;
        #region 内部処理

        /// <summary>
        /// 初期化
        /// </summary>
        private void _Constructor()
        {
            // Puts the keyboard and mouse state into the no-key, no-grip state that the handlers
            // test before acting. Every public constructor calls this, but the deserialization
            // constructor does not.
            m_KeyboardInfo.IsDown = false;
            m_KeyboardInfo.Alt = false;
            m_KeyboardInfo.Control = false;
            m_KeyboardInfo.Shift = false;
            m_KeyboardInfo.KeyCode = Keys.None;
            m_KeyboardInfo.KeyData = Keys.None;
            m_KeyboardInfo.KeyValue = 0;
            // GripPosition 0 means no focus mark is held, and Validate and HandlingFigure both
            // return false on it. A null Figure makes the arrow-key handler do nothing.
            m_MouseInfo.IsGrippedBody = false;
            m_MouseInfo.IsGrippedAxis = false;
            m_MouseInfo.GripPosition = 0;
            m_MouseInfo.Figure = null;
        }

        /// <summary>
        /// Interaction state is excluded from binary serialization, and GetObjectData does not
        /// write it either, so a deserialized or cloned overlay starts with no grip and no key
        /// held.
        /// </summary>
        [NonSerialized]
        private KeyboardInfo m_KeyboardInfo = new KeyboardInfo();
        [NonSerialized]
        private MouseInfo m_MouseInfo = new MouseInfo();

        /// <summary>
        /// All three operations start enabled; HandlingFigure reads these on every call, so
        /// changing them mid-drag takes effect on the next mouse move.
        /// </summary>
        private bool m_EnableMove = true;
        private bool m_EnableModify = true;
        private bool m_EnableRotate = true;
        /// <summary>
        /// Hit-test tolerance in pointer units; CalcMargin divides it by Magnification when Scaling
        /// is on, so the tolerance stays the same on screen at any zoom.
        /// </summary>
        private double m_GripMargin = 4;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CFviDrawFigure()
        {
            _Constructor();
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="active">状態</param>
        /// <param name="enable">有効／無効</param>
        /// <param name="scaling">倍率適用有無</param>
        /// <param name="scaling_mode">倍率適用モード</param>
        public CFviDrawFigure(bool active, bool enable, bool scaling, ScalingMode scaling_mode)
            : base(active, enable, scaling, scaling_mode)
        {
            _Constructor();
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="active">状態</param>
        /// <param name="enable">有効／無効</param>
        /// <param name="scaling">倍率適用有無</param>
        /// <param name="scaling_mode">倍率適用モード</param>
        /// <param name="bMove">移動有効</param>
        /// <param name="bModify">変形有効</param>
        /// <param name="bRotate">回転有効</param>
        public CFviDrawFigure(bool active, bool enable, bool scaling, ScalingMode scaling_mode, bool bMove, bool bModify, bool bRotate)
            : base(active, enable, scaling, scaling_mode)
        {
            _Constructor();
            // Goes through the virtual properties rather than the fields, so a derived class that
            // overrides a setter sees these values.
            EnableMove = bMove;
            EnableModify = bModify;
            EnableRotate = bRotate;
        }
        #endregion

        #region デシリアライズ

        /// <summary>
        /// デシリアライズ コンストラクタ
        /// </summary>
        /// <param name="info">情報</param>
        /// <param name="context">コンテキスト</param>
        protected CFviDrawFigure(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            string strName;
            System.Reflection.PropertyInfo objInfo;
            Type objType;
            object objValue;

            // Walks every stored entry; only the five names written by GetObjectData are applied
            // here, and any other entry is skipped.
            SerializationInfoEnumerator objEmr = info.GetEnumerator();
            while (objEmr.MoveNext()) {
                SerializationEntry entry = objEmr.Current;
                strName = entry.Name;
                switch (strName) {
                    case "HandlingMode":
                    case "EnableMove":
                    case "EnableModify":
                    case "EnableRotate":
                    case "GripMargin":
                        // Looks the property up on the runtime type, so a derived class's property
                        // of the same name receives the value. If no public property by that name
                        // exists, the entry is ignored. The stored value is read as the property's
                        // own type.
                        objInfo = this.GetType().GetProperty(entry.Name);
                        if (objInfo != null) {
                            objType = objInfo.PropertyType;
                            objValue = info.GetValue(entry.Name, objType);
                            objInfo.SetValue(this, objValue, null);
                        }
                        break;
                    default: break;
                }
            }
        }
        /// <summary>
        /// シリアライズ実装
        /// </summary>
        /// <param name="info">情報</param>
        /// <param name="context">コンテキスト</param>
        [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Base data is written first; the names below must match the cases in the
            // deserialization constructor exactly, or the value is silently dropped on load.
            base.GetObjectData(info, context);

            info.AddValue("HandlingMode", HandlingMode);
            info.AddValue("EnableMove", EnableMove);
            info.AddValue("EnableModify", EnableModify);
            info.AddValue("EnableRotate", EnableRotate);
            info.AddValue("GripMargin", GripMargin);
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// KeyboardInfoプロパティ
        /// </summary>
        [XmlIgnore()]
        [CFviDescription("P:FVIL.GDI.CFviDrawFigure.KeyboardInfo")]
        [Browsable(false)]
        public virtual KeyboardInfo KeyboardInfo
        {
            // Exposes the keyboard state that OnKeyDown and OnKeyUp record and that CanMouseGrip
            // and HandlingFigure read. It is hidden from XML serialization and the property grid.
            get { return m_KeyboardInfo; }
            set { m_KeyboardInfo = value; }
        }
        /// <summary>
        /// MouseInfoプロパティ
        /// </summary>
        [CFviDescription("P:FVIL.GDI.CFviDrawFigure.MouseInfo")]
        [XmlIgnore()]
        [Browsable(false)]
        public virtual MouseInfo MouseInfo
        {
            // Exposes the grip state written by CanMouseGrip and the arrow-key handler; every
            // Notify call passes this property, not the copy given to HandlingFigure.
            get { return m_MouseInfo; }
            set { m_MouseInfo = value; }
        }
        /// <summary>
        /// HandlingModeプロパティ
        /// </summary>
        [Category("Mode")]
        [CFviDescription("P:FVIL.GDI.CFviDrawFigure.HandlingMode")]
        public virtual FigureHandlingMode HandlingMode
        {
            // Read by the hit tests (axis grip only in Transform) and by HandlingFigure as the
            // starting mode before modifier keys are applied.
            get { return m_HandlingMode; }
            set { m_HandlingMode = value; }
        }
        /// <summary>
        /// MoveFigureプロパティ
        /// </summary>
        [CFviDescription("P:FVIL.GDI.CFviDrawFigure.EnableMove")]
        [Category("Mode")]
        public virtual bool EnableMove
        {
            get { return m_EnableMove; }
            set { m_EnableMove = value; }
        }
        /// <summary>
        /// ModifyFigureプロパティ
        /// </summary>
        [CFviDescription("P:FVIL.GDI.CFviDrawFigure.EnableModify")]
        [Category("Mode")]
        public virtual bool EnableModify
        {
            get { return m_EnableModify; }
            set { m_EnableModify = value; }
        }
        /// <summary>
        /// RotateFigureプロパティ
        /// </summary>
        [CFviDescription("P:FVIL.GDI.CFviDrawFigure.EnableRotate")]
        [Category("Mode")]
        public virtual bool EnableRotate
        {
            get { return m_EnableRotate; }
            set { m_EnableRotate = value; }
        }
        /// <summary>
        /// GripMarginプロパティ
        /// </summary>
        [Category("Mode")]
        [CFviDescription("P:FVIL.GDI.CFviDrawFigure.GripMargin")]
        public virtual double GripMargin
        {
            // Raw value; callers doing hit tests go through CalcMargin, which applies zoom and
            // clamps negatives.
            get { return m_GripMargin; }
            set { m_GripMargin = value; }
        }

        #region プライベートメソッド
        /// <summary>
        /// 倍率を考慮したグリップ余白を求める
        /// </summary>
        /// <returns>余白</returns>
        private double CalcMargin()
        {
            // Example: GripMargin 4 with Scaling on and Magnification 2 gives 2 image units;
            // Magnification 0.5 gives 8. A zero or negative Magnification leaves 4 unchanged. A
            // negative GripMargin ends up as 0.
            double dbMargin = GripMargin;
            if (this.Scaling == true) {
                double dbScale = this.Magnification;
                if (0 < dbScale) {
                    dbMargin /= dbScale;
                }
            }
            if (dbMargin < 0) {
                dbMargin = 0;
            }
            return dbMargin;
        }
        #endregion
        #endregion

        #region イベント
        /// <summary>
        /// Backing delegate for Notify. It is checked for null before each raise because no handler
        /// may be attached. Events raised: MouseGrip, UnMouseGrip, MoveAxis, RotateFigure,
        /// MoveFigure, ModifyFigure.
        /// </summary>
        private FigureEventHandler m_Notify;
        /// <summary>
        /// Notifyイベント
        /// </summary>
        public virtual event FigureEventHandler Notify
        {
            add { m_Notify += value; }
            remove { m_Notify -= value; }
        }
        #endregion

        #region 公開メソッド

        /// <summary>
        /// そのガジェットの状態が指定された状態のガジェットを取得する
        /// </summary>
        /// <param name="select">ガジェットの状態</param>
        /// <returns>ガジェット</returns>
        public virtual CFviGdiFigure GetSelectedFigure(bool select)
        {
            // Scans from the last figure to the first and returns the first whose Select equals
            // the argument, so with several matches the one latest in the list wins. An empty list
            // or no match gives null.
            for (int intIndex = this.Figures.Count - 1; 0 <= intIndex; intIndex--) {
                CFviGdiFigure objFigure = this.Figures[intIndex];
                if (objFigure.Select == select) {
                    return objFigure;
                }
            }
            return null;
        }

        /// <summary>
        /// 指定した座標の位置のガジェットを取得する
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <returns>ガジェット</returns>
        public virtual CFviGdiFigure GetFigure(int x, int y)
        {
            return GetFigure(new Point(x, y));
        }

        /// <summary>
        /// 指定した座標の位置のガジェットを取得する
        /// </summary>
        /// <param name="location">座標</param>
        /// <returns>ガジェット</returns>
        public virtual CFviGdiFigure GetFigure(Point location)
        {
            // Converts the device point to image coordinates only when Scaling is on, so the hit
            // test matches the coordinates the figures are stored in.
            CFviPoint objPoint = Scaling == true ? DPtoIP(location, this.ScalingMode) : new CFviPoint(location);

            for (int intIndex = this.Figures.Count - 1; 0 <= intIndex; intIndex--) {
                CFviGdiFigure objFigure = this.Figures[intIndex];
                double dbMargin = CalcMargin();
                // A nonzero result is the code of the focus mark hit; 0 means no mark is within
                // the margin. Unlike CanMouseGrip, disabled figures are not skipped here.
                int iPosition = objFigure.CheckFocusMarkPosition(objPoint, dbMargin);
                if (iPosition != 0) {
                    return objFigure;
                }
                // The axis hit area is a square of half-width margin around Position plus Axis.
                // Example: axis at (100, 50) with margin 2 accepts x 98 to 102 and y 48 to 52.
                if (HandlingMode == FigureHandlingMode.Transform) {
                    CFviPoint objAxis = objFigure.Position + objFigure.Axis;
                    if ((objAxis.X - dbMargin <= objPoint.X && objPoint.X <= objAxis.X + dbMargin) &&
                        (objAxis.Y - dbMargin <= objPoint.Y && objPoint.Y <= objAxis.Y + dbMargin)) {
                        return objFigure;
                    }
                }
            }
            return null;
        }
        #endregion

        #region 複製
        /// <summary>
        /// 自己複製
        /// </summary>
        /// <returns>複製品</returns>
        public override object Clone()
        {
            // Builds a default instance and fills it through CopyFrom, so the clone carries the
            // settings but starts with fresh keyboard and mouse state.
            CFviDrawFigure objDst = new CFviDrawFigure();
            objDst.CopyFrom(this);
            return objDst;
        }
        /// <summary>
        /// 複製
        /// </summary>
        /// <param name="src">複製元</param>
        /// <returns>複製品</returns>
        public override object CopyFrom(object src)
        {
            // Copying onto itself returns at once, which keeps the base copy from reading a source
            // it is overwriting.
            if (object.ReferenceEquals(this, src)) {
                return this;
            }
            base.CopyFrom(src);

            // A plain overlay source contributes only base data; the five interaction settings are
            // copied only from another CFviDrawFigure.
            if (src is CFviDrawFigure) {
                CFviDrawFigure objSrc = (CFviDrawFigure)src;
                this.HandlingMode = objSrc.HandlingMode;
                this.EnableMove = objSrc.EnableMove;
                this.EnableModify = objSrc.EnableModify;
                this.EnableRotate = objSrc.EnableRotate;
                this.GripMargin = objSrc.GripMargin;
            }
            return this;
        }
        /// <summary>
        /// 図形の情報をコピーする
        /// </summary>
        /// <param name="src">コピー元</param>
        protected override void CopyFigures(CFviOverlay src)
        {
            // Figure copying is delegated entirely to the base; nothing specific to this class is
            // copied here.
            base.CopyFigures(src);

            if (src is CFviDrawFigure) {
                CFviDrawFigure objSrc = (CFviDrawFigure)src;
            }
        }
        #endregion

        #region オーバーライド
        /// <summary>
        /// ハッシュコード生成
        /// </summary>
        /// <returns>ハッシュコード</returns>
        public override int GetHashCode()
        {
            // Left to the base so that the hash does not change when the interaction settings
            // change.
            return base.GetHashCode();
        }
        /// <summary>
        /// 比較
        /// </summary>
        /// <param name="src">比較元</param>
        /// <returns>true=同じ／false=違う</returns>
        public override bool Equals(object src)
        {
            // A null argument is unequal. Any other non-CFviDrawFigure makes the cast below throw,
            // which the catch turns into false.
            if (object.ReferenceEquals(src, null)) {
                return false;
            }
            try {
                // The five settings are compared first as a cheap exit; only when they all match
                // does the base comparison decide.
                CFviDrawFigure objSrc = (CFviDrawFigure)src;
                if (this.HandlingMode != objSrc.HandlingMode) return false;
                if (this.EnableMove != objSrc.EnableMove) return false;
                if (this.EnableModify != objSrc.EnableModify) return false;
                if (this.EnableRotate != objSrc.EnableRotate) return false;
                if (this.GripMargin != objSrc.GripMargin) return false;
                return base.Equals(src);
            }
            catch (Exception) {
                return false;
            }
        }
        /// <summary>
        /// 等価演算子
        /// </summary>
        /// <param name="ope1">左辺</param>
        /// <param name="ope2">右辺</param>
        /// <returns>true=同じ／false=違う</returns>
        public static bool operator ==(CFviDrawFigure ope1, CFviDrawFigure ope2)
        {
            // Two nulls are equal, and a null left side with a non-null right side is not. A null
            // right side reaches Equals, which returns false.
            if (object.ReferenceEquals(ope1, null)) {
                return object.ReferenceEquals(ope2, null);
            }
            return ope1.Equals(ope2);
        }
        /// <summary>
        /// 非等価演算子
        /// </summary>
        /// <param name="ope1">左辺</param>
        /// <param name="ope2">右辺</param>
        /// <returns>true=違う／false=同じ</returns>
        public static bool operator !=(CFviDrawFigure ope1, CFviDrawFigure ope2)
        {
            // Defined through == so the two operators cannot disagree.
            return !(ope1 == ope2);
        }
        /// <summary>
        /// 描画
        /// </summary>
        /// <param name="hdc">ハンドル</param>
        /// <param name="region">対象領域</param>
        /// <returns>0</returns>
        public override int Play(IntPtr hdc, System.Drawing.Rectangle region)
        {
            // Drawing is skipped only when the overlay is both disabled and inactive; if either
            // flag is set, the base draws it.
            if(!Enable && !Active) {
                return 0;
            }
            return base.Play(hdc, region);
        }
        /// <summary>
        /// マウスイベント付加
        /// </summary>
        /// <param name="control">制御</param>
        public override void AddMouseEventHandler(System.Windows.Forms.Control control)
        {
            // Subscribes the seven input handlers to the control. Calling this twice for the same
            // control subscribes each handler twice, so each event would be handled twice.
            control.KeyDown += new KeyEventHandler(OnKeyDown);
            control.KeyUp += new KeyEventHandler(OnKeyUp);
            control.PreviewKeyDown += new PreviewKeyDownEventHandler(OnPreviewKeyDown);
            control.MouseDown += new MouseEventHandler(OnMouseDown);
            control.MouseMove += new MouseEventHandler(OnMouseMove);
            control.MouseUp += new MouseEventHandler(OnMouseUp);
            control.MouseLeave += OnMouseLeave;
        }
        /// <summary>
        /// マウスイベント解除
        /// </summary>
        /// <param name="control">制御</param>
        public override void DelMouseEventHandler(System.Windows.Forms.Control control)
        {
            // New delegates remove the earlier ones because delegates built on the same instance
            // method and target compare equal; one call removes one subscription of each.
            control.KeyDown -= new KeyEventHandler(OnKeyDown);
            control.KeyUp -= new KeyEventHandler(OnKeyUp);
            control.PreviewKeyDown -= new PreviewKeyDownEventHandler(OnPreviewKeyDown);
            control.MouseDown -= new MouseEventHandler(OnMouseDown);
            control.MouseMove -= new MouseEventHandler(OnMouseMove);
            control.MouseUp -= new MouseEventHandler(OnMouseUp);
            control.MouseLeave -= OnMouseLeave;
        }
        /// <summary>
        /// マウスグリップ可否判定
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベントデータ</param>
        /// <param name="AllowGrip">許可有無(可否)</param>
        public override void CanMouseGrip(object sender, MouseEventArgs e, ref bool AllowGrip)
        {
            // Does nothing when the overlay is inactive or when an earlier handler has already
            // refused the grip, so only one overlay takes a given press.
            if (Active == false) {
                return;
            }
            if (AllowGrip == false)
            {
                return;
            }
            try {
                // The image-coordinate point becomes the Origin of the drag, against which
                // HandlingFigure later measures movement.
                CFviPoint objPoint = Scaling == true ? DPtoIP(e.Location, this.ScalingMode) : new CFviPoint(e.Location);
                bool blnAllowRedraw = false;

                // Scans from the last figure to the first and stops at the first hit, so where
                // figures overlap, the one later in the list is taken.
                for (int intIndex = this.Figures.Count - 1; 0 <= intIndex; intIndex--) {
                    CFviGdiFigure objFigure = this.Figures[intIndex];
                    if (objFigure.Enable == false) {
                        continue;
                    }
                    // Recomputed for every figure; it depends only on GripMargin, Scaling and
                    // Magnification.
                    double dbMargin = CalcMargin();
                    int iPosition = objFigure.CheckFocusMarkPosition(objPoint, dbMargin);
                    bool blnIsGripAxis = false;
                    // The axis grip needs both Transform mode and EnableModify, because moving the
                    // axis changes the figure.
                    if (HandlingMode == FigureHandlingMode.Transform && EnableModify == true) {
                        CFviPoint objAxis = objFigure.Position + objFigure.Axis;
                        if ((objAxis.X - dbMargin <= objPoint.X && objPoint.X <= objAxis.X + dbMargin) &&
                            (objAxis.Y - dbMargin <= objPoint.Y && objPoint.Y <= objAxis.Y + dbMargin)) {
                            blnIsGripAxis = true;
                        }
                    }
                    // If a point is on both a focus mark and the axis, the axis wins:
                    // IsGrippedBody below is set only when the axis was not hit.
                    if (iPosition != 0 || blnIsGripAxis == true) {
                        if (objFigure.Select == true) {
                            // Shift alone on an already selected figure deselects it and leaves
                            // without recording a grip, so the grip flags keep their earlier
                            // values, normally false after mouse up or leave.
                            if (m_KeyboardInfo.IsDown == true &&
                                    m_KeyboardInfo.Control == false &&
                                    m_KeyboardInfo.Alt == false &&
                                    m_KeyboardInfo.Shift == true) {
                                objFigure.Select = false;
                                break;
                            }
                        }
                        else {
                            // A newly selected figure, or the same figure with no grip held,
                            // triggers the pass below that makes it the only selected figure.
                            objFigure.Select = true;
                            if (!object.ReferenceEquals(m_MouseInfo.Figure, objFigure) ||
                                    (m_MouseInfo.IsGrippedBody == false && m_MouseInfo.IsGrippedAxis == false)) {
                                blnAllowRedraw = true;
                            }
                        }
                        // Snapshot of the grabbed figure taken before any change; the drag
                        // handlers and the arrow-key handler read these values as the starting
                        // state.
                        m_MouseInfo.IsGrippedBody = (iPosition != 0 && blnIsGripAxis == false);
                        m_MouseInfo.IsGrippedAxis = blnIsGripAxis;
                        m_MouseInfo.GripPosition = iPosition;
                        m_MouseInfo.Current = e.Location;
                        m_MouseInfo.Origin = objPoint;
                        m_MouseInfo.Figure = objFigure;
                        m_MouseInfo.Position = objFigure.Position;
                        m_MouseInfo.Axis = objFigure.Axis;
                        m_MouseInfo.Angle = objFigure.Angle;
                        m_MouseInfo.ClipRect = objFigure.GetClipRect();
                        break;
                    }
                }
                // Unless Shift alone is held, selection becomes exclusive. Shift-only clicks add
                // to or remove from the selection without clearing other figures.
                if (!m_KeyboardInfo.IsDown || m_KeyboardInfo.Control || m_KeyboardInfo.Alt || !m_KeyboardInfo.Shift) {
                    // A press on empty space drops the current figure and deselects every figure.
                    if (m_MouseInfo.IsGrippedBody == false && m_MouseInfo.IsGrippedAxis == false) {
                        m_MouseInfo.Figure = null;
                        for (int intIndex = this.Figures.Count - 1; 0 <= intIndex; intIndex--) {
                            CFviGdiFigure objFigure = this.Figures[intIndex];
                            objFigure.Select = false;
                        }
                    }
                    else
                    {
                        // Only the grabbed figure keeps Select; all others are cleared.
                        if (blnAllowRedraw == true) {
                            // ガジェットの選択状況を更新する
                            for (int intIndex = this.Figures.Count - 1; 0 <= intIndex; intIndex--) {
                                CFviGdiFigure objFigure = this.Figures[intIndex];
                                if (object.ReferenceEquals(objFigure, m_MouseInfo.Figure)) {
                                    objFigure.Select = true;
                                }
                                else {
                                    objFigure.Select = false;
                                }
                            }
                        }
                    }
                }
                // Clearing AllowGrip tells the caller that this overlay has taken the press;
                // MouseGrip is reported with the image-coordinate point.
                if (m_MouseInfo.IsGrippedBody == true || m_MouseInfo.IsGrippedAxis == true) {
                    AllowGrip = false;
                    if (this.m_Notify != null) {
                        this.m_Notify(this, new FigureEventArgs(FigureEventType.MouseGrip, objPoint, MouseInfo, KeyboardInfo));
                    }
                }
            }
            catch (Exception) {
            }
        }
        /// <summary>
        /// カーソル変更可否
        /// </summary>
        /// <param name="sender">センダー</param>
        /// <param name="e">イベントデータ</param>
        /// <param name="AllowChange">許可有無(可否)</param>
        public override void CanChangeCursor(object sender, MouseEventArgs e, ref bool AllowChange)
        {
            // Returns without touching the cursor when inactive, when another handler has already
            // set it, or when sender or event data is null.
            if (Active == false) {
                return;
            }
            if (AllowChange == false)
            {
                return;
            }
            if (object.ReferenceEquals(sender, null))
            {
                return;
            }
            if (object.ReferenceEquals(e, null))
            {
                return;
            }
            try
            {
                int which = 0;
                bool isGripAxis = false;
                CFviGdiFigure figure = null;
                CFviPoint objPoint = Scaling == true ? DPtoIP(e.Location, this.ScalingMode) : new CFviPoint(e.Location);
                for (int intIndex = this.Figures.Count - 1; 0 <= intIndex; intIndex--) {
                    figure = this.Figures[intIndex];
                    // While a grip is held, the cursor follows the grabbed figure's recorded grip
                    // regardless of where the pointer is now; other figures are skipped.
                    if (m_MouseInfo.IsGrippedBody || m_MouseInfo.IsGrippedAxis) {
                        if (!object.ReferenceEquals(figure, m_MouseInfo.Figure)) { continue; }

                        which = m_MouseInfo.GripPosition;
                        isGripAxis = m_MouseInfo.IsGrippedAxis;
                        break;
                    }

                    // In the hover case, disabled figures are skipped, as in CanMouseGrip.
                    if (figure.Enable == false) { continue; }

                    double margin = CalcMargin();

                    // Here the axis test ignores EnableModify and runs before the focus-mark test,
                    // so hovering the axis in Transform mode shows the move cursor.
                    if (HandlingMode == FigureHandlingMode.Transform) {
                        CFviPoint Axis = figure.Position + figure.Axis;
                        if ((Axis.X - margin <= objPoint.X && objPoint.X <= Axis.X + margin) &&
                            (Axis.Y - margin <= objPoint.Y && objPoint.Y <= Axis.Y + margin)) {

                            isGripAxis = true;
                            break;
                        }
                    }
                    // The mark code is passed to the figure's ChangeCursor below, which lets each
                    // figure type choose the cursor for its own marks.
                    int iPosition = figure.CheckFocusMarkPosition(objPoint, margin);
                    if (iPosition != 0) {
                        which = iPosition;
                        break;
                    }
                }
                // SizeAll is used for the axis. Clearing AllowChange keeps later handlers from
                // replacing the cursor. With no hit, both flags stay untouched.
                if (isGripAxis == true) {
                    ((Control)sender).Cursor = Cursors.SizeAll;
                    AllowChange = false;
                }
                else if (which != 0) {
                    // Figure holds the figure whose mark matched, because the loop breaks on that
                    // hit.
                    if (figure != null) {
                        ((IFviFigureHandling)figure).ChangeCursor(sender, e, which);
                    }
                    else {
                        ((Control)sender).Cursor = Cursors.SizeAll;
                    }
                    AllowChange = false;
                }
            }catch(Exception) {
            }
        }

        #region マウスイベント
        /// <summary>
        /// Keyboard DOWN
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventData</param>
        protected virtual void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Records the key and its modifiers; CanMouseGrip and HandlingFigure read these
            // together with IsDown.
            m_KeyboardInfo.IsDown = true;
            m_KeyboardInfo.Alt = e.Alt;
            m_KeyboardInfo.Control = e.Control;
            m_KeyboardInfo.Shift = e.Shift;
            m_KeyboardInfo.KeyCode = e.KeyCode;
            m_KeyboardInfo.KeyData = e.KeyData;
            m_KeyboardInfo.KeyValue = e.KeyValue;
        }
        /// <summary>
        /// Keyboard UP
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventData</param>
        protected virtual void OnKeyUp(object sender, KeyEventArgs e)
        {
            // Only IsDown is cleared; the modifier flags keep their last values but are ignored,
            // since every check tests IsDown first.
            m_KeyboardInfo.IsDown = false;
        }
        /// <summary>
        /// Keyboard PREVIEW
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventData</param>
        protected virtual void OnPreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Arrow keys nudge the last grabbed figure, which stays set after mouse up; with no
            // figure recorded, keys are ignored.
            if (m_MouseInfo.Figure is CFviGdiFigure) {
                CFviGdiFigure figure = m_MouseInfo.Figure;
                // Step in image units equal to one pointer unit on screen: Magnification 4 gives
                // 0.25, and with Scaling off the step is 1.
                double dbRate = Scaling == true ? (1 / Magnification) : 1.0;
                if (e.KeyCode == Keys.Left) {
                    // Marks a key as held so HandlingFigure treats modifiers as live; they are the
                    // values last stored by OnKeyDown.
                    m_KeyboardInfo.IsDown = true;
                    CFviPoint pt = m_MouseInfo.Origin + new CFviPoint(-dbRate, 0);
                    HandlingFigure(figure, pt, m_MouseInfo, m_KeyboardInfo);
                    // Moving Origin to the new point and refreshing the snapshot below lets
                    // repeated presses build on each other, the same way CanMouseGrip records
                    // state at grip time.
                    m_MouseInfo.Origin = pt;
                    m_MouseInfo.Origin = pt;
                    m_MouseInfo.Position = figure.Position;
                    m_MouseInfo.Axis = figure.Axis;
                    m_MouseInfo.Angle = figure.Angle;
                    m_MouseInfo.ClipRect = figure.GetClipRect();
                    ((Control)sender).Refresh();
                }
                // Same as Left with a positive X step.
                if (e.KeyCode == Keys.Right) {
                    m_KeyboardInfo.IsDown = true;
                    CFviPoint pt = m_MouseInfo.Origin + new CFviPoint(dbRate, 0);
                    HandlingFigure(figure, pt, m_MouseInfo, m_KeyboardInfo);
                    m_MouseInfo.Origin = pt;
                    m_MouseInfo.Origin = pt;
                    m_MouseInfo.Position = figure.Position;
                    m_MouseInfo.Axis = figure.Axis;
                    m_MouseInfo.Angle = figure.Angle;
                    m_MouseInfo.ClipRect = figure.GetClipRect();
                    ((Control)sender).Refresh();
                }
                // Y decreases upward on screen, so Up uses a negative step.
                if (e.KeyCode == Keys.Up) {
                    m_KeyboardInfo.IsDown = true;
                    CFviPoint pt = m_MouseInfo.Origin + new CFviPoint(0, -dbRate);
                    HandlingFigure(figure, pt, m_MouseInfo, m_KeyboardInfo);
                    m_MouseInfo.Origin = pt;
                    m_MouseInfo.Origin = pt;
                    m_MouseInfo.Position = figure.Position;
                    m_MouseInfo.Axis = figure.Axis;
                    m_MouseInfo.Angle = figure.Angle;
                    m_MouseInfo.ClipRect = figure.GetClipRect();
                    ((Control)sender).Refresh();
                }
                // Same as Up with a positive Y step.
                if (e.KeyCode == Keys.Down) {
                    m_KeyboardInfo.IsDown = true;
                    CFviPoint pt = m_MouseInfo.Origin + new CFviPoint(0, dbRate);
                    HandlingFigure(figure, pt, m_MouseInfo, m_KeyboardInfo);
                    m_MouseInfo.Origin = pt;
                    m_MouseInfo.Origin = pt;
                    m_MouseInfo.Position = figure.Position;
                    m_MouseInfo.Axis = figure.Axis;
                    m_MouseInfo.Angle = figure.Angle;
                    m_MouseInfo.ClipRect = figure.GetClipRect();
                    ((Control)sender).Refresh();
                }
            }
        }
        /// <summary>
        /// マウス MouseDown
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventData</param>
        protected virtual void OnMouseDown(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// マウス MouseUp
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventData</param>
        protected virtual void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Applies the release point as the final drag step, reports UnMouseGrip and redraws,
            // but only if a grip was held.
            if (m_MouseInfo.IsGrippedBody == true || m_MouseInfo.IsGrippedAxis == true)
            {
                CFviPoint objPoint = Scaling == true ? DPtoIP(e.Location, this.ScalingMode) : new CFviPoint(e.Location);
                if (m_MouseInfo.Figure is IFviFigureHandling)
                {
                    // ガジェットの配置などを動かす
                    HandlingFigure(m_MouseInfo.Figure, objPoint, m_MouseInfo, m_KeyboardInfo);
                }
                if (this.m_Notify != null)
                {
                    this.m_Notify(this, new FigureEventArgs(FigureEventType.UnMouseGrip, objPoint, MouseInfo, KeyboardInfo));
                }
                ((Control)sender).Refresh();
            }
            // Grip flags are cleared even when no grip was held. The figure reference stays, so
            // arrow keys still act on it.
            m_MouseInfo.IsGrippedBody = false;
            m_MouseInfo.IsGrippedAxis = false;
        }
        /// <summary>
        /// マウス MouseLeave
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventData</param>
        protected virtual void OnMouseLeave(object sender, EventArgs e)
        {
            // Finishes a drag when the pointer leaves the control, using the last position
            // recorded by OnMouseMove, because leave events carry no location.
            if (m_MouseInfo.IsGrippedBody == true || m_MouseInfo.IsGrippedAxis == true)
            {
                // Current is stored in device coordinates, so it is converted the same way as a
                // live mouse position.
                CFviPoint objPoint = Scaling == true ? DPtoIP(m_MouseInfo.Current, this.ScalingMode) : new CFviPoint(m_MouseInfo.Current);
                if (m_MouseInfo.Figure is IFviFigureHandling)
                {
                    // ガジェットの配置などを動かす
                    HandlingFigure(m_MouseInfo.Figure, objPoint, m_MouseInfo, m_KeyboardInfo);
                }
                if(this.m_Notify != null) {
                    this.m_Notify(this, new FigureEventArgs(FigureEventType.UnMouseGrip, objPoint, MouseInfo, KeyboardInfo));
                }
                ((Control)sender).Refresh();
            }
            // Clearing both flags ends the drag, so moves after re-entering the control change
            // nothing until CanMouseGrip grips again.
            m_MouseInfo.IsGrippedBody = false;
            m_MouseInfo.IsGrippedAxis = false;
        }
        /// <summary>
        /// マウス MouseMove
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventData</param>
        protected virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Null sender or event data, or an inactive overlay, means nothing to do.
            if (object.ReferenceEquals(sender, null))
            {
                return;
            }
            if (object.ReferenceEquals(e, null))
            {
                return;
            }
            if (Active == false)
            {
                return;
            }
            // Recorded on every move, gripped or not, so that OnMouseLeave has a position to
            // finish a drag with.
            m_MouseInfo.Current = e.Location;
            // Only a grip recorded by CanMouseGrip lets a move change the figure; each move
            // triggers a full Refresh of the control.
            if (m_MouseInfo.IsGrippedBody == true || m_MouseInfo.IsGrippedAxis == true)
            {
                CFviPoint objPoint = Scaling == true ? DPtoIP(e.Location, this.ScalingMode) : new CFviPoint(e.Location);
                if (m_MouseInfo.Figure is IFviFigureHandling) {
                    // ガジェットの配置などを動かす
                    HandlingFigure(m_MouseInfo.Figure, objPoint, m_MouseInfo, m_KeyboardInfo);
                }
                ((Control)sender).Refresh();
            }
        }
        /// <summary>
        /// 反転した図形に合わせてグリップ位置を補正する
        /// </summary>
        /// <param name="mouse_info">マウス情報</param>
        /// <returns>true=補正あり／false=補正なし</returns>
        private bool Validate(ref MouseInfo mouse_info)
        {
            // With no figure or no grip code there is nothing to correct.
            if (object.ReferenceEquals(mouse_info.Figure, null))
            {
                return false;
            }
            if (mouse_info.GripPosition == 0)
            {
                return false;
            }

            bool blnInvertWidth = false;
            bool blnInvertHeight = false;

            // A negative radius mirrors a circle on both axes; arcs and ellipses use each axis
            // sign, and rectangles use the signs of width and height. Any other figure type is
            // left unchanged.
            if (mouse_info.Figure is CFviGdiCircle)
            {
                CFviGdiCircle circle = (CFviGdiCircle)mouse_info.Figure;
                blnInvertWidth = circle.Radius < 0;
                blnInvertHeight = circle.Radius < 0;
            }
            else if (mouse_info.Figure is CFviGdiArc)
            {
                CFviGdiArc arc = (CFviGdiArc)mouse_info.Figure;
                blnInvertWidth = arc.AxisX < 0;
                blnInvertHeight = arc.AxisY < 0;
            }
            else if (mouse_info.Figure is CFviGdiEllipse)
            {
                CFviGdiEllipse ellipse = (CFviGdiEllipse)mouse_info.Figure;
                blnInvertWidth = ellipse.AxisX < 0;
                blnInvertHeight = ellipse.AxisY < 0;
            }
            else if (mouse_info.Figure is CFviGdiRectangle)
            {
                CFviGdiRectangle rectangle = (CFviGdiRectangle)mouse_info.Figure;
                blnInvertWidth = rectangle.Width < 0;
                blnInvertHeight = rectangle.Height < 0;
            }
            else
            {
                return false;
            }

            // The grip code is read as RectPosition flags so each side can be tested separately.
            RectPosition iGripPosition = (RectPosition)mouse_info.GripPosition;
            bool blnIsLeft = ((iGripPosition & RectPosition.Left) == RectPosition.Left);
            bool blnIsRight = ((iGripPosition & RectPosition.Right) == RectPosition.Right);
            bool blnIsTop = ((iGripPosition & RectPosition.Top) == RectPosition.Top);
            bool blnIsBottom = ((iGripPosition & RectPosition.Bottom) == RectPosition.Bottom);

            // Swaps Left and Right when the width is negative. Example: Left|Top on a rectangle
            // with Width -10 and Height 5 becomes Right|Top. A code with both Left and Right set
            // is left as is.
            if (blnInvertWidth)
            {
                if (blnIsLeft && !blnIsRight)
                {
                    iGripPosition &= ~RectPosition.Left;
                    iGripPosition |= RectPosition.Right;
                }
                if (blnIsRight && !blnIsLeft)
                {
                    iGripPosition &= ~RectPosition.Right;
                    iGripPosition |= RectPosition.Left;
                }
            }
            if (blnInvertHeight)
            {
                if (blnIsTop && !blnIsBottom)
                {
                    iGripPosition &= ~RectPosition.Top;
                    iGripPosition |= RectPosition.Bottom;
                }
                if (blnIsBottom && !blnIsTop)
                {
                    iGripPosition &= ~RectPosition.Bottom;
                    iGripPosition |= RectPosition.Top;
                }
            }

            // The corrected code is written back through the ref parameter, so the caller's mouse
            // state changes.
            mouse_info.GripPosition = ((int)iGripPosition);

            // Reports whether either axis was mirrored, even when no flag was actually swapped.
            return (blnInvertWidth || blnInvertHeight);
        }
        /// <summary>
        /// ガジェット処理
        /// </summary>
        /// <param name="figure">ガジェット</param>
        /// <param name="current">現在地</param>
        /// <param name="mouse_info">マウス情報</param>
        /// <param name="key_info">キー情報</param>
        /// <returns>true／false</returns>
        protected virtual bool HandlingFigure(IFviFigureHandling figure, CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
        {
            // An inactive overlay changes nothing.
            if (Active == false) {
                return false;
            }
            // Alt alone, with Rotate enabled, switches to Rotate whatever the base mode is.
            // Example: HandlingMode Resize plus Alt gives a call to RotateFigure.
            FigureHandlingMode iMode = HandlingMode;
            if (key_info.IsDown && !key_info.Control && key_info.Alt && !key_info.Shift && EnableRotate) {
                iMode = FigureHandlingMode.Rotate;
            }
            // A Rotate base mode with rotation disabled falls back to Resize, which is handled by
            // MoveFigure or ModifyFigure below.
            if (iMode == FigureHandlingMode.Rotate && EnableRotate == false) {
                iMode = FigureHandlingMode.Resize;
            }
            // Axis drags are handled only in Transform mode; if Alt switched the mode to Rotate,
            // the axis grip falls through to the grip code checks below.
            if (mouse_info.IsGrippedAxis && iMode == FigureHandlingMode.Transform) {
                if (EnableModify == false) {
                    return false;
                }
                if (!(figure is CFviGdiFigure)) {
                    return false;
                }
                CFviGdiFigure GdiFigure = (CFviGdiFigure)figure;
                // The axis is stored relative to Position, so dropping the axis at (120, 80) on a
                // figure at (100, 50) stores (20, 30).
                GdiFigure.Axis = current - GdiFigure.Position;
                if (this.m_Notify != null) {
                    this.m_Notify(this, new FigureEventArgs(FigureEventType.MoveAxis, current, MouseInfo, KeyboardInfo));
                }
                return true;
            }
            // A body grip needs a mark code; without one there is nothing to rotate, move or
            // modify.
            if (mouse_info.GripPosition == 0)
            {
                return false;
            }
            // Rotate is tried first, and Notify is raised only when the figure reports a change.
            if (iMode == FigureHandlingMode.Rotate) {
                if (EnableRotate == false) {
                    return false;
                }
                bool blnRet1 = figure.RotateFigure(current, mouse_info, key_info);
                if (blnRet1 == true) {
                    if (this.m_Notify != null) {
                        this.m_Notify(this, new FigureEventArgs(FigureEventType.RotateFigure, current, MouseInfo, KeyboardInfo));
                    }
                }
                return blnRet1;
            }
            // With modification off, a drag only moves the figure, and only if moving is enabled.
            if (EnableModify == false) {
                if (EnableMove == false) {
                    return false;
                }
                bool blnRet2 = figure.MoveFigure(current, mouse_info, key_info);
                if (blnRet2 == true) {
                    if (this.m_Notify != null) {
                        this.m_Notify(this, new FigureEventArgs(FigureEventType.MoveFigure, current, MouseInfo, KeyboardInfo));
                    }
                }
                return blnRet2;
            }

            // Otherwise the figure applies the drag as a modification for its grip code; Notify
            // reports ModifyFigure only on success.
            bool blnFlag = figure.ModifyFigure(current, mouse_info, key_info);
            if (blnFlag == true) {
                if (this.m_Notify != null) {
                    this.m_Notify(this, new FigureEventArgs(FigureEventType.ModifyFigure, current, MouseInfo, KeyboardInfo));
                }
            }
            return blnFlag;
        }
        #endregion
        #endregion
    }
}
