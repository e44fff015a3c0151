#region Using directives

using System;
using System.Reflection;

#endregion

namespace Library
{
/// <summary>
/// Loads assemblies for the tool loader.
/// </summary>
public class AssemblyUtility
{


#region Get

/**
* Get
*  get an assembly from its file; LoadFrom keeps one copy a file
*
* parameters =
*  a_file = path of the assembly file
*
* return =
*  the assembly loaded from the file
*
*/
public static Assembly Get(string a_file)
{
return(Assembly.LoadFrom(a_file));
}
#endregion

}

}
