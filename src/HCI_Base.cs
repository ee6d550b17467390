/*
 * Lists serial ports, connects the shared Uniduino Arduino link to the one the user picks, and
 * switches UI panels between the port list and the connected views. Outgoing AT commands go
 * through Send_AT or Send_Data, which record the command code in hci0_command. Incoming bytes
 * arrive one at a time in HCI_CallBack and collect in a static buffer until CR LF. AT_Decode then
 * logs and parses the line, pushing values into static fields of HCI_Tools and calling the sensor
 * or scanner panel. Start must run first, since the static methods rely on infostruct, arduino and
 * the peer components it sets.
 */
using UnityEngine;
using UnityEngine.UI;
using Uniduino;
using Uniduino.Helpers;
using System;
using System.IO.Ports; //the port thing


public class HCI_Base : MonoBehaviour {

	// setup: variables, components
	public bool debug_enable = true; // only for private
	/// <summary>
	/// Peer components found in Start; each is null when its panel is absent from the scene, and
	/// many branches test that to choose UI and decode paths.
	/// </summary>
	private static HCI_Sensor hci_sensor;
	private static HCI_Scanner hci_scanner;
	private static HCI_Tools hci_tools;
	private int howmany_ports;
	private Text instruction;
	private Text comstruct;
	private static Text infostruct;
	public GameObject ComText;
	public GameObject InfoText;
	public Scrollbar infoScroll;
	public GameObject HCI_G;
	public GameObject COM_G;
	public GameObject ScanBut;
	private string[] ports;
	public static SerialPort port; // the serial port variable

	/// <summary>
	/// Receive buffer capacity; HCI_CallBack discards a line once it reaches this many bytes.
	/// </summary>
	private const int maxbuf = 255;

	// setup : serial port
	public static Arduino arduino;

	public AudioClip sound_btn;
	//any button 
	private static int hci0_r_cnt = 0;
	
	/// <summary>
	/// Code of the last command passed to Send_AT or Send_Data; AT_Decode compares it with
	/// AT_G_VERSION to route the reply.
	/// </summary>
	public static int hci0_command = AT_AT;
	/// <summary>
	/// Received bytes stored as ints; hci0_r_cnt is both the count and the next free index.
	/// </summary>
	private static int[] HCI_R_buf = new int[maxbuf];
	
	
	/// <summary>
	/// Only zeroed in the shown code, in Start and Clear_RX_Buf.
	/// </summary>
	public  static int hci0_length = 0;
	
	/// <summary>
	/// HCI_CallBack ignores every byte while this is false.
	/// </summary>
	public static bool is_hci_mode =true;

	private static byte HandleId0 =0;
	private static byte HandleId1=0;
	
	public static bool debug_public = false;
	/// <summary>
	/// Get-command codes 1 to 13; these numbers only serve as values for hci0_command.
	/// </summary>
	public const int  AT_AT =1;      
	public const int  AT_G_VERSION=2 ;      
	public const int  AT_G_NAME=3;  
	public const int  AT_G_DCDC=4;  
	public const int  AT_G_PORT_S=5;    
	public const int  AT_G_TXPW=6;      
	public const int  AT_G_PORT_L=7;
	public const int  AT_G_ADVINTERVAL=8;
	public const int  AT_G_ADVID=9;
	public const int  AT_G_RESPID=10;
	public const int  AT_G_ADVDATA=11;
	public const int  AT_G_RESPDATA=12;
	public const int  AT_G_ADSTART=13;

	
	/// <summary>
	/// Set-command codes from 101, plus 900 for raw sends, used the same way as the get codes.
	/// </summary>
	public const int AT_S_NAME =101;    
	public const int AT_S_DCDC=102;     
	public const int AT_S_PORT_S=103;   
	public const int AT_S_PORT_O=104;   
	public const int AT_S_PORT_I=105;   
	public const int AT_S_PORT_H=106;   
	public const int AT_S_PORT_L=107;   
	public const int AT_S_TXPW=108;     
	public const int AT_S_ADVINTERVAL=109;
	public const int AT_S_ADVID=110;    
	public const int AT_S_RESPID=111;   
	public const int AT_S_ADVDATA=112; 
	public const int AT_S_RESPDATA=113;
	public const int AT_S_ADVSTART=114  ; 
	public const int AT_S_SEND=900 ;	

	private static Scrollbar tempscroll;
    public static int MNG_Event;  // mng_event
	public GameObject AT_EDIT_G ;
	public GameObject AT_ReFresh;

	public GameObject ScanTxt;
	public GameObject DocBut;
	public GameObject c1Text;
	public GameObject c2Text;
	public GameObject c3Text;
	public GameObject c4Text;
	public GameObject c5Text;
	public GameObject c6Text;
	public GameObject c7Text;
	public GameObject c8Text;
	public GameObject c9Text;
	public GameObject c10Text;
	public GameObject c11Text;
	public GameObject c12Text;
	public GameObject c13Text;
	public GameObject c14Text;
	public GameObject c15Text;
	public GameObject c16Text;
	public GameObject c17Text;
	public GameObject c18Text;

	/// <summary>
	/// Eighteen port buttons paired with c1Text to c18Text; ScanCOM_ports shows button N and writes
	/// ports[N-1] into its label.
	/// </summary>
	public GameObject C1But;
	public GameObject C2But;
	public GameObject C3But;
	public GameObject C4But;
	public GameObject C5But;
	public GameObject C6But;
	public GameObject C7But;
	public GameObject C8But;
	public GameObject C9But;
	public GameObject C10But;
	public GameObject C11But;
	public GameObject C12But;
	public GameObject C13But;
	public GameObject C14But;
	public GameObject C15But;
	public GameObject C16But;
	public GameObject C17But;
	public GameObject C18But;

	private static System.Action<string> ak;


    // unity start 
	void Start () {
		// Copies the inspector flag into a static so static code can read it.
		debug_public =debug_enable;
		howmany_ports=0;
		hci0_length=0;
		is_hci_mode =true;
		tempscroll = infoScroll;
		// Static fields outlive a scene load, so the receive buffer is reset on every Start.
		Clear_RX_Buf ();
		hci_sensor = FindObjectOfType<HCI_Sensor> ();
		hci_scanner = FindObjectOfType<HCI_Scanner> ();
		hci_tools = FindObjectOfType<HCI_Tools> ();
		// Kept static so the static send and decode methods can write to the log text.
		infostruct = InfoText.GetComponent<Text> ();
		infostruct.color = Color.black;
		comstruct = ComText.GetComponent<Text> ();
		COM_G.SetActive (false);
		// if not hci sensor mode
		if (HCI_G) {
			HCI_G.SetActive (false);
		} 
		// if not hci sensor mode or hci tool
		if (DocBut) {
			DocBut.SetActive(false);
		}
		// A present HCI_Tools means the AT edit panel exists; it stays hidden until a port
		// connects.
		if (hci_tools) {
			AT_ReFresh.SetActive(false);
			AT_EDIT_G.SetActive(false);
		}

		if(!UniduinoSetupHelpers.SerialPortAvailable()){
			Debug.LogError("Uniduino SerialPort Support must be installed: is libMonoPosixHelper on your path?");
		}
		// Uniduino's shared instance; every connect, disconnect and output in this class goes
		// through it.
		arduino = Arduino.global;
		arduino.Log = (s) => Debug.Log("Arduino: " + s);
              
	}

    // unity update
	void Update () {

	}

	public void Clear_LogBut (){		
		infostruct.text = string.Empty;		
	}
	/// <summary>
	/// Hides all eighteen buttons before a rescan so entries from an earlier scan do not linger.
	/// </summary>
	private void Hide_All_But(){
		C1But.SetActive (false);
		C2But.SetActive (false);
		C3But.SetActive (false);
		C4But.SetActive (false);
		C5But.SetActive (false);
		C6But.SetActive (false);
		C7But.SetActive (false);
		C8But.SetActive (false);
		C9But.SetActive (false);
		C10But.SetActive (false);
		C11But.SetActive (false);
		C12But.SetActive (false);
		C13But.SetActive (false);
		C14But.SetActive (false);
		C15But.SetActive (false);
		C16But.SetActive (false);
		C17But.SetActive (false);
		C18But.SetActive (false);
	}
	/// <summary>
	/// Works as a toggle: with the link open it disconnects, tells the sensor and scanner panels,
	/// and restores the pre-connect UI; otherwise it rebuilds the port list. Example: three ports
	/// found shows buttons 1 to 3 labelled ports[0] to ports[2]; any port past the eighteenth gets
	/// no button.
	/// </summary>
	public void ScanCOM_ports()
	{
		GetComponent<AudioSource>().PlayOneShot(sound_btn);
		// Set before the branch below, so that check takes the PortNameWindows path.
		HCI_Menu.is_for_WIN=true;
		if (arduino.IsOpen) {
			instruction = ScanTxt.GetComponent<Text> ();
			instruction.text = "Scan COM Port";
			comstruct.text = "Press scan button to find COM port.";	
			arduino.Disconnect ();
			if (hci_sensor){
				hci_sensor.Port_Disconnect();
			}
			if (hci_scanner){
				hci_scanner.Port_Disconnect();
			}
			if (HCI_G) {
				HCI_G.SetActive (false);
			}
			if (DocBut) {
				DocBut.SetActive (false);
			}
			if (hci_tools) {
				AT_EDIT_G.SetActive (false);
				AT_ReFresh.SetActive (false);
			}
			return;
		} 
		instruction = ScanTxt.GetComponent<Text> ();
		instruction.text = "Refresh";
		COM_G.SetActive (true);
		// if not hci sensor mode
		if (HCI_G) {
			HCI_G.SetActive (false);
		} 
		// if win port at_edit not open
		if (hci_tools) {
			AT_EDIT_G.SetActive (false);
			AT_ReFresh.SetActive (false);
		}
		// renew port button
		howmany_ports=0;
		Hide_All_But ();
		
		if(HCI_Menu.is_for_WIN){
			PortNameWindows();
		}else{
			PortNameUnix();
		}
		Debug.Log("The following serial ports were found: ");
		// ports was filled by whichever lookup ran just above.
		howmany_ports = ports.Length;
		Debug.Log (  "There are " + howmany_ports  + " COM ports.");
		if (howmany_ports <= 0) {
			comstruct.text ="No serial port foud.";
		} else {
			comstruct.text ="The follwing serial ports were found:\n Select COM port to initial.";
			// The thresholds are separate ifs, not else-ifs, so every button up to the port count
			// is shown.
			if (howmany_ports >= 1) {
				C1But.SetActive (true);  
				instruction = c1Text.GetComponent<Text> ();
				instruction.text = ports [0];
			}
			if (howmany_ports >= 2) {
				C2But.SetActive (true);  
				instruction = c2Text.GetComponent<Text> ();
				instruction.text = ports [1];
			}
			if (howmany_ports >= 3) {
				C3But.SetActive (true);  
				instruction = c3Text.GetComponent<Text> ();
				instruction.text = ports [2];
			}
			if (howmany_ports >= 4) {
				C4But.SetActive (true); 
				instruction = c4Text.GetComponent<Text> ();
				instruction.text = ports [3];
			}
			if (howmany_ports >= 5) {
				C5But.SetActive (true); 
				instruction = c5Text.GetComponent<Text> ();
				instruction.text = ports [4];
			}
			if (howmany_ports >= 6) {
				C6But.SetActive (true); 
				instruction = c6Text.GetComponent<Text> ();
				instruction.text = ports [5];
			}
			if (howmany_ports >= 7) {
				C7But.SetActive (true); 
				instruction = c7Text.GetComponent<Text> ();
				instruction.text = ports [6];
			}
			if (howmany_ports >= 8) {
				C8But.SetActive (true);  
				instruction = c8Text.GetComponent<Text> (); 
				instruction.text = ports [7];
			}
			if (howmany_ports >= 9) {
				C9But.SetActive (true);  
				
				instruction = c9Text.GetComponent<Text> ();
				instruction.text = ports [8];
			}
			if (howmany_ports >= 10) {
				C10But.SetActive (true);		
				instruction = c10Text.GetComponent<Text> ();
				instruction.text = ports [9];
			}
			if (howmany_ports >= 11) {
				C11But.SetActive (true);
				instruction = c11Text.GetComponent<Text> ();
				instruction.text = ports [10];
			}
			if (howmany_ports >= 12) {
				C12But.SetActive (true);
				instruction = c12Text.GetComponent<Text> ();
				instruction.text = ports [11];
			}
			if (howmany_ports >= 13) {
				C13But.SetActive (true);
				instruction = c13Text.GetComponent<Text> ();
				instruction.text = ports [12];
			}
			if (howmany_ports >= 14) {
				C14But.SetActive (true);
				instruction = c14Text.GetComponent<Text> ();
				instruction.text = ports [13];
			}
			if (howmany_ports >= 15) {
				C15But.SetActive (true);
				instruction = c15Text.GetComponent<Text> ();
				instruction.text = ports [14];
			}	
			if (howmany_ports >= 16) {
				C16But.SetActive (true);
				instruction = c16Text.GetComponent<Text> ();
				instruction.text = ports [15];
			}			
			if (howmany_ports >= 17) {
				C17But.SetActive (true);
				instruction = c17Text.GetComponent<Text> ();
				instruction.text = ports [16];
			}
			if (howmany_ports >= 18) {
				C18But.SetActive (true);
				instruction = c18Text.GetComponent<Text> ();
				instruction.text = ports [17];
			}
		}//howmany_ports
	}


		// windows comport
	private	void PortNameWindows(){
		// Returns the names as the serial API reports them, without any filtering.
		ports = SerialPort.GetPortNames();
		Debug.Log("The following serial ports were found: ");
		foreach(string temps in ports){
			Debug.Log(temps);
		}
	}
	/// <summary>
	/// Two passes over the same list: the first counts names with a recognised prefix to size
	/// ports, the second copies them in. Example: "/dev/cu.usbmodem1411" is 20 characters, longer
	/// than 16, and its first 16 match, so it is counted and kept. When GetPortNames returns
	/// nothing, every entry under /dev/ is scanned instead.
	/// </summary>
	private void PortNameUnix(){
		//Get all ports in /dev  for unix
		string[] temp = SerialPort.GetPortNames();		
		if (temp.Length==0) temp = System.IO.Directory.GetFiles("/dev/");
		int temphowmany = 0;		
		foreach (string tempstr0 in temp){
			if (tempstr0.Length > 18){
				string tempstr = tempstr0.Substring(0, 18) ;
				if (tempstr.Equals("/dev/tty.usbserial")) temphowmany++;				
			}
			if (tempstr0.Length > 16){
				string tempstr = tempstr0.Substring(0, 16) ;
				if (tempstr.Equals("/dev/cu.usbmodem")){
					temphowmany++;
				}else if(tempstr.Equals("/dev/cu.SLAB_USB")){
					temphowmany++;
				}
			}			
		}
		// get serial port name
		ports = new string[temphowmany];
		temphowmany=0;
		string tempstr1;
		foreach (string tempstr0 in temp){ 
			// Stops writing once the array sized by the first pass is full.
			if(temphowmany>=ports.Length) break;
			if (tempstr0.Length > 18){
				tempstr1 = tempstr0.Substring(0, 18) ; 
				Debug.Log ("result=" + tempstr1);			
				if (tempstr1.Equals("/dev/tty.usbserial")){
					ports[temphowmany]=tempstr0;
					temphowmany++;
					Debug.Log("Guessing that arduino is device "+tempstr0);
				}
			}
			if (tempstr0.Length > 16){
				tempstr1 = tempstr0.Substring(0, 16) ;
				Debug.Log ("result=" + tempstr1);			
				if (tempstr1.Equals("/dev/cu.usbmodem")){
					ports[temphowmany]=tempstr0;
					temphowmany++;
					Debug.Log("Guessing that arduino is device "+tempstr0);
				}else if(tempstr1.Equals("/dev/cu.SLAB_USB")){
					ports[temphowmany]=tempstr0;
					temphowmany++;
					Debug.Log("Guessing that arduino is device "+tempstr0);
				}
			}						
		}
	}
	
	/// <summary>
	/// Drops the link and cancels pending invokes on this component before leaving for the menu
	/// scene.
	/// </summary>
	public void Back_But(){		
		GetComponent<AudioSource>().PlayOneShot(sound_btn);
			arduino.Disconnect();
			CancelInvoke ();
			UnityEngine.SceneManagement.SceneManager.LoadScene ("HCI_Menu");
	}
	
	/// <summary>
	/// Parameterless wrappers for the eighteen UI buttons; button N passes the zero-based index
	/// N-1.
	/// </summary>
	public void Open_Port1 ()
	{
		Open_Port (0);
		
	}
	public void Open_Port2 ()
	{
		Open_Port (1);
	}
	
	public void Open_Port3 ()
	{
		Open_Port (2);
	}
	public void Open_Port4 ()
	{
		Open_Port (3);
	}
	public void Open_Port5 ()
	{
		Open_Port (4);
	}
	
	public void Open_Port6 ()
	{
		Open_Port (5);
	}
	public void Open_Port7 ()
	{
		Open_Port (6);
	}
	public void Open_Port8 ()
	{
		Open_Port (7);
	}
	
	public void Open_Port9 ()
	{
		Open_Port (8);
	}
	public void Open_Port10 ()
	{
		Open_Port (9);
	}
	
	public void Open_Port11 ()
	{
		Open_Port (10);
	}
	public void Open_Port12 ()
	{
		Open_Port (11);
	}
	
	public void Open_Port13 ()
	{
		Open_Port (12);
	}
	public void Open_Port14 ()
	{
		Open_Port (13);
	}
	public void Open_Port15 ()
	{
		Open_Port (14);
	}
	
	public void Open_Port16 ()
	{
		Open_Port (15);
	}
	public void Open_Port17 ()
	{
		Open_Port (16);
	}
	public void Open_Port18 ()
	{
		Open_Port (17);
	}

	/// <summary>
	/// Records the command code and sends the bytes without echoing them to the log.
	/// </summary>
	public static void Send_Data(byte[] send, int status) {
		hci0_command = status;
		arduino.HCI_Output (send);
	}
	/// <summary>
	/// Echoes the command to the log, then sends it. The bytes must be at least two long, and the
	/// last two are shown as \r and \n when they are CR and LF, otherwise as quoted hex. With the
	/// sensor or scanner panel present the echo is appended; otherwise it replaces the log.
	/// Example: 65 84 13 10 logs "H-&gt; AT\r\n".
	/// </summary>
	public static void Send_AT(byte[] send, int status) {
		hci0_command = status;
		if (hci_sensor || hci_scanner) {
			infostruct.text = infostruct.text +"\n\nH-> ";
		}else{
			infostruct.text = "H-> ";
		}
		// Covers every byte except the final two, which are handled separately below.
		for (int i = 0; i < (send.Length - 2); i++) {
			if (send [i] == 43)
				infostruct.text = infostruct.text + "+";
			else
				infostruct.text = infostruct.text + ((char)send [i]);
		}
		if (send [send.Length - 2] == 13)
			infostruct.text = infostruct.text + "\\r";
		else
			infostruct.text = infostruct.text + "'0x" + Int_To_String(send [send.Length - 2]) + "' ";

		if (send [send.Length - 1] == 10)
			infostruct.text = infostruct.text + "\\n";
		else
			infostruct.text = infostruct.text + "'0x" + Int_To_String(send [send.Length - 1]) + "' ";
		arduino.HCI_Output (send);
	}

	/// <summary>
	/// Connects to ports[which] at a fixed 115200 baud, which it also stores in
	/// HCI_Menu.UART_baudrate. On Windows, names longer than four characters get the "\\.\" device
	/// prefix, so COM10 becomes \\.\COM10 while COM3 stays as it is. On success it swaps the port
	/// list for the connected panels and notifies each peer present; on failure only the status
	/// text changes.
	/// </summary>
	private void Open_Port(int which)
	{
		GetComponent<AudioSource>().PlayOneShot(sound_btn);
		string tempstr=ports[which];
		comstruct.text ="Connectiong to "+tempstr+" .....";
		if(HCI_Menu.is_for_WIN){
			if(tempstr.Length>4){
				tempstr = "\\\\.\\"+tempstr;
			}
		}
		HCI_Menu.UART_baudrate=115200;

		arduino.Connect(tempstr, HCI_Menu.UART_baudrate);
		if (arduino.IsOpen) {
			instruction = ScanTxt.GetComponent<Text> ();
			instruction.text = "Disconnect";
			comstruct.text = "Port connected.";	
			COM_G.SetActive (false);
			if (HCI_G) {
				HCI_G.SetActive(true);
			} 
			if (DocBut) {
				DocBut.SetActive(true);
			}
			if (hci_tools) {
				AT_EDIT_G.SetActive (true);
				AT_ReFresh.SetActive (true);
			}
			if (hci_sensor){
				hci_sensor.Port_Connected();
			}
			if (hci_scanner){
				hci_scanner.Port_Connected();
			}
			if (hci_tools){
				hci_tools.Port_Connected();
			}else{
				Debug.Log("hci tools");
			}
			// Cancels any pending Invoke calls on this component once connected.
			this.CancelInvoke();
		} else{
			comstruct.text =  "Port connect error.";
		}
	}

	/// <summary>
	/// Formats bytes as hex for the log, e.g. {0x41, 0x0D} gives "\nH-&gt;0x41 0x0D ".
	/// </summary>
	public static string Show_Output_data(byte[] tempb){
		
		string strtemp="\nH->";
		for(int i=0; i<tempb.Length; i++){
			strtemp = strtemp+ "0x"+Int_To_String(tempb[i])+" ";															
		}									
		return strtemp;
	}
	/// <summary>
	/// Returns "error" for arrays shorter than four; otherwise it prints the first hci0_r_cnt
	/// entries, so it is meant for the live receive buffer.
	/// </summary>
	public static string Show_Input_data(int[] tempb){
		if (tempb.Length <4) return "error";
		string strtemp="\nH<-";
		for(int i=0; i<hci0_r_cnt; i++){
			strtemp = strtemp+ "0x"+Int_To_String(tempb[i])+" ";	
		}		
		return strtemp;
	}
	/// <summary>
	/// Zeroes the whole buffer and both counters, so the next byte lands at index 0.
	/// </summary>
	public static void Clear_RX_Buf(){
		for (int i = 0; i < maxbuf; i++) {
			HCI_R_buf [i] = 0;
		}
		hci0_r_cnt = 0;
		hci0_length = 0;
	}

	/// <summary>
	/// Echoes the finished line into the info log with CR, LF and other control bytes made visible,
	/// picks out signal, band and registration values for HCI_Tools and, while the version query is
	/// outstanding, the ROM version for HCI_Scanner, then always empties the buffer so the next line
	/// starts at index 0.
	/// </summary>
	public static void AT_Decode(){
		// Starts the echo of the received line, including its CR LF, on a new log line.
		infostruct.text = infostruct.text +"\nH<- ";
		for (int i = 0; i < hci0_r_cnt; i++) {
			if (HCI_R_buf [i] == 13)
				infostruct.text = infostruct.text + "\\r";
			else if (HCI_R_buf [i] == 10)
				infostruct.text = infostruct.text + "\\n";
			
			else if (HCI_R_buf [i] == 43) 
				infostruct.text = infostruct.text + "+";
			else if (HCI_R_buf [i] < 32) 
				infostruct.text = infostruct.text + "'0x" + Int_To_String(HCI_R_buf [i]) + "' ";
			else 
				infostruct.text = infostruct.text + ((char) HCI_R_buf [i]);			
		}	
		//test if command AT+GETID
		if (hci0_r_cnt == 10 && hci_sensor) {   // AT+GETIDxxxx
			// Matches the ASCII bytes "AT+GETID" followed by a two-byte tail, ten bytes in all
			// including CR LF; only the sensor panel answers it.
			if (HCI_R_buf [0] == 65 && HCI_R_buf [1] == 84 && HCI_R_buf [2] == 43 && HCI_R_buf [3] == 71 && HCI_R_buf [4] == 69 && HCI_R_buf [5] == 84 && HCI_R_buf [6] == 73 && HCI_R_buf [7] == 68){
				hci_sensor.PublishID_EndEditBut ();
			}
		}
		

		// '%' replies
		if (HCI_R_buf [0] == 0x25) {
			// Bytes are ASCII: 67 69 83 81 58 is "CESQ:" after the leading '%', and 44 at index 9
			// is the comma. So in "%CESQ: 23," the two signal digits sit at indexes 7 and 8 and are
			// kept as raw ASCII codes, e.g. '2','3' gives SignalH=50, SignalL=51.
			if (HCI_R_buf [1] == 67 && HCI_R_buf [2] == 69 && HCI_R_buf [3] == 83 && HCI_R_buf [4] == 81 && HCI_R_buf [5] == 58 && HCI_R_buf[9] ==44) {  //%CESQ: 99,  Signal
				HCI_Tools.SignalH =HCI_R_buf [7]; HCI_Tools.SignalL = HCI_R_buf [8] ;
				HCI_Tools.signal_changeing=true;
				Debug.Log("Singal="+HCI_Tools.SignalH+HCI_Tools.SignalL);
			}
			// "%XCBAND:" puts the band digits at indexes 9 and 10; a '(' (40) there marks a list
			// reply and is skipped. Example: "%XCBAND: 28" gives BandH='2', BandL='8'.
			if (HCI_R_buf [1] == 88 && HCI_R_buf [2] == 67 && HCI_R_buf [3] == 66 && HCI_R_buf [4] == 65 && HCI_R_buf [5] == 78 && HCI_R_buf [6] == 68 && HCI_R_buf[9] != 40) {  //%XCBAND:28,
				HCI_Tools.BandH =(char) HCI_R_buf [9]; HCI_Tools.BandL=(char) HCI_R_buf [10];
				HCI_Tools.band_change=true;
				Debug.Log("Band="+HCI_Tools.BandH+HCI_Tools.BandL);
			}
		}//HCI_R_buf[0] =25
		// '+' replies
		if (HCI_R_buf [0] == 0x2B) {
			// Signal digits are read at fixed offsets from the end of the line. In
			// "+CESQ:99,99,255,255,18,45\r\n", cnt-1 is LF and cnt-2 is CR, so cnt-4 and cnt-3 are
			// '4' and '5', and cnt-5 is the comma. When the last field is "255" ('2','5','5'),
			// only the unknown value is logged and no change is flagged.
			if (HCI_R_buf [1] == 67 && HCI_R_buf [2] == 69 && HCI_R_buf [3] == 83 && HCI_R_buf [4] == 81 && HCI_R_buf [5] == 58) {  //+CESQ:99,99,255,255,99,99   Signal
				HCI_Tools.SignalH =HCI_R_buf [hci0_r_cnt-4]; HCI_Tools.SignalL = HCI_R_buf [hci0_r_cnt-3] ;
				int signal_hundreds = HCI_R_buf [hci0_r_cnt - 5];
				if ((signal_hundreds == 50)&& (HCI_Tools.SignalH == 53) &&(HCI_Tools.SignalL == 53)){
					Debug.Log("Singal=255 Unknow");
				}else{
					HCI_Tools.signal_changeing = true;
					Debug.Log("Singal="+HCI_Tools.SignalH+HCI_Tools.SignalL);
				}				
			}else if (HCI_R_buf [1] == 67 && HCI_R_buf [2] == 69 && HCI_R_buf [3] == 82 && HCI_R_buf [4] == 69 &&  HCI_R_buf [5] == 71 && HCI_R_buf [6] == 58) {  //+CEREG:A,1000   //status
				// Index 10 is the stat digit after "+CEREG: ", a one-character field and a comma,
				// e.g. "+CEREG: 0,1" has '1' there. '1' (49) sets registered home and '5' (53)
				// roaming; any other value raises the change flag and leaves Register_Stauts as it
				// was.
				if (HCI_R_buf [10] == 49) { //+CEREG:A,1
					Debug.Log("Regested Home");
					HCI_Tools.register_changeing=true;
					HCI_Tools.Register_Stauts=49;				
				} else if(HCI_R_buf [10] == 53){
					Debug.Log("register_changeing Roaming");
					HCI_Tools.register_changeing=true;
					HCI_Tools.Register_Stauts=53;
				}else {
					Debug.Log("Not Regested");
					HCI_Tools.register_changeing=true;
				}
				
			}			// change status
		}		
		// Only when the last command sent was the version query. The first three reply bytes go
		// through Int_To_Char, so "123" gives "123", and any non-digit becomes 'a'.
		if (hci0_command == AT_G_VERSION && hci_scanner) {
			hci_scanner.Spp_Get_Version ("" + Int_To_Char (HCI_R_buf [0]) + Int_To_Char (HCI_R_buf [1]) + Int_To_Char (HCI_R_buf [2]));
		}
		// Runs after every decode, whether or not anything matched.
		Clear_RX_Buf();
	}//final End

	/// <summary>
	/// Per-byte receive hook. Zero bytes before a line starts are dropped. Each other byte is
	/// appended, and reaching maxbuf clears the buffer and drops the partial line. LF right after
	/// CR ends the line and decodes it; for example "OK\r\n" decodes on the fourth byte with
	/// hci0_r_cnt equal to 4.
	/// </summary>
	public static void HCI_CallBack(int tempin){	//data from hci port
		if (is_hci_mode) {		
			if ((hci0_r_cnt==0)&&(tempin==0))return ;		   
			HCI_R_buf [hci0_r_cnt] = tempin;
			hci0_r_cnt++;
			if (hci0_r_cnt >= maxbuf) {
				Clear_RX_Buf ();
				return;
			}
			if ((tempin == 10)&&(hci0_r_cnt >= 2)&&(HCI_R_buf[hci0_r_cnt - 2] == 13))
			{
				AT_Decode ();				
				
			}
		}
	}	
	/// <summary>
	/// Maps the ASCII codes 48 to 57 to the digits '0' to '9'; any other value becomes 'a'.
	/// </summary>
	public static char Int_To_Char(int tempint){
		char tempchar;
		switch(tempint){
		case 48: tempchar='0';break;
		case 49: tempchar='1';break;
		case 50: tempchar='2';break;
		case 51: tempchar='3';break;
		case 52: tempchar='4';break;
		case 53: tempchar='5';break;
		case 54: tempchar='6';break;
		case 55: tempchar='7';break;
		case 56: tempchar='8';break;
		case 57: tempchar='9';break;		
		default: tempchar='a';break;
			
		}
		return tempchar;
	}
	/// <summary>
	/// Uppercase hex padded to at least two characters: 10 gives "0A" and 255 gives "FF", while 256
	/// gives "100" with no padding.
	/// </summary>
	public static string Int_To_String(int tempint){
		string strh = string.Format("{0:X}",tempint);
		if (strh.Length < 2) {
			strh = "0"+strh;
		}
		return strh;
	}
}
