/*
 * Tests the tool loader on fixture tools kept in one temporary directory, where the fixture
 * assembly sits under each tool's name beside Dep.DLL and an empty Ghost.DLL. The tests read tool
 * info, invoke actions with and without a bank, resolve a dependency from that directory and match
 * each failure's exact message.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using Library;
using Xunit;

public class LoaderTests
{
// One directory for the class: the fixture assembly under each tool's name, its dependency as Dep.DLL.
static readonly string Dir = MakeDir();

static string MakeDir()
{
	// The trailing slash lets paths be built as dir + name + ".DLL", the way AssemblyResolve
	// builds them.
	string dir = Directory.CreateTempSubdirectory().FullName + "/";
	foreach (string name in new[] { "Info", "Calc", "Uses", "Plain", "Grand", "Ctor", "Nope" }) {
		File.Copy(AppContext.BaseDirectory + "Tools.dll", dir + name + ".DLL");
	}
	File.Copy(AppContext.BaseDirectory + "Dep.DLL", dir + "Dep.DLL");
	// An empty file is not a valid assembly, so loading it through a leaked handler would not give
	// FileNotFoundException.
	File.WriteAllText(dir + "Ghost.DLL", String.Empty);
	return(dir);
}

[Fact]
public void GetInfoImportsInfoLast()
{
	Packet info = ServiceToolLoad.GetInfo(Dir, "Info");
	Assert.Equal("2", info["VNum"]);
	Assert.Equal("info", info["Comment"]);
}

[Fact]
public void GetInfoXMLReadsBack()
{
	XElement xml = XElement.Parse(ServiceToolLoad.GetInfoXML(Dir, "Info"));
	Assert.Equal("a <b> & \"c\"", xml.Element("Text").Value);
}

[Fact]
public void InvokeWritesBackIntoTheBank()
{
	Packet bank = new Packet();
	bank["A"] = "2";
	bank["B"] = "5";
	ServiceToolLoad.Invoke(Dir, "Calc", "add", bank);
	Assert.Equal("7", bank["Sum"]);
	Assert.Equal(Dir, bank["RPath"]);
}

[Fact]
public void InvokeWithNoBankPassesAnEmptyPacket()
{
	ServiceToolLoad.Invoke(Dir, "Calc", "mark");
	Assert.Equal("<Packet />", File.ReadAllText(Dir + "mark"));
}

[Fact]
public void ToolDependencyResolvesFromDir()
{
	Packet bank = new Packet();
	bank["In"] = "ab";
	ServiceToolLoad.Invoke(Dir, "Uses", "go", bank);
	Assert.Equal("abab", bank["Out"]);
}

[Fact]
public void FailuresComeBackAsOneException()
{
	void Fails(Action a_call, string a_message) { Assert.Equal(a_message, Assert.Throws<Exception>(a_call).Message); }

	// Only the prefix is matched, since the text in braces comes from the underlying load failure.
	Assert.StartsWith("ServiceToolLoad.GetInfo - Cannot load file \"" + Dir + "None.DLL\" {",
		Assert.Throws<Exception>(() => ServiceToolLoad.GetInfo(Dir, "None")).Message);
	Fails(() => ServiceToolLoad.Invoke(Dir, "Nope", "add"),
		"ServiceToolLoad.Invoke - Cannot find class \"Nope\" in file \"" + Dir + "Nope.DLL\"");
	Fails(() => ServiceToolLoad.GetInfo(Dir, "Plain"),
		"ServiceToolLoad.GetInfo - Class \"Plain\" was not derived from Library.ServiceTool");
	// Grand reaches ServiceTool only through Calc, yet the expected message says it is not derived
	// from it.
	Fails(() => ServiceToolLoad.Invoke(Dir, "Grand", "add"),
		"ServiceToolLoad.Invoke - Class \"Grand\" was not derived from Library.ServiceTool");
	Fails(() => ServiceToolLoad.Invoke(Dir, "Ctor", "add"), "ServiceToolLoad.Invoke - Cannot make class \"Ctor\" {no make}");
	Fails(() => ServiceToolLoad.Invoke(Dir, "Calc", "oops"),
		"ServiceToolLoad.Invoke - Error in class \"Calc\" (calc Version 3) {Unknown action oops}");
	// every handler was removed: a leaked one would load the bad Ghost.DLL
	Assert.Throws<FileNotFoundException>(() => Assembly.Load("Ghost"));
}

[Fact]
public void PacketImportAndMarkup()
{
	Packet a = new Packet(), b = new Packet();
	a["K"] = "1";
	a["L M"] = "x";
	b["K"] = "2";
	a.Import(b);
	// Importing b replaces K in place, keeping its first position, and the space in "L M" is
	// encoded as _x0020_.
	Assert.Equal("<Packet><K>2</K><L_x0020_M>x</L_x0020_M></Packet>", a.MarkupOut(false));
	Assert.Equal("<?xml version=\"1.0\"?><Packet><K>2</K></Packet>", b.MarkupOut(true));
}
}
