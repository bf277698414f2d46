/*
 * Event data naming which week-number property changed; the parameterless constructor reports
 * BorderColor, and the value cannot change after construction.
 */
using System;

namespace Pabo.Calendar
{
	public class WeeknumberPropertyEventArgs : EventArgs
	{
		private mcWeeknumberProperty m_property;

		public WeeknumberPropertyEventArgs()
		{
			m_property = mcWeeknumberProperty.BorderColor;
		}

		public WeeknumberPropertyEventArgs(mcWeeknumberProperty property)
		{
			m_property = property;
		}

		public mcWeeknumberProperty Property
		{
			get { return m_property; }
		}
	}
}
