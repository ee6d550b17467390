/*
 * Drives a Unity panel for a serial modem. Buttons and timed scripts send fixed byte commands
 * through HCI_Base.Send_AT, and Update turns the static signal, band and registration values into
 * button sprites and band text. AT_AutoUpdate and the two category buttons queue commands with
 * Invoke in 0.3 s steps. They hold auto_script_on true until a final Invoke clears it, which mutes
 * the per-command click and blocks a second script from starting. The static fields are the
 * hand-off: Update only redraws when the matching flag is set, and it clears each flag once
 * handled, so whatever writes SignalH, BandH/BandL or Register_Stauts must also set that flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class HCI_Tools : MonoBehaviour
{
    /// <summary>
    /// Played through the AudioSource that GetComponent finds on this same GameObject, so that
    /// object needs an AudioSource.
    /// </summary>
    public AudioClip sound_btn;
    /// <summary>
    /// Must carry an InputField; AT_SEND_USER_AT reads its text.
    /// </summary>
    public GameObject InputAT;

    public Button SingalBut;

    public Button LTE_M1but;

    public Button LTE_NB1but;

    public Text BandTxt;
    /// <summary>
    /// Signal icons from SingalImg0 to SingalImg5, in the order Update assigns them as SignalH
    /// rises; Start and Port_Connected show SingalImg0.
    /// </summary>
    public Sprite SingalImg0;
    public Sprite SingalImg1;
    public Sprite SingalImg2;
    public Sprite SingalImg3;
    public Sprite SingalImg4;
    public Sprite SingalImg5;

    public Sprite BackB;
    public Sprite BackG;
    /// <summary>
    /// Redraw_Cat_M1_NB1 puts SelectYes on the active category button and SelectNo on the other;
    /// once registration reads 49 or 53, BackG replaces the active one.
    /// </summary>
    public Sprite SelectNo;
    public Sprite SelectYes;

    /// <summary>
    /// Update joins these two characters after "Band: ", so until a band is reported the text reads
    /// "Band: ? ".
    /// </summary>
    public static char BandH = '?';
    public static char BandL = ' ';

    /// <summary>
    /// True while an Invoke-scheduled script runs; it mutes the click sound on each command and
    /// stops AT_AutoUpdate and the category buttons from starting an overlapping script.
    /// </summary>
    private bool auto_script_on;

    /// <summary>
    /// Each command buffer ends with 0x0D, 0x0A, the same terminator AT_SEND_USER_AT appends to
    /// typed text; the buffers are passed as-is and never written to.
    /// </summary>
    private byte[] AT_CFUNA = {0x41, 0x54, 0x2B, 0x43, 0x46, 0x55, 0x4E, 0x3F, 0x0D, 0x0A};
    private byte[] AT_CFUNS1 = {0x41, 0x54, 0x2B, 0x43, 0x46, 0x55, 0x4E, 0x3D, 0x31, 0x0D, 0x0A};
    private byte[] AT_CFUNS4 = {0x41, 0x54, 0x2B, 0x43, 0x46, 0x55, 0x4E, 0x3D, 0x34, 0x0D, 0x0A};
    private byte[] AT_CGSNS1 = {0x41, 0x54, 0x2B, 0x43, 0x47, 0x53, 0x4E, 0x3D, 0x31, 0x0D, 0x0A};
    private byte[] AT_CGSMS = {0x41, 0x54, 0x2B, 0x43, 0x47, 0x53, 0x4D, 0x53, 0x0D, 0x0A};
    private byte[] AT_CPINQ = {0x41, 0x54, 0x2B, 0x43, 0x50, 0x49, 0x4E, 0x3F, 0x0D, 0x0A};
    private byte[] AT_CGMI = {0x41, 0x54, 0x2B, 0x43, 0x47, 0x4D, 0x49, 0x0D, 0x0A};
    private byte[] AT_CGMM = {0x41, 0x54, 0x2B, 0x43, 0x47, 0x4D, 0x4D, 0x0D, 0x0A};
    private byte[] AT_CGMR = {0x41, 0x54, 0x2B, 0x43, 0x47, 0x4D, 0x52, 0x0D, 0x0A};
    private byte[] AT_CEMODEQ = {0x41, 0x54, 0x2B, 0x43, 0x45, 0x4D, 0x4F, 0x44, 0x45, 0x3F, 0x0D, 0x0A};
    private byte[] AT_XCBANDQ = {0x41, 0x54, 0x25, 0x58, 0x43, 0x42, 0x41, 0x4E, 0x44, 0x3D, 0x3F, 0x0D, 0x0A};
    private byte[] AT_CMEEQ = {0x41, 0x54, 0x2B, 0x43, 0x4D, 0x45, 0x45, 0x3F, 0x0D, 0x0A};
    private byte[] AT_CMEES1 = {0x41, 0x54, 0x2B, 0x43, 0x4D, 0x45, 0x45, 0x3D, 0x31, 0x0D, 0x0A};
    private byte[] AT_CNECQ = {0x41, 0x54, 0x2B, 0x43, 0x4E, 0x45, 0x43, 0x3F, 0x0D, 0x0A};
    private byte[] AT_CNECS24 = {0x41, 0x54, 0x2B, 0x43, 0x4E, 0x45, 0x43, 0x3D, 0x32, 0x34, 0x0D, 0x0A};
    private byte[] AT_CGEREPQ = {0x41, 0x54, 0x2B, 0x43, 0x47, 0x45, 0x52, 0x45, 0x50, 0x3F, 0x0D, 0x0A};
    private byte[] AT_CGDCONTQ = {0x41, 0x54, 0x2B, 0x43, 0x47, 0x44, 0x43, 0x4F, 0x4E, 0x54, 0x3F, 0x0D, 0x0A};
    private byte[] AT_CGACTQ = {0x41, 0x54, 0x2B, 0x43, 0x47, 0x41, 0x43, 0x54, 0x3F, 0x0D, 0x0A};
    private byte[] AT_CGEREPS1 = {0x41, 0x54, 0x2B, 0x43, 0x47, 0x45, 0x52, 0x45, 0x50, 0x3D, 0x31, 0x0D, 0x0A};
    private byte[] AT_CINDS1 = {0x41, 0x54, 0x2B, 0x43, 0x49, 0x4E, 0x44, 0x3D, 0x31, 0x2C, 0x31, 0x2C, 0x31, 0x0D, 0x0A};
    private byte[] AT_CEREGS2 = {0x41, 0x54, 0x2B, 0x43, 0x45, 0x52, 0x45, 0x47, 0x3D, 0x32, 0x0D, 0x0A};
    private byte[] AT_CEREGQ = {0x41, 0x54, 0x2B, 0x43, 0x45, 0x52, 0x45, 0x47, 0x3F, 0x0D, 0x0A};
    private byte[] AT_CESQS1 = {0x41, 0x54, 0x25, 0x43, 0x45, 0x53, 0x51, 0x3D, 0x31, 0x0D, 0x0A};
    private byte[] AT_CESQ = {0x41, 0x54, 0x2B, 0x43, 0x45, 0x53, 0x51, 0x0D, 0x0A};
    private byte[] AT_XSIMS1 = {0x41, 0x54, 0x25, 0x58, 0x53, 0x49, 0x4D, 0x3D, 0x31, 0x0D, 0x0A};
    private byte[] AT_XSIMQ = {0x41, 0x54, 0x25, 0x58, 0x53, 0x49, 0x4D, 0x3F, 0x0D, 0x0A};
    private byte[] AT_CIMI = {0x41, 0x54, 0x2B, 0x43, 0x49, 0x4D, 0x49, 0x0D, 0x0A};
    private byte[] AT_COPSQ = {0x41, 0x54, 0x2B, 0x43, 0x4F, 0x50, 0x53, 0x3F, 0x0D, 0x0A};
    private byte[] AT_XCBAND = {0x41, 0x54, 0x25, 0x58, 0x43, 0x42, 0x41, 0x4E, 0x44, 0x3D, 0x0D, 0x0A};

    /// <summary>
    /// Used by the category switch: the M buffer by AT_XSYSMM1_But, the N buffer by AT_XSYSMN1_But,
    /// the query by AT_XSYSMQ_But.
    /// </summary>
    private byte[] AT_SYSMODESM = {0x41, 0x54, 0x25, 0x58, 0x53, 0x59, 0x53, 0x54, 0x45, 0x4D, 0x4D, 0x4F, 0x44, 0x45, 0x3D, 0x31, 0x2C, 0x30, 0x2C, 0x30, 0x2C, 0x30, 0x0D, 0x0A};
    private byte[] AT_SYSMODESN = {0x41, 0x54, 0x25, 0x58, 0x53, 0x59, 0x53, 0x54, 0x45, 0x4D, 0x4D, 0x4F, 0x44, 0x45, 0x3D, 0x30, 0x2C, 0x31, 0x2C, 0x30, 0x2C, 0x30, 0x0D, 0x0A};
    private byte[] AT_SYSMODESQ = {0x41, 0x54, 0x25, 0x58, 0x53, 0x59, 0x53, 0x54, 0x45, 0x4D, 0x4D, 0x4F, 0x44, 0x45, 0x3F, 0x0D, 0x0A};

    /// <summary>
    /// Public static so other classes can write them; Update reads SignalH, Register_Stauts and the
    /// three flags, while SignalL is only reset in Start.
    /// </summary>
    public static int SignalH=0;
    public static int SignalL=0;
    public static bool signal_changeing=false;
    public static bool register_changeing=false;
    public static bool band_change=false;
    /// <summary>
    /// Compared against 49 and 53 in Update; any other value, including the 0 that Port_Connected
    /// sets, counts as not registered.
    /// </summary>
    public static int Register_Stauts=0;

    // Use this for initialization
    void Start()
    {
        // Static fields outlive this object, so Start clears the signal state and shows the
        // empty-signal icon before the first Update.
        auto_script_on = false;
        signal_changeing = false;
        SignalH = 0;
        SignalL = 0;
        SingalBut.image.sprite = SingalImg0;
    
        // Shows the category buttons for the current HCI_Menu.CAT_NB1 value.
        Redraw_Cat_M1_NB1();
    }

    // Update is called once per frame
    void Update()
    {
        if (signal_changeing)
        {
            // Cleared first so that one raised flag gives exactly one redraw and at most one
            // scheduled registration query.
            signal_changeing = false;
            // Thresholds run from highest down and the first match wins. For example, SignalH 53
            // fails 56, 55 and 54, passes 52 and shows SingalImg2, while anything below 50 shows
            // SingalImg0.
            if (SignalH >= 56)
            {
                Debug.Log("SignalH >= 8");
                SingalBut.image.sprite = SingalImg5;
            }
            else if (SignalH >= 55)
            {
                Debug.Log("SignalH >= 7");
                SingalBut.image.sprite = SingalImg4;
            }
            else if (SignalH >= 54)
            {
                Debug.Log("SignalH >= 6");
                SingalBut.image.sprite = SingalImg3;
            }
            else if (SignalH >= 52)
            {
                Debug.Log("SignalH >= 4");
                SingalBut.image.sprite = SingalImg2;
            }
            else if (SignalH >= 50)
            {
                Debug.Log("SignalH >= 2");
                SingalBut.image.sprite = SingalImg1;
            }
            else
        {
                Debug.Log("SignalH too small");
                SingalBut.image.sprite = SingalImg0;
            }
            // While not registered, each signal update schedules AT_CEREGQ_But 1.5 s later, so
            // registration keeps being queried only as long as signal updates keep arriving.
            if(Register_Stauts!=49 && Register_Stauts != 53)
            {
                Debug.Log("Register_Stauts="+ Register_Stauts);
                Invoke("AT_CEREGQ_But", 1.5f);
            }
        }

        if (band_change)
        { 
            band_change = false;
            // BandH and BandL are chars, so concatenation appends them as characters rather than
            // as numbers.
            BandTxt.text = "Band: " + BandH + BandL;
        }
        if(register_changeing)
        {
            register_changeing = false;
            // When registered, the active category button switches to BackG; otherwise both
            // buttons go back to their select sprites, which undoes an earlier BackG.
            if (Register_Stauts == 49 || Register_Stauts == 53)
            {
                if(HCI_Menu.CAT_NB1==1)
                       LTE_NB1but.image.sprite = BackG;
                else
                       LTE_M1but.image.sprite = BackG;
            }
            else
            {
                Redraw_Cat_M1_NB1();
            }
        }

    }
    /// <summary>
    /// Any HCI_Menu.CAT_NB1 value other than 1 is drawn as M1.
    /// </summary>
    private void Redraw_Cat_M1_NB1()
    {
        if (HCI_Menu.CAT_NB1==1)
        {
              LTE_NB1but.image.sprite = SelectYes;
              LTE_M1but.image.sprite = SelectNo;
        }
        else
        { 
             LTE_NB1but.image.sprite = SelectNo;
             LTE_M1but.image.sprite = SelectYes;
        }
    }
    /// <summary>
    /// Zeroing Register_Stauts counts as not registered, so the next signal update schedules the
    /// registration query again.
    /// </summary>
    public void Port_Connected()
    {
        Register_Stauts = 0;
        Redraw_Cat_M1_NB1();
        SingalBut.image.sprite = SingalImg0;
        Debug.Log("Port_Connected");
    }
    public void AT_SEND_USER_AT()
    { 
        // The click always plays here, unlike the fixed-command buttons, which stay silent during
        // scripts.
        GetComponent<AudioSource>().PlayOneShot(sound_btn);
        InputField AT_Cmd=InputAT.GetComponent<InputField>();
        string msg = AT_Cmd.text;
        // Two extra bytes hold the terminator. For example, typed "AT" (length 2) gives a 4-byte
        // array with the text at indices 0-1 and 0x0D, 0x0A at 2-3; empty input sends the
        // terminator alone.
        byte[] AT_CMD = new byte[msg.Length+2];
        // The cast keeps only the low 8 bits of each char, so characters above U+00FF are not sent
        // as typed.
        for (int i = 0; i < msg.Length; i++)
            AT_CMD[i] = (byte)msg[i];
        AT_CMD[AT_CMD.Length - 2] = 0x0D;
        AT_CMD[AT_CMD.Length - 1] = 0x0A;
        HCI_Base.Send_AT(AT_CMD, HCI_Base.AT_AT);
    }
    /// <summary>
    /// AT_AutoUpdate schedules this last to clear auto_script_on after its final command.
    /// </summary>
    private void Cancel_AutoScript()
    {
        auto_script_on = false;
    }

    public void AT_AutoUpdate()
    {
        // Repeat presses are ignored while any script is running.
        if (auto_script_on) return;
        auto_script_on = true;
        // Each Invoke fires 0.3 s after the one before: 28 commands go out from 0 to about 8.1 s,
        // and Cancel_AutoScript runs at about 8.4 s.
        float wait = 0.3f;
        float x = 0;

        // Invoke finds its target by name at run time, so renaming any target method breaks the
        // script without a compile error; private targets work too.
        Invoke("AT_CFUNS4_But", x); x += wait;
        // The category command follows HCI_Menu.CAT_NB1 as it stands when the script is scheduled.
        if (HCI_Menu.CAT_NB1 == 1) { Invoke("AT_XSYSMN1_But", x); x += wait; }
        else { Invoke("AT_XSYSMM1_But", x); x += wait; }

        Invoke("AT_XSYSMQ_But", x); x += wait;

        Invoke("AT_CFUNA_But", x); x += wait;
        Invoke("AT_CFUNS1_But", x); x += wait;
        Invoke("AT_CGSNS1_But", x); x += wait;
        Invoke("AT_CGMI_But", x); x += wait;
        Invoke("AT_CGMM_But", x); x += wait;
        Invoke("AT_CGMR_But", x); x += wait;
        Invoke("AT_CEMODEQ_But", x); x += wait;
        Invoke("AT_XCBANDQ_But", x); x += wait;
        Invoke("AT_CMEEQ_But", x); x += wait;
        Invoke("AT_CMEES1_But", x); x += wait;

        Invoke("AT_CEREGS2_But", x); x += wait;
        Invoke("AT_CNECQ_But", x); x += wait;
        Invoke("AT_CNECS24_But", x); x += wait;


        Invoke("AT_CGEREPQ_But", x); x += wait;
        Invoke("AT_CGDCONTQ_But", x); x += wait;
        Invoke("AT_CGACTQ_But", x); x += wait;
        Invoke("AT_CGEREPS1_But", x); x += wait;
        Invoke("AT_CINDS1_But", x); x += wait;
        Invoke("AT_CEREGS2_But", x); x += wait;
        Invoke("AT_CEREGQ_But", x); x += wait;
        Invoke("AT_CESQS1_But", x); x += wait;
        Invoke("AT_CESQ_But", x); x += wait;
        Invoke("AT_XSIMS1_But", x); x += wait;
        Invoke("AT_XSIMQ_But", x); x += wait;
        Invoke("AT_CIMMI_But", x); x += wait;

        Invoke("Cancel_AutoScript", x);
    }


    /// <summary>
    /// Ends the M1 switch script: it stores category 0 in HCI_Menu and PlayerPrefs, redraws the
    /// buttons and clears auto_script_on.
    /// </summary>
    private void StopSet_M1_Pro()
    {
        HCI_Menu.CAT_NB1 = 0;
        Redraw_Cat_M1_NB1();
        auto_script_on = false;
        PlayerPrefs.SetInt("CAT_NB1", 0);
    }
    /// <summary>
    /// The same as StopSet_M1_Pro, but for category 1.
    /// </summary>
    private void StopSet_NB1_Pro()
    {
        HCI_Menu.CAT_NB1 = 1;
        Redraw_Cat_M1_NB1();
        auto_script_on = false;
        PlayerPrefs.SetInt("CAT_NB1", 1);
    }
    public void Cat_M1_But_Pro()
    {
        GetComponent<AudioSource>().PlayOneShot(sound_btn);

        // Switches only when NB1 is active and no script runs; otherwise the press just clicks.
        // Commands go out at 0, 0.3 and 0.6 s and the state change comes at 0.9 s, so
        // HCI_Menu.CAT_NB1 still reads 1 until then.
        if(HCI_Menu.CAT_NB1 == 1 && (auto_script_on == false))
        {
            auto_script_on = true;
            float wait = 0.3f;
            float x = 0;
            Invoke("AT_CFUNS4_But", x); x += wait;
            Invoke("AT_XSYSMM1_But", x); x += wait;
            Invoke("AT_XSYSMQ_But", x); x += wait;
            Invoke("StopSet_M1_Pro", x);
        }
    }
    public void Cat_NB1_But_Pro()
    {
        GetComponent<AudioSource>().PlayOneShot(sound_btn);
        // Mirrors Cat_M1_But_Pro and acts only when the current value is not 1.
        if (HCI_Menu.CAT_NB1 != 1 && (auto_script_on == false))
        {
            auto_script_on = true;
            float wait = 0.3f;
            float x = 0;
            Invoke("AT_CFUNS4_But", x); x += wait;
            Invoke("AT_XSYSMN1_But", x); x += wait;
            Invoke("AT_XSYSMQ_But", x); x += wait;
            Invoke("StopSet_NB1_Pro", x);
        }
    }
    /// <summary>
    /// Each command button below follows one pattern: it clicks only when no script is running,
    /// then passes its fixed buffer to HCI_Base.Send_AT.
    /// </summary>
    public void AT_CFUNA_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CFUNA, HCI_Base.AT_AT);
    }
    public void AT_CFUNS1_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CFUNS1, HCI_Base.AT_AT);
    }
    public void AT_CFUNS4_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CFUNS4, HCI_Base.AT_AT);
    }
    public void AT_CGSNS1_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CGSNS1, HCI_Base.AT_AT);
    }
    public void AT_CGSMS_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CGSMS, HCI_Base.AT_AT);
    }
    public void AT_CPINQ_BUT()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CPINQ, HCI_Base.AT_AT);
    }
    public void AT_CGMI_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CGMI, HCI_Base.AT_AT);
    }
    public void AT_CGMM_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CGMM, HCI_Base.AT_AT);
    }
    public void AT_CGMR_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CGMR, HCI_Base.AT_AT);
    }
    public void AT_CEMODEQ_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CEMODEQ, HCI_Base.AT_AT);
    }
    public void AT_XCBANDQ_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_XCBANDQ, HCI_Base.AT_AT);
    }
    public void AT_CMEEQ_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CMEEQ, HCI_Base.AT_AT);
    }
    public void AT_CMEES1_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CMEES1, HCI_Base.AT_AT);
    }
    public void AT_CNECQ_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CNECQ, HCI_Base.AT_AT);
    }
    public void AT_CNECS24_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CNECS24, HCI_Base.AT_AT);
    }
    public void AT_CGEREPQ_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CGEREPQ, HCI_Base.AT_AT);
    }
    public void AT_CGDCONTQ_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CGDCONTQ, HCI_Base.AT_AT);
    }
    public void AT_CGACTQ_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CGACTQ, HCI_Base.AT_AT);
    }
    public void AT_CGEREPS1_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CGEREPS1, HCI_Base.AT_AT);
    }
    public void AT_CINDS1_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CINDS1, HCI_Base.AT_AT);
    }
    public void AT_CEREGS2_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CEREGS2, HCI_Base.AT_AT);
    }
    public void AT_CEREGQ_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CEREGQ, HCI_Base.AT_AT);
    }
    public void AT_CESQS1_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CESQS1, HCI_Base.AT_AT);
    }
    public void AT_CESQ_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CESQ, HCI_Base.AT_AT);
    }
    public void AT_XSIMS1_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_XSIMS1, HCI_Base.AT_AT);
    }
    public void AT_XSIMQ_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_XSIMQ, HCI_Base.AT_AT);
    }
    /// <summary>
    /// Sends the AT_CIMI buffer; AT_AutoUpdate invokes this method by this exact name.
    /// </summary>
    public void AT_CIMMI_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_CIMI, HCI_Base.AT_AT);
    }
    public void AT_COPSQ_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_COPSQ, HCI_Base.AT_AT);
    }
    public void AT_XCBAND_But()
    {
        if (auto_script_on == false)
        GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_XCBAND, HCI_Base.AT_AT);
    }
    public void AT_XSYSMM1_But() // SYSMODESM = 1,0,0,0/
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_SYSMODESM, HCI_Base.AT_AT);
    }
    public void AT_XSYSMN1_But() // SYSMODESN = 0,1,0,0/
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_SYSMODESN, HCI_Base.AT_AT);
    }
    public void AT_XSYSMQ_But()
    {
        if (auto_script_on == false)
            GetComponent<AudioSource>().PlayOneShot(sound_btn);
        HCI_Base.Send_AT(AT_SYSMODESQ, HCI_Base.AT_AT);
    }
}
