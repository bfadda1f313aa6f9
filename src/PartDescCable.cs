/*
 * Catalogue record of a set of cables: their colours ("Red/Black" for several) and style, from
 * the Colour and Style columns, each named by a "Cables/" term.
 */
using System;

public class PartDescCable : PartDesc
{
	public string m_colour;

	public string m_style;

	public override bool ImportProp(string name, string value, GetString errorStack)
	{
		switch (name)
		{
		case "Colour":
			m_colour = value;
			return true;
		case "Style":
			m_style = value;
			return true;
		}
		return base.ImportProp(name, value, errorStack);
	}

	/// <summary>
	/// e.g. "Sleeved cables (Red/Black)".
	/// </summary>
	public string GetUIName()
	{
		return ("Cables/" + m_style).Localized(true) + " (" + GetColourNames(m_colour) + ")";
	}

	public static string GetColourNames(string colour)
	{
		return string.Join("/", Array.ConvertAll(colour.Split('/'), c => ("Cables/" + c).Localized(true)));
	}
}
