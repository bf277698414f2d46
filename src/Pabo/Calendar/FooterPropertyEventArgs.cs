/*
 * Event data naming which footer property changed; the parameterless constructor reports Align,
 * and the value cannot change after construction.
 */
using System;

namespace Pabo.Calendar
{
	public class FooterPropertyEventArgs : EventArgs
	{
		private mcFooterProperty m_property;

		public FooterPropertyEventArgs()
		{
			m_property = mcFooterProperty.Align;
		}

		public FooterPropertyEventArgs(mcFooterProperty property)
		{
			m_property = property;
		}

		public mcFooterProperty Property
		{
			get { return m_property; }
		}
	}
}
