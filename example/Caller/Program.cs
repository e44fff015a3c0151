// Example caller: loads the Echo tool that the build copied beside this program.
using System;
using Library;

string dir = AppContext.BaseDirectory;

Console.WriteLine(ServiceToolLoad.GetInfoXML(dir, "Echo"));

Packet bank = new Packet();
bank["A"] = "2";
bank["B"] = "40";
ServiceToolLoad.Invoke(dir, "Echo", "add", bank);
Console.WriteLine(bank.MarkupOut(false));

try {
	ServiceToolLoad.Invoke(dir, "Echo", "subtract", bank);
}
catch (Exception ex) {
	Console.WriteLine(ex.Message);
}
