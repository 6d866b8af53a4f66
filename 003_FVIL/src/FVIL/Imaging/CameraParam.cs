/*
 * Holds one set of camera command settings: a list of command strings, an expected acknowledgement
 * string, a timeout in milliseconds, a communication type, an index and an auto flag. Instances
 * are filled by the constructors, by the property setters or by CopyFrom, which accepts either
 * another CameraParam or any sequence of strings. Clone builds a new instance through CopyFrom.
 * Equals compares every field, and it compares the commands element by element and in order. Both
 * dialog factories hand this same instance to CameraParamForm, and the TypeConverter attribute
 * ties the class to CameraParamConverter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace FVIL.Imaging
{
    [Serializable]
	[TypeConverter(typeof(CameraParamConverter))]
    public class CameraParam : ICloneable, IFviCopyable
    {
        private CommunicationType m_Type;
        private int m_Index;
        private bool m_IsAuto;
        /// <summary>
        /// Starts as an empty array rather than null, so Commands.Length and Equals work on a
        /// freshly built instance.
        /// </summary>
        private String[] m_Commands = new String[0];
        private String m_ACK = "";
        private int m_Timeout = 1000; // [mSec]

        public CameraParam()
        {
        }
        public CameraParam(IEnumerable<String> commands)
        {
            // Goes through the sequence branch of CopyFrom, so only Commands changes and the other
            // fields keep their defaults, such as the 1000 ms timeout.
            CopyFrom(commands);
        }
        public CameraParam(IEnumerable<String> commands, string ack, int timeout, CommunicationType type, int index, bool is_auto)
        {
            // Commands are set first through CopyFrom, and the remaining arguments are then
            // assigned through the virtual setters.
            CopyFrom(commands);
            this.ACK = ack;
            this.Timeout = timeout;
            this.Type = type;
            this.Index = index;
            this.IsAuto = is_auto;
        }

        [Category("Parameter")]
		[CFviDescription("P:FVIL.Imaging.CameraParam.Commands")]
        public virtual String[] Commands
        {
            // Returns the internal array itself, so writing into its elements changes this
            // instance, while assigning a whole array goes through the copying setter below.
            get { return m_Commands; }
            set {
                // Copies element by element into a new array, so later changes to the caller's
                // array don't reach this instance; a null value throws here on value.Length.
                m_Commands = new string[value.Length];
                for (int i = 0; i < value.Length; i++ )
                {
                    m_Commands[i] = value[i];
                }
            }
        }
        [Category("Parameter")]
		[CFviDescription("P:FVIL.Imaging.CameraParam.ACK")]
        public virtual string ACK
        {
            get { return m_ACK; }
            set { m_ACK = value; }
        }
        [Category("Parameter")]
		[CFviDescription("P:FVIL.Imaging.CameraParam.Timeout")]
        public virtual int Timeout
        {
            get { return m_Timeout; }
            set { m_Timeout = value; }
        }
        [Category("Parameter")]
		[CFviDescription("P:FVIL.Imaging.CameraParam.Type")]
        public virtual CommunicationType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }
        [Category("Parameter")]
		[CFviDescription("P:FVIL.Imaging.CameraParam.Index")]
        public virtual int Index
        {
            get { return m_Index; }
            set { m_Index = value; }
        }
        [Category("Parameter")]
		[CFviDescription("P:FVIL.Imaging.CameraParam.IsAuto")]
        public virtual Boolean IsAuto
        {
            get { return m_IsAuto; }
            set { m_IsAuto = value; }
        }

        #region ICloneable メンバ
        public virtual object Clone()
        {
            CameraParam clone = new CameraParam();
            clone.CopyFrom(this);
            return clone;
        }
        #endregion
        #region IFviCopyable メンバ
        /// <summary>
        /// コピー
        /// </summary>
        public virtual object CopyFrom(object src)
        {
            // Copying onto itself is a no-op and returns this unchanged.
            if ( object.ReferenceEquals(this, src) == true )
            {
                return this;
            }

            // A string array, a List<String> or any other string sequence lands here and replaces
            // only Commands; a single string does not, since it is a sequence of chars.
            if ( src is IEnumerable<String> )
            {
                IEnumerable<String> cmds = (IEnumerable<String>)src;
                List<String> tmp = new List<String>();
                foreach (String cmd in cmds)
                {
                    tmp.Add(cmd);
                }
                this.Commands = tmp.ToArray();
            }
            else {
                // Any other source is cast to CameraParam: another type throws
                // InvalidCastException, and null throws NullReferenceException on from.Commands.
                CameraParam from = (CameraParam)src;
                this.Commands = from.Commands;
                this.ACK = from.ACK;
                this.Timeout = from.Timeout;
                this.Type = from.Type;
                this.Index = from.Index;
                this.IsAuto = from.IsAuto;
            }
            return this;
        }
        /// <summary>
        /// 同値判別
        /// </summary>
        public override bool Equals(object src)
        {
            if (object.ReferenceEquals(src, this) == true)
            {
                return true;
            }

            if (object.ReferenceEquals(src, null) == true)
            {
                return false;
            }

            if (!(src is CameraParam))
            {
                return false;
            }

            // Any exception thrown while reading or comparing the members yields false instead of
            // propagating.
            try {
                CameraParam tmp = (CameraParam)src;
                // The command lists must match first in length and then at each position, so the
                // same commands in a different order are not equal.
                if ( this.Commands.Length != tmp.Commands.Length ) {
                    return false;
                }
                for ( int i = 0; i < this.Commands.Length; i++ ) {
                    if ( this.Commands[i] != tmp.Commands[i] ) return false;
                }
                if ( this.ACK != tmp.ACK) {
                    return false;
                }
                if (this.Timeout != tmp.Timeout) {
                    return false;
                }
                if (this.Type != tmp.Type)
                {
                    return false;
                }
                if (this.Index != tmp.Index)
                {
                    return false;
                }
                if (this.IsAuto != tmp.IsAuto)
                {
                    return false;
                }

                return true;
            }
            catch ( Exception ) {
                return false;
            }
        }
        /// <summary>
		/// ハッシュ値の取得
		/// </summary>
        public override int GetHashCode()
        {
            // Every instance returns 0, which keeps the rule that equal objects share a hash code.
            return 0;
        }

        #region UIs
        /// <summary>
        /// Both factories ignore options and open the same CameraParamForm on this instance with
        /// the same flag.
        /// </summary>
        public virtual System.Windows.Forms.Form CreateSelectDialog(params object[] options)
        {
            return new CameraParamForm(this, true);
        }
        public virtual System.Windows.Forms.Form CreatePropertyDialog(params object[] options)
        {
            return new CameraParamForm(this, true);
        }
        #endregion
		#endregion
    }
}
