/*
 * Catalogue record of coolant: named by its colour (Colour column) and the part type.
 */
public class PartDescCoolant : PartDesc
{
	public string m_colour;

	public override bool ImportProp(string name, string value, GetString errorStack)
	{
		if (name == "Colour")
		{
			m_colour = value;
			return true;
		}
		return base.ImportProp(name, value, errorStack);
	}

	public string GetUIName()
	{
		return PartDescCable.GetColourNames(m_colour) + " " + m_uiTypeName;
	}
}
