// A plain stand-in for the module on the USB serial port (LTE modem, sensor board and BLE
// controller), which these machines lack: it reads the program's bytes on standard input, answers
// on standard output with CR LF lines, and writes every message it gets to standard error.

int cfun = 0;
string mode = "1,0,0,0";
string id = null;
Stream input = Console.OpenStandardInput ();
Stream output = Console.OpenStandardOutput ();
List<byte> message = new List<byte> ();

int b;
while ((b = input.ReadByte ()) >= 0) {
	message.Add ((byte)b);
	bool management = message.Count >= 4 && message [3] == 0xD1;
	string answer;
	if (message [0] == 0x01) {
		if (message.Count < 4 || message.Count < 4 + message [3])
			continue;
		Console.Error.WriteLine ("HCI: " + Hex (message));
		answer = message [1] == 0x01 && message [2] == 0x10 ? "101" : "OK " + Hex (message);
	} else if (management) {
		if (message.Count < message [0])
			continue;
		Console.Error.WriteLine ("MNG: " + Hex (message));
		answer = "OK " + Hex (message);
	} else if (b == '\n') {
		string line = System.Text.Encoding.ASCII.GetString (message.ToArray ()).TrimEnd ('\r', '\n');
		Console.Error.WriteLine ("Line: " + line);
		answer = Answer (line);
	} else {
		continue;
	}
	message.Clear ();
	byte[] reply = System.Text.Encoding.ASCII.GetBytes (answer.Replace ("\n", "\r\n") + "\r\n");
	output.Write (reply, 0, reply.Length);
	output.Flush ();
}

string Answer (string line)
{
	if (line.StartsWith ("SetID=")) {
		id = line.Substring (6);
		return "OK";
	}
	if (line.StartsWith ("RawData="))
		return id == null ? "AT+GETID" : "OK";
	if (!line.StartsWith ("AT"))
		return "OK";
	if (line.StartsWith ("AT+CFUN=") && int.TryParse (line.Substring (8), out int n))
		cfun = n;
	else if (line.StartsWith ("AT%XSYSTEMMODE="))
		mode = line.Substring (15);
	else if (line == "AT+CFUN?")
		return "+CFUN: " + cfun + "\nOK";
	else if (line == "AT%XSYSTEMMODE?")
		return "%XSYSTEMMODE: " + mode + "\nOK";
	else if (line == "AT+CEREG?")
		return "+CEREG: 2," + (cfun != 1 ? 0 : mode == "1,0,0,0" ? 1 : mode == "0,1,0,0" ? 5 : 0) + "\nOK";
	else if (line == "AT+CESQ")
		return "+CESQ: 99,99,255,255," + (cfun == 1 ? "31,62" : "255,255") + "\nOK";
	else if (line == "AT%CESQ=1")
		return cfun == 1 ? "OK\n%CESQ: 54,2,31,3" : "OK";
	else if (line == "AT%XCBAND=?")
		return "%XCBAND: (1,2,3,4,5,8,12,13,20,25,26,28,66)\nOK";
	else if (line == "AT%XCBAND" || line == "AT%XCBAND=")
		return cfun == 1 ? "%XCBAND: 20\nOK" : "ERROR";
	return "OK";
}

static string Hex (List<byte> bytes)
{
	return string.Join (" ", bytes.Select (x => x.ToString ("X2")));
}
