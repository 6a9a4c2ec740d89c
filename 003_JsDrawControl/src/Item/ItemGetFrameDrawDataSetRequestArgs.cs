/*
 * Event arguments carrying a frame DrawDataSet that handlers can read or replace.
 */
using System;
using JsDrawControl.Util;

namespace JsDrawControl.Item
{
	public class ItemGetFrameDrawDataSetRequestArgs : EventArgs
	{
		public DataSet.DrawDataSet FrameDrawDataSet { get; set; }

		public ItemGetFrameDrawDataSetRequestArgs(DataSet.DrawDataSet frameDrawDataSet)
		{
			FrameDrawDataSet = frameDrawDataSet;
		}
	}
}
