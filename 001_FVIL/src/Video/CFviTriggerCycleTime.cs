/*
 * Holds a mode number and a time as a mutable value pair; the constructor sets both, and the
 * properties read and write them without checks.
 */
using System;

namespace FVIL.Video
{
    public partial struct CFviTriggerCycleTime
    {
        private uint m_mode;
        private double m_time;

        public CFviTriggerCycleTime(uint mode, double time)
        {
            this.m_mode = mode;
            this.m_time = time;
        }

        /// <summary>
        /// Always returns the opposite of op_Equality for the same two arguments, so the two
        /// operators cannot disagree.
        /// </summary>
        public static bool op_Inequality(System.ValueType ope1, System.ValueType ope2)
        {
            return (!op_Equality(ope1, ope2));
        }

        /// <summary>
        /// Every instance hashes to 0, so equal values always share a hash whatever fields equality
        /// compares.
        /// </summary>
        public override int GetHashCode()
        {
            return 0;
        }

        [CFviDescription("P:FVIL.Video.CFviTriggerCycleTime.Mode")]
        public uint Mode
        {
            get
            {
                return this.m_mode;
            }
            set
            {
                m_mode = value;
            }
        }

        [CFviDescription("P:FVIL.Video.CFviTriggerCycleTime.Time")]
        public double Time
        {
            get
            {
                return this.m_time;
            }
            set
            {
                m_time = value;
            }
        }
    }
}
