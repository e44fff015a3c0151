#region Using directives

using System;
using System.IO;
using System.Reflection;

#endregion

namespace Library
{
/// <summary>
/// Resolves the assemblies a tool references from the tool's own directory.
/// </summary>
public class AssemblyResolve
{
private string dir;    // tool directory

public AssemblyResolve(string a_dir)
{
dir = a_dir;
}


#region EventHandler

/**
* EventHandler
*  the ResolveEventHandler: finds "<dir><simple name>.DLL"
*
* parameters =
*  sender = the AppDomain
*  args   = names the assembly asked for
*
* return =
*  the assembly from that file, or null if there is no such file
*
*/
public Assembly EventHandler(object sender, ResolveEventArgs args)
{
string file = dir + new AssemblyName(args.Name).Name + ".DLL";

return(File.Exists(file) ? AssemblyUtility.Get(file) : null);
}
#endregion

}

}
