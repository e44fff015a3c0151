#region Using directives

using System;
using Library;

#endregion

namespace Echo
{
/// <summary>
/// Example tool: the action "add" writes the sum of the bank's A and B into its Sum.
/// </summary>
public class Echo : ServiceTool
{
public Echo()
{
VNum = "1.0";
Comment = "Echo tool";
Info["Actions"] = "add";
}

public override void DoTool(string action, Packet data_bank)
{
if (action == "add") {
	data_bank["Sum"] = (int.Parse(data_bank["A"]) + int.Parse(data_bank["B"])).ToString();
}
else {
	throw new Exception("Unknown action " + action);
}
}

}

}
