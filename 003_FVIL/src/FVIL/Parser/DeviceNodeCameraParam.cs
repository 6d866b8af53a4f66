/*
 * Represents one camera parameter set as a tree node, named from its CameraParam, and keeps it in
 * step with the camera list of an IAuxCamera parser configuration. Connect builds one node per
 * list entry, and Disconnect removes the node and its entry. OpenSelectDialog edits a copy and
 * writes it back into the list on OK. OpenPropertyDialog shows a modeless dialog over another copy
 * and applies it to Info when that dialog closes with OK. Dispose closes the dialog and clears the
 * setup flag, and Setup sets the flag again.
 */
using System;
using System.Windows.Forms;
using FVIL;
using FVIL.Imaging;
using FVIL.Parser;
using FVIL.Log;

namespace FVIL.Parser
{
	/// <summary>
	/// ＩＴで使われるデバイスのノード
    /// - カメラのパラメータを保持する
	/// </summary> 
	internal class DeviceNodeCameraParam : TreeNode , IDisposable,  IDefaultAction
	{

        /// <summary>
        /// 初期化したかどうか
        /// </summary>
        private bool m_IsSetuped = false;

        /// <summary>
        /// プロパティダイアログ
        /// </summary>
        private System.Windows.Forms.Form   m_PropertyDialog = null;

        /// <summary>
        /// カメラ情報
        /// </summary>
        private CameraParam m_Info = new FVIL.Imaging.CameraParam();


		/// ------------------------------------------------------------
        // 作成
		/// ------------------------------------------------------------

		/// <summary>
        /// コンストラクタ
		/// </summary>
		public DeviceNodeCameraParam()
		{

		}

		/// <summary>
        /// コンストラクタ
		/// </summary>
        public DeviceNodeCameraParam(CameraParam info)
		{
			Update(info);
		}

		/// <summary>
        /// コンストラクタ
		/// </summary>
        public DeviceNodeCameraParam(CameraParam info , string name , string icon )
        {
			this.Info = info;
            this.Name = name;
            this.Text = name;
            this.ImageKey = icon;
            this.SelectedImageKey = icon;
        }

		/// <summary>
		/// デストラクタ
        /// </summary>
		~DeviceNodeCameraParam()
		{
			Dispose();
		}


		/// ------------------------------------------------------------
        /// 接続と切断
		/// ------------------------------------------------------------

		/// <summary>
        /// 装置を接続する
		/// </summary>
        static public DeviceNodeCameraParam[] Connect( ParserInfo config )
        {
            // The config must also implement IAuxCamera, or this cast throws InvalidCastException
            // before any node is made.
            var aux = (IAuxCamera)config;    
            int count = aux.Params.Length;
			DeviceNodeCameraParam[] nodes = new DeviceNodeCameraParam[ count ];

			for( int i=0; i<count; i++ )
			{
                try
				{
					nodes[i] = new DeviceNodeCameraParam( aux.Params[i] );
				}
				catch( Exception ex )
				{
					// A failed entry is logged and its slot stays null, so three params with the
					// second failing return [node, null, node].
					ProcessLog.Logs.Add( LogLevel.Error , ex.Message );
				}
			}

            return nodes;
        }



		/// <summary>
        /// 装置を切断する
		/// </summary>
        public virtual void Disconnect( ParserInfo config )
        {
			// The list entry is looked up by this node's Info. When Find returns a negative index,
			// the list is left as it is.
			CameraParam backup = this.Info;

            Dispose();
            Remove();

            var aux = (IAuxCamera)config;
			int index = ArrayTool.Find<CameraParam>( aux.Params , backup );
			if( 0 <= index )
			{
				aux.Params = ArrayTool.RemoveAt<CameraParam>( aux.Params , index ).ToArray();
			}
		}


		/// ------------------------------------------------------------
        // 更新
		/// ------------------------------------------------------------

		public virtual void Update( CameraParam info )
		{
			// Name and text take the form Type[Index]; for example, a type Foo with index 2 gives
			// "Foo[2]".
			string name = string.Format("{0}[{1}]", info.Type, info.Index);
			this.Info = info;
            this.Name = name;
			this.Text = name;
		}


		/// ------------------------------------------------------------
        /// セットアップ
		/// ------------------------------------------------------------

		/// <summary>
        /// 初期化したかどうかを取得する
		/// </summary>
		public virtual bool IsSetuped 
        {
            get
            {
                return m_IsSetuped;
            }
            protected set
            {
                m_IsSetuped = value;
            }
        }


		/// <summary>
        /// セットアップする
		/// </summary>
        public virtual void Setup()
        {
            // Setup only sets the flag, so a second call does nothing. Dispose clears the flag, so
            // the next Setup sets it again.
            if ( IsSetuped ){ return; }
            IsSetuped = true;
        }



		/// <summary>
        /// 解放する
		/// </summary>
        public virtual void Dispose()
        {
            // Closing an open property dialog fires its FormClosed handler, which applies an OK
            // result and resets PropertyDialog. The next line clears the field in any case.
            if ( PropertyDialog != null )
            {
                PropertyDialog.Close();
            } 

			PropertyDialog = null;
            IsSetuped = false;
        }


		/// ------------------------------------------------------------
		/// パラメータ
		/// ------------------------------------------------------------

		/// <summary>
		/// Info
		/// </summary>
		public virtual CameraParam Info
		{
			get
			{
				return m_Info;
			}
			set
			{
				m_Info = value;
			}
		}


		/// <summary>
		/// プロパティダイアログを開く
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		object IDefaultAction.DefaultAction( object sender , System.EventArgs e  )
		{
			return this.OpenPropertyDialog( sender as Form );
		}


		/// ------------------------------------------------------------
		/// ダイアログ
		/// ------------------------------------------------------------

		/// <summary>
		/// 選択ダイアログを開く
		/// </summary>
		public virtual DialogResult OpenSelectDialog( System.Windows.Forms.Form owner , ParserInfo parser_info , params object[] options ) 
		{
			DialogResult	result = DialogResult.Cancel;

			// The select dialog works on a copy, so Cancel leaves both Info and the parser list
			// untouched.
			CameraParam backup = new CameraParam();
			backup.CopyFrom(this.Info);

			Form dlg = backup.CreateSelectDialog( options );
            dlg.StartPosition	= FormStartPosition.Manual;
            dlg.Location = ScreenTool.GetNeighborPosition(dlg.Width, dlg.Height);
			result = dlg.ShowDialog(owner);

			if( result == DialogResult.OK)
			{
                var aux = (IAuxCamera)parser_info;    
                int index = ArrayTool.Find<CameraParam>( aux.Params , Info );
				// When Info is not in the list, the copy is appended; otherwise it replaces the
				// entry at the found index. Either way the node is then disposed, renamed and set
				// up again. For example, an Info found at index 1 makes Params[1] the new copy.
				if( 0 > index )
				{
					this.Dispose();
                    aux.Params = ArrayTool.Add<CameraParam>( aux.Params , backup ).ToArray();
					this.Update( backup );
                    this.Setup();
				}
				else
				{
					this.Dispose();
                    aux.Params[index] = backup;
					this.Update( backup );
					this.Setup();
				}
			}

			return result;
		}


		/// <summary>
		/// プロパティダイアログ
		/// </summary>
		public virtual Form PropertyDialog
		{
			get
			{
				return m_PropertyDialog;
			}
			set
			{
				m_PropertyDialog = value;
			}
		}

		/// <summary>
		/// プロパティダイアログを開く
		/// </summary>
		public virtual Form OpenPropertyDialog( System.Windows.Forms.Form owner , params object[] options )
		{
			// Each node has at most one property dialog. A call made while it is open only
			// restores it from minimized and returns the same form.
			if( null == PropertyDialog )
			{
				CameraParam param = new CameraParam();
				param.CopyFrom(this.Info);

				Form dialog = param.CreatePropertyDialog(options);
				// When CreatePropertyDialog returns null, a not-supported message is shown and
				// null is returned, and PropertyDialog stays unset.
				if( null == dialog )
				{
					MessageBox.Show( owner  ,
						_SetUp.GetDescription("F:FVIL.ErrorCode.NOT_SUPPORTED") , "Exclamation" ,
						MessageBoxButtons.OK , MessageBoxIcon.Exclamation);

					return null;
				}

				this.PropertyDialog	  = dialog;
				this.PropertyDialog.Owner = owner;
                this.PropertyDialog.StartPosition = FormStartPosition.Manual;
				this.PropertyDialog.Location = ScreenTool.GetNeighborPosition(PropertyDialog.Width, PropertyDialog.Height);

				this.PropertyDialog.FormClosed += new System.Windows.Forms.FormClosedEventHandler(
					( object sender , FormClosedEventArgs e ) => 
					{
						// エラーが発生してもパラメータを維持する
						try
						{
                            // Edits reach Info only when the dialog closes with OK. Any exception
                            // while applying them is swallowed, so PropertyDialog is still reset
                            // below.
                            if (this.PropertyDialog.DialogResult == DialogResult.OK && this.Info != param)
                            {
                                this.Info.CopyFrom(param);
                                this.Update(this.Info);
                            }
						}
						catch( Exception )
						{
						}

						// Clearing the field lets the next OpenPropertyDialog call create a fresh
						// dialog.
						this.PropertyDialog = null;
                    }
				);

				this.PropertyDialog.Show(owner);
			}
			else if( this.PropertyDialog.WindowState == System.Windows.Forms.FormWindowState.Minimized )
			{
				this.PropertyDialog.WindowState = System.Windows.Forms.FormWindowState.Normal;
			}

			return PropertyDialog;
		}
	}
}
