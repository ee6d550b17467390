/*
 * Each test connects a panel to the device program on /dev/ttyUSB0, presses buttons and checks the
 * log, sprites and saved settings. Replies are read only when a frame runs Arduino.Update, so
 * checks wait through Until or Logged. In the log, H-> marks sent text and H<- received text, with
 * CR LF shown as \r\n.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Talks to the device stand-in on /dev/ttyUSB0 (run through stubs/with-device.sh).
/// </summary>
public class DeviceTests : Panel
{
	[Fact]
	public void FixedCommandReachesTheDeviceAndTheReplyMovesTheIcon ()
	{
		Connect ("HCI_Tools");
		Press ("AT_CFUNS1_But");
		Assert.StartsWith ("H-> AT+CFUN=1\\r\\n", Text ("HCI_Base.InfoText"));
		Assert.True (Logged ("H<- OK"));
		// After AT+CFUN=1, the device answers AT+CESQ with a line ending in 31,62, which moves the
		// icon to SingalImg3.
		Press ("AT_CESQ_But");
		Assert.True (Until (() => Sprite ("SingalBut") == "SingalImg3"));
		Assert.True (Logged ("H<- +CEREG: 2,"));
	}

	[Fact]
	public void TypedCommandAndEmptyOneAreSent ()
	{
		Connect ("HCI_Tools");
		Enter ("InputAT", "AT%XCBAND=?");
		Press ("AT_SEND_USER_AT");
		Assert.True (Logged ("H<- %XCBAND: (1,2,3,4,5,8,12,13,20,25,26,28,66)\\r\\n\nH<- OK"));
		// An empty command still goes out as CR LF, and the device answers any line not starting
		// with AT with OK.
		Enter ("InputAT", "");
		Press ("AT_SEND_USER_AT");
		Assert.StartsWith ("H-> \\r\\n", Text ("HCI_Base.InfoText"));
		Assert.True (Logged ("H<- OK"));
	}

	[Fact]
	public void ModeSwitchCommitsAndSavesTheMode ()
	{
		HCI_Menu.CAT_NB1 = 0;
		Connect ("HCI_Tools");
		Press ("Cat_NB1_But_Pro");
		Assert.True (Until (() => Sprite ("LTE_NB1but") == "SelectYes"));
		Assert.Contains ("H<- %XSYSTEMMODE: 0,1,0,0", Text ("HCI_Base.InfoText"));
		Assert.Equal (1, PlayerPrefs.GetInt ("CAT_NB1"));
		Press ("Cat_M1_But_Pro");
		Assert.True (Until (() => Sprite ("LTE_M1but") == "SelectYes"));
		Assert.Contains ("H<- %XSYSTEMMODE: 1,0,0,0", Text ("HCI_Base.InfoText"));
		// With a default of 1, this passes only if 0 was actually saved.
		Assert.Equal (0, PlayerPrefs.GetInt ("CAT_NB1", 1));
	}

	[Fact]
	public void AutoUpdateSendsTheScriptOnce ()
	{
		Connect ("HCI_Tools");
		Press ("AT_AutoUpdate");
		int sends = 0;
		string last = null;
		// The condition never holds, so Until runs the full 10 seconds and its result is ignored.
		// sends counts the frames whose log replaced the last one rather than extending it.
		// Scene.Press is used so the press adds no frame of its own.
		Until (() => {
			string log = Text ("HCI_Base.InfoText");
			if (last == null || !log.StartsWith (last))
				sends++;
			last = log;
			if (sends == 3)
				Scene.Press ("AT_AutoUpdate");
			return false;
		}, 10);
		Assert.Equal (28, sends);
		Assert.StartsWith ("H-> AT+CIMI", last);
	}

	[Fact]
	public void SensorSendsIdAndDataAndAnswersGetId ()
	{
		Connect ("HCI_Sensor");
		Enter ("PublisIDInput", "123456");
		Enter ("TempInput", "25");
		Enter ("HumiInput", "60");
		Press ("TempHummiID_EndEditBut");
		Assert.Contains ("H-> RawData=025,060\\r\\n", Text ("HCI_Base.InfoText"));
		// The device has no ID yet, so it asks for it and gets it.
		Assert.True (Logged ("H<- AT+GETID\\r\\n\n\nH-> SetID=123456\\r\\n"));
		Assert.True (Logged ("H<- OK"));
		Press ("TempHummiID_EndEditBut");
		Assert.True (Until (() => Text ("HCI_Base.InfoText").EndsWith ("H-> RawData=025,060\\r\\n\nH<- OK\\r\\n")));
	}

	[Fact]
	public void DisconnectRestoresTheScanScreenAndBackAllowsASecondConnect ()
	{
		Connect ("HCI_Tools");
		Press ("ScanCOM_ports");
		Assert.False (HCI_Base.arduino.IsOpen);
		Assert.Equal ("Scan COM Port", Text ("ScanTxt"));
		Assert.False (Shown ("HCI_G"));
		Assert.False (Shown ("AT_EDIT_G"));
		Press ("Back_But");
		Press ("HCI_Tools_But");
		// The new scene loads at the end of the press's frame, and this frame runs its Start
		// before its buttons are pressed.
		Scene.Frame ();
		Press ("ScanCOM_ports");
		Press ("Open_Port1");
		Assert.True (HCI_Base.arduino.IsOpen);
		Press ("Back_But");
		Assert.False (HCI_Base.arduino.IsOpen);
		Assert.NotNull (Script<HCI_Menu> ());
	}

	[Fact]
	public void PortThatCannotOpenGivesAnError ()
	{
		// Open needs this name in the port list, yet opening it must fail, and a link to a missing
		// target gives both.
		File.CreateSymbolicLink ("/dev/ttyUSB9", "/nonexistent");
		try {
			Load ("HCI_Sensor");
			Open ("/dev/ttyUSB9");
			Assert.Equal ("Port connect error.", Text ("ComText"));
			Assert.False (Shown ("HCI_G"));
		} finally {
			File.Delete ("/dev/ttyUSB9");
		}
	}

	[Fact]
	public void PortSetupOpensThePortAndWritesTheResetBytes ()
	{
		Load ("SerialPortIni");
		Open ("/dev/ttyUSB0");
		try {
			// The command 01 03 0C 00 is complete with its length byte of 0, and the device echoes
			// it as OK 01 03 0C 00 plus CR LF. ReadLine stops at LF and keeps the CR, and the
			// timeout fails a missing reply after 5 seconds.
			SerialPortIni.port.ReadTimeout = 5000;
			Assert.Equal ("OK 01 03 0C 00\r", SerialPortIni.port.ReadLine ());
			// Opening again releases the port opened before.
			var first = SerialPortIni.port;
			Press ("Open_Port1");
			Assert.False (first.IsOpen);
		} finally {
			SerialPortIni.port.Close ();
		}
	}
}
