/*
 * Each deserialization constructor first chains to the default constructor, so a fresh native
 * record with its defaults exists before any stored value is applied. _Deserialize then runs the
 * base restore and hands the SerializationInfo to Apply, which matches entry names to public
 * properties by reflection. Lists are found from their ".Count" entries in a first pass and
 * rebuilt only after all plain properties are set. Only an overlay's Figures list and a display's
 * Overlays list are actually restored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.Serialization;

namespace FVIL.GDI
{
	/// <summary>
	/// Reads back what the GDI classes' GetObjectData stored: each value goes to the public
	/// writable property of the same name; "Name.Count" with "Name0".."NameN" fill a list property.
	/// </summary>
	internal static class GdiSerialization
	{
		internal static void Apply(object target, SerializationInfo info)
		{
			Type type = target.GetType();
			var lists = new HashSet<string>();
			foreach (SerializationEntry entry in info)
			{
				// The number 6 is the length of ".Count", so "Figures.Count" records the list
				// "Figures", whose items are stored as "Figures0", "Figures1" and so on.
				if (entry.Name.EndsWith(".Count")) { lists.Add(entry.Name.Substring(0, entry.Name.Length - 6)); continue; }
				PropertyInfo property = type.GetProperty(entry.Name, BindingFlags.Public | BindingFlags.Instance);
				// Unknown names, read-only properties, null values and values of the wrong type
				// are skipped silently, so the property keeps the value the default constructor
				// gave it.
				if (property == null || !property.CanWrite || entry.Value == null) continue;
				if (!property.PropertyType.IsInstanceOfType(entry.Value)) continue;
				property.SetValue(target, entry.Value, null);
			}
			foreach (string name in lists)
			{
				// The item count and items are read back by name, so a ".Count" entry without all
				// its numbered items makes GetValue throw.
				int count = info.GetInt32(name + ".Count");
				var items = new List<object>();
				for (int i = 0; i < count; i++) items.Add(info.GetValue(name + i, typeof(object)));
				// Lists other than Figures on an overlay and Overlays on a display are read but
				// then dropped.
				if (target is CFviOverlay overlay && name == "Figures") ApplyFigures(overlay, items);
				else if (target is CFviDisplay display && name == "Overlays")
				{
					// The overlay list is resized first so that every index from 0 to count−1 can
					// be assigned, and each stored item must be a CFviOverlay or the cast throws.
					display.ResizeOverlays(count);
					for (int i = 0; i < count; i++) display.Overlays[i] = (CFviOverlay)items[i];
				}
			}
		}

		/// <summary>
		/// An overlay that made its own figures copies the stored ones into them; one without
		/// figures takes the stored ones.
		/// </summary>
		static void ApplyFigures(CFviOverlay overlay, List<object> items)
		{
			// When the counts match, the stored figures are copied into the overlay's existing
			// instances, which keeps their identity, and a null on either side skips that slot.
			if (overlay.Figures.Count == items.Count)
			{
				for (int i = 0; i < items.Count; i++)
					if (overlay.Figures[i] != null && items[i] != null) overlay.Figures[i].CopyFrom(items[i]);
			}
			else if (overlay.Figures.Count == 0)
			{
				foreach (object item in items) overlay.Figures.Add((CFviGdiFigure)item);
			}
		}
	}

	public partial class CFviOverlay
	{
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected CFviOverlay(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); }
		/// <summary>
		/// The base restore runs before Apply, so property values from the stream are applied on
		/// top of whatever the base step set.
		/// </summary>
		protected override void _Deserialize(SerializationInfo info, StreamingContext context) { base._Deserialize(info, context); GdiSerialization.Apply(this, info); }
	}

	public sealed partial class CFviDisplay
	{
		CFviDisplay(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); }
		protected override void _Deserialize(SerializationInfo info, StreamingContext context) { base._Deserialize(info, context); GdiSerialization.Apply(this, info); }
	}

	public abstract partial class CFviGdiFigure
	{
		/// <summary>
		/// The figure deserialization constructors below call _Deserialize, which reaches this
		/// override unless a subclass overrides it again.
		/// </summary>
		protected override void _Deserialize(SerializationInfo info, StreamingContext context) { base._Deserialize(info, context); GdiSerialization.Apply(this, info); }
	}

	public partial class CFviFocusMarkParam
	{
		protected CFviFocusMarkParam(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); }
		protected override void _Deserialize(SerializationInfo info, StreamingContext context) { base._Deserialize(info, context); GdiSerialization.Apply(this, info); }
	}

	public partial class CFviGdiPen
	{
		protected CFviGdiPen(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); }
		protected override void _Deserialize(SerializationInfo info, StreamingContext context) { base._Deserialize(info, context); GdiSerialization.Apply(this, info); }
	}

	public partial class CFviGdiBrush
	{
		protected CFviGdiBrush(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); }
		protected override void _Deserialize(SerializationInfo info, StreamingContext context) { base._Deserialize(info, context); GdiSerialization.Apply(this, info); }
	}

	public partial class CFviGdiFont
	{
		protected CFviGdiFont(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); }
		protected override void _Deserialize(SerializationInfo info, StreamingContext context) { base._Deserialize(info, context); GdiSerialization.Apply(this, info); }
	}

	public partial class CFviGdiLineSegment { protected CFviGdiLineSegment(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); } }
	public partial class CFviGdiRectangle { protected CFviGdiRectangle(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); } }
	public partial class CFviGdiPolyline { protected CFviGdiPolyline(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); } }
	public partial class CFviGdiString { protected CFviGdiString(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); } }
	public partial class CFviGdiPoint { protected CFviGdiPoint(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); } }
	public partial class CFviGdiPoints { protected CFviGdiPoints(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); } }
	public partial class CFviGdiLine { protected CFviGdiLine(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); } }
	public partial class CFviGdiCircle { protected CFviGdiCircle(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); } }
	public partial class CFviGdiEllipse { protected CFviGdiEllipse(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); } }
	public partial class CFviGdiArc { protected CFviGdiArc(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); } }
	public partial class CFviGdiAnchor { protected CFviGdiAnchor(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); } }
	public partial class CFviGdiCluster { protected CFviGdiCluster(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); } }
	public partial class CFviGdiImage { protected CFviGdiImage(SerializationInfo info, StreamingContext context) : this() { _Deserialize(info, context); } }
}
