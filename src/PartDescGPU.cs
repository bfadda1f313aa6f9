/*
 * Catalogue record of a graphics card, air or water cooled. Its chipset brand and series (columns
 * Chipset Brand and Chipset Series) are shop filters and part of its spec sheet.
 */
using I2.Loc;
using System.Collections.Generic;

public class PartDescGPU : PartDesc
{
	public string m_chipSetBrand;

	public string m_chipSetSeries;

	public override bool ImportProp(string name, string value, GetString errorStack)
	{
		switch (name)
		{
		case "Chipset Brand":
			m_chipSetBrand = value;
			return true;
		case "Chipset Series":
			m_chipSetSeries = value;
			return true;
		}
		return base.ImportProp(name, value, errorStack);
	}

	public override void GetShopProps(List<string> props, ShopPropsPurpose purpose)
	{
		// The filters list the chipset already.
		if (purpose == ShopPropsPurpose.PartSpecs)
		{
			props.Add(ScriptLocalization.ShopProp.ChipsetBrand);
			props.Add(m_chipSetBrand);
			props.Add(ScriptLocalization.ShopProp.ChipsetSeries);
			props.Add(m_chipSetSeries);
		}
		base.GetShopProps(props, purpose);
	}
}
