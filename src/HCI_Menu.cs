using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start scene. Start loads the settings that the panels save into these statics, under the
/// keys they save them with; each button opens one panel, and Back_But returns here.
/// </summary>
public class HCI_Menu : MonoBehaviour
{
	public static int ID0 = 0;
	public static int ID1 = 0;
	public static int ID2 = 0;
	public static int ID3 = 0;
	public static int ID4 = 0;
	public static int ID5 = 0;

	public static bool is_for_WIN = false;
	public static int UART_baudrate = 115200;
	public static int CAT_NB1 = 0;

	// Defaults are the values in the scanner's request template.
	public static int ScanType = 1;
	public static int ScanPhy = 1;
	public static int ScanDuplicate = 0;
	public static int ScanIntervalH = 0x00;
	public static int ScanIntervalL = 0x40;
	public static int ScanWindowH = 0x00;
	public static int ScanWindowL = 0x40;
	public static int ScanDurationH = 0;
	public static int ScanDurationL = 0;
	public static int ScanPeriodeH = 0;
	public static int ScanPeriodeL = 0;

	void Start ()
	{
		ID0 = PlayerPrefs.GetInt ("ID0", 0);
		ID1 = PlayerPrefs.GetInt ("ID1", 0);
		ID2 = PlayerPrefs.GetInt ("ID2", 0);
		ID3 = PlayerPrefs.GetInt ("ID3", 0);
		ID4 = PlayerPrefs.GetInt ("ID4", 0);
		ID5 = PlayerPrefs.GetInt ("ID5", 0);
		CAT_NB1 = PlayerPrefs.GetInt ("CAT_NB1", 0);
		ScanType = PlayerPrefs.GetInt ("ScanType", 1);
		ScanPhy = PlayerPrefs.GetInt ("ScanPhy", 1);
		ScanDuplicate = PlayerPrefs.GetInt ("ScanDuplicate", 0);
		ScanIntervalH = PlayerPrefs.GetInt ("ScanIntervalH", 0x00);
		ScanIntervalL = PlayerPrefs.GetInt ("ScanIntervalL", 0x40);
		ScanWindowH = PlayerPrefs.GetInt ("ScanWindowH", 0x00);
		ScanWindowL = PlayerPrefs.GetInt ("ScanWindowL", 0x40);
		ScanDurationH = PlayerPrefs.GetInt ("ScanDurationH", 0);
		ScanDurationL = PlayerPrefs.GetInt ("ScanDurationL", 0);
		ScanPeriodeH = PlayerPrefs.GetInt ("ScanPeriodeH", 0);
		ScanPeriodeL = PlayerPrefs.GetInt ("ScanPeriodeL", 0);
	}

	public void HCI_Tools_But ()
	{
		SceneManager.LoadScene ("HCI_Tools");
	}

	public void HCI_Sensor_But ()
	{
		SceneManager.LoadScene ("HCI_Sensor");
	}

	public void HCI_Scanner_But ()
	{
		SceneManager.LoadScene ("HCI_Scanner");
	}
}
