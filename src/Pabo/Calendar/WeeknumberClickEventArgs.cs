/*
 * Event data for a click on a week number, carrying the week and the mouse button; the
 * parameterless constructor gives week 0 and the left button.
 */
using System;
using System.Windows.Forms;

namespace Pabo.Calendar
{
	public class WeeknumberClickEventArgs : EventArgs
	{
		private int m_week;
		private MouseButtons m_button;
		public WeeknumberClickEventArgs()
		{
			m_button = MouseButtons.Left;
		}
		public WeeknumberClickEventArgs(int week, MouseButtons button)
		{
			m_week = week;
			m_button = button;
		}
		public int Week
		{
			get { return m_week; }
		}
		public MouseButtons Button
		{
			get { return m_button; }
		}
	}
}
