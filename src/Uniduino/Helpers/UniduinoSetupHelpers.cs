using System;
using System.IO.Ports;

namespace Uniduino.Helpers
{
	public static class UniduinoSetupHelpers
	{
		/// <summary>
		/// False where System.IO.Ports has no support on this platform.
		/// </summary>
		public static bool SerialPortAvailable ()
		{
			try {
				SerialPort.GetPortNames ();
				return true;
			} catch (PlatformNotSupportedException) {
				return false;
			}
		}
	}
}
