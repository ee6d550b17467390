/*
 * Drives the scanner panel. Start hides the action buttons and paints the option selectors from
 * the shared HCI_Menu settings; each selector click writes HCI_Menu, saves the value to
 * PlayerPrefs and repaints. Connecting the port schedules a reset step and a version step with
 * Invoke, and Spp_Get_Version records the reported version in the static rom_version.
 * BLe_Initial_But checks rom_version before it chains the initial steps on a timer and finally
 * reveals the scan button. MNG_LE_Scan_Enable toggles ble_scanning and fills the scan request
 * bytes from HCI_Menu, and Port_Disconnect puts the panel and version back to their starting
 * state.
 */
using System;
using UnityEngine;
using UnityEngine.UI; 

public class HCI_Scanner : MonoBehaviour
{
	public GameObject BLElogText;
	public GameObject LogScroller;
	public GameObject ROMText;
	public GameObject InitBut;
	public GameObject ComBut;
	public GameObject ScanBut;
	public GameObject ScanTxt;
	public GameObject InfoText;
	public GameObject ClearLbut;

	public GameObject TypeActive;
	public GameObject TypePassive;
	public GameObject Phy1M;
	public GameObject PhyCoded;
	public GameObject DuplicateEnable;
	public GameObject DuplicateDisable;
	public GameObject DuplicateRestart;

	public GameObject InputInterval;
	public GameObject InputWindow;
	public GameObject InputDuration;
	public GameObject InputPeriode;

	public GameObject AdrInput;
	/// <summary>
	/// Static, so every instance shares it. "?" means no version is known yet. Start and
	/// Port_Disconnect put it back to "?", which makes BLe_Initial_But refuse to run.
	/// </summary>
	public static string rom_version = "?";

	public Sprite noselimg;
	public Sprite selectimg;
	public Sprite selectedimg;
	public Sprite unselectimg;

	public AudioClip sound_btn;

	/// <summary>
	/// Also static; Start fills it and Port_Disconnect writes through it.
	/// </summary>
	static Text ble_rom_ver;
	/// <summary>
	/// Base step in seconds for the Invoke chains, e.g. 0.3 × 4.5 = 1.35 s.
	/// </summary>
	float send_time = 0.3f;

	/// <summary>
	/// True while the panel shows scanning. MNG_LE_Scan_Enable and MNG_LE_Conn_But flip it together
	/// with the Scan/Stop label.
	/// </summary>
	bool ble_scanning = false;
	Text textstruct;

	/// <summary>
	/// Template whose bytes 9 to 20 MNG_LE_Scan_Enable overwrites in place from HCI_Menu each time
	/// scanning starts; bytes 0 to 8 keep the values declared here.
	/// </summary>
	byte[] MNG_LE_EXT_SCAN_ENABLE_REQ = { 0x15, 0x00, 0x00, 0xD1, 0x63, 0x0E, 0x00, 0x00, 0x00, 
		0x01, 0x01, 0x40, 0x00, 0x40, 0x00, 0x01, 0x00, 0x00, 0x00, 0x00, 0x00, }; //active always
	byte[] HCI_RESET = { 0x01, 0x03, 0x0C, 0x00 };
	byte[] HCI_READ_LOCAL_VERSION = { 0x01, 0x01, 0x10, 0x00 };
	byte[] MNG_LE_EXT_SCAN_DISABLE_REQ = { 0x07, 0x00, 0x00, 0xD1, 0x64, 0x00, 0x00 };
	byte[] MNG_LE_EXT_CREATE_CONN_REQ = { 0x21, 0x00, 0x00, 0xD1, 0x3B, 0x1A, 0x00, 0x00, 0x00, 
		0x00, 0x33, 0x21, 0xA1, 0x07, 0x18, 0x00, 0x01, 0x20, 0x00, 0x20, 0x00, 0x20, 0x00, 0x20, 
		0x00, 0x00, 0x00, 0x50, 0x00, 0x00, 0x10, 0x00, 0x20 }; // mac = 33:21:A1:07:18:00 addr_type = 0x01


	/// <summary>
	/// Clearing HCI_Base.MNG_Event drops any event left over from before this panel ran. The
	/// buttons stay hidden until the port connects and initialisation finishes.
	/// </summary>
	void Start ()
	{
		ble_rom_ver = ROMText.GetComponent<Text>();
		textstruct = InfoText.GetComponent<Text>();
		HCI_Base.MNG_Event = 0;

		InitBut.SetActive(false);
		ScanBut.SetActive(false);
		ClearLbut.SetActive(false);
		LogScroller.SetActive(false);
		ble_scanning = false;
		rom_version = "?";

		Redraw_Adr();
		Redraw_Types();
		Redraw_Phys();
		Redraw_Duplicate();
	}

	void Update ()
	{
		// The shared flag is cleared after handling, so one nonzero value is processed once rather
		// than on every frame.
		if (HCI_Base.MNG_Event != 0) {
			Handle_MNG_Event ();
			HCI_Base.MNG_Event = 0;
		}
	}

	void Handle_MNG_Event ()
	{
	}

	/// <summary>
	/// Shows the connection address, bytes 10 to 15 of MNG_LE_EXT_CREATE_CONN_REQ, as 12 lowercase
	/// hex digits.
	/// </summary>
	void Redraw_Adr ()
	{
		string adr = string.Empty;
		for (int i = 10; i < 16; i++) {
			adr = adr + MNG_LE_EXT_CREATE_CONN_REQ [i].ToString ("x2");
		}
		AdrInput.GetComponent<InputField> ().text = adr;
	}


	/// <summary>
	/// Both selectors are first reset to noselimg, and then the one matching HCI_Menu.ScanType gets
	/// selectimg. Any value other than 0 or 1 leaves neither highlighted.
	/// </summary>
	void Redraw_Types ()
	{
		Image New_Image = TypeActive.GetComponent<Image> ();
		New_Image.sprite = noselimg;
		New_Image = TypePassive.GetComponent<Image> ();
		New_Image.sprite = noselimg;

		if (HCI_Menu.ScanType == 1) {
			New_Image = TypeActive.GetComponent<Image> ();
			New_Image.sprite = selectimg;

		}
		if (HCI_Menu.ScanType == 0) {
			New_Image = TypePassive.GetComponent<Image> ();
			New_Image.sprite = selectimg;

		}
	}

	public void Type_Select_Active ()
	{
		HCI_Menu.ScanType = 1;
		// PlayerPrefs keeps the choice under "ScanType" across runs, and the other selectors do
		// the same under their own keys.
		PlayerPrefs.SetInt ("ScanType", HCI_Menu.ScanType);
		Redraw_Types ();
	}

	public void Type_Select_Passtive ()
	{
		HCI_Menu.ScanType = 0;
		PlayerPrefs.SetInt ("ScanType", HCI_Menu.ScanType);
		Redraw_Types ();
	}


	/// <summary>
	/// Same reset-then-highlight pattern, keyed on ScanPhy 1 or 4; a stored 2, for example,
	/// highlights nothing.
	/// </summary>
	void Redraw_Phys ()
	{
		Image New_Image = Phy1M.GetComponent<Image> ();
		New_Image.sprite = noselimg;
		New_Image = PhyCoded.GetComponent<Image> ();
		New_Image.sprite = noselimg;

		if (HCI_Menu.ScanPhy == 4) {
			New_Image = PhyCoded.GetComponent<Image> ();
			New_Image.sprite = selectimg;

		}
		if (HCI_Menu.ScanPhy == 1) {
			New_Image = Phy1M.GetComponent<Image> ();
			New_Image.sprite = selectimg;

		}
	}

	public void Phy_Select_1M ()
	{
		HCI_Menu.ScanPhy = 1;
		PlayerPrefs.SetInt ("ScanPhy", HCI_Menu.ScanPhy);
		Redraw_Phys ();
	}

	public void Phy_Select_Coded ()
	{
		HCI_Menu.ScanPhy = 4;
		PlayerPrefs.SetInt ("ScanPhy", HCI_Menu.ScanPhy);
		Redraw_Phys ();
	}

	/// <summary>
	/// Highlights exactly one of three selectors for ScanDuplicate 0, 1 or 2, and none for any
	/// other value.
	/// </summary>
	void Redraw_Duplicate ()
	{
		Image New_Image = DuplicateEnable.GetComponent<Image> ();
		New_Image.sprite = noselimg;
		New_Image = DuplicateDisable.GetComponent<Image> ();
		New_Image.sprite = noselimg;
		New_Image = DuplicateRestart.GetComponent<Image> ();
		New_Image.sprite = noselimg;

		if (HCI_Menu.ScanDuplicate == 0) {
			New_Image = DuplicateDisable.GetComponent<Image> ();
			New_Image.sprite = selectimg;

		}
		if (HCI_Menu.ScanDuplicate == 1) {
			New_Image = DuplicateEnable.GetComponent<Image> ();
			New_Image.sprite = selectimg;

		}
		if (HCI_Menu.ScanDuplicate == 2) {
			New_Image = DuplicateRestart.GetComponent<Image> ();
			New_Image.sprite = selectimg;

		}
	}

	public void Duplicate_Select_Enable ()
	{
		HCI_Menu.ScanDuplicate = 1;
		PlayerPrefs.SetInt ("ScanDuplicate", HCI_Menu.ScanDuplicate);
		Redraw_Duplicate ();
	}

	public void Duplicate_Select_Disable ()
	{
		HCI_Menu.ScanDuplicate = 0;
		PlayerPrefs.SetInt ("ScanDuplicate", HCI_Menu.ScanDuplicate);
		Redraw_Duplicate ();
	}

	public void Duplicate_Select_Restart ()
	{
		HCI_Menu.ScanDuplicate = 2;
		PlayerPrefs.SetInt ("ScanDuplicate", HCI_Menu.ScanDuplicate);
		Redraw_Duplicate ();
	}


	/// <summary>
	/// Only an entry of exactly four characters counts. In that case the first two hex characters
	/// become HCI_Menu.ScanIntervalH and the last two ScanIntervalL, and both are saved; otherwise
	/// nothing is stored and an error is shown. The duration, period and window handlers follow the
	/// same pattern.
	/// </summary>
	public void Input_Interval_EndEditBut ()
	{
		InputField mainInputField = InputInterval.GetComponent<InputField> ();
		string x = mainInputField.text;
		if (x.Length == 4) {
			HCI_Menu.ScanIntervalH = MacString_To_Byte (x, 0);
			HCI_Menu.ScanIntervalL = MacString_To_Byte (x, 2);
			PlayerPrefs.SetInt ("ScanIntervalH", HCI_Menu.ScanIntervalH);
			PlayerPrefs.SetInt ("ScanIntervalL", HCI_Menu.ScanIntervalL);
			textstruct.text = "Scan Interval updated";
		} else {
			textstruct.text = "Scan Interval error";
		}
	}

	public void Input_Duration_EndEditBut ()
	{
		InputField mainInputField = InputDuration.GetComponent<InputField> ();
		string x = mainInputField.text;
		if (x.Length == 4) {
			HCI_Menu.ScanDurationH = MacString_To_Byte (x, 0);
			HCI_Menu.ScanDurationL = MacString_To_Byte (x, 2);
			PlayerPrefs.SetInt ("ScanDurationH", HCI_Menu.ScanDurationH);
			PlayerPrefs.SetInt ("ScanDurationL", HCI_Menu.ScanDurationL);
			textstruct.text = "Scan Duration updated";
		} else {
			textstruct.text = "Scan Duration error";
		}
	}

	public void Input_Periode_EndEditBut ()
	{
		InputField mainInputField = InputPeriode.GetComponent<InputField> ();
		string x = mainInputField.text;
		if (x.Length == 4) {
			HCI_Menu.ScanPeriodeH = MacString_To_Byte (x, 0);
			HCI_Menu.ScanPeriodeL = MacString_To_Byte (x, 2);
			PlayerPrefs.SetInt ("ScanPeriodeH", HCI_Menu.ScanPeriodeH);
			PlayerPrefs.SetInt ("ScanPeriodeL", HCI_Menu.ScanPeriodeL);
			textstruct.text = "Scan Periode updated";
		} else {
			textstruct.text = "Scan Periode error";
		}
	}

	public void Input_Window_EndEditBut ()
	{
		InputField mainInputField = InputWindow.GetComponent<InputField> ();
		string x = mainInputField.text;
		if (x.Length == 4) {
			HCI_Menu.ScanWindowH = MacString_To_Byte (x, 0);
			HCI_Menu.ScanWindowL = MacString_To_Byte (x, 2);
			PlayerPrefs.SetInt ("ScanWindowH", HCI_Menu.ScanWindowH);
			PlayerPrefs.SetInt ("ScanWindowL", HCI_Menu.ScanWindowL);
			textstruct.text = "Scan Window updated";
		} else {
			textstruct.text = "Scan Window error";
		}
	}

	/// <summary>
	/// Takes exactly 12 hex characters as the connection address.
	/// </summary>
	public void Mac_EndEditBut ()
	{
		InputField mainInputField = AdrInput.GetComponent<InputField> ();
		string x = mainInputField.text;
		if (x.Length == 12) {
			for (int i = 0; i < 6; i++) {
				MNG_LE_EXT_CREATE_CONN_REQ [10 + i] = (byte)MacString_To_Byte (x, i * 2);
			}
			Redraw_Adr ();
			textstruct.text = "Address updated";
		} else {
			textstruct.text = "Address error";
		}
	}

	void Backup_Adr ()
	{
	}

	/// <summary>
	/// Runs only once a version has been recorded. "?" means none has arrived yet, and "aaa" is the
	/// value Spp_Get_Version treats as a failed read.
	/// </summary>
	public void BLe_Initial_But ()
	{
		GetComponent<AudioSource> ().PlayOneShot (sound_btn);

		if (rom_version == "?") {  //usb drv error
			textstruct.text = "Incorrect USB driver or need hardware reset before connect!!!";
			return;
		}
		if (rom_version == "aaa") {
			textstruct.text = "Version check fail!!!!";
			return;
		}
		LogScroller.SetActive(true);

		// Hiding InitBut and ComBut keeps the sequence from being started a second time while it
		// runs.
		InitBut.SetActive(false);
		ComBut.SetActive(false);
		// With send_time at 0.3, the steps fire at 0.3 s, 1.35 s, 1.5 s, 1.8 s and 2.1 s. Each
		// step gets its own slot, and Initial_Done comes last.
		Invoke ("HCI_ResetBut", (send_time * 1f));
		Invoke ("HCI_GetVersionBut", (send_time * 4.5f));

		int i = 5;
		Invoke ("HCI_Set_ModeBut", (send_time * i));
		i++;
		Invoke ("MNG_LE_InitBut", (send_time * i));

		i++;
		Invoke ("Initial_Done", (send_time * i));
		i++;// 8

	}

	/// <summary>
	/// Reached only through the timed chain in BLe_Initial_But.
	/// </summary>
	public void Initial_Done ()
	{
		ScanBut.SetActive (true);
		ComBut.SetActive (true);
		ClearLbut.SetActive(true);
	}


	/// <summary>
	/// An "aaa" reply is not stored. Instead HCI_GetVersionBut1 is scheduled 0.5 s later, and
	/// rom_version keeps its earlier value. Any other reply is shown on screen and becomes
	/// rom_version.
	/// </summary>
	public void Spp_Get_Version (string version)
	{
		if (version == "aaa") {
			Invoke ("HCI_GetVersionBut1", (0.5f));
		} else {
			ble_rom_ver.text = "ROM Version:" + version;
			rom_version = version;
		}
	}


	/// <summary>
	/// Schedules the reset at 0.3 s and HCI_GetVersionBut1 at 1.5 s; the second call is what makes
	/// InitBut visible.
	/// </summary>
	public void Port_Connected ()
	{
		Debug.Log ("Port_Connected");
		Invoke ("HCI_ResetBut", (send_time * 1f));
		Invoke ("HCI_GetVersionBut1", (send_time * 5f));
	}


	/// <summary>
	/// Returning the version to "?" means a later BLe_Initial_But call is refused until a new
	/// version arrives. Timed steps still pending are dropped.
	/// </summary>
	public void Port_Disconnect ()
	{
		CancelInvoke ();
		rom_version = "?";
		ble_rom_ver.text =  "ROM Version:" + rom_version;
		InitBut.SetActive(false);
		ScanBut.SetActive(false);
		LogScroller.SetActive(false);
		ClearLbut.SetActive(false);
	}

	public void HCI_ResetBut ()
	{
		HCI_Base.Send_Data (HCI_RESET, HCI_Base.AT_AT);
	}

	public void HCI_GetVersionBut ()
	{
		HCI_Base.Send_Data (HCI_READ_LOCAL_VERSION, HCI_Base.AT_G_VERSION);
	}

	public void HCI_GetVersionBut1 ()
	{
		HCI_Base.Send_Data (HCI_READ_LOCAL_VERSION, HCI_Base.AT_G_VERSION);
		InitBut.SetActive(true);
	}

	public void HCI_Set_ModeBut ()
	{
		textstruct.text = "HCI_Set_Mode";
	}


	public void MNG_LE_InitBut ()
	{
	}

	/// <summary>
	/// Works as a toggle: a second press clears the flag and label and sends the disable request.
	/// Starting sends the filled enable request. x refers to the field array itself, not a copy,
	/// so the written settings stay in MNG_LE_EXT_SCAN_ENABLE_REQ. Each
	/// 16-bit setting goes low byte first; an interval of 0x0120, for example, gives x[11] = 0x20
	/// and x[12] = 0x01. The byte casts keep only the low 8 bits, so a stored 300 becomes 44.
	/// </summary>
	public void MNG_LE_Scan_Enable ()
	{
		if (ble_scanning) {
			ble_scanning = false;
			Text New_Text = ScanTxt.GetComponent<Text> ();
			New_Text.text = "Scan";
			textstruct.text = "Scan stop";
			HCI_Base.Send_Data (MNG_LE_EXT_SCAN_DISABLE_REQ, HCI_Base.AT_AT);
		} else {
			ble_scanning = true;
			byte[] x = MNG_LE_EXT_SCAN_ENABLE_REQ;
			x[9] = (byte)HCI_Menu.ScanPhy; //phy
			x[10] = (byte)HCI_Menu.ScanType;	//type
			x[11] = (byte)HCI_Menu.ScanIntervalL; //intervalL
			x[12] = (byte)HCI_Menu.ScanIntervalH; //intervalH
			x[13] = (byte)HCI_Menu.ScanWindowL;
			x[14] = (byte)HCI_Menu.ScanWindowH;
			x[15] = 0x01; //filter whitelist
			x[16] = (byte)HCI_Menu.ScanDuplicate; //duplicate
			x[17] = (byte)HCI_Menu.ScanDurationL; //Scan_Duration
			x[18] = (byte)HCI_Menu.ScanDurationH;
			x[19] = (byte)HCI_Menu.ScanPeriodeL;
			x[20] = (byte)HCI_Menu.ScanPeriodeH;
			HCI_Base.Send_Data (x, HCI_Base.AT_AT);
			Text New_Text = ScanTxt.GetComponent<Text> ();
			New_Text.text = "Stop";
			textstruct.text = "Scanning!!!!";
		}
	}

	void Send_Conn_Req ()
	{
		HCI_Base.Send_Data (MNG_LE_EXT_CREATE_CONN_REQ, HCI_Base.AT_AT);
	}

	/// <summary>
	/// While scanning, the flag and label are reset, the disable request is sent and Send_Conn_Req
	/// is delayed by 0.5 s. When idle, Send_Conn_Req runs at once.
	/// </summary>
	public void MNG_LE_Conn_But ()
	{
		if (ble_scanning) {
			ble_scanning = false;
			Text New_Text = ScanTxt.GetComponent<Text> ();
			New_Text.text = "Scan";
			textstruct.text = "Scan stop";
			HCI_Base.Send_Data (MNG_LE_EXT_SCAN_DISABLE_REQ, HCI_Base.AT_AT);
			Invoke ("Send_Conn_Req", (0.5f));
		} else {
			Send_Conn_Req ();
		}
	}

	/// <summary>
	/// Converts one hexadecimal character to its value: '7' gives 7 and 'c' gives 12. Only
	/// lowercase letters are recognised, so 'C' or any non-hex character returns 0.
	/// </summary>
	int MacString_To_Int (char c1)
	{
		if ((c1 >= '0') && (c1 <= '9')) {
			return (c1 - '0');
		}
		switch (c1) {
		case 'a': 
			return 10;
		case 'b':
			return 11;
		case 'c':
			return 12;
		case 'd':
			return 13;
		case 'e':
			return 14;
		case 'f':
			return 15;
		default:
			break;

		}
		return 0;
	}

	/// <summary>
	/// The two hex characters of x at index i as one byte value: "0120" at 2 gives 0x20.
	/// </summary>
	int MacString_To_Byte (string x, int i)
	{
		return MacString_To_Int (x [i]) * 16 + MacString_To_Int (x [i + 1]);
	}
}
