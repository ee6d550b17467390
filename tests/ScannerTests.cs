/*
 * Drives the BLE scanner panel against the device program. The device answers the version command
 * with 101 and echoes each message whose fourth byte is D1 once it holds as many bytes as its
 * first byte says.
 */
using UnityEngine;
using Xunit;

public class ScannerTests : Panel
{
	[Fact]
	public void ConnectReadsTheVersionAndInitialShowsScan ()
	{
		Connect ("HCI_Scanner");
		Assert.True (Until (() => Text ("ROMText") == "ROM Version:101" && Shown ("InitBut")));
		Press ("BLe_Initial_But");
		Assert.False (Shown ("InitBut"));
		// The name is qualified because Scene.Find returns the first field whose key ends with it.
		Assert.True (Until (() => Shown ("HCI_Scanner.ScanBut")));
		Assert.True (Shown ("ComBut"));
	}

	[Fact]
	public void InitialRefusesWithoutAVersionAndANonDigitReplyRetries ()
	{
		Load ("HCI_Scanner");
		Press ("BLe_Initial_But");
		Assert.Equal ("Incorrect USB driver or need hardware reset before connect!!!", Text ("HCI_Scanner.InfoText"));
		Press ("HCI_GetVersionBut");
		// A reply that is not digits sets the version to ?, and InitBut only comes back after more
		// frames.
		Receive ("aaa\r\n");
		Assert.Equal ("?", HCI_Scanner.rom_version);
		Assert.False (Shown ("InitBut"));
		Assert.True (Until (() => Shown ("InitBut")));
		Receive ("102\r\n");
		Assert.Equal ("ROM Version:102", Text ("ROMText"));
		Press ("BLe_Initial_But");
		Assert.True (Until (() => Shown ("HCI_Scanner.ScanBut")));
	}

	[Fact]
	public void ScanSendsTheSettingsAndAgainSendsDisable ()
	{
		Connect ("HCI_Scanner");
		Assert.True (Until (() => Text ("ROMText") == "ROM Version:101"));
		Press ("Phy_Select_1M");
		Press ("Type_Select_Passtive");
		Press ("Duplicate_Select_Disable");
		// The value 0120 is saved as high byte 0x01 and low byte 0x20.
		Enter ("InputInterval", "0120");
		Press ("Input_Interval_EndEditBut");
		Assert.Equal ("Scan Interval updated", Text ("HCI_Scanner.InfoText"));
		Assert.Equal (0x20, PlayerPrefs.GetInt ("ScanIntervalL"));
		Assert.Equal (0x01, PlayerPrefs.GetInt ("ScanIntervalH"));
		Enter ("InputWindow", "0030");
		Press ("Input_Window_EndEditBut");
		Enter ("InputDuration", "0102");
		Press ("Input_Duration_EndEditBut");
		Enter ("InputPeriode", "0304");
		Press ("Input_Periode_EndEditBut");
		Assert.Equal ("Scan Periode updated", Text ("HCI_Scanner.InfoText"));
		Press ("MNG_LE_Scan_Enable");
		Assert.Equal ("Stop", Text ("HCI_Scanner.ScanTxt"));
		// 0x15 is the message's 21 bytes. Each two-byte setting goes low byte first: 20 01 for the
		// interval 0120 and 04 03 for the periode 0304.
		Assert.True (Logged ("H<- OK 15 00 00 D1 63 0E 00 00 00 01 00 20 01 30 00 01 00 02 01 04 03"));
		Press ("MNG_LE_Scan_Enable");
		Assert.Equal ("Scan", Text ("HCI_Scanner.ScanTxt"));
		Assert.True (Logged ("H<- OK 07 00 00 D1 64 00 00"));
	}

	[Fact]
	public void AddressIsShownAndConnectStopsTheScanFirst ()
	{
		Connect ("HCI_Scanner");
		Assert.Equal ("3321a1071800", Input ("AdrInput"));
		Assert.True (Until (() => Text ("ROMText") == "ROM Version:101"));
		Enter ("AdrInput", "1122");
		Press ("Mac_EndEditBut");
		Assert.Equal ("Address error", Text ("HCI_Scanner.InfoText"));
		Enter ("AdrInput", "112233445566");
		Press ("Mac_EndEditBut");
		Assert.Equal ("Address updated", Text ("HCI_Scanner.InfoText"));
		Press ("MNG_LE_Scan_Enable");
		Press ("MNG_LE_Conn_But");
		Assert.Equal ("Scan", Text ("HCI_Scanner.ScanTxt"));
		Assert.True (Logged ("H<- OK 07 00 00 D1 64 00 00"));
		// 0x21 asks for 33 bytes, but only 17 are listed; Logged needs the log to contain just
		// this start, with the address bytes 11 to 66 in typed order.
		Assert.True (Logged ("H<- OK 21 00 00 D1 3B 1A 00 00 00 00 11 22 33 44 55 66 01"));
	}
}
