/*
 * Catalogue record of water-cooling pipe: its colours and pipe type, from the Colour and Pipe Type
 * columns, each named by a "Cables/" term.
 */
public class PartDescPipe : PartDesc
{
	public string m_colour;

	public string m_pipeType;

	public override bool ImportProp(string name, string value, GetString errorStack)
	{
		switch (name)
		{
		case "Colour":
			m_colour = value;
			return true;
		case "Pipe Type":
			m_pipeType = value;
			return true;
		}
		return base.ImportProp(name, value, errorStack);
	}

	public string GetUIName()
	{
		return ("Cables/" + m_pipeType).Localized(true) + " (" + PartDescCable.GetColourNames(m_colour) + ")";
	}
}
