/*
 * Drives the sensor panel. Its controls stay hidden until Port_Connected shows them, and
 * Port_Disconnect hides them again. The six ID digits live in HCI_Menu.ID0 to ID5: ReDraw_ID shows
 * them at start, and PublishID_EndEditBut parses and saves a new entry before Send_ID_Out sends it
 * through HCI_Base.Send_AT. TempHummiID_EndEditBut sends the two-character temperature and
 * humidity entries the same way.
 */
using UnityEngine;
using UnityEngine.UI;

public class HCI_Sensor : MonoBehaviour
{
	public GameObject BLElogText;
	public GameObject LogScroller;
	public GameObject ComBut;
	public GameObject InfoText;
	public GameObject ClearLbut;

	public GameObject ServerObj;
	public GameObject IDObj;
	public GameObject TempObj;
	public GameObject HumiObj;

	public GameObject PublisIDInput;
	public GameObject TempInput;
	public GameObject HumiInput;
	public static bool pending_command = false;

	public Sprite noselimg;
	public Sprite selectimg;
	public Sprite selectedimg;
	public Sprite unselectimg;

	public AudioClip sound_btn; // Drag a sound file on this field

	float send_time = 0.3f;

	bool ble_advertising = false;
	Text textstruct;

	/// <summary>
	/// Clears the shared HCI_Base.MNG_Event just as the scanner panel does, and keeps the input
	/// groups hidden until a port connects.
	/// </summary>
	void Start ()
	{
		textstruct = InfoText.GetComponent<Text>();
		HCI_Base.MNG_Event = 0;

		ClearLbut.SetActive(false);
		LogScroller.SetActive(false);

		ServerObj.SetActive(false);
		IDObj.SetActive(false);
		TempObj.SetActive(false);
		HumiObj.SetActive(false);
		ReDraw_ID();

	}

	void Update ()
	{
	}

	/// <summary>
	/// Concatenates the six values as decimal text, so 1, 2, 3, 4, 5, 6 gives "123456". A value of
	/// 10 or more adds two characters.
	/// </summary>
	void ReDraw_ID ()
	{
		InputField mainInputField = PublisIDInput.GetComponent<InputField>();
		mainInputField.text = string.Empty + HCI_Menu.ID0.ToString() + HCI_Menu.ID1.ToString() + HCI_Menu.ID2.ToString() + HCI_Menu.ID3.ToString() + HCI_Menu.ID4.ToString() + HCI_Menu.ID5.ToString();



	}


	public void Port_Connected ()
	{
		Debug.Log ("Port_Connected");
		LogScroller.SetActive(true);
		ClearLbut.SetActive(true);
		ServerObj.SetActive(true);
		IDObj.SetActive(true);
		TempObj.SetActive(true);
		HumiObj.SetActive(true);
	}

	public void Port_Disconnect ()
	{
		LogScroller.SetActive(false);
		ClearLbut.SetActive(false);
		ServerObj.SetActive(false);
		IDObj.SetActive(false);
		TempObj.SetActive(false);
		HumiObj.SetActive(false);
}

	/// <summary>
	/// OR-ing with 0x30 turns a value from 0 to 9 into its ASCII digit, e.g. 7 | 0x30 = 0x37, which
	/// is '7'. The six digits sit between a fixed prefix and a fixed two-byte ending.
	/// </summary>
	public void Send_ID_Out ()
	{
	textstruct.text = "ID updated";
	byte[] x = {	0x53, 0x65, 0x74, 0x49, 0x44, 0x3D,
				(byte)(HCI_Menu.ID0|0x30), (byte)(HCI_Menu.ID1|0x30), (byte)(HCI_Menu.ID2|0x30),
				(byte)(HCI_Menu.ID3|0x30), (byte)(HCI_Menu.ID4|0x30), (byte)(HCI_Menu.ID5|0x30),
				0x0D, 0x0A };
	HCI_Base.Send_AT (x, HCI_Base.AT_AT);

	}

	/// <summary>
	/// Needs exactly six characters. Each one goes through MacString_To_Int, so a non-hex character
	/// is stored as 0 rather than rejected. The values are saved to PlayerPrefs before sending, and
	/// the closing message replaces the one Send_ID_Out sets.
	/// </summary>
	public void PublishID_EndEditBut ()
	{
		InputField mainInputField = PublisIDInput.GetComponent<InputField>();
		string x = mainInputField.text;
		if (x.Length == 6)
		{
			HCI_Menu.ID0 = MacString_To_Int(x[0]);
			HCI_Menu.ID1 = MacString_To_Int(x[1]);
			HCI_Menu.ID2 = MacString_To_Int(x[2]);
			HCI_Menu.ID3 = MacString_To_Int(x[3]);
			HCI_Menu.ID4 = MacString_To_Int(x[4]);
			HCI_Menu.ID5 = MacString_To_Int(x[5]);
		PlayerPrefs.SetInt("ID0", HCI_Menu.ID0);
		PlayerPrefs.SetInt("ID1", HCI_Menu.ID1);
		PlayerPrefs.SetInt("ID2", HCI_Menu.ID2);
		PlayerPrefs.SetInt("ID3", HCI_Menu.ID3);
		PlayerPrefs.SetInt("ID4", HCI_Menu.ID4);
		PlayerPrefs.SetInt("ID5", HCI_Menu.ID5);
			Send_ID_Out();
			textstruct.text = "ID updated!";
		}
		else
		{
			textstruct.text = "input error";
		}
	}

	/// <summary>
	/// Both fields must hold exactly two characters. Each character is copied as-is into the
	/// message after a fixed 0x30 byte: temperature goes to positions 9 and 10, humidity to 13 and
	/// 14, with a fixed separator at 11 between them.
	/// </summary>
	public void TempHummiID_EndEditBut ()
	{
		InputField TempField = TempInput.GetComponent<InputField>();
		InputField HumiField = HumiInput.GetComponent<InputField>();
		string x = TempField.text;
		string y = HumiField.text;
		if ((x.Length == 2)&&(y.Length == 2))
		{
			textstruct.text = "Data updated";
			byte[] cp = {	0x52, 0x61, 0x77, 0x44, 0x61, 0x74, 0x61, 0x3D,
							0x30, (byte)(x[0]),(byte)(x[1]), 0x2C,
							0x30, (byte)(y[0]),(byte)(y[1]), 
							0x0D, 0x0A };
			HCI_Base.Send_AT (cp, HCI_Base.AT_AT);
		}
		else
		{
			textstruct.text = "input error";
		}
	}

	public void Mac_EndEditBut ()
	{

	}

	/// <summary>
	/// Same lowercase-only hex conversion as in the scanner panel: 'a' to 'f' give 10 to 15, digits
	/// give their own value, and anything else gives 0.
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
}
