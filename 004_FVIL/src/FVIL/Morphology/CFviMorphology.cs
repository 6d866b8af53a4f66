/*
 * Keeps a managed list of CFviStructureElement objects beside the native object in Body and moves
 * the list into that object on request. Construction sizes the list from the native element count
 * and puts a new element in every slot. CopyFrom copies the elements slot by slot, and Equals
 * compares the lists before the base state. SaveToBody writes each element's Body, or a zero
 * pointer for an empty slot, into the native object, then lets the base save. Serialization stores
 * the list under the key StructureElements, and the obsolete StructureElement property reaches
 * slot 0 only.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;

namespace FVIL.Morphology
{
    /// <summary>
    /// モルフオロジ演算クラス
    /// </summary>
    [Serializable]
    public abstract class CFviMorphology : CFviImageParser
    {
        // 構造要素
        protected System.Collections.Generic.List<CFviStructureElement> m_StructureElements;
        
        /// <summary>
        /// Must run after the base constructor has set Body, because the slot count is read from
        /// the native object through _fvcl().
        /// </summary>
        internal void _Constructor()
        {
            m_StructureElements = new System.Collections.Generic.List<CFviStructureElement>();
            
            // オブジェクトの初期化
            NativeMethods.ResizeList(m_StructureElements, NativeMethods.GetStructureElementCount(_fvcl()), null);
            // ResizeList sets the list length to the native element count; this loop then puts a
            // new element in every slot, so no slot keeps the null fill value. Example: a native
            // count of 2 gives two new CFviStructureElement objects, at index 0 and index 1.
            for (int idx = 0; idx < StructureElements.Count; idx++)
            {
                StructureElements[idx] = new CFviStructureElement();
            }
        }
        /// <summary>
        /// シリアライズ用情報取得
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // The whole list object is stored under the key StructureElements; whatever reads this
            // SerializationInfo back must use the same key.
            object value = StructureElements;
            info.AddValue("StructureElements", value);
        }
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="body">※'CFviMorphology'オブジェクトのボディへのポインタ</param>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CFviMorphology(System.IntPtr body) : base(body)
        {
            // Unlike the one-image subclasses, this constructor has no catch: if _Constructor
            // throws, constructed stays false, the finally block disposes the base, and the
            // exception propagates.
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
            // The base state is copied first, and the cast to CFviMorphology comes after it.
            base.CopyFrom(obj);
            CFviMorphology o = (CFviMorphology)obj;
            // The lengths are matched first so the loop can index both lists with the same idx.
            // Example: with 2 slots here and 3 in o, a third slot is added with the null fill
            // value, and the null branch below fills it with a clone of o's third element.
            if (StructureElements.Count != o.StructureElements.Count)
            {
                NativeMethods.ResizeList(m_StructureElements, o.StructureElements.Count, null);
            }
            for (int idx = 0; idx < m_StructureElements.Count; idx++)
            {
                // Slots that already refer to the same element object are left as they are.
                if (!object.ReferenceEquals(m_StructureElements[idx],o.m_StructureElements[idx]))
                {
                    if (object.ReferenceEquals(m_StructureElements[idx],null))
                    {
                        // An empty slot here receives its own clone, so this path never leaves the
                        // two objects sharing an element.
                        m_StructureElements[idx] = (CFviStructureElement)o.m_StructureElements[idx].Clone();
                    }
                    else if (object.ReferenceEquals(o.m_StructureElements[idx],null))
                    {
                        // The source slot is null, so this slot is set to null too.
                        m_StructureElements[idx] = o.m_StructureElements[idx];
                    }
                    else
                    {
                        // When both slots hold different elements, the one here is overwritten in
                        // place, and anyone else holding that element sees the new contents.
                        m_StructureElements[idx].CopyFrom(o.m_StructureElements[idx]);
                    }
                }
            }
            return this;
        }
        /// <summary>
        /// 等値比較演算子(等値の場合 true を返す)
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool Equals(object obj)
        {
            // Only this runtime type or a type derived from it passes; a null obj returns false.
            if (!this.GetType().IsInstanceOfType(obj))
            {
                return false;
            }
            try
            {
                CFviMorphology o = (CFviMorphology)obj;
                // The structure element lists are compared before the base state; a mismatch
                // returns false without calling base.Equals.
                if (!NativeMethods.ListEquals(StructureElements, o.StructureElements))
                {
                    return false;
                }
                return base.Equals(obj);
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// ハッシュ値を取得(Equals() を override したため)
        /// </summary>
        public override int GetHashCode()
        {
            // A constant hash stays consistent with Equals for mutable objects, though every
            // instance shares one bucket.
            return 0;
        }
        /// <summary>
        /// '=='演算子
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool operator==(CFviMorphology ope1, CFviMorphology ope2)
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
        public static bool operator!=(CFviMorphology ope1, CFviMorphology ope2)
        {
            return !(ope1 == ope2);
        }

        /// <summary>
        /// CFviXXXX構造体のメンバをCFviXXXXオブジェクトのメンバに設定
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
        public override void SaveToBody()
        {
            // Each slot is written to the same index in the native object, with a zero pointer for
            // an empty slot. All elements are in place before base.SaveToBody runs.
            for (int idx = 0; idx < m_StructureElements.Count; idx++)
            {
                if (object.ReferenceEquals(m_StructureElements[idx],null))
                {
                    NativeMethods.SetStructureElement(_fvcl(), idx, (IntPtr)0);
                }
                else
                {
                    NativeMethods.SetStructureElement(_fvcl(), idx, m_StructureElements[idx].Body);
                }
            }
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
        /// 構造要素ハンドル
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.ReadOnly(true)]
        public virtual System.Collections.Generic.List<CFviStructureElement> StructureElements
        {
            get
            {
                // Returns the live list, not a copy, so changes made through it are exactly what
                // SaveToBody later sends to the native object.
                return m_StructureElements;
            }
            set
            {
                // Assigning the list to itself does nothing; without this check Clear would empty
                // value before the loop could copy from it.
                if (object.ReferenceEquals(value, m_StructureElements))
                {
                    return;
                }
                // The existing list object is kept and refilled, so references handed out earlier
                // by the getter see the new contents; the items are shared with value, not cloned.
                m_StructureElements.Clear();
                foreach (var item in value)
                {
                    m_StructureElements.Add(item);
                }
            }
        }
        /// <summary>
        /// 構造要素ハンドル
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.ReadOnly(true)]
        [Obsolete("Please use StructureElements")]
        public virtual CFviStructureElement StructureElement
        {
            get
            {
                // Reads slot 0 only; on an empty list the List indexer throws
                // ArgumentOutOfRangeException.
                return m_StructureElements[0];
            }
            set
            {
                m_StructureElements[0] = value;
            }
        }
        /// <summary>
        /// 内部で使用しているFVCLのデータを返す
        /// </summary>
        internal IntPtr _fvcl()
        {
            // The native handle passed to GetStructureElementCount and SetStructureElement.
            return Body;
        }

        /// <summary>
        /// 'Dispose'実装
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // No element of the list is disposed here; both branches only pass their flag to the
            // base.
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
