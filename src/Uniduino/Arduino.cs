using System;
using System.IO.Ports;
using UnityEngine;

namespace Uniduino
{
	/// <summary>
	/// The serial link that the panels share: opens a port through System.IO.Ports and hands every
	/// received byte to HCI_Base.HCI_CallBack once a frame.
	/// </summary>
	public class Arduino : MonoBehaviour
	{
		public Action<string> Log;
		SerialPort serial;

		/// <summary>
		/// The one in the scene, or a new one on its own GameObject.
		/// </summary>
		public static Arduino global {
			get {
				Arduino found = FindObjectOfType<Arduino> ();
				return found ? found : new GameObject ("Arduino").AddComponent<Arduino> ();
			}
		}

		public bool IsOpen {
			get { return serial != null && serial.IsOpen; }
		}

		/// <summary>
		/// Opens the port at baud, 8N1. The "\\.\" prefix that Windows names get is dropped. On
		/// failure the reason is logged and the link stays closed.
		/// </summary>
		public void Connect (string portName, int baud)
		{
			Disconnect ();
			if (portName.StartsWith ("\\\\.\\"))
				portName = portName.Substring (4);
			try {
				serial = new SerialPort (portName, baud, Parity.None, 8, StopBits.One);
				serial.Open ();
			} catch (Exception e) {
				serial = null;
				if (Log != null)
					Log ("cannot open " + portName + ": " + e.Message);
			}
		}

		public void Disconnect ()
		{
			if (serial != null)
				serial.Close ();
			serial = null;
		}

		public void HCI_Output (byte[] data)
		{
			if (IsOpen)
				serial.Write (data, 0, data.Length);
		}

		void Update ()
		{
			while (IsOpen && serial.BytesToRead > 0)
				HCI_Base.HCI_CallBack (serial.ReadByte ());
		}
	}
}
