using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using FVCL;
using braderio;
using System.Runtime.InteropServices;



namespace FVIL
{
    /// <summary>
    /// This converter round-trips Statistics through comma-separated text for property editors.
    /// </summary>
    internal class StatisticsConverter : ExpandableObjectConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // This reports conversion to Statistics itself; text output is handled in ConvertTo
            // below.
            if (destinationType == typeof(Statistics)) return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // object to string
            if (destinationType == typeof(string) &&
                value.GetType() == typeof(Statistics))
            {
                Statistics pt = (Statistics)value;
                // The field order is Count, Mean, Max, Min, Sigma, Sum, Variance. It must match
                // the order ConvertFrom reads. Each number uses invariant-culture ToString.
                var inv = System.Globalization.CultureInfo.InvariantCulture;
                return string.Format("{0},{1},{2},{3},{4},{5},{6}",
                    pt.Count.ToString(inv), pt.Mean.ToString(inv), pt.Max.ToString(inv), pt.Min.ToString(inv),
                    pt.Sigma.ToString(inv), pt.Sum.ToString(inv), pt.Variance.ToString(inv)
                );
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string)) return true;
            return base.CanConvertFrom(context, sourceType);
        }
        

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            // value must not be null, because GetType on null throws.
            if (value.GetType() == typeof(string))
            {
                //  string to  Statistics
                var metrics = value.ToString().Split(new char[] { ',' }, 7);

                Statistics statistics = new Statistics();
                // The parts are read in the same order ConvertTo writes them. Fewer than seven
                // parts throws IndexOutOfRangeException.
                var inv = System.Globalization.CultureInfo.InvariantCulture;
                statistics.Count = Int32.Parse(metrics[0], inv);
                statistics.Mean = double.Parse(metrics[1], inv);
                statistics.Max = double.Parse(metrics[2], inv);
                statistics.Min = double.Parse(metrics[3], inv);
                statistics.Sigma = double.Parse(metrics[4], inv);
                statistics.Sum = double.Parse(metrics[5], inv);
                statistics.Variance = double.Parse(metrics[6], inv);
                return statistics;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }



    /// <summary>
    /// Statistical information
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(StatisticsConverter))]
    public class Statistics : ICloneable, IFviCopyable
    {
        // Field definition
        internal Int32 m_Count = 0;
        /// <summary>
        /// Every field starts at zero. An empty Statistics and a Reset one hold the same values.
        /// </summary>
        internal Double m_Mean = 0.0;
        internal Double m_Max = 0.0;
        internal Double m_Min = 0.0;
        internal Double m_Sigma = 0.0;
        internal Double m_Sum = 0.0;
        internal Double m_Variance = 0.0;



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datas">8bit type data</param>
        public Statistics(IEnumerable<Byte> datas)
        {
            // The result is written into this instance through API.ComputeStatistics; the sequence
            // type picks the overload.
            API.ComputeStatistics(this, datas);
        }



       
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datas">16bit unsigned type data</param>
        public Statistics(IEnumerable<UInt16> datas)
        {
            API.ComputeStatistics(this, datas);
        }



       
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datas">32bit unsigned type data</param>
        public Statistics(IEnumerable<UInt32> datas)
        {
            API.ComputeStatistics(this, datas);
        }



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datas">16 bits signed type data</param>
        public Statistics(IEnumerable<Int16> datas)
        {
            API.ComputeStatistics(this, datas);
        }



        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="datas">32 bits signed type data</param>
        public Statistics(IEnumerable<Int32> datas)
        {
            API.ComputeStatistics(this, datas);
        }



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datas">Data of 64 bit floating point format</param>
        public Statistics(IEnumerable<Double> datas)
        {
            API.ComputeStatistics(this, datas);
        }



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datas">Pointer to 8 bit type data</param>
        /// <param name="count">Number of data for statistical processing</param>
        public unsafe Statistics(UCHAR_PTR datas, Int32 count)
        {
            // count elements are read from the raw pointer, so the memory must hold at least count
            // values of the matching type during the call.
            API.ComputeStatistics(this, (Byte*)datas.ToPointer(), count);
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datas">Pointer to 16-bit unsigned type data</param>
        /// <param name="count">Number of data for statistical processing</param>
        public unsafe Statistics(USHORT_PTR datas, Int32 count)
        {
            API.ComputeStatistics(this, (UInt16*)datas.ToPointer(), count);
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datas">Pointer to a 32-bit unsigned integer type data</param>
        /// <param name="count">Number of data for statistical processing</param>
        public unsafe Statistics(UINT_PTR datas, Int32 count)
        {
            API.ComputeStatistics(this, (UInt32*)datas.ToPointer(), count);
        }



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datas">Pointer to 16-bit signed type data</param>
        /// <param name="count">Number of data for statistical processing</param>
        public unsafe Statistics(SHORT_PTR datas, Int32 count)
        {
            API.ComputeStatistics(this, (Int16*)datas.ToPointer(), count);
        }


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datas">Pointer to 32-bit type data</param>
        /// <param name="count">Number of data for statistical processing</param>
        public unsafe Statistics(INT_PTR datas, Int32 count)
        {
            API.ComputeStatistics(this, (Int32*)datas.ToPointer(), count);
        }



        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="datas">Pointer to 64-bit type data</param>
        /// <param name="count">Number of data for statistical processing</param>
        public unsafe Statistics(DOUBLE_PTR datas, Int32 count)
        {
            API.ComputeStatistics(this, (Double*)datas.ToPointer(), count);
        }



        /// <summary>
        /// Initializer for statistics
        /// </summary>
        public Statistics()
        {
            // This repeats the field initialisers. Keep these values in step with Reset.
            m_Count = 0;
            m_Mean = 0.0;
            m_Max = 0.0;
            m_Min = 0.0;
            m_Sigma = 0.0;
            m_Sum = 0.0;
            m_Variance = 0.0;
        }



        /// <summary>
        /// It generates a new object replicated.
        /// </summary>
        /// <returns>Replicated object of statistics</returns>
        public virtual Object Clone()
        {
            // A new base Statistics is always created, so cloning a derived instance returns a
            // plain Statistics.
            return new Statistics().CopyFrom(this);
        }



        /// <summary>
        /// Statistical data is replicated from 'object' to 'this'.
        /// </summary>
        /// <param name="object">The source object copied from</param>
        /// <returns>The destination object after the replication</returns>
        public virtual Object CopyFrom(Object @object)
        {
            // A self-copy returns early, so copying onto itself does no work.
            if (Object.ReferenceEquals(@object, this))
                return this;

            // A non-Statistics argument throws InvalidCastException here. A null argument gets
            // past the cast and throws on the first property read.
            var src = (Statistics)@object;
            // The copy goes through the virtual properties, so overrides in derived classes take
            // part on both the read side and the write side.
            this.Count = src.Count;
            this.Mean = src.Mean;
            this.Max = src.Max;
            this.Min = src.Min;
            this.Sigma = src.Sigma;
            this.Sum = src.Sum;
            this.Variance = src.Variance;
            return this;
        }



        /// <summary>
        /// Whether the object is equal to this
        /// </summary>
        /// <param name="object">object to be compared</param>
        /// <returns>Equal to True</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public override Boolean Equals(Object @object)
        {
            // A null argument, or one that is not this runtime type or derived from it, returns
            // false.
            if (!(GetType().IsInstanceOfType(@object)))
            {
                return false;
            }
            // Any exception thrown by an overridden property getter is swallowed, and the result
            // is false.
            try
            {
                var src = (Statistics)@object;
                if (this.Count != src.Count)
                {
                    return false;
                }
                // Doubles are compared exactly. A NaN field never equals itself, so a Statistics
                // holding NaN is unequal even to its own copy.
                if (this.Mean != src.Mean)
                {
                    return false;
                }
                if (this.Max != src.Max)
                {
                    return false;
                }
                if (this.Min != src.Min)
                {
                    return false;
                }
                if (this.Sigma != src.Sigma)
                {
                    return false;
                }
                if (this.Sum != src.Sum)
                {
                    return false;
                }
                return this.Variance == src.Variance;
            }
            catch (System.Exception)
            {
            }
            return false;
        }



        /// <summary>
        /// Calculate the hash code of this
        /// </summary>
        /// <returns>Calculated hash code</returns>
        public override Int32 GetHashCode()
        {

            // A constant hash keeps instances that compare equal hashing alike; every instance
            // shares one hash bucket.
            return 0;
        }



        /// <summary>
        /// It compares between ope1 and ope2
        /// </summary>
        /// <param name="ope1">Statistics</param>
        /// <param name="ope2">Statistics</param>
        /// <returns>Equal to True</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator ==(Statistics ope1, Statistics ope2)
        {
            Boolean ret;
            // This checks for null by reference, so a null left operand does not call Equals. Two
            // nulls compare equal.
            if (System.Object.ReferenceEquals(ope1, null))
            {
                ret = System.Object.ReferenceEquals(ope2, null);
            }
            else
            {
                ret = ope1.Equals(ope2);
            }
            return ret;
        }



        /// <summary>
        /// Compare between ope1 and ope2 and then return the opposite answer
        /// </summary>
        /// <param name="ope1">Statistics</param>
        /// <param name="ope2">Statistics</param>
        /// <returns>The equality of ope1 and ope2 is different</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public static Boolean operator !=(Statistics ope1, Statistics ope2)
        {
            // This is defined as the exact negation of ==, so the null handling matches.
            return !(ope1 == ope2);
        }



        /// <summary>
        /// Syncs the values in statistical processing.
        /// </summary>
        /// <param name="datas">8bit array data for statistical processing</param>
        public void Update(IEnumerable<Byte> datas)
        {
            // The results are written into this instance through API.ComputeStatistics, just as
            // the matching constructor does.
            API.ComputeStatistics(this, datas);
        }



        /// <summary>
        /// update statistical values 
        /// </summary>
        /// <param name="datas">An array of unsigned short type for statistical processing</param>
        public void Update(IEnumerable<UInt16> datas)
        {
            API.ComputeStatistics(this, datas);
        }



        /// <summary>
        /// Syncs in statistical processing.
        /// </summary>
        /// <param name="datas">Array of unsigned integer type for statistical processing</param>
        public void Update(IEnumerable<UInt32> datas)
        {
            API.ComputeStatistics(this, datas);
        }



        /// <summary>
        /// Updates statistical values in statistical processing
        /// </summary>
        /// <param name="datas">Array of 16 bit signed type for statistical processing</param>
        public void Update(IEnumerable<Int16> datas)
        {
            API.ComputeStatistics(this, datas);
        }



        /// <summary>
        /// update statistical value in statistical process
        /// </summary>
        /// <param name="datas">array of signed integer type for statistical process</param>
        public void Update(IEnumerable<Int32> datas)
        {
            API.ComputeStatistics(this, datas);
        }



        /// <summary>
        /// Syncs the values in statistical processing.
        /// </summary>
        /// <param name="datas">Array of F64 floating-point types to process statistics</param>
        public void Update(IEnumerable<Double> datas)
        {
            API.ComputeStatistics(this, datas);
        }



        /// <summary>
        /// Updates statistical values in statistical processing
        /// </summary>
        /// <param name="datas">Pointer to an array of unsigned char type for statistical processing</param>
        /// <param name="count">Number of data being statistically processed</param>
        public unsafe void Update(UCHAR_PTR datas, Int32 count)
        {
            // count elements are read through the pointer, so the buffer must stay valid and hold
            // at least count values.
            API.ComputeStatistics(this, (Byte*)datas.ToPointer(), count);
        }



        /// <summary>
        /// Synchronizes statistical values in statistical processing.
        /// </summary>
        /// <param name="datas">Pointer to an array of unsigned short types for statistical processing</param>
        /// <param name="count">Number of statistical data</param>
        public unsafe void Update(USHORT_PTR datas, Int32 count)
        {
            API.ComputeStatistics(this, (UInt16*)datas.ToPointer(), count);
        }



        /// <summary>
        /// Updates the statistical values in the statistical processing.
        /// </summary>
        /// <param name="datas"> Pointer-unsigned integers</param>
        /// <param name="count">Count the number of statistical data processing</param>
        public unsafe void Update(UINT_PTR datas, Int32 count)
        {
            API.ComputeStatistics(this, (UInt32*)datas.ToPointer(), count);
        }



        /// <summary>
        /// Updates statistical values in statistical processing
        /// </summary>
        /// <param name="datas">Pointer to an array of 16-bit integer types for statistical processing</param>
        /// <param name="count">Number of data being statistically processed</param>
        public unsafe void Update(SHORT_PTR datas, Int32 count)
        {
            API.ComputeStatistics(this, (Int16*)datas.ToPointer(), count);
        }



        /// <summary>
        /// Updates statistical values in statistical processing
        /// </summary>
        /// <param name="datas">Pointer to an array of 32-bit integer types for statistical processing</param>
        /// <param name="count">Number of data being statistically processed</param>
        public unsafe void Update(INT_PTR datas, Int32 count)
        {
            API.ComputeStatistics(this, (Int32*)datas.ToPointer(), count);
        }



        /// <summary>
        /// Updates statistical values in statistical processing
        /// </summary>
        /// <param name="datas">Pointer to an array of F64 floating-point types for statistical processing</param>
        /// <param name="count">Count the number of statistical data processing</param>
        public unsafe void Update(DOUBLE_PTR datas, Int32 count)
        {
            API.ComputeStatistics(this, (Double*)datas.ToPointer(), count);
        }



        /// <summary>
        /// Initializes all statistic information.
        /// </summary>
        public void Reset()
        {
            // These values must match the default constructor, so that a Reset object equals a new
            // one.
            this.m_Count = 0;
            this.m_Mean = 0.0;
            this.m_Max = 0.0;
            this.m_Min = 0.0;
            this.m_Sigma = 0.0;
            this.m_Sum = 0.0;
            this.m_Variance = 0.0;
        }



        /// <summary>
        /// Adjustment of statistical processing value to the designated Specific positions.
        /// </summary>
        /// <param name="digit">Round 123.456 to 123.4 if digit-value is 1</param>
        public void Round(Int32 digit)
        {
            // A negative digit throws. A digit of 0 leaves seed at 1, which truncates to whole
            // numbers.
            if (digit < 0)
            {
                throw new CFviException(ReturnValue.EFI_V_INVALID_ARGUMENT, "FVIL::Statistics::Round");
            }
            // seed becomes 10 to the power of digit; for example, digit 3 gives 1000. Digit must
            // stay at 9 or below for seed to fit in Int32.
            Int32 seed = 1;
            if (0 < digit)
            {
                Int32 d = digit;
                do
                {
                    seed *= 10;
                    d--;
                } while (d != 0);
            }
            double fseed = seed;
            // The cast to long truncates toward zero rather than rounding. For digit 1: 123.456*10
            // = 1234.56, which becomes 1234, then 123.4. Likewise -1.27 becomes -12.7, then -12,
            // then -1.2. Values whose scaled size is beyond the long range do not come back
            // intact.
            this.Mean = (long)(this.Mean * fseed) / fseed;
            // Count is never changed by rounding; only the six Double values are.
            this.Min = (long)(this.Min * fseed) / fseed;
            this.Max = (long)(this.Max * fseed) / fseed;
            this.Sigma = (long)(this.Sigma * fseed) / fseed;
            this.Sum = (long)(this.Sum * fseed) / fseed;
            this.Variance = (long)(this.Variance * fseed) / fseed;
        }



        /// <summary>
        /// Counts the number of processing data.
        /// </summary>
        [Category("Data")]
        [CFviDescription("P:FVIL.Statistics.Count")]
        public virtual Int32 Count
        {
            get
            {
                return m_Count;
            }
            set
            {
                m_Count = value;
            }
        }



        /// <summary>
        /// Get the mean of processing data set in Statistics object.
        /// </summary>
        [CFviDescription("P:FVIL.Statistics.Mean")]
        [Category("Data")]
        public virtual Double Mean
        {
            get
            {
                return m_Mean;
            }
            set
            {
                m_Mean = value;
            }
        }



        /// <summary>
        /// Get the maximum value of the processing data set in the Statistics object.
        /// </summary>
        [CFviDescription("P:FVIL.Statistics.Max")]
        [Category("Data")]
        public virtual Double Max
        {
            get
            {
                return m_Max;
            }
            set
            {
                m_Max = value;
            }
        }



        /// <summary>
        /// Get the minimum value of the processing data set in the Statistics object.
        /// </summary>
        [CFviDescription("P:FVIL.Statistics.Min")]
        [Category("Data")]
        public virtual Double Min
        {
            get
            {
                return m_Min;
            }
            set
            {
                m_Min = value;
            }
        }



        /// <summary>
        /// Fetches the standard deviation (σ) value of the datum being statistically processed.
        /// </summary>
        [CFviDescription("P:FVIL.Statistics.Sigma")]
        [Category("Data")]
        public virtual Double Sigma
        {
            get
            {
                return m_Sigma;
            }
            set
            {
                m_Sigma = value;
            }
        }



        /// <summary>
        /// Fetching the sum of data being statistically processed.
        /// </summary>
        [CFviDescription("P:FVIL.Statistics.Sum")]
        [Category("Data")]
        public virtual Double Sum
        {
            get
            {
                return m_Sum;
            }
            set
            {
                m_Sum = value;
            }
        }



        /// <summary>
        /// Gets the variance ( σ2) of the data being statistically processed.
        /// </summary>
        [CFviDescription("P:FVIL.Statistics.Variance")]
        [Category("Data")]
        public virtual Double Variance
        {
            get
            {
                return m_Variance;
            }
            set
            {
                m_Variance = value;
            }
        }



        /// <summary>
        /// These byte offsets address the fields of FVCL.Statistics directly, so they must match
        /// that layout: Count at 12, Mean 16, Min 24, Max 32, Sigma 40, Sum 48, Variance 56. Bytes
        /// 0 to 11 are left untouched. The write order does not matter, because no two fields
        /// overlap.
        /// </summary>
        internal static unsafe void copy_to_fvcl(Statistics src, FVCL.Statistics* dst)
        {

            *(Int32*)((Byte*)dst + 12) = src.Count;
            *(Double*)((Byte*)dst + 48) = src.Sum;
            *(Double*)((Byte*)dst + 16) = src.Mean;
            *(Double*)((Byte*)dst + 24) = src.Min;
            *(Double*)((Byte*)dst + 32) = src.Max;
            *(Double*)((Byte*)dst + 40) = src.Sigma;
            *(Double*)((Byte*)dst + 56) = src.Variance;
        }


        internal static unsafe void copy_from_fvcl(Statistics dst, FVCL.Statistics* src)
        {
            // This uses the same offsets as copy_to_fvcl. A change to either method must be made
            // to both.
            dst.Count = *(Int32*)((Byte*)src + 12);
            dst.Sum = *(Double*)((Byte*)src + 48);
            dst.Mean = *(Double*)((Byte*)src + 16);
            dst.Min = *(Double*)((Byte*)src + 24);
            dst.Max = *(Double*)((Byte*)src + 32);
            dst.Sigma = *(Double*)((Byte*)src + 40);
            dst.Variance = *(Double*)((Byte*)src + 56);
        }


        /// <summary>
        /// This returns a fresh managed copy, so later changes to the native block do not reach it.
        /// </summary>
        internal static unsafe Statistics fvil_cast(FVCL.Statistics* src)
        {
            var ret = new Statistics();
            copy_from_fvcl(ret, src);
            return ret;
        }
    }


}
