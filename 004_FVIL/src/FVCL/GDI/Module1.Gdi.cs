/*
 * Gives the GDI classes small helpers for reading typed objects from XML by element name, for
 * deep-copying figures and for getting the addresses of an arc's start and end angles. Every XML
 * read goes through Module1.ReadXmlElement, and every write goes through Module1.WriteXmlElement.
 * GdiXmlExtensions wraps those two calls as extension methods on XmlReader and XmlWriter, and its
 * typed readers all pass through ReadElement<T>.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using System.Xml.Serialization;
using braderio;
using FVIL;
using FVIL.Data;
using FVIL.GDI;

/// <summary>
/// Module1 helpers the GDI classes call (XML items, enumerable copies into a polyline, figure
/// copies, angle records).
/// </summary>
internal partial class Module1
{
	/// <summary>
	/// The cast lets a null result from ReadXmlElement pass through, but an element of any other
	/// type throws InvalidCastException.
	/// </summary>
	internal static CFviGdiBrush ReadBrush(XmlReader reader, string name)
	{
		return (CFviGdiBrush)ReadXmlElement(reader, name, typeof(CFviGdiBrush));
	}

	/// <summary>Copy of a figure; a cluster's member figures are copied too.</summary>
	internal static CFviGdiFigure CopyFigure(CFviGdiFigure src)
	{
		// A null figure gives null, so the recursive call below can copy null entries of a cluster
		// as they are.
		if (src == null) return null;
		CFviGdiFigure copy = (CFviGdiFigure)src.Clone();
		// The check compares exact runtime types, so only an object whose type is CFviGdiCluster
		// itself has its members replaced. The recursion copies nested clusters to any depth.
		if (copy.GetType() == typeof(CFviGdiCluster))
		{
			CFviGdiCluster s = (CFviGdiCluster)src, d = (CFviGdiCluster)copy;
			for (int i = 0; i < s.Figures.Count; i++)
				d.Figures[i] = CopyFigure(s.Figures[i]);
		}
		return copy;
	}

	/// <summary>
	/// Returns the address of the St field inside the arc record rather than a copy, so writes
	/// through it change the arc. The pointer stays valid only as long as the record's memory does.
	/// </summary>
	internal static unsafe FVCL.Data.CFvAngle* GetArcStAngle(FVCL.GDI.CFvGdiArc* p) { return &p->St; }
	internal static unsafe FVCL.Data.CFvAngle* GetArcEdAngle(FVCL.GDI.CFvGdiArc* p) { return &p->Ed; }
}

namespace FVIL
{
	/// <summary>XmlReader/XmlWriter extensions of the GDI classes.</summary>
	internal static class GdiXmlExtensions
	{
		/// <summary>
		/// Casts whatever ReadXmlElement returns to T; the typed readers below only fix T.
		/// </summary>
		public static T ReadElement<T>(this XmlReader reader, string name) { return (T)Module1.ReadXmlElement(reader, name, typeof(T)); }
		public static void WriteElement<T>(this XmlWriter writer, string name, T value) { Module1.WriteXmlElement(writer, name, value); }
		public static CFviGdiBrush ReadGdiBrush(this XmlReader reader, string name) { return reader.ReadElement<CFviGdiBrush>(name); }
		public static CFviDrawGrid ReadDrawGrid(this XmlReader reader, string name) { return reader.ReadElement<CFviDrawGrid>(name); }
		public static CFviDrawProcarea ReadDrawProcarea(this XmlReader reader, string name) { return reader.ReadElement<CFviDrawProcarea>(name); }
		public static CFviDrawAscope ReadDrawAscope(this XmlReader reader, string name) { return reader.ReadElement<CFviDrawAscope>(name); }
		public static CFviDrawPatternRegist ReadDrawPatternRegist(this XmlReader reader, string name) { return reader.ReadElement<CFviDrawPatternRegist>(name); }
		public static CFviDrawPatternModify ReadDrawPatternModify(this XmlReader reader, string name) { return reader.ReadElement<CFviDrawPatternModify>(name); }
	}
}
