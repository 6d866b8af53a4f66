/*
 * Keeps a delegate alive by holding a normal GCHandle to it, so a native function pointer taken
 * from it stays valid until the handle is freed. Set replaces whatever delegate is held, and
 * Clear, Dispose and FinalizeBody free the handle. GetFunctionPointer reads the handle's current
 * target and casts it to Delegate, so Set must have been called first and T must be a delegate
 * type.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace FVIL.Video{
	/// <summary>デリゲート型の変換オブジェクト</summary>
	/// <typeparam name="T">デリゲートの型（既存のデリゲート ※Hanlder系とかから使用する）</typeparam>
	/// <remarks>GCのコレクトから回避させるためのクラス（ここで宣言したデリゲートは参照カウンタが減らない）</remarks>
	internal class CDelegateConverter<T> : IDisposable
	{
		private GCHandle m_handle;
		/// <summary>デフォルトコンストラクタ</summary>
		public CDelegateConverter():base()
		{}
		/// <summary>デリゲートからデリゲート型の変換オブジェクトを生成する。</summary>
		/// <param name="dg">デリゲート</param>
		public CDelegateConverter(T dg)
		{Set(dg);}
		/// <summary>変換オブジェクトが参照しているデリゲートへの参照を破棄し，
		/// 変換オブジェクトを未初期化状態に戻す</summary>
		private void Destruct()
		{Clear();}
		/// <summary>変換オブジェクトが参照しているデリゲートへの参照を破棄し，変換オブジェクトを未初期化状態に戻す</summary>
		public void Clear()
		{if(this.m_handle.IsAllocated){this.m_handle.Free();}}
		/// <summary>変換オブジェクトが参照しているデリゲートへの参照を破棄し，
		/// 新しいデリゲートへの参照を設定する</summary>
		/// <param name="dg">デリゲート</param>
		public void Set(T dg)
		{
			// Freeing the old handle first means a second Set does not leave the earlier delegate
			// pinned in memory with no way to release it.
			Clear();
			m_handle=GCHandle.Alloc(dg);	
		}
		/// <summary>デリゲートの参照のポインタを返却する</summary>
		/// <returns>デリゲートの参照のポインタ</returns>
		public IntPtr GetFunctionPointer()
        {return(Marshal.GetFunctionPointerForDelegate((Delegate)this.m_handle.Target));}
		/// <summary>解放処理</summary>
		private void FinalizeBody()
		{
			Clear();
		}
		/// <summary>解放処理</summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)]bool disposing)
		{
			// Both branches only free the handle, because the GCHandle is the sole resource held;
			// Clear checks IsAllocated, so a repeated Dispose is harmless.
			if (disposing==true)
				Clear();
			else
				Clear();
		}
		/// <summary>解放処理</summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
	}
}
