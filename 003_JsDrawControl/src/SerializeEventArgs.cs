/*
 * Hands the IDataWriter to OnSerialize overrides, which write columns through e.Writer.
 */
using System;
using JsDrawControl.IO;

namespace JsDrawControl
{
	public class SerializeEventArgs :
			System.EventArgs
	{
		public IDataWriter Writer { get; set; }

		public SerializeEventArgs(IDataWriter dw)
		{
			Writer = dw;
		}
	}
}
