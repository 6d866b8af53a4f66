/*
 * A tool window that lets the user set a pattern-registration rectangle on a CFviImageView, either
 * by drawing it by hand in the view's registration overlay or by picking one of the candidate
 * rectangles that blob analysis finds automatically. Load ties the form to the view: it turns on
 * the registration overlay, adds a detection overlay whose rectangles can be dragged, and
 * subscribes to the view's double-click. FormClosing undoes each of these hookups. The Manual
 * toggle, which a double-click or Reset can also flip, switches between the two overlays. Dragging
 * or resizing a candidate copies its rectangle into the registration overlay. OK and Cancel only
 * set DialogResult, and the pattern name is exposed through Caption.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using FVIL;
using FVIL.Data;
using FVIL.GDI;
using FVIL.Blob;
using FVIL.Morphology;
using FVIL.GeoTrans;
using FVIL.Conversion;

namespace FVIL.Forms
{
	/// <summary>
	/// パターン登録Form
	/// </summary>
	public class PatternRegistForm
		: System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.TextBox textPatternName;
		private System.Windows.Forms.GroupBox groupDetect;
		private System.Windows.Forms.GroupBox groupMark;
		private System.Windows.Forms.RadioButton radioMarkFree;
		private System.Windows.Forms.RadioButton radioMarkTopLeft;
		private System.Windows.Forms.RadioButton radioMarkCenter;
		private System.Windows.Forms.CheckBox checkManual;
		private System.Windows.Forms.Button buttonDetect1;
		private System.Windows.Forms.Button buttonDetect2;
		private System.Windows.Forms.Button buttonReset;

        /// <summary>
        /// Load reads this view to attach overlays and handlers, and FormClosing reads it to detach
        /// them, so it should be the same view between the two; every handler returns early or
        /// skips view work when it is null.
        /// </summary>
        private CFviImageView m_ImageView = null;//!<イメージビュー

        /// <summary>
        /// 検出確認用
        /// </summary>
        private CFviDrawFigure DetectOverlay = new CFviDrawFigure( false, false, true, ScalingMode.Unit );

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PatternRegistForm()
		{
			// With this constructor ImageView stays null, so no overlays are attached and the
			// detection and mark handlers return without doing anything.
			InitializeComponent();
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="view">イメージビュー</param>
		public PatternRegistForm( CFviImageView view )
		{
			InitializeComponent();

			// Must be set before the form loads, because Load is the only place the overlays and
			// event handlers are attached.
			ImageView = view;
		}

		/// <summary>
		/// ロード時処理
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
		private void PatternRegistToolbox_Load(object sender, System.EventArgs e)
		{
			//
			// イメージビュー連動
			//
			if( ImageView != null )
			{//イメージビュー設定済み
				//パターン登録オーバーレイのアクティブオン＆編集オフ
				ImageView.Display.OverlayPatternRegist.Active = true;
				ImageView.Display.OverlayPatternRegist.Enable = false;

                //オーバレイ追加
                ImageView.Display.Overlays.Add( DetectOverlay ); 
                // Moving or resizing a candidate figure raises Notify, and DetectOverlay_Notify
                // copies the figure into the registration rectangle.
                DetectOverlay.Notify += new FigureEventHandler( DetectOverlay_Notify );
                // The candidates follow the view's mouse, so they can be dragged.
                DetectOverlay.AddMouseEventHandler( ImageView );
                
				//登録矩形、中心マークの矩形をリセット
                ImageView.Display.OverlayPatternRegist.ResetRegistRect();

                //マウスダブルクリックで手動入力のオン/オフ
                ImageView.MouseDoubleClick += new MouseEventHandler( ImageView_MouseDoubleClick );
			}

			//中心表示オプションが未設定なら、初期値は中心
			if( (!radioMarkCenter.Checked)&&(!radioMarkTopLeft.Checked)&&(!radioMarkFree.Checked) )
				radioMarkCenter.Checked = true;
		}
		/// <summary>
		/// クローズ時処理
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <see cref="System.Windows.Forms.FormClosingEventArgs"/> that contains the event data.</param>
		private void PatternRegistToolbox_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			//
			// イメージビュー連動
			//
			if( ImageView != null )
			{
                //マウスダブルクリックで手動入力のオン/オフ
                ImageView.MouseDoubleClick -= new MouseEventHandler( ImageView_MouseDoubleClick );
                // Removing a newly created delegate for the same method works because delegates
                // compare equal by target and method; this stops a view that outlives the form
                // from calling into it after close.
                DetectOverlay.Notify -= new FigureEventHandler( DetectOverlay_Notify );
                DetectOverlay.DelMouseEventHandler( ImageView );
				//パターン登録オーバーレイを、非アクティブ＆編集オフ
				ImageView.Display.OverlayPatternRegist.Active = false;
				ImageView.Display.OverlayPatternRegist.Enable = false;

                //オーバレイ削除
                ImageView.Display.RemoveOverlay( DetectOverlay ); 

                //再描画
				ImageView.Refresh();
			}
		}
		/// <summary>
		/// OK押下時処理
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Close raises FormClosing, so the view is unhooked before the caller gets the result.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Cancel押下時処理
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			// The designer makes this the form's CancelButton, so pressing Escape also reaches
			// this handler.
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// 外部から表示するキャプション。
		/// （実際はパターン名フィールドだけど・・）
		/// </summary>
		public virtual string Caption
		{
			// Reads and writes the pattern-name text box directly, so a value set before showing
			// appears as the initial name.
			get{ return textPatternName.Text;	}
			set{ textPatternName.Text = value;	}
		}

        /// <summary>
        /// イメージビューへの参照
        /// </summary>
        public CFviImageView ImageView
        {
            get { return m_ImageView; }
            set { m_ImageView = value; }
        }

        /// <summary>
        /// Keeps the registration overlay in step with a candidate being dragged. Both in-progress
        /// and finished move and size events copy the rectangle, so the registration rectangle
        /// follows the mouse live. Other event types, and figures that are not CFviGdiRectangle,
        /// are ignored.
        /// </summary>
        private void DetectOverlay_Notify(object sender, FigureEventArgs e)
        {
            if( ImageView == null ) return;
            if( ImageView.Image == null ) return;
            CFviGdiRectangle rect = e.MouseInfo.Figure as CFviGdiRectangle;
            if( rect == null ) return;
            switch( e.Type )
            {//イベント判別
                case FigureEventType.FigureMoving:
                case FigureEventType.FigureMoved:
                case FigureEventType.FigureSizing:
                case FigureEventType.FigureSized:
                    ImageView.Display.OverlayPatternRegist.RegistRect.CopyFrom( rect.ToCFviRectangle() );
                    // The center mark is placed at the figure's Position offset by its Axis.
                    // UpdateCenterMark is called afterwards, so the chosen mark position is
                    // applied to it.
                    ImageView.Display.OverlayPatternRegist.CenterMark.CopyFrom( rect.Position + rect.Axis );
                    ImageView.Display.OverlayPatternRegist.UpdateCenterMark();
                    ImageView.Refresh();
                    break;
            }
        }

        /// <summary>
        /// 検出ボタンイベント
        /// </summary>
        private void buttonDetect_Click(object sender, System.EventArgs e)
        {
            // Runs for both Mode1 and Mode2. Old candidates are cleared even when detection later
            // fails.
            if( ImageView == null ){ return; }
            if( ImageView.Image == null ){ return; }
            DetectOverlay.Figures.Clear();

            // Works on a separate CFviImage object, so narrowing its Window below leaves the
            // view's image object unchanged.
            CFviImage image = new CFviImage( ImageView.Image, true );
            //画像の有効エリアを取り出し
            CFviRectangle imageRect = new CFviRectangle( image.Window );
            //表示部分を取り出し
            CFviRectangle visibleRect = ImageView.Display.VisibleRect;


            //表示範囲と画像の有効エリアの共通エリアを求める
            int left, top, right, bottom;
            {
                // Each edge takes the image's edge when it lies within the visible span [St, Ed)
                // and otherwise takes the visible edge. Example: visible X 100..740 and image X
                // 0..639 give left 100, because 0 is outside the span, and right 639, because 639
                // is inside it, so the width is 539.
                left   = ( visibleRect.St.X <= imageRect.St.X && imageRect.St.X < visibleRect.Ed.X )? (int)(imageRect.St.X): (int)(visibleRect.St.X);
                top    = ( visibleRect.St.Y <= imageRect.St.Y && imageRect.St.Y < visibleRect.Ed.Y )? (int)(imageRect.St.Y): (int)(visibleRect.St.Y);
                right  = ( visibleRect.St.X <= imageRect.Ed.X && imageRect.Ed.X < visibleRect.Ed.X )? (int)(imageRect.Ed.X): (int)(visibleRect.Ed.X);
                bottom = ( visibleRect.St.Y <= imageRect.Ed.Y && imageRect.Ed.Y < visibleRect.Ed.Y )? (int)(imageRect.Ed.Y): (int)(visibleRect.Ed.Y);
            }
            //共通エリアを画像に設定
            image.Window = new Rectangle( left, top, right - left, bottom - top );

            //検出実行
            CFviBlobResult result = null;
            CFviBlobList list = null;
            try
            {
                //レベルゲージを求める
                int xLevelGauge = image.Window.Width / 640;
                int yLevelGauge = image.Window.Height / 480;
                // Integer division gives the downscale level. A 1280x960 window gives levels 2 and
                // 2, so mag is 0.5. A 1000x400 window gives 1 and 0, the minimum is 0, and mag
                // falls back to 1.0, so windows narrower than 640 or shorter than 480 are
                // processed at full size.
                int levelGauge = System.Math.Min( xLevelGauge, yLevelGauge );
                double mag = ( levelGauge > 0 )? ( 1.0 / levelGauge ): 1.0;

                result = new CFviBlobResult();
                // Only the Mode1 button selects Detect1; any other sender runs Detect2.
                if( Object.ReferenceEquals( sender, buttonDetect1 ) )
                    list = Detect1( image, result, mag );
                else
                    list = Detect2( image, result, mag );

                //比較用ブロブデータ
                CFviBlobData data = new CFviBlobData();
                //結果表示用にリストの各要素を描画オーバーレイに変換
                foreach( braderio.ValuePair<braderio.FHANDLE, uint> item in list )
                {
                    // The list item is boxed to object because CopyFrom takes the item in that
                    // form.
                    object obj = item;
                    data.CopyFrom( obj );

                    Point pos = image.Window.Location;
                    // Blob coordinates are in the downscaled window, so they are divided by mag
                    // and offset by the window origin, then padded by 20 pixels. Example: mag 0.5,
                    // origin (100,50) and XMin 10 give 100 + 20 - 20 = 100.
                    double xmin = pos.X + data.XMin / mag - 20;
                    double ymin = pos.Y + data.YMin / mag - 20;
                    double xmax = pos.X + data.XMax / mag + 20;
                    double ymax = pos.Y + data.YMax / mag + 20;
                    // Clamps the padded box to the window; the right and bottom limits subtract 1
                    // because Ed is treated as the last pixel inside.
                    if( xmin < image.Window.X )
                        xmin = image.Window.X;
                    if( ymin < image.Window.Y )
                        ymin = image.Window.Y;
                    if( xmax > image.Window.X + image.Window.Width - 1 )
                        xmax = image.Window.X + image.Window.Width - 1;
                    if( ymax > image.Window.Y + image.Window.Height - 1 )
                        ymax = image.Window.Y + image.Window.Height - 1;

        	        CFviRectangle figRect = new CFviRectangle();
                    figRect.St = new CFviPoint( xmin, ymin );
                    figRect.Ed = new CFviPoint( xmax, ymax );
                    CFviGdiRectangle fig = new CFviGdiRectangle( figRect );
                    fig.Pen.Color = Color.Red;
                    fig.AxisVisible = false;
                    DetectOverlay.Figures.Add( fig );
                }

                // Turning Manual off raises checkManual_CheckedChanged, which activates the
                // detection overlay so the new candidates show and can be dragged. If Manual is
                // already off, no event fires and the overlay stays active.
                if( checkManual.Checked )
                    checkManual.Checked = false;
                ImageView.Refresh();
            }
            catch( Exception exp )
            {
                // Detection errors are reported here instead of propagating, and any figures added
                // before the failure stay in the overlay.
                MessageBox.Show( this, exp.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            finally
            {
                // Disposed on both success and failure; the drawn figures were built from plain
                // coordinate values, so they do not depend on these objects.
                if( result != null )
                    result.Dispose();

                if( list != null )
                    list.Dispose();
            }
        }

        /// <summary>
        /// リセットボタンイベント
        /// </summary>
        private void buttonReset_Click(object sender, System.EventArgs e)
        {
            // Candidate figures are not cleared here. They stay in the detection overlay, but
            // switching to Manual makes that overlay inactive.
            if( ImageView != null )
            {
                //登録矩形、中心マークの矩形をリセット
                ImageView.Display.OverlayPatternRegist.ResetRegistRect();
                if( !checkManual.Checked )
                    checkManual.Checked = true;

                ImageView.Refresh();
            }
        }

        /// <summary>
        /// 手動入力切り替え
        /// </summary>
        private void checkManual_CheckedChanged(object sender, System.EventArgs e)
        {
            // The detection overlay is active exactly when Manual is off. The registration
            // overlay's Active is set to the opposite of that, and its Enable to the same value.
            // DetectOverlay is updated even without a view.
            DetectOverlay.Active = ( ! checkManual.Checked );
            if( ImageView != null )
            { 
                //入力オン
                ImageView.Display.OverlayPatternRegist.Active = ( ! DetectOverlay.Active );
                ImageView.Display.OverlayPatternRegist.Enable = DetectOverlay.Active;

                //再描画
                ImageView.Refresh();
            }
        }

        /// <summary>
        /// マウスダブルクリックで手動入力のオン/オフ
        /// </summary>
        private void ImageView_MouseDoubleClick(object sender, System.EventArgs e)
        {
            // Only flips the toggle; checkManual_CheckedChanged does the overlay switching. The
            // EventArgs parameter fits MouseEventHandler through delegate parameter
            // contravariance.
            checkManual.Checked = ( ! checkManual.Checked );
		}

        /// <summary>
        /// モード１
        /// </summary>
        /// <param name="image">対象画像</param>
        /// <param name="result">ブロブ解析結果</param>
        /// <param name="mag">倍率</param>
        private CFviBlobList Detect1( 
		    CFviImage image, 
		    CFviBlobResult result, 
		    double mag
		)
		{
		    // source starts as the caller's image and is replaced only when a conversion is
		    // needed. The finally block uses this to dispose only the images created here.
		    CFviImage source = image;
		    CFviImage init = null;
		    CFviImage dest = null;
		    try
		    {
    			//カラーはだめだめ	
    			if( ( source.ImageType != ImageType.UC8 )
    				|| ( source.Channel != 1 ) )
    			{
    				source = source.ConvertToGray( 0, 0 );
    			}

    			// The resample target is the source size times mag; for example, 1280x960 at mag
    			// 0.5 gives 640x480.
    			int width = Math.Round( source.HorzSize * mag );
                int height = Math.Round( source.VertSize * mag );
                ImageType type = source.ImageType;
                int channel = source.Channel;
                init = new CFviImage( width, height, type, channel );

                //リサンプリングオブジェクト
		        CFviScale resample = new CFviScale();
		        resample.SrcImages[0] = source;
		        resample.DstImages[0] = init;
		        resample.MagnificationOfHorz = mag;
		        resample.MagnificationOfVert = mag;
    	        resample.SamplingMode = SamplingMode.Bilinear;
    	        resample.ClearBackMode = false;
    	        resample.Execute();

                //結果画像作成
    			int hSize = init.HorzSize;
    			int vSize = init.VertSize;
				int channel2 = init.Channel;
				Rectangle arRect = init.Window;		
    			// dest is a binary image with init's size, channel count and Window, so blob
    			// coordinates are in the downscaled window's space.
    			dest = new CFviImage( hSize, vSize, ImageType.BIN, channel2 );
    			dest.Window = arRect;		
    
    			//2値化しまーーす
    			CFviBinarizeDiscrimination binarizeDiscrimination = new CFviBinarizeDiscrimination();
    			binarizeDiscrimination.SrcImages[0] = init;
    			binarizeDiscrimination.DstImages[0] = dest;
    			// The binarization sets no threshold here; CFviBinarizeDiscrimination works on
    			// init as it is configured by default.
    			binarizeDiscrimination.Execute();

    			//ブロブ解析実行
    			CFviBlob blob = new CFviBlob( dest, result );
    			// White pixels are the objects, and pixels join a blob only through 4-neighbour
    			// contact.
    			blob.Param.ColorMode = ObjectColor.White;
    			blob.Param.Neighborhood = Neighborhood.Four;
    			blob.Execute();

    			//リストを取得			
    			CFviBlobList tmpList = result.GetBlobList();

    			CFviBlobData data = new CFviBlobData();

    			// Up to four passes, each keeping only blobs whose Rect1Area lies in the range
    			// from the current mean to the max, and stopping once 30 or fewer remain. Example:
    			// areas 10, 10, 10 and 50 give a mean of 20, so only the 50 survives. If all areas
    			// are equal, the range spans only that value and the passes remove little or
    			// nothing.
    			for( int i = 0; i < 4; i ++)
    			{
    				if( tmpList.Count <= 30 )
    				{
    					break;
    				}
    
    				//面積Pix統計リストを取得
    				List<double> arrayPix = new List<double>( tmpList.Count );
    				foreach( braderio.ValuePair<braderio.FHANDLE,uint> item in tmpList )
    				{
    				    object obj = item;
    					//ブロブデータ読み込んで
    					data.CopyFrom( obj );

    					//Pix面積を取り出す
    					arrayPix.Add( data.Rect1Area );
    				}

    				Statistics stPix = new Statistics( arrayPix );

    				List<CFviBlobFilterRange> filterRanges = new List<CFviBlobFilterRange>();
    				filterRanges.Add( 
    					new CFviBlobFilterRange( 
    					    FeatureType.Rect1Area, 
    					    stPix.Mean, 
    					    stPix.Max
    				    ) 
    				);

    				tmpList.RefilterList( filterRanges );
    			}

    			//念のためのソーティング
    			if( tmpList.Count > 1 )
    			{
    				// Descending order puts the largest candidate first in the returned list.
    				tmpList.SortList( 
    					FeatureType.Rect1Area,
    					SortDirect.Descending
    					);
    			}

                // The list belongs to the caller, which disposes it together with result in
                // buttonDetect_Click.
                return tmpList;
		    }
		    finally
		    {
                // The gray copy is disposed only if one was made, and init only if it is not
                // source. Images passed in stay with the caller.
                if( ! Object.ReferenceEquals( source, image ) )
                    source.Dispose();
                if( ! Object.ReferenceEquals( init, source ) )
                    init.Dispose();
                if( dest != null )
                    dest.Dispose();
		    }
		}

        /// <summary>
        /// モード２
        /// </summary>
        /// <param name="image">対象画像</param>
        /// <param name="result">ブロブ解析結果</param>
        /// <param name="mag">倍率</param>
        private CFviBlobList Detect2( 
		    CFviImage image, 
		    CFviBlobResult result, 
		    double mag
		)
		{
		    // Same ownership scheme as Detect1: source is replaced only by a gray conversion, and
		    // the finally block disposes only images created here.
		    CFviImage source = image;
		    CFviImage init = null;
		    CFviImage dest = null;
		    try
		    {
    			//カラーだめだめ	
    			if( ( source.ImageType != ImageType.UC8 )
    				|| ( source.Channel != 1 ) )
    			{
    				source = source.ConvertToGray( 0, 0 );
    			}
    
                int size = Math.Round( source.HorzSize * mag );
                int height = Math.Round( source.VertSize * mag );
                ImageType type = source.ImageType;
                int channel = source.Channel;
                init = new CFviImage( size, height, type, channel );

                //リサンプリングオブジェクト
		        CFviScale resample = new CFviScale();
		        resample.SrcImages[0] = source;
		        resample.DstImages[0] = init;
		        resample.MagnificationOfHorz = mag;
		        resample.MagnificationOfVert = mag;
    	        resample.SamplingMode = SamplingMode.Bilinear;
    	        resample.ClearBackMode = false;
    	        resample.Execute();

    			// toFive holds the thresholded image before erosion. It is disposed in the inner
    			// finally as soon as dest has been produced, or when these steps fail.
    			CFviImage toFive = null;
		        try
		        {
        			int hSize = init.HorzSize;
        			int vSize = init.VertSize;
				    int channel2 = init.Channel;
				    Rectangle arRect = init.Window;				
        
        			//作業用1
        			toFive = new CFviImage( hSize, vSize, ImageType.BIN, channel2 );
        			toFive.Window = arRect;		
        
                    //結果画像作成
        			dest = new CFviImage( hSize, vSize, ImageType.BIN, channel2 );
        			// Both work images copy init's Window, so the binarization and erosion cover
        			// the same area as the resampled image.
        			dest.Window = arRect;	
        
        			//
        			//いろいろして2値化	
        			//
        			CFviBinarizeShiftAverage binarizeShiftAverage = new CFviBinarizeShiftAverage();
        			// Thresholds over an 11 by 11 area with offset -10; BorderMode Continuous sets
        			// how pixels near the image edge are handled.
        			binarizeShiftAverage.SrcImages[0] = init;
        			binarizeShiftAverage.DstImages[0] = toFive;
        			binarizeShiftAverage.AreaHorzSize = 11;
        			binarizeShiftAverage.AreaVertSize = 11;
        			binarizeShiftAverage.Offset = -10;
        			binarizeShiftAverage.BorderMode = FVIL.Filter.BorderMode.Continuous;
        			binarizeShiftAverage.BorderValue = 0.0;
        			binarizeShiftAverage.Execute();
         
        			// The eroded result in dest, not the raw threshold image, is what blob
        			// analysis sees; FilterNum sets the erosion count to 3.
        			CFviErosion3x3 erosion3x3 = new CFviErosion3x3();
        			erosion3x3.SrcImages[0] = toFive;
        			erosion3x3.DstImages[0] = dest;
        			erosion3x3.FilterNum = 3;
        			erosion3x3.Execute();
		        }
		        finally
		        {
                    if( toFive != null )
        			    toFive.Dispose();
		        }
 
    			//ブロブ解析実行
    			CFviBlob blob = new CFviBlob( dest, result );
    			blob.Param.ColorMode = ObjectColor.White;
    			blob.Param.Neighborhood = Neighborhood.Four;
    			blob.Execute();

                //
    			//---再チェック---
    			//
    			// 微小な面積（平均値より小さいもの）を削除
    			// 上記処理を４回繰り返す
    			//
   			    CFviBlobList  tmpList = result.GetBlobList();

    			//面積で引っかかると削除されるフィルター
    			for( int i=0; i<4; i++) //とりあえず４回まで
    			{
    				// Same stop rule and mean-to-max area filter as Detect1, but the list computes
    				// the statistics itself through GetStatistics on Rect1Area.
    				if( tmpList.Count <= 30 )
    				{
    					break;
    				}

    				//統計取得
    				Statistics st =	tmpList.GetStatistics( "Rect1Area" );
    				//フィルターかける	
    				tmpList.RefilterList(
                        new CFviBlobFilterRange[]
                        {
		                    new CFviBlobFilterRange(
					            FeatureType.Rect1Area, st.Mean, st.Max
					        ),
                        }
				    );	                           
                }

    			//念のためのソーティング
    			if( tmpList.Count > 1 )
    			{
    				// Largest area first, matching Detect1, so both modes give candidates in the
    				// same order.
    				tmpList.SortList( 
    					FeatureType.Rect1Area,
    					SortDirect.Descending
    					);
    			}

			    return tmpList;
		    }
		    finally
		    {
                if( ! Object.ReferenceEquals( source, image ) )
                    source.Dispose();
                if( ! Object.ReferenceEquals( init, source ) )
                    init.Dispose();
                if( dest != null )
                    dest.Dispose();
		    }
		}

        /// <summary>
        /// 中心マーク表示
        /// </summary>
        private void radioMarkCenter_CheckedChanged(object sender, System.EventArgs e)
        {
            // Without a view or image the selection is not applied to the overlay. The handler
            // runs on both checking and unchecking, since it never tests Checked.
            if( ImageView == null ){ return; }
            if( ImageView.Image == null ){ return; }

            //中心表示設定
            ImageView.Display.OverlayPatternRegist.CenterMarkPosition = CenterMarkPosition.Center;
            ImageView.Display.OverlayPatternRegist.UpdateCenterMark();
            ImageView.Refresh();
        }
        /// <summary>
        /// 中心マーク表示
        /// </summary>
        private void radioMarkTopLeft_CheckedChanged(object sender, System.EventArgs e)
        {
            // Same early returns as the Center handler, and it also runs whether the button is
            // being checked or unchecked.
            if( ImageView == null ){ return; }
            if( ImageView.Image == null ){ return; }

            //中心表示設定
            ImageView.Display.OverlayPatternRegist.CenterMarkPosition = CenterMarkPosition.TopLeft;
            ImageView.Display.OverlayPatternRegist.UpdateCenterMark();
            ImageView.Refresh();
        }
        /// <summary>
        /// 中心マーク表示
        /// </summary>
        private void radioMarkFree_CheckedChanged(object sender, System.EventArgs e)
        {
            // Free mode is set the same way. Dragging a candidate still repositions the mark,
            // because DetectOverlay_Notify copies the mark before calling UpdateCenterMark.
            if( ImageView == null ){ return; }
            if( ImageView.Image == null ){ return; }

            //中心表示設定
            ImageView.Display.OverlayPatternRegist.CenterMarkPosition = CenterMarkPosition.Free;
            ImageView.Display.OverlayPatternRegist.UpdateCenterMark();
            ImageView.Refresh();
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only designer components are disposed here; the overlays are detached from the view
			// in FormClosing, not here.
			if( disposing )
			{
			    if(components != null)
			    {
				    components.Dispose();
			    }
			}
			base.Dispose( disposing );
		}

		#region Windows Form デザイナ で生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.textPatternName = new System.Windows.Forms.TextBox();
            this.groupDetect = new System.Windows.Forms.GroupBox();
            this.buttonDetect2 = new System.Windows.Forms.Button();
            this.buttonDetect1 = new System.Windows.Forms.Button();
            this.checkManual = new System.Windows.Forms.CheckBox();
            this.groupMark = new System.Windows.Forms.GroupBox();
            this.radioMarkCenter = new System.Windows.Forms.RadioButton();
            this.radioMarkFree = new System.Windows.Forms.RadioButton();
            this.radioMarkTopLeft = new System.Windows.Forms.RadioButton();
            this.buttonReset = new System.Windows.Forms.Button();
            this.groupDetect.SuspendLayout();
            this.groupMark.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(335, 7);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(96, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(335, 36);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(96, 23);
            this.buttonCancel.TabIndex = 6;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // textPatternName
            // 
            this.textPatternName.Location = new System.Drawing.Point(9, 7);
            this.textPatternName.Name = "textPatternName";
            this.textPatternName.Size = new System.Drawing.Size(226, 19);
            this.textPatternName.TabIndex = 0;
            // 
            // groupDetect
            // 
            this.groupDetect.Controls.Add(this.buttonDetect2);
            this.groupDetect.Controls.Add(this.buttonDetect1);
            this.groupDetect.Location = new System.Drawing.Point(9, 32);
            this.groupDetect.Name = "groupDetect";
            this.groupDetect.Size = new System.Drawing.Size(148, 60);
            this.groupDetect.TabIndex = 1;
            this.groupDetect.TabStop = false;
            this.groupDetect.Text = "Auto Detection";
            // 
            // buttonDetect2
            // 
            this.buttonDetect2.Location = new System.Drawing.Point(75, 22);
            this.buttonDetect2.Name = "buttonDetect2";
            this.buttonDetect2.Size = new System.Drawing.Size(64, 23);
            this.buttonDetect2.TabIndex = 1;
            this.buttonDetect2.Text = "Mode2";
            this.buttonDetect2.UseVisualStyleBackColor = true;
            this.buttonDetect2.Click += new System.EventHandler(this.buttonDetect_Click);
            // 
            // buttonDetect1
            // 
            this.buttonDetect1.Location = new System.Drawing.Point(6, 22);
            this.buttonDetect1.Name = "buttonDetect1";
            this.buttonDetect1.Size = new System.Drawing.Size(64, 23);
            this.buttonDetect1.TabIndex = 0;
            this.buttonDetect1.Text = "Mode1";
            this.buttonDetect1.UseVisualStyleBackColor = true;
            this.buttonDetect1.Click += new System.EventHandler(this.buttonDetect_Click);
            // 
            // checkManual
            // 
            this.checkManual.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkManual.Checked = true;
            this.checkManual.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkManual.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkManual.Location = new System.Drawing.Point(171, 67);
            this.checkManual.Name = "checkManual";
            this.checkManual.Size = new System.Drawing.Size(64, 25);
            this.checkManual.TabIndex = 3;
            this.checkManual.Text = "Manual";
            this.checkManual.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.checkManual.UseVisualStyleBackColor = false;
            this.checkManual.CheckedChanged += new System.EventHandler(this.checkManual_CheckedChanged);
            // 
            // groupMark
            // 
            this.groupMark.Controls.Add(this.radioMarkCenter);
            this.groupMark.Controls.Add(this.radioMarkFree);
            this.groupMark.Controls.Add(this.radioMarkTopLeft);
            this.groupMark.Location = new System.Drawing.Point(253, 3);
            this.groupMark.Name = "groupMark";
            this.groupMark.Size = new System.Drawing.Size(76, 89);
            this.groupMark.TabIndex = 4;
            this.groupMark.TabStop = false;
            this.groupMark.Text = "Mark";
            // 
            // radioMarkCenter
            // 
            this.radioMarkCenter.AutoSize = true;
            this.radioMarkCenter.Location = new System.Drawing.Point(6, 18);
            this.radioMarkCenter.Name = "radioMarkCenter";
            this.radioMarkCenter.Size = new System.Drawing.Size(57, 16);
            this.radioMarkCenter.TabIndex = 0;
            this.radioMarkCenter.TabStop = true;
            this.radioMarkCenter.Text = "Center";
            this.radioMarkCenter.UseVisualStyleBackColor = true;
            this.radioMarkCenter.CheckedChanged += new System.EventHandler(this.radioMarkCenter_CheckedChanged);
            // 
            // radioMarkFree
            // 
            this.radioMarkFree.AutoSize = true;
            this.radioMarkFree.Location = new System.Drawing.Point(6, 64);
            this.radioMarkFree.Name = "radioMarkFree";
            this.radioMarkFree.Size = new System.Drawing.Size(46, 16);
            this.radioMarkFree.TabIndex = 2;
            this.radioMarkFree.TabStop = true;
            this.radioMarkFree.Text = "Free";
            this.radioMarkFree.UseVisualStyleBackColor = true;
            this.radioMarkFree.CheckedChanged += new System.EventHandler(this.radioMarkFree_CheckedChanged);
            // 
            // radioMarkTopLeft
            // 
            this.radioMarkTopLeft.AutoSize = true;
            this.radioMarkTopLeft.Location = new System.Drawing.Point(6, 41);
            this.radioMarkTopLeft.Name = "radioMarkTopLeft";
            this.radioMarkTopLeft.Size = new System.Drawing.Size(62, 16);
            this.radioMarkTopLeft.TabIndex = 1;
            this.radioMarkTopLeft.TabStop = true;
            this.radioMarkTopLeft.Text = "TopLeft";
            this.radioMarkTopLeft.UseVisualStyleBackColor = true;
            this.radioMarkTopLeft.CheckedChanged += new System.EventHandler(this.radioMarkTopLeft_CheckedChanged);
            // 
            // buttonReset
            // 
            this.buttonReset.Location = new System.Drawing.Point(171, 37);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new System.Drawing.Size(64, 23);
            this.buttonReset.TabIndex = 2;
            this.buttonReset.Text = "Reset";
            this.buttonReset.UseVisualStyleBackColor = true;
            this.buttonReset.Click += new System.EventHandler(this.buttonReset_Click);
            // 
            // PatternRegistForm
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(439, 106);
            this.Controls.Add(this.buttonReset);
            this.Controls.Add(this.groupMark);
            this.Controls.Add(this.checkManual);
            this.Controls.Add(this.groupDetect);
            this.Controls.Add(this.textPatternName);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "PatternRegistForm";
            this.ShowInTaskbar = false;
            this.Text = "Pattern register";
            this.Load += new System.EventHandler(this.PatternRegistToolbox_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PatternRegistToolbox_FormClosing);
            this.groupDetect.ResumeLayout(false);
            this.groupMark.ResumeLayout(false);
            this.groupMark.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
