/*
 * Gives property grids the object's properties as a read-only collection sorted by
 * PropertyDescriptorComparer. The properties are copied into a list, sorted, and wrapped again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace FVIL.DS
{
	/// <summary>
	/// プロパティ表示順をアルファベット順にする TypeConverter クラスです。
	/// </summary>
	class SortingConverter : TypeConverter
	{
		public override PropertyDescriptorCollection GetProperties (
			ITypeDescriptorContext context, object value, Attribute [] attributes)
		{
			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties (
				value, attributes);
			List<PropertyDescriptor> pdcList = new List<PropertyDescriptor> (
				pdc.Count);

			foreach (PropertyDescriptor pd in pdc)
			{
				pdcList.Add (pd);
			}

			pdcList.Sort (new PropertyDescriptorComparer ());

			return new PropertyDescriptorCollection (pdcList.ToArray (), true);
		}

		public override bool GetPropertiesSupported (ITypeDescriptorContext context)
		{
			// Returning true lets a property grid expand the object into its sorted
			// sub-properties.
			return true;
		}
	}
}
