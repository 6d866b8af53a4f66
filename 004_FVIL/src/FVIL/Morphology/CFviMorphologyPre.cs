/*
 * Adds two settings, PairedSE and FilterNum, on top of CFviImageParser and the native object in
 * Body. Serialization writes both after the base data. CopyFrom assigns them once the base state
 * has been copied, and Equals compares them before asking the base. Every other member either
 * forwards to the base or repeats the same constructor guard and Dispose pattern as the 3x3 class,
 * so subclasses inherit both settings through their base calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace FVIL.Morphology
{
    /// <summary>
    /// 各モルフオロジ演算の中間クラス
    /// </summary>
    [Serializable]
    public abstract partial class CFviMorphologyPre : CFviImageParser
    {
        
        /// <summary>
        /// No setup is needed at this level; the constructor calls this method inside its failure
        /// guard all the same.
        /// </summary>
        internal void _Constructor()
        {
        }
        internal IntPtr _fvcl()
        {
            return Body;
        }
        /// <summary>
        /// シリアライズ用情報取得
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data goes in first, followed by PairedSE and FilterNum, both boxed, under
            // keys named after them.
            base.GetObjectData(info, context);
            object value;
            value = PairedSE;
            info.AddValue("PairedSE", value);
            value = FilterNum;
            info.AddValue("FilterNum", value);
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="body">※'CFviMorphologyPre'オブジェクトのボディへのポインタ</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CFviMorphologyPre(System.IntPtr body) : base(body)
        {
            // If _Constructor throws, constructed stays false, the finally block disposes the
            // base, and the exception propagates, since there is no catch.
            bool constructed = false;
            try
            {
                _Constructor();
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    base.Dispose(true);
                }
            }
        }


        void _obsoleteWarning()
        {
        }
        /// <summary>
        /// 代入演算子
        /// </summary>
        public override object CopyFrom(object obj)
        {
            if (object.ReferenceEquals(obj,this))
            {
                return this;
            }
            // Casting before base.CopyFrom means an obj of the wrong type throws
            // InvalidCastException with nothing yet copied.
            CFviMorphologyPre o = (CFviMorphologyPre)obj;
            base.CopyFrom(o);
            // Both settings are assigned through their properties after the base state has been
            // copied.
            this.PairedSE = o.PairedSE;
            this.FilterNum = o.FilterNum;
            return this;
        }
        /// <summary>
        /// '=='演算子
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator==(CFviMorphologyPre ope1, CFviMorphologyPre ope2)
        {
            if (object.ReferenceEquals(ope1,null))
            {
                return object.ReferenceEquals(ope2,null);
            }
            return ope1.Equals(ope2);
        }
        /// <summary>
        /// '!='演算子
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator!=(CFviMorphologyPre ope1, CFviMorphologyPre ope2)
        {
            return !(ope1 == ope2);
        }
        /// <summary>
        /// 等値比較演算子(等値の場合 true を返す)
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            if (!this.GetType().IsInstanceOfType(obj))
            {
                return false;
            }
            try
            {
                CFviMorphologyPre o = (CFviMorphologyPre)obj;
                // PairedSE and FilterNum are compared before the base, and the first difference
                // returns false.
                if (PairedSE != o.PairedSE)
                {
                    return false;
                }
                if (FilterNum != o.FilterNum)
                {
                    return false;
                }
                return base.Equals(o);
            }
            catch (Exception)
            {
            }
            // Any exception from the cast or the comparisons is swallowed and ends here as false.
            return false;
        }
        /// <summary>
        /// ハッシュ値を取得(Equals() を override したため)
        /// </summary>
        public override int GetHashCode()
        {
            // A fixed hash stays consistent with Equals while PairedSE or FilterNum change, though
            // all instances collide.
            return 0;
        }


        /// <summary>
        /// CFviXXXX構造体のメンバをCFviXXXXオブジェクトのメンバに設定
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // Writes nothing at this level; the base performs the save.
            base.SaveToBody();
        }
        /// <summary>
        /// CFviXXXXオブジェクトのメンバをCFviXXXX構造体のメンバに設定
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void LoadFromBody()
        {
            base.LoadFromBody();
        }

        /// <summary>
        /// 'Dispose'実装
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Each branch passes its flag to the base; with the call in the finally of an empty
            // try, a thread abort on .NET Framework cannot interrupt it.
            if (disposing)
            {
                try
                {
                }
                finally
                {
                    // Dispose managed resources
                    // Release unmanaged resources
                    base.Dispose(true);
                }
            }
            else
            {
                // Release unmanaged resources
                base.Dispose(false);
            }
        }
    }
}
