/*
 * Tests drive the scanner and sensor panels by name, pressing buttons and entering text, then
 * check sprite names, info text and saved PlayerPrefs values; one test covers selections, the
 * other rejected input.
 */
using UnityEngine;
using Xunit;

public class SettingsTests : Panel
{
	[Fact]
	public void SelectorsHighlightTheChoiceAndSaveIt ()
	{
		Load ("HCI_Scanner");
		Press ("Type_Select_Passtive");
		Assert.Equal ("selectimg", Sprite ("TypePassive"));
		Assert.Equal ("noselimg", Sprite ("TypeActive"));
		Press ("Phy_Select_Coded");
		Assert.Equal ("selectimg", Sprite ("PhyCoded"));
		Assert.Equal ("noselimg", Sprite ("Phy1M"));
		Press ("Duplicate_Select_Enable");
		Assert.Equal ("selectimg", Sprite ("DuplicateEnable"));
		Assert.Equal ("noselimg", Sprite ("DuplicateDisable"));
		// The -1 default means a passing 0 was actually stored, not missing.
		Assert.Equal (0, PlayerPrefs.GetInt ("ScanType", -1));
		Assert.Equal (4, PlayerPrefs.GetInt ("ScanPhy"));
		Assert.Equal (1, PlayerPrefs.GetInt ("ScanDuplicate"));
	}

	[Fact]
	public void WrongLengthsGiveTheFieldsErrorText ()
	{
		Load ("HCI_Sensor");
		Enter ("PublisIDInput", "12345");
		Press ("PublishID_EndEditBut");
		Assert.Equal ("input error", Text ("HCI_Sensor.InfoText"));
		// Passes only when ID0 reads -1: unset under the -1 default, or stored as -1.
		Assert.Equal (0, PlayerPrefs.GetInt ("ID0", -1) + 1);
		Enter ("TempInput", "2");
		Enter ("HumiInput", "55");
		Press ("TempHummiID_EndEditBut");
		Assert.Equal ("input error", Text ("HCI_Sensor.InfoText"));

		Load ("HCI_Scanner");
		foreach (string field in new[] { "Interval", "Window", "Duration", "Periode" }) {
			// The same three-character value goes into each of the four fields and must produce
			// that field's own error text.
			Enter ("Input" + field, "012");
			Press ("Input_" + field + "_EndEditBut");
			Assert.Equal ("Scan " + field + " error", Text ("HCI_Scanner.InfoText"));
		}
	}
}
