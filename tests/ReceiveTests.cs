/*
 * Runs HCI_Tools with no serial port. The constructor calls Port_Connected directly, and Receive
 * hands each reply to HCI_Base.HCI_CallBack one character at a time before running a frame.
 */
using Xunit;

public class ReceiveTests : Panel
{
	public ReceiveTests ()
	{
		HCI_Menu.CAT_NB1 = 0;
		Load ("HCI_Tools");
		Scene.Frame ();
		Script<HCI_Tools> ().Port_Connected ();
	}

	[Fact]
	public void SignalReportsMoveTheIconAndRequeryWhileUnregistered ()
	{
		// A %CESQ first value of 54 gives SingalImg2, and later 84 gives SingalImg5.
		Receive ("%CESQ: 54,2,31,3\r\n");
		Assert.Equal ("SingalImg2", Sprite ("SingalBut"));
		Assert.Contains ("H<- %CESQ: 54,2,31,3\\r\\n", Text ("HCI_Base.InfoText"));
		Assert.True (Until (() => Text ("HCI_Base.InfoText").Contains ("H-> AT+CEREG?")));

		// Here only the last value differs: 62 gives SingalImg3 and 30 gives SingalImg1.
		Receive ("+CESQ: 99,99,255,255,31,62\r\n");
		Assert.Equal ("SingalImg3", Sprite ("SingalBut"));
		Receive ("+CESQ: 99,99,255,255,31,30\r\n");
		Assert.Equal ("SingalImg1", Sprite ("SingalBut"));
		// 255 is "not known": the icon stays.
		Receive ("+CESQ: 99,99,255,255,255,255\r\n");
		Assert.Equal ("SingalImg1", Sprite ("SingalBut"));
	}

	[Fact]
	public void BandReplySetsTheBandButTheListIsSkipped ()
	{
		// A line for the sensor panel is only logged here.
		Receive ("AT+GETID\r\n");
		Receive ("%XCBAND: (1,2,3,4,5,8,12,13,20,25,26,28,66)\r\n");
		Assert.Equal (string.Empty, Text ("BandTxt"));
		Receive ("%XCBAND: 20\r\n");
		Assert.Equal ("Band: 20", Text ("BandTxt"));
	}

	[Fact]
	public void RegistrationRepliesDriveTheModeSprites ()
	{
		// With CAT_NB1 at 0, +CEREG: 2,0 marks LTE_M1but SelectYes and 2,1 turns it to BackG.
		Receive ("+CEREG: 2,0\r\n");
		Assert.Equal ("SelectYes", Sprite ("LTE_M1but"));
		Receive ("+CEREG: 2,1\r\n");
		Assert.Equal ("BackG", Sprite ("LTE_M1but"));

		HCI_Menu.CAT_NB1 = 1;
		Script<HCI_Tools> ().Port_Connected ();
		Receive ("+CEREG: 2,5\r\n");
		Assert.Equal ("BackG", Sprite ("LTE_NB1but"));
		Assert.Equal ("SelectNo", Sprite ("LTE_M1but"));
	}

	[Fact]
	public void LineOverTheBufferIsDropped ()
	{
		// The 250 x's and the line after them are dropped together, so the icon keeps its starting
		// SingalImg0, and the next line is read normally.
		Receive (new string ('x', 250) + "%CESQ: 54,2,31,3\r\n");
		Assert.Equal ("SingalImg0", Sprite ("SingalBut"));
		Assert.DoesNotContain ("xxx", Text ("HCI_Base.InfoText"));
		Receive ("%CESQ: 84,2,31,3\r\n");
		Assert.Equal ("SingalImg5", Sprite ("SingalBut"));
	}

	[Fact]
	public void ClearLogEmptiesTheLog ()
	{
		Receive ("OK\r\n");
		Press ("Clear_LogBut");
		Assert.Equal (string.Empty, Text ("HCI_Base.InfoText"));
	}
}
