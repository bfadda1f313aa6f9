/*
 * Catalogue record of a decoration: the For Type column names the part type it decorates, whose
 * shop tab it is sold under.
 */
public class PartDescDecoration : PartDesc
{
	public Type m_forType;

	public override bool ImportProp(string name, string value, GetString errorStack)
	{
		if (name == "For Type")
		{
			m_forType = (Type)HTMLTableReader.GetEnumFromString(errorStack, s_typeNames, value);
			return true;
		}
		return base.ImportProp(name, value, errorStack);
	}
}
