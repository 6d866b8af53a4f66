/*
 * Holds a filter's friendly name, class ID string and enumeration index as an XML-serializable
 * value. Load, Clone and the copy constructor all funnel through CopyFrom, which copies the three
 * fields. Equals compares those same three fields, and ToString supplies the "Name, Index" text
 * that the attached type converter displays.
 */
using System;

namespace FVIL.DS
{
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// フィルタ情報オブジェクト。
    /// </summary>
    [TypeConverter(typeof(CFviFilterInfoConverter))]
    [Serializable()]
    public class CFviFilterInfo : ICloneable, IFviCopyable, IFviFileAccess
    {
        /// <summary>
        /// Both strings start empty rather than null, so ToString and Equals work on a new
        /// instance.
        /// </summary>
        private string m_Name = "";
        private string m_CLSID = "";
        private int m_Index;

        public CFviFilterInfo()
        {
        }

        public CFviFilterInfo(string name, string clsid, int index)
        {
            Name = name;
            CLSID = clsid;
            Index = index;
        }

        /// <summary>
        /// Any exception from reading or deserializing the file propagates out of the constructor.
        /// </summary>
        public CFviFilterInfo(string filename)
        {
            Load(filename);
        }

        /// <summary>
        /// フレンドリ名を取得または設定します。
        /// </summary>
        [CFviDescription("P:FVIL.DS.CFviFilterInfo.Name")]
        public virtual string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// クラス ID を取得または設定します。
        /// </summary>
        [CFviDescription("P:FVIL.DS.CFviFilterInfo.CLSID")]
        public virtual string CLSID
        {
            get { return m_CLSID; }
            set { m_CLSID = value; }
        }

        /// <summary>
        /// 列挙オブジェクトのインデックスを取得または設定します。
        /// </summary>
        [CFviDescription("P:FVIL.DS.CFviFilterInfo.Index")]
        public virtual int Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }

        /// <summary>
        /// XML 形式でファイルから読み取ります。
        /// </summary>
        /// <param name="filename"></param>
        public virtual void Load(string filename)
        {
            // The file is deserialized into a temporary object and copied over, since an instance
            // cannot replace itself.
            CFviFilterInfo obj = File.Function.LoadXml<CFviFilterInfo>(filename);
            CopyFrom(obj);
        }

        /// <summary>
        /// XML 形式でファイルに保存します。
        /// </summary>
        /// <param name="filename"></param>
        public virtual void Save(string filename)
        {
            File.Function.SaveXml(filename, this);
        }

        // Copies a CFviFilterInfo object. e.g.  myCFviFilterInfoCopy = myCFviFilterInfo.Clone();
        public virtual object Clone()
        {
            // The copy shares the string instances, which is harmless because strings are
            // immutable.
            CFviFilterInfo objectCopy = new CFviFilterInfo();
            objectCopy.CopyFrom(this);
            return objectCopy;
        }

        public virtual object CopyFrom(object src)
        {
            // 同じならいいんじゃないすか
            if (ReferenceEquals(this, src))
            {
                return this;
            }
            // A src of another type throws InvalidCastException here. A null src passes the cast
            // and then throws NullReferenceException on the first field read.
            CFviFilterInfo source = (CFviFilterInfo)src;

            Name = source.Name;
            CLSID = source.CLSID;
            Index = source.Index;

            return this;
        }

        public override bool Equals(object src)
        {
            try
            {
                // Objects of other types fail this cast and end up in the catch as false; null
                // passes the cast and is rejected just below.
                CFviFilterInfo source = (CFviFilterInfo)src;
                if (ReferenceEquals(source, null))
                {
                    return false;
                }

                if (Name != source.Name)
                {
                    return false;
                }
                if (CLSID != source.CLSID)
                {
                    return false;
                }
                if (Index != source.Index)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            // The same value for every instance stays consistent with Equals no matter how the
            // mutable fields change.
            return 0;
        }

        public override string ToString()
        {
            // The class ID is left out; Name "Cam" with Index 2 gives "Cam, 2".
            return string.Format("{0}, {1}", Name, Index);
        }
    }
}
