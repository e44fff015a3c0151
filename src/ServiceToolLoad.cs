#region Using directives

using System;
using System.Data;
using System.Reflection;

#endregion

namespace Library
{
/// <summary>
/// Loads a ServiceTool subclass from "&lt;a_dir&gt;&lt;a_name&gt;.DLL" by reflection; the class
/// must be named "&lt;a_name&gt;.&lt;a_name&gt;" and every failure surfaces as one Exception.
/// </summary>
public class ServiceToolLoad
{


#region GetInfoXML

/**
* GetInfoXML
*  collect info from a ServiceTool Class
*
* parameters =
*  a_dir = dir path for the class location
*  a_name = name and file name for the class
*
* return =
*  XML with the info of the ServiceTool class
*
*/
public static string GetInfoXML(string a_dir, string a_name)
{
Packet bank;

// GetInfo throws on any load failure, so bank is never null here.
bank = GetInfo(a_dir,a_name);

return(bank.MarkupOut(false));
}
#endregion


#region GetInfo

/**
* GetInfo
*  collect info from a ServiceTool class
*
* parameters =
*  a_dir = dir path for the class location
*  a_name = name and file name for the class
*
* return =
*  Packet with the info of the ServiceTool class
*
*/
public static Packet GetInfo(string a_dir, string a_name)
{
Packet res;
string err = String.Empty;
string file;
string tname;
AssemblyResolve arhandler;

// make result bank
res = new Packet();

// derive the names
file = a_dir + a_name + ".DLL";
// Namespace and class must both equal a_name, e.g. "Backup" gives type "Backup.Backup" in
// "Backup.DLL".
tname= a_name + "." + a_name;

// add Assembly Resolve Event
arhandler = new AssemblyResolve(a_dir);
// Lets dependencies of the tool resolve from a_dir; this must be removed on every path, so errors
// are collected in err rather than thrown inside the try.
AppDomain.CurrentDomain.AssemblyResolve += new System.ResolveEventHandler(arhandler.EventHandler);

// try to load and instancte the class
try {
        // get from file - saves lots of Assemblies
        // (note, for other loading use Assembly.Load(name))
	Assembly assembly = AssemblyUtility.Get(file);

	// get the type
	Type t = assembly.GetType(tname);

	// if the type is null - class not in assembly
	if (t == null) {
		// set error message
		err = "Cannot find class " + '\u0022' 
                  + a_name + '\u0022' + " in file " + '\u0022' + file + '\u0022';
	}
	else {
		// make sure we are derived from ServiceTool
		if (t.BaseType.FullName == "Library.ServiceTool") {
			// get the info fields...
			FieldInfo fi_version = t.GetField("VNum");
			// Only a direct subclass passes the base check, so these public fields inherited from
			// ServiceTool are found.
			FieldInfo fi_comment = t.GetField("Comment");
			FieldInfo fi_info    = t.GetField("Info");
	   
			// try to create an instance of the class
			try {
				// create a new instance
				object obj = Activator.CreateInstance(t);

				// get the values
				string version = (string)fi_version.GetValue(obj);
				string comment = (string)fi_comment.GetValue(obj);
				// The same Info packet is imported into res, not handed back, so callers never
				// hold the tool's own packet.
				Packet tinfo   = (Packet)  fi_info.GetValue(obj);

				// put them in the packet
				res["VNum"]    = version;
				res["Comment"] = comment;
				// Import happens after VNum and Comment, so a key of the same name in Info may
				// take their place.
				res.Import(tinfo);
			}
			catch (Exception ex) {
				err = "Cannot make class " + '\u0022' + 
				      a_name + '\u0022' + " {" + 
				      ex.GetBaseException().Message + "}";
			}
		}
		else {
			err = "Class " + '\u0022' + a_name + '\u0022' + 
                              " was not derived from Library.ServiceTool";
		}
	}
}
catch (Exception ex) {
	// cannot make the assembly from the file...
	err = "Cannot load file " + '\u0022' + file + '\u0022' + 
	      " {" + ex.GetBaseException().Message + "}";
}

// Remove the AssemblyResolve handler
AppDomain.CurrentDomain.AssemblyResolve -= new System.ResolveEventHandler(arhandler.EventHandler);

// if error - throw exception
if (err.Length != 0) {
	// Thrown only after the resolve handler is removed, so no handler outlives the call.
	throw new Exception("ServiceToolLoad.GetInfo - " + err);
}

return(res);
}
#endregion


#region Invoke

/**
* Invoke
*  makes a ServiceTool class of the specified name, and calls the DoTool
*  with the specified string.  
*
* parameters =
*  a_dir  = dir path for the class location
*  a_name = name and file name for the class
*  action = action string for the class
*  
* return =
*  none
*  
*/
public static void Invoke(string a_dir, string a_name, string action)
{
Packet nullbank;

// Gives the tool an empty packet so DoTool never gets a null data_bank.
nullbank = new Packet();

ServiceToolLoad.Invoke(a_dir,a_name,action,nullbank);
}
#endregion


#region Invoke

/**
* Invoke
*  makes a ServiceTool class of the specified name, and calls the DoTool
*  with the specified string.  
*
* parameters =
*  a_dir     = dir path for the class location
*  a_name    = name and file name for the class
*  action    = action string for the class
*  data_bank = packet of data to pass in and/or out
*  
*  
* return =
*  none
*  
*/
public static void Invoke(string a_dir, string a_name, string action, Packet data_bank)
{
string err = String.Empty;
string file;
string tname;
AssemblyResolve arhandler;

// derive the names
file = a_dir + a_name + ".DLL";
tname= a_name + "." + a_name;

// add Assembly Resolve Event
arhandler = new AssemblyResolve(a_dir);
// Must stay paired with the removal below; every error is held in err until after that removal.
AppDomain.CurrentDomain.AssemblyResolve += new System.ResolveEventHandler(arhandler.EventHandler);

// try to load and instancte the class
try {
        // get from file - saves lots of Assemblies
        // (note, for other loading use Assembly.Load(name))
	Assembly assembly = AssemblyUtility.Get(file);

	// get the type
	Type t = assembly.GetType(tname);

	// if the type is null - class not in assembly
	if (t == null) {
		// set error message
		err = "Cannot find class " + '\u0022' 
                  + a_name + '\u0022' + " in file " + '\u0022' + file + '\u0022';
	}
	else {
		// make sure we are derived from ServiceTool
		if (t.BaseType.FullName == "Library.ServiceTool") {

			// get the info fields...
			FieldInfo fi_version = t.GetField("VNum");
			FieldInfo fi_comment = t.GetField("Comment");
			// RPath is set before DoTool so the tool can find files next to its DLL.
			FieldInfo fi_rpath =   t.GetField("RPath");
			// get the method
			MethodInfo mi_dotool = t.GetMethod("DoTool");

			// try to create an instance of the class
			try {
				// create a new instance
				object obj = Activator.CreateInstance(t);

				// set the RPath
				fi_rpath.SetValue(obj,a_dir);

				// call the method of the class - trap exceptions
				try {
					// make the parameters for the method...
					object[] args = new object[2];
					args[0] = action;
					// Argument order must match DoTool(string action, Packet data_bank); data_bank
					// is passed by reference, so the tool may write results back into it.
					args[1] = data_bank;

					// call the method
					mi_dotool.Invoke(obj, args);
				}
				catch (Exception ex) {
					// Invoke wraps the tool's exception, so GetBaseException gives the message
					// raised inside DoTool.
					err = "Error in class " + '\u0022' + 
				              a_name                + '\u0022' + 
					      " (" +
					( fi_comment.GetValue(obj).ToString() ) + " Version " +
					( fi_version.GetValue(obj).ToString() ) + ")" +
				      	" {" + 
				      	ex.GetBaseException().Message + "}";
				}
			}
			catch (Exception ex) {
				err = "Cannot make class " + '\u0022' + 
				      a_name + '\u0022' + " {" + 
				      ex.GetBaseException().Message + "}";
			}
		}
		else {
			// do not support this class
			err = "Class " + '\u0022' + a_name + '\u0022' + 
                              " was not derived from Library.ServiceTool";
		}
	}
}
catch (Exception ex) {
	// cannot make the assembly from the file...
	err = "Cannot load file " + '\u0022' + file + '\u0022' + 
	      " {" + ex.GetBaseException().Message + "}";
}

// Remove the AssemblyResolve handler
AppDomain.CurrentDomain.AssemblyResolve -= new System.ResolveEventHandler(arhandler.EventHandler);

// if error - throw exception
if (err.Length != 0) {
	// The prefix tells Invoke failures apart from GetInfo failures in the same text format.
	throw new Exception("ServiceToolLoad.Invoke - " + err);
}
}

#endregion

}

}
