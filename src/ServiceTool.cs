/*
 * Base class for loaded tools: the loader reads VNum, Comment and Info by reflection, sets RPath,
 * then calls DoTool.
 */
#region Using directives

using System;

#endregion

namespace Library
{
public class ServiceTool
{
/// <summary>
/// The loader looks up these public fields by name, so renaming them breaks loading.
/// </summary>
public string VNum;          // version number
public string Comment;     // comment 
public Packet Info;          // other info
public string RPath;       // runtime path

public ServiceTool()
{
VNum = String.Empty;
Comment = String.Empty;
Info = new Packet();
RPath = String.Empty;
}

/// <summary>
/// Does nothing here; a derived class overrides it to act on the action string and the data_bank
/// contents.
/// </summary>
public virtual void DoTool(string action, Packet data_bank)
{
}

}

}
