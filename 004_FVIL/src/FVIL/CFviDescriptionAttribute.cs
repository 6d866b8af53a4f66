using System;
using System.ComponentModel;
using FVIL.MP;

namespace FVIL
{
    // =====================================================================
    /// <summary>
    /// 説明をリソースから取得するための属性
    /// </summary>
    // =====================================================================
    public class CFviDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// Initializes a new instance of the CFviDescriptionAttribute class. 
        /// </summary>
        /// <param name="key">file key</param>
        public CFviDescriptionAttribute(String key)
            : base(key)
        {
        }

        /// <summary>
        ///  Gets the description stored in this attribute.
        /// </summary>
        public override string Description
        {
            get
            {
                // DescriptionValue holds the resource key given to the constructor; the text shown
                // is looked up on every read, so it follows the current resources.
                return _SetUp.GetDescription(this.DescriptionValue);
            }
        }
    }
}
