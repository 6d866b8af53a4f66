/*
 * Wraps a native point-figure object, reached through the Body pointer inherited from
 * CFviGdiFigure, as a .NET drawable point. X and Y are read and written straight in that memory at
 * fixed byte offsets. Style and Size go through native functions in FVCL.GDI.Module1, which can
 * refuse a value and make the setter throw. Drawing, clip-rectangle, focus-mark and move/rotate
 * calls are handed to the base class; where they throw CFviException, they are rethrown under this
 * class's location. CopyFrom, the cast operators and the To* conversions move coordinates between
 * this point and CFviPoint, System.Drawing points and the braderio point and edge structures.
 */
using System;
using FVIL.Data;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using System.ComponentModel;

namespace FVIL.GDI
{
    /// <summary>
    /// CFviGdiPointクラスは、2次元座標上の点を表わすPOINT型（2つの倍精度浮動小数点型の値X,Y）と
    /// 線属性（線種、線の太さ、線の色など）を計算機内部で保持する機能を持つ。
    /// また、GDI、GDI＋環境に直接描画することも可能である。
    /// <remarks>使用例
    /// <code lang="cs">
    /// using System;
    /// using FVIL.Data;
    /// using FVIL.GDI;
    /// 
    /// class Test{
    /// 	void Method()
    /// 	{
    /// 		CFviGdiPoint point = new CFviGdiPoint(123,321);
    /// 		
    /// 		try{
    /// 			point.SaveToFile("c:\\temp\\point.bin");
    /// 			point.Dispose();
    /// 			
    /// 			point.LoadFromFile("c:\\temp\\point.bin");
    /// 		}catch(CFviException e){
    /// 			e.WriteConsole();
    /// 		}
    /// 		
    /// 		double width,height;
    /// 		width = point.X - 50;
    /// 		height = point.Y - 50;
    /// 		CFviGdiRectangle rectangle = new CFviGdiRectangle(width, height, 100, 100);
    /// 		CFviGdiPaintingDivice bitmap = new CFviGdiPaintingDivice(200, 200);
    /// 		point.Play(bitmap,1.0);
    /// 		rectangle.Play(bitmap,1.0);
    /// 		bitmap.SaveToFile("c:\\temp\\point.png");
    /// 		
    /// 	}
    /// }
    /// </code>
    ///</remarks>
    /// </summary>
    [Serializable]
    public partial class CFviGdiPoint : CFviGdiFigure, IXmlSerializable
    {
        /// <summary>
        /// Hides the base DataID and is the error code used when copying from null or when the
        /// native Style or Size setter fails.
        /// </summary>
        public new const int DataID = 11;

        internal void _Constructor()
        {
        }

        /// <summary>
        /// Adopts an existing native body, so the pointer must reference memory laid out like a
        /// native point: X and Y are read from it at offsets 208 and 216 with no check.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public CFviGdiPoint(IntPtr body)
            : base(body)
        {
        }

        /// <summary>
        /// このインスタンスをシリアル化するために必要なデータを設定します。
        /// </summary>
        /// <param name="info">シリアル化したオブジェクトデータを保持するために必要な情報をすべて保持している SerializationInfo。</param>
        /// <param name="context">シリアル化の転送先に関する情報。</param>
        [System.Security.Permissions.SecurityPermission
        (System.Security.Permissions.SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context)
        {
            // Base data is added first, then the four point values under the keys "X", "Y",
            // "Style" and "Size".
            base.GetObjectData(info, context);

            // Boxing into object selects the AddValue(string, object) overload, so each value is
            // stored with its runtime type: double for X and Y, FigureStyle for Style.
            object X = this.X;
            info.AddValue("X", X);
            object Y = this.Y;
            info.AddValue("Y", Y);
            object Style = this.Style;
            info.AddValue("Style", Style);
            System.Drawing.Size Size = this.Size;
            info.AddValue("Size", Size);
        }

        /// <summary>破棄時にこのインスタンス固有の後処理を行う。</summary>
        private void DisposeManaged()
        {
        }


        /// <summary>
        /// このインスタンスを複製します。
        /// </summary>
        ///
        /// <returns>このインスタンスを複製したCloneクラス。</returns>
        public override Object Clone()
        {
            // Copying goes through CopyFrom(Object), so the clone receives the base state plus X,
            // Y, Style and Size.
            CFviGdiPoint clone = new CFviGdiPoint();
            clone.CopyFrom(this);
            return clone;
        }

        /// <include file='../doc/CFviGdiPoint.xml' path='doc/method[@name="CopyFrom_PointF"]/*' />
        public virtual CFviGdiPoint CopyFrom(System.Drawing.PointF src)
        {
            // Float coordinates widen to double exactly; only X and Y change, Style and Size are
            // left as they were, and returning this allows chained calls.
            this.X = src.X;
            this.Y = src.Y;
            return this;
        }

        /// <include file='../doc/CFviGdiPoint.xml' path='doc/method[@name="CopyFrom_Point"]/*' />
        public virtual CFviGdiPoint CopyFrom(System.Drawing.Point src)
        {
            // Integer coordinates convert to double exactly, for example (3, -7) becomes 3.0 and
            // -7.0.
            this.X = src.X;
            this.Y = src.Y;
            return this;
        }

        /// <include file='../doc/CFviGdiPoint.xml' path='doc/method[@name="CopyFrom_CFviPoint"]/*' />
        public virtual CFviGdiPoint CopyFrom(FVIL.Data.CFviPoint src)
        {
            // Passing null here fails on the first member access with NullReferenceException
            // rather than CFviException.
            this.X = src.X;
            this.Y = src.Y;
            return this;
        }
        /// <include file='../doc/CFviGdiFigure.xml' path='doc/method[@name="CopyFrom"]/*' />
        /// <param name="object">[IN]複写する値</param>
        /// <returns>複写された値</returns>
        /// <exception cref="CFviException">objectがnull。</exception>
        ///
        public override object CopyFrom(Object @object)
        {
            // A copy onto itself returns at once, so base.CopyFrom never copies an object onto
            // itself.
            if (Object.ReferenceEquals(@object, this))
            {
                return this;
            }

            // Null is rejected with a CFviException carrying DataID 11.
            if (Object.ReferenceEquals(@object, null))
            {
                throw new CFviException(DataID,
                    "FVIL::GDI::CFviGdiPoint::CopyFrom");
            }
            // The check uses this instance's runtime type, so when this is a subclass, a plain
            // CFviGdiPoint source fails it and falls through to the later branches.
            if (GetType().IsInstanceOfType(@object))
            {
                // Base state is copied before the point fields; if the Style or Size setter
                // throws, X and Y have already been overwritten.
                base.CopyFrom(@object);
                CFviGdiPoint src = (CFviGdiPoint)@object;
                this.X = src.X;
                this.Y = src.Y;
                this.Style = src.Style;
                this.Size = src.Size;
            }
            else
    if (typeof(FVIL.Data.CFviPoint).IsInstanceOfType(@object))
            {
                // A CFviPoint source sets only X and Y; style, size and base state stay unchanged.
                this.CopyFrom((FVIL.Data.CFviPoint)@object);
            }
            else if (typeof(System.Drawing.Point).IsInstanceOfType(@object))
            {
                this.CopyFrom((System.Drawing.Point)@object);
            }
            else if (typeof(System.Drawing.PointF).IsInstanceOfType(@object))
            {
                this.CopyFrom((System.Drawing.PointF)@object);
            }
            else if (typeof(System.Drawing.Size).IsInstanceOfType(@object))
            {
                // A Size source is first turned into a CFviPoint by the explicit conversion, and
                // only X and Y are then assigned from that point.
                FVIL.Data.CFviPoint src =
    (FVIL.Data.CFviPoint)(System.Drawing.Size)@object;
                this.CopyFrom(src);
            }
            else if (typeof(braderio.DEDGE_T).IsInstanceOfType(@object))
            {
                // Each braderio structure below follows the same route: explicit conversion to
                // CFviPoint, then the coordinate-only CopyFrom.
                FVIL.Data.CFviPoint src =
    (FVIL.Data.CFviPoint)(braderio.DEDGE_T)@object;
                this.CopyFrom(src);
            }
            else if (typeof(braderio.DPNT_T).IsInstanceOfType(@object))
            {
                FVIL.Data.CFviPoint src =
    (FVIL.Data.CFviPoint)(braderio.DPNT_T)@object;
                this.CopyFrom(src);
            }
            else if (typeof(braderio.F_DEDGE).IsInstanceOfType(@object))
            {
                FVIL.Data.CFviPoint src =
    (FVIL.Data.CFviPoint)(braderio.F_DEDGE)@object;
                this.CopyFrom(src);
            }
            else if (typeof(braderio.F_EDGE).IsInstanceOfType(@object))
            {
                FVIL.Data.CFviPoint src =
    (FVIL.Data.CFviPoint)(braderio.F_EDGE)@object;
                this.CopyFrom(src);
            }
            else if (typeof(braderio.PNT_T).IsInstanceOfType(@object))
            {
                FVIL.Data.CFviPoint src =
    (FVIL.Data.CFviPoint)(braderio.PNT_T)@object;
                this.CopyFrom(src);
            }
            else
            {
                // Any other type is left for the base class to accept or reject.
                base.CopyFrom(@object);
            }

            return this;
        }


        /// <summary>
        /// 左辺と右辺の内容が同一かどうかを調べる。
        /// </summary>
        /// <param name="ope1">左辺値</param>
        /// <param name="ope2">右辺値</param>
        /// <returns>内容が等しければtrue、さもなくばfalse。</returns>
        public static bool operator ==(CFviGdiPoint ope1, CFviGdiPoint ope2)
        {
            // Testing the left side for null first avoids calling Equals on null: two nulls give
            // true, and a null left with a non-null right gives false.
            if (Object.ReferenceEquals(ope1, null))
            {
                return Object.ReferenceEquals(ope2, null);
            }
            // A null right side gives false, because IsInstanceOfType(null) is false inside
            // Equals.
            return ope1.Equals(ope2);
        }

        /// <summary>
        /// 左辺と右辺の内容が一致しないかどうかを調べる。
        /// </summary>
        /// <param name="ope1">左辺値</param>
        /// <param name="ope2">右辺値</param>
        /// <returns>内容が等しくなければtrue、さもなくばfalse。</returns>
        public static bool operator !=(CFviGdiPoint ope1, CFviGdiPoint ope2)
        {
            // Defined as the exact negation of ==, so the two operators never disagree.
            return (ope1 == ope2) ? false : true;
        }

        /// <summary>
        /// 指定されたオブジェクトがこのオブジェクトと等しいかを判断します。
        /// </summary>
        /// <param name="object">このオブジェクト と比較されるオブジェクト。</param>
        /// <returns>指定されたオブジェクトが現在のオブジェクトと等しい場合は true。 それ以外の場合は false。</returns>
        /// <remarks>使用例
        /// <code lang="cs">
        /// using System;
        /// using FVIL.Data;
        /// using FVIL.GDI;
        /// 
        /// class Test{
        /// 	Test()
        /// 	{
        /// 		CFviGdiPoint point0 = new CFviGdiPoint();
        /// 		CFviGdiPoint point0a = point0;
        /// 		CFviGdiPoint point1 = new CFviGdiPoint();
        /// 		Console.WriteLine(point0 == point0a);
        /// 		Console.WriteLine(point0 != point0a);
        /// 		Console.WriteLine(point0.Equals(point0a));
        /// 		Console.WriteLine(point0 == point1);
        /// 	}
        /// }
        /// 結果
        /// <example>True</example>
        /// <example>False</example>
        /// <example>True</example>
        /// <example>True</example>
        /// </code>
        ///</remarks>
        public override bool Equals(Object @object)
        {
            // A null argument, or one that is not this runtime type or derived from it, gives
            // false, so a base point compared with a derived point can differ depending on which
            // side calls Equals.
            if (!GetType().IsInstanceOfType(@object))
            {
                return false;
            }

            // Any exception raised while reading the fields of either object ends in the catch,
            // and the method returns false instead of propagating it.
            try
            {

                CFviGdiPoint cmp = (CFviGdiPoint)@object;
                // Coordinates are compared exactly as doubles: 0.1 + 0.2 does not equal 0.3, and a
                // NaN coordinate makes a point unequal even to itself.
                if (this.X != cmp.X)
                {
                    return false;
                }
                if (this.Y != cmp.Y)
                {
                    return false;
                }
                if (this.Style != cmp.Style)
                {
                    return false;
                }
                System.Drawing.Size Size = cmp.Size;
                if (this.Size != Size)
                {
                    return false;
                }
                // Base state is compared last, only after all four point fields have matched.
                if (!base.Equals(@object))
                {
                    return false;
                }

                return true;
            }
            catch (System.Exception)
            {
            }
            return false;
        }


        /// <summary>
        /// Returning 0 for every instance keeps equal points with equal hash codes whatever fields
        /// Equals reads, but hashed collections cannot tell points apart by hash.
        /// </summary>
        public override int GetHashCode()
        {
           
            return 0;
        }

        /// <summary>
        /// ファイル、文字列ポインタなどへインポート／エキスポートする為のメソッド。
        ///FOR INTERNAL USE ONLY !!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // Adds nothing to the base step; the X and Y properties already work directly on the
            // body memory.
            base.SaveToBody();

            return;
        }

        /// <summary>
        /// ファイル、文字列ポインタなどへインポート／エキスポートする為のメソッド。
        ///FOR INTERNAL USE ONLY !!
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            // Like SaveToBody, this only runs the base step.
            base.LoadFromBody();

            return;
        }

        /// <summary>
        /// 点情報をDCに表示する。
        /// </summary>
        /// 
        /// <param name="hdc">対象となるGDIのハンドル</param>
        /// <param name="magnification">表示スケール</param>
        /// <remarks>使用例
        /// <code lang="cs">
        /// using System;
        /// using FVIL.Data;
        /// using FVIL.GDI;
        /// 
        /// class Test{
        /// 	void Method()
        /// 	{
        /// 		double width,height;
        /// 		width = point.X - 50;
        /// 		height = point.Y - 50;
        /// 		CFviGdiRectangle rectangle = new CFviGdiRectangle(width, height, 100, 100);
        /// 		CFviGdiPaintingDivice bitmap = new CFviGdiPaintingDivice();
        /// 		point.Play(bitmap,1.0);
        /// 		rectangle.Play(bitmap,1.0);
        /// 		
        /// 		bitmap.SaveToFile("c:\\temp\\point.png");
        /// 	}
        /// }
        /// </code>
        /// </remarks>
        public override int Play(IntPtr hdc, double magnification)
        {
            try
            {
                // Only CFviException is caught: its error code is kept, but the location becomes
                // this class's Play and the caught exception object is not passed on. Other
                // exception types propagate unchanged.
                return base.Play(hdc, magnification);
            }
            catch (CFviException cfe)
            {
                throw new CFviException(cfe.ErrorCode, "FVIL::GDI::CFviGdiPoint::Play");
            }
        }

        // ====( CFviGdiPoint.Play.over.Graphics.cs )====================
        // ================ Graphics 対応 ================
        /// <summary>
        /// 点情報をDCに表示する（.NET 対応）。
        /// </summary>
        /// 
        /// <remarks>
        /// 各線属性（線色、太さ、スタイル）に関しては、シェイプ側で設定された
        /// ものを優先する。
        /// </remarks>
        /// <param name="graphics">対象になるGraphicsクラスのインスタンス</param>
        /// <param name="magnification">表示スケール</param>
        public override int Play(System.Drawing.Graphics graphics, double magnification)
        {
            try
            {
                // Same rethrow pattern as the HDC overload, for a Graphics target.
                return base.Play(graphics, magnification);
            }
            catch (CFviException cfe)
            {
                throw new CFviException(cfe.ErrorCode, "FVIL::GDI::CFviGdiPoint::Play");
            }
        }
        // ================ / Graphics 対応 ================
        // ====( / CFviGdiPoint.Play.over.Graphics.cs )====================
        public override FVIL.Data.CFviRectangle GetClipRect()
        {
            try
            {
                // The clip rectangle comes entirely from the base class; only the error location
                // is rewritten.
                return base.GetClipRect();
            }
            catch (CFviException cfe)
            {
                throw new CFviException(cfe.ErrorCode, "FVIL::GDI::CFviGdiPoint::GetClipRect");
            }
        }

        ///<include file='../doc/CFviGdiFigure.xml' path='doc/method[@name="CheckFocusMarkPosition"]/*'/>
        public override int CheckFocusMarkPosition(FVIL.Data.CFviPoint mouse,double margin)
        {
            try
            {
                // The mouse position and margin go to the base check unchanged, and its position
                // code is returned as is.
                return base.CheckFocusMarkPosition(mouse, margin);
            }
            catch (CFviException cfe)
            {
                throw new CFviException(cfe.ErrorCode, "FVIL::GDI::CFviGdiPoint::CheckFocusMarkPosition");
            }
        }


        /// <summary>
        /// 使用されるカーソルのタイプを決め、グリップポジション毎にカーソル形を変えて起動する際のコールバック関数。
        /// </summary>
        /// <param name="sender">各ユーザがイベント登録したControl型のポインタが利用者に引き渡される。</param>
        /// <param name="grip_position">マウス位置が図形の輪郭線上のどのグリップポジションに位置しているか。</param>
        public override void ChangeCursor(Object sender,System.Windows.Forms.MouseEventArgs e, int grip_position)
        {
            // The sender must be a Control, otherwise the cast throws InvalidCastException.
            System.Windows.Forms.Control control = (System.Windows.Forms.Control)sender;

            // Grip position 0 leaves the cursor unchanged; every nonzero position shows SizeAll.
            if (grip_position != 0)
            {
                control.Cursor = System.Windows.Forms.Cursors.SizeAll;
            }
        }

        /// <summary>
        /// ドラッグでマウスを動かした時に登録したイベントに渡されるデータをもとに現在の図形を変形する時のコールバック関数。
        /// コールバック関数より直接図形情報を変形する。
        /// 点の変形は移動変形と同じ処理を行う。
        /// </summary>
        /// <param name="current">イベントが渡すマウスの現在位置。</param>
        /// <returns>変形をした時、trueを返す。変形しなかった時、falseを返す。</returns>
        public override bool ModifyFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
        {
            // A point has no shape to change, so a modify drag is handled exactly as a move.
            return this.MoveFigure(current, mouse_info, key_info);
        }

        /// <summary>
        /// ドラッグでマウスを動かした時に登録したイベントに渡されるデータをもとに現在の図形を移動する時のコールバック関数。
        /// コールバック関数より直接図形情報を移動する。
        /// </summary>
        /// <param name="current">イベントが渡すマウスの現在位置。</param>
        /// <param name="mouse_info">イベントが渡すマウスのステータス。</param>
        /// <param name="key_info">イベントが渡すキーボードのステータス。</param>
        /// <returns>移動をした時、trueを返す。移動しなかった時、falseを返す。</returns>
        public override bool MoveFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
        {
            // The whole move, and the decision whether one happened, is made by the base class.
            return base.MoveFigure(current, mouse_info, key_info);
        }

        /// <summary>
        /// ドラッグでマウスを動かした時に登録したイベントに渡されるデータをもとに現在の図形を回転する時のコールバック関数。
        /// コールバック関数より直接図形情報を変形する。
        /// </summary>
        /// <param name="current">イベントが渡すマウスの現在位置。</param>
        /// <returns>変形をした時、trueを返す。変形しなかった時、falseを返す。</returns>
        public override bool RotateFigure(CFviPoint current, MouseInfo mouse_info, KeyboardInfo key_info)
        {
            // Rotation is left entirely to the base class.
            return base.RotateFigure(current, mouse_info, key_info);
        }

        /// <summary>図形の基準位置（点の座標）</summary>
        [Category("Base Parameters")]
        [CFviDescription("P:FVIL.GDI.CFviGdiPoint.Position")]
        public override CFviPoint Position
        {
            get
            {
                // Each read builds a new CFviPoint from the current coordinates, so changing the
                // returned object does not move this figure; assign Position instead.
                return new CFviPoint(this.X, this.Y);
            }
            set
            {
                // A null value throws NullReferenceException before either coordinate is written.
                this.X = value.X;
                this.Y = value.Y;
            }
        }




        /// <summary>
        /// 点のＸ座標デジタル値
        /// </summary>
        [Category("Parameter")]
        [CFviDescription("P:FVIL.GDI.CFviGdiPoint.X")]
        public virtual unsafe double X
        {
            // Reads and writes a double at byte offset 208 of the native body with no bounds or
            // disposal check, so Body must still point to live memory.
            get { byte* body = (byte*)this.Body.ToPointer(); return *(double*)(body + 208); }
            set { byte* body = (byte*)this.Body.ToPointer(); *(double*)(body + 208) = value; }
        }

        /// <include file="../doc/CFviGdiPoint.xml" path="doc/property[@name=&quot;Y&quot;]/*" />
        [Category("Parameter")]
        [CFviDescription("P:FVIL.GDI.CFviGdiPoint.Y")]
        public virtual unsafe double Y
        {
            // Y sits at offset 216, the 8 bytes right after X, so the two coordinates are adjacent
            // doubles.
            get { byte* body = (byte*)this.Body.ToPointer(); return *(double*)(body + 216); }
            set { byte* body = (byte*)this.Body.ToPointer(); *(double*)(body + 216) = value; }
        }

        /// <include file="../doc/CFviGdiPoint.xml" path="doc/property[@name=&quot;Style&quot;]/*" />
        [Category("Visualization")]
        [CFviDescription("P:FVIL.GDI.CFviGdiPoint.Style")]
        public virtual unsafe FigureStyle Style
        {
            // The native integer is cast to FigureStyle without any range check.
            get { FVCL.GDI.CFvGdiPoint* body = (FVCL.GDI.CFvGdiPoint*)this.Body.ToPointer(); return (FigureStyle)FVCL.GDI.Module1.fvcxCGdiPoint_GetStyle(body); }
            set
            {
                FVCL.GDI.CFvGdiPoint* body = (FVCL.GDI.CFvGdiPoint*)this.Body.ToPointer();
                // The native setter returns false to refuse a style, which is reported as
                // CFviException with DataID 11.
                if (!FVCL.GDI.Module1.fvcxCGdiPoint_PutStyle(body, (int)value))
                {
                    throw new CFviException(DataID, "FVIL::GDI::CFviGdiPoint::Style::set");
                }
            }
        }

        /// <include file="../doc/CFviGdiPoint.xml" path="doc/property[@name=&quot;Size&quot;]/*" />
        [Category("Visualization")]
        [CFviDescription("P:FVIL.GDI.CFviGdiPoint.Size")]
        public virtual unsafe System.Drawing.Size Size
        {
            get
            {
                FVCL.GDI.CFvGdiPoint* body = (FVCL.GDI.CFvGdiPoint*)this.Body.ToPointer();
                // Reading takes Width and Height straight from the native structure, while writing
                // goes through the native Resize function, which may reject the pair.
                return new System.Drawing.Size(body->Width, body->Height);
            }
            set
            {
                FVCL.GDI.CFvGdiPoint* body = (FVCL.GDI.CFvGdiPoint*)this.Body.ToPointer();
                if (!FVCL.GDI.Module1.fvcxCGdiPoint_Resize(body, value.Width, value.Height))
                {
                    throw new CFviException(DataID, "FVIL::GDI::CFviGdiPoint::Size::set");
                }
            }
        }

        // キャストのオペレータ
        /// <summary>
        /// System.Drawing.PointFから CFviGdiPointへキャストを行う。
        /// </summary>
        /// <param name="src">変換するSystem.Drawing.PointFクラスのインスタンス</param>
        /// <returns>変換されたCFviGdiPointクラスのインスタンス</returns>
        public static explicit operator CFviGdiPoint(System.Drawing.PointF src)
        {
            // Builds a new point from the source through a constructor, so the cast always
            // allocates a fresh object.
            return new CFviGdiPoint(src);
        }

        // キャストのオペレータ
        /// <summary>
        /// System.Drawing.Pointから CFviGdiPointへキャストを行う。
        /// </summary>
        /// <param name="src">変換するSystem.Drawing.Pointクラスのインスタンス</param>
        /// <returns>変換されたCFviGdiPointクラスのインスタンス</returns>
        public static explicit operator CFviGdiPoint(System.Drawing.Point src)
        {
            return new CFviGdiPoint(src);
        }

        // キャストのオペレータ
        /// <summary>
        /// CFviPointから CFviGdiPointへキャストを行う。
        /// </summary>
        /// <param name="src">変換するCFviPointクラスのインスタンス</param>
        /// <returns>変換されたCFviGdiPointクラスのインスタンス</returns>
        public static explicit operator CFviGdiPoint(CFviPoint src)
        {
            return new CFviGdiPoint(src);
        }

        // キャストのオペレータ
        /// <summary>
        /// CFviGdiPointからCFviPointへキャストを行う。
        /// </summary>
        /// <param name="src">変換するCFviGdiPointクラスのインスタンス</param>
        /// <returns>変換されたCFviPointクラスのインスタンス</returns>
        public static explicit operator CFviPoint(CFviGdiPoint src)
        {
            // A null source throws NullReferenceException here.
            return src.ToCFviPoint();
        }

        // キャストのオペレータ
        /// <summary>
        /// CFviGdiPointからSystem.Drawing.Pointへキャストを行う。
        /// </summary>
        /// <param name="src">変換するCFviGdiPointクラスのインスタンス</param>
        /// <returns>変換されたSystem.Drawing.Pointクラスのインスタンス</returns>
        public static explicit operator System.Drawing.Point(CFviGdiPoint src)
        {
            return src.ToPoint();
        }

        /// <summary>
        /// CFviGdiPointからSystem.Drawing.PointFへキャストを行う。
        /// </summary>
        /// <param name="src">変換するCFviGdiPointクラスのインスタンス</param>
        /// <returns>変換されたSystem.Drawing.PointFクラスのインスタンス</returns>
        public static explicit operator System.Drawing.PointF(CFviGdiPoint src)
        {
            return src.ToPointF();
        }

        /// <include file="../doc/CFviGdiPoint.xml" path="doc/method[@name=&quot;ToCFviPoint&quot;]/*" />
        public virtual CFviPoint ToCFviPoint()
        {
            return new CFviPoint(this.X, this.Y);
        }

        /// <include file="../doc/CFviGdiPoint.xml" path="doc/method[@name=&quot;ToPoint&quot;]/*" />
        public virtual System.Drawing.Point ToPoint()
        {
            // Each coordinate is rounded by the native helper fvcxFvsrndL, not truncated by a
            // plain cast.
            return new System.Drawing.Point(FVCL.GDI.Module1.fvcxFvsrndL(X), FVCL.GDI.Module1.fvcxFvsrndL(Y));
        }

        /// <include file="../doc/CFviGdiPoint.xml" path="doc/method[@name=&quot;ToPointF&quot;]/*" />
        public virtual System.Drawing.PointF ToPointF()
        {
            // Narrowing to float can lose precision: 123456789.0 becomes 123456792f.
            return new System.Drawing.PointF((float)this.X, (float)this.Y);
        }
        internal unsafe FVCL.GDI.CFvGdiPoint* _fvcl()
        {
            // Gives other internal code the body typed as the native point structure; the pointer
            // is valid only while this instance is not disposed.
            return (FVCL.GDI.CFvGdiPoint*)this.Body.ToPointer();
        }

        /// <summary>
        /// このインスタンスが使用しているリソースを解放する。
        /// </summary>
        /// <param name="disposing">マネージリソースも解放する場合は true。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The finally block makes sure base.Dispose(true) runs even if the point-specific
                // cleanup throws.
                try
                {
                    DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                // On the finalizer path no managed cleanup runs; only the base release is made.
                base.Dispose(false);
            }
        }

    }
}
