/*
 * Catalogue record of a power supply. Its Orientation column says how the player may turn it
 * while installing it.
 */
using System;

public class PartDescPSU : PartDesc
{
	public OrientationOption m_orientation;

	public override bool ImportProp(string name, string value, GetString errorStack)
	{
		if (name == "Orientation")
		{
			m_orientation = (OrientationOption)HTMLTableReader.GetEnumFromString(errorStack, Enum.GetNames(typeof(OrientationOption)), value);
			return true;
		}
		return base.ImportProp(name, value, errorStack);
	}

	public override OrientationOption GetOrientable()
	{
		return m_orientation;
	}
}
