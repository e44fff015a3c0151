#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

#endregion

namespace Library
{
/// <summary>
/// The data bank a caller and a tool share: string values by string key, in the order first set.
/// </summary>
public class Packet
{
private OrderedDictionary<string, string> items = new OrderedDictionary<string, string>();

/// <summary>
/// Sets (adds or replaces) or reads the value of a key.
/// </summary>
public string this[string a_key]
{
get { return(items[a_key]); }
set { items[a_key] = value; }
}


#region Import

/**
* Import
*  copy every key and value of another packet into this one
*
* parameters =
*  a_packet = packet to copy from, left as it was
*
* return =
*  none
*
*/
public void Import(Packet a_packet)
{
foreach (KeyValuePair<string, string> item in a_packet.items) {
	items[item.Key] = item.Value;
}
}
#endregion


#region MarkupOut

/**
* MarkupOut
*  make XML of the packet, one element a key
*
* parameters =
*  a_declaration = true to put the XML declaration first
*
* return =
*  XML of the packet
*
*/
public string MarkupOut(bool a_declaration)
{
XElement root = new XElement("Packet", items.Select(item =>
	new XElement(XmlConvert.EncodeLocalName(item.Key), item.Value)));

return((a_declaration ? new XDeclaration("1.0", null, null).ToString() : String.Empty)
	+ root.ToString(SaveOptions.DisableFormatting));
}
#endregion

}

}
