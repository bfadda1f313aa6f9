/*
 * What a list of shop properties is built for: the part's spec sheet or the shop's filters.
 */
public enum ShopPropsPurpose
{
	PartSpecs,
	Filters
}
