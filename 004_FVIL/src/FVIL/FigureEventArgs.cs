/*
 * Carries one figure event: its kind, the point where it happened and the mouse and keyboard
 * state. Each value sits in a private field behind a virtual property with no checks, so any
 * value, including a null Location, is accepted. The parameterless constructor sets Type to
 * LeaveFigure and leaves the other fields at their defaults.
 */
namespace FVIL
{
	namespace GDI
	{
		using System;
		using FVIL;
		using FVIL.Data;

		[Serializable()]
		public class FigureEventArgs
		{
			private FigureEventType m_Type;
			private FVIL.Data.CFviPoint m_Location;
			private MouseInfo m_MouseInfo;
			private KeyboardInfo m_KeyboardInfo;

			public FigureEventArgs(FigureEventType type, FVIL.Data.CFviPoint location, MouseInfo mouse_info, KeyboardInfo keyboard_info)
			{
				this.Type = type;
				this.Location = location;
				this.MouseInfo = mouse_info;
				this.KeyboardInfo = keyboard_info;
			}

			public FigureEventArgs()
			{
				this.Type = FigureEventType.LeaveFigure;
			}

			public virtual FigureEventType Type
			{
				get
				{
					return this.m_Type;
				}
				set
				{
					this.m_Type = value;
				}
			}
			public virtual FVIL.Data.CFviPoint Location
			{
				get
				{
					return this.m_Location;
				}
				set
				{
					this.m_Location = value;
				}
			}
			public virtual FVIL.GDI.MouseInfo MouseInfo
			{
				get
				{
					return this.m_MouseInfo;
				}
				set
				{
					this.m_MouseInfo = value;
				}
			}
			public virtual FVIL.GDI.KeyboardInfo KeyboardInfo
			{
				get
				{
					return this.m_KeyboardInfo;
				}
				set
				{
					this.m_KeyboardInfo = value;
				}
			}
		}
	}
}
