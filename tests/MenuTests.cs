/*
 * Checks that settings saved in the panels come back through HCI_Menu.Start after the statics are
 * reset, and that the menu opens each panel and Back_But returns.
 */
using Xunit;

public class MenuTests : Panel
{
	[Fact]
	public void SavedSettingsComeBackThroughTheMenu ()
	{
		Load ("HCI_Scanner");
		Press ("Type_Select_Passtive");
		Press ("Phy_Select_Coded");
		Press ("Duplicate_Select_Restart");
		Load ("HCI_Sensor");
		Enter ("PublisIDInput", "123456");
		Press ("PublishID_EndEditBut");

		// A new run starts from the defaults.
		HCI_Menu.ScanType = 1;
		HCI_Menu.ScanPhy = 1;
		HCI_Menu.ScanDuplicate = 0;
		HCI_Menu.ID0 = HCI_Menu.ID5 = 0;
		Load ("HCI_Menu");
		Scene.Frame ();
		// Passive, Coded and Restart were saved as 0, 4 and 2, while ScanIntervalL was never saved
		// and keeps its 0x40 default.
		Assert.Equal (0, HCI_Menu.ScanType);
		Assert.Equal (4, HCI_Menu.ScanPhy);
		Assert.Equal (2, HCI_Menu.ScanDuplicate);
		Assert.Equal (0x40, HCI_Menu.ScanIntervalL);

		Press ("HCI_Sensor_But");
		Scene.Frame ();
		Assert.Equal ("123456", Input ("PublisIDInput"));
	}

	[Fact]
	public void MenuOpensEachPanelAndBackReturns ()
	{
		foreach (string panel in new[] { "HCI_Tools", "HCI_Sensor", "HCI_Scanner" }) {
			Load ("HCI_Menu");
			Press (panel + "_But");
			Assert.NotNull (Script<HCI_Base> ());
			// The index is 1 because HCI_Base is the first script of each panel scene.
			Assert.Equal (panel, Scene.behaviours [1].GetType ().Name);
			Scene.Frame ();
			Press ("Back_But");
			Assert.NotNull (Script<HCI_Menu> ());
		}
	}
}
