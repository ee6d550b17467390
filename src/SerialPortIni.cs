using UnityEngine;
using System.IO.Ports;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Controls UI elements:
//  - InfoText: read/display instructions 
public class SerialPortIni : MonoBehaviour
{
    // referenced in Unity
    public GameObject InfoText;                 // show instructions
    public GameObject c1Text;                       // available COM 1
    public GameObject c2Text;                       // available COM 2
    public GameObject c3Text;                       // available COM 3
    public GameObject c4Text;                       // available COM 4
    public GameObject c5Text;                       // available COM 5
    public GameObject c6Text;                       // available COM 6
    public GameObject c7Text;                       // available COM 7
    public GameObject c8Text;                       // available COM 8
    public GameObject c9Text;                       // available COM 9

    public GameObject C1But;                        // Connect COM 1
    public GameObject C2But;                        // Connect COM 2
    public GameObject C3But;                        // Connect COM 3
    public GameObject C4But;                        // Connect COM 4
    public GameObject C5But;                        // Connect COM 5
    public GameObject C6But;                        // Connect COM 6
    public GameObject C7But;                        // Connect COM 7
    public GameObject C8But;                        // Connect COM 8
    public GameObject C9But;                        // Connect COM 9


    private int howmany_ports;                      // number of available COM ports
    private Text instruction;                       // reference to InfoText
    private string[] ports;                         // array COM ports

    /// <summary>
    /// Static so that other classes can reach the open port. It is replaced on every Open_Port
    /// call.
    /// </summary>
    public static SerialPort port;                      // serial port object
    /// <summary>
    /// Only tracks ports opened by this instance. A rescan or a new open closes the port only when
    /// this is true.
    /// </summary>
    private bool port_is_open;                      // true if the port is currently open

    void Start()
    {
        howmany_ports = 0;
    }
    void Hide_All_But()
    {
        C1But.SetActive(false);
        C2But.SetActive(false);
        C3But.SetActive(false);
        C4But.SetActive(false);
        C5But.SetActive(false);
        C6But.SetActive(false);
        C7But.SetActive(false);
        C8But.SetActive(false);
        C9But.SetActive(false);
    }

    // button click --> scans for available COM ports and display buttons
    public void ScanCOM_ports()
    {
        // Rescanning closes any open port first, so the list and buttons never point at a port
        // that is still held.
        howmany_ports = 0;
        if (port_is_open)
            port.Close();
        port_is_open = false;
        Hide_All_But();
        ports = SerialPort.GetPortNames(); // Get the names of all connected serial ports

        Debug.Log("The following serial ports were found: ");
        // Display all the names of available  serial ports
        foreach (string port in ports)
        {
            Debug.Log(port);
        }

        // Only the first nine names get a button. Any ports beyond nine are logged but cannot be
        // selected.
        howmany_ports = ports.Length;
        Debug.Log("There are " + howmany_ports + " COM ports.");

        // there were no COM ports found
        if (howmany_ports <= 0)
        {
            instruction = InfoText.GetComponent<Text>();
            instruction.text = "No serial port foud.";
            return;
        }

        instruction = InfoText.GetComponent<Text>();
        instruction.text = "The follwing serial ports were found:\n Select COM port to initial.";

        // display the text describing the COM port
        if (howmany_ports >= 1)
        {
            C1But.SetActive(true);
            instruction = c1Text.GetComponent<Text>();
            instruction.text = ports[0];

        }
        if (howmany_ports >= 2)
        {
            C2But.SetActive(true);
            instruction = c2Text.GetComponent<Text>();
            instruction.text = ports[1];
        }
        if (howmany_ports >= 3)
        {
            C3But.SetActive(true);
            instruction = c3Text.GetComponent<Text>();
            instruction.text = ports[2];
        }
        if (howmany_ports >= 4)
        {
            C4But.SetActive(true);
            instruction = c4Text.GetComponent<Text>();
            instruction.text = ports[3];
        }
        if (howmany_ports >= 5)
        {
            C5But.SetActive(true);
            instruction = c5Text.GetComponent<Text>();
            instruction.text = ports[4];
        }
        if (howmany_ports >= 6)
        {
            C6But.SetActive(true);
            instruction = c6Text.GetComponent<Text>();
            instruction.text = ports[5];
        }
        if (howmany_ports >= 7)
        {
            C7But.SetActive(true);
            instruction = c7Text.GetComponent<Text>();
            instruction.text = ports[6];
        }
        if (howmany_ports >= 8)
        {
            C8But.SetActive(true);
            instruction = c8Text.GetComponent<Text>();
            instruction.text = ports[7];
        }
        if (howmany_ports >= 9)
        {
            C9But.SetActive(true);
            instruction = c9Text.GetComponent<Text>();
            instruction.text = ports[8];
        }
    }

   

    //-------------------------------
    // button click connect to port x
    //-------------------------------
    public void Open_Port1()
    {
        Open_Port(0);
    }

    public void Open_Port2()
    {
        Open_Port(1);
    }
    public void Open_Port3()
    {
        Open_Port(2);
    }
    public void Open_Port4()
    {
        Open_Port(3);
    }
    public void Open_Port5()
    {
        Open_Port(4);
    }
    public void Open_Port6()
    {
        Open_Port(5);
    }
    public void Open_Port7()
    {
        Open_Port(6);
    }
    public void Open_Port8()
    {
        Open_Port(7);
    }
    public void Open_Port9()
    {

        Open_Port(8);
    }

    public void TestBut()
    {
    }

    public void StopBut()
    {
    }

    //-----------------------------
    // Opens selected port
    private void Open_Port(int which)
    {
        if (port_is_open)
            port.Close();
        port_is_open = false;
        port = new SerialPort(ports[which], 115200, Parity.None, 8, StopBits.One); // set up serial port
        port.Handshake = Handshake.None;
        // SerialPort.Open throws when the port cannot be opened, so the IsOpen check below only
        // covers a port that opened and then reports closed.
        port.Open();
        if (!port.IsOpen)
            Debug.Log("COM port open error! ");
        else
        {
            Debug.Log("COM port open successful! ");
            port_is_open = true; // record that the port is open

            // These bytes are written once, immediately after a successful open. They are
            // converted through a UTF8 string, so they go out through the port's text encoding
            // rather than as a raw byte write.
            byte[] hci_reset = { 0x01, 0x03, 0x0C, 0x00 };
            port.Write(System.Text.Encoding.UTF8.GetString(hci_reset));
        }
    }

    void Update()
    {
    }
}
