/*
 * Catalogue record of a memory module. Its size and speed (columns Size GB and Speed MHz) go into
 * its name and its spec sheet.
 */
using I2.Loc;
using System.Collections.Generic;

public class PartDescRAM : PartDesc
{
	public int m_sizeGb;

	public int m_speedMhz;

	public override bool ImportProp(string name, string value, GetString errorStack)
	{
		switch (name)
		{
		case "Size GB":
			m_sizeGb = HTMLTableReader.GetIntFromString(errorStack, value);
			return true;
		case "Speed MHz":
			m_speedMhz = HTMLTableReader.GetIntFromString(errorStack, value);
			return true;
		}
		return base.ImportProp(name, value, errorStack);
	}

	public override void GetShopProps(List<string> props, ShopPropsPurpose purpose)
	{
		// The filters list the size already.
		if (purpose == ShopPropsPurpose.PartSpecs)
		{
			props.Add(ScriptLocalization.ShopProp.RAM_Size);
			props.Add(StringExt.ToGB(m_sizeGb));
		}
		props.Add("ShopProp/RAM_Speed".Localized(true));
		props.Add(StringExt.ToHZ(m_speedMhz));
		base.GetShopProps(props, purpose);
	}
}
