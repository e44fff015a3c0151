// Fixture tools for the loader's tests: one assembly, copied under each tool's file name.
using System;
using System.IO;
using Library;

namespace Info
{
public class Info : ServiceTool
{
/// <summary>
/// VNum here is "1" but the Info entry for VNum is "2", so a test can tell which one GetInfo keeps;
/// Text mixes XML special characters to check escaping.
/// </summary>
public Info() { VNum = "1"; Comment = "info"; Info["VNum"] = "2"; Info["Text"] = "a <b> & \"c\""; }
}
}

namespace Calc
{
public class Calc : ServiceTool
{
public Calc() { VNum = "3"; Comment = "calc"; }

public override void DoTool(string action, Packet data_bank)
{
	if (action == "add") {
		data_bank["Sum"] = (int.Parse(data_bank["A"]) + int.Parse(data_bank["B"])).ToString();
		// RPath is handed back so a test can compare it with the load directory.
		data_bank["RPath"] = RPath;
	}
	else if (action == "mark") {
		// The file shows a test which bank the tool was given.
		File.WriteAllText(RPath + "mark", data_bank.MarkupOut(false));
	}
	else {
		throw new Exception("Unknown action " + action);
	}
}
}
}

namespace Uses
{
public class Uses : ServiceTool
{
public override void DoTool(string action, Packet data_bank) { data_bank["Out"] = Dep.Twice.Of(data_bank["In"]); }
}
}

namespace Plain { public class Plain { } }

namespace Grand { public class Grand : Calc.Calc { } }

namespace Ctor
{
public class Ctor : ServiceTool
{
public Ctor() { throw new Exception("no make"); }
}
}
