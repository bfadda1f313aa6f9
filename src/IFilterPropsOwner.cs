/*
 * Something the shop's filters can sort by: it lists its filter properties as alternating label
 * and value entries.
 */
using System.Collections.Generic;

public interface IFilterPropsOwner
{
	List<string> GetFilterProps();
}
