/*
 * Holds the catalogue record for one computer part and derives its display names, icon paths, shop
 * category, filter properties and fit checks from it. Create builds a record by picking the
 * concrete subclass that matches the type name, and ImportProp then fills it one table column at a
 * time. Several columns read fields that earlier columns set, so the column order matters. The
 * static tables are indexed by the Type value, so their order must follow the enum. The display
 * name and filter properties are built on first use and cached on the instance, and
 * CreateSubPartDesc clones a record into a case-part variant that starts with an empty name cache.
 */
using I2.Loc;
using PCBS;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PartDesc : IFilterPropsOwner
{
	/// <summary>
	/// Parsed through s_classNames, which lists the display strings in the same order as these
	/// values, so the two must stay aligned.
	/// </summary>
	public enum Class
	{
		NORMAL,
		GOOD,
		ULTRA,
		TIC,
		DUMMY
	}

	public enum OrientationOption
	{
		FIXED,
		Z_180,
		Y_180,
		SLOT_SPECIFIC_Z_180,
		SLOT_SPECIFIC_Y_180
	}

	public enum ShopCategory
	{
		Case,
		PSU,
		Cooling,
		Motherboard,
		Misc,
		GPU,
		Storage,
		Memory,
		CPU,
		CaseParts,
		Cables,
		CaseCooling,
		Radiators,
		Reservoir,
		CPUBlock,
		WaterCooledGPU,
		Pipes,
		PipeConnectors,
		Coolant,
		Monitors,
		Keyboards,
		Mice,
		MousePads,
		Headsets,
		Microphones,
		All,
		None
	}

	public enum ShopID
	{
		None,
		PartsShop,
		WaterShop,
		PeripheralShop
	}

	/// <summary>
	/// The values index s_typeNames, s_shopCategory and s_partConcreteTypes, which have 35 entries
	/// each (CASE through LIQUID_GPU). COUNT and None fall past the end of those tables.
	/// </summary>
	[Serializable]
	public enum Type
	{
		CASE,
		PSU,
		AIR_COOLER,
		MOTHERBOARD,
		LIQUID_COOLER,
		LIGHTING,
		GPU,
		HDD,
		RAM,
		CPU,
		CASE_FAN,
		SSD,
		DVDROM,
		USB_DRIVE,
		TOOL,
		CASE_PART,
		TOOL_UPGRADE,
		PROGRAM,
		CABLE,
		DECORATION,
		M2,
		RADIATOR,
		RESERVOIR,
		CPU_BLOCK,
		WATER_COOLED_GPU,
		PIPES,
		PIPE_CONNECTORS,
		PIPE_COOLANT,
		Monitors,
		Keyboards,
		Mice,
		MousePads,
		Headsets,
		Microphones,
		LIQUID_GPU,
		COUNT,
		None
	}

	public const string ThermalPaste = "ThermalPaste";

	public const string Vacuum = "Vacuum";

	public const string AutoBuild = "AutoBuild";

	public const string ScrewUpgrade = "ScrewUpgrade";

	public const string InstallSpeedUpgrade = "InstallSpeedUpgrade";

	public const string AutoStandOffs = "AutoStandOffs";

	public const string AutoConnect = "AutoConnect";

	public const string InternalAutoConnect = "InternalAutoConnect";

	public const string QuickCable = "QuickCable";

	public const string DirtyCoolant = "WC_COOLANT_DIRTY";

	public const string Bongle = "BONGLE";

	public const string PCBay = "PCBAY";

	public const string Market = "MARKET";

	public const string DefaultPipeDesc = "WC_PIPE_FLEXIBLE_CLEAR";

	public const string DefaultCoolantDesc = "WC_COOLANT";

	public const string DefaultPipeConnectorDesc = "EKWB_WC_CONNECTOR_1";

	public const string AIOPipeDesc = "AIO_PIPE";

	public const string AIOPipeConnectorDesc = "AIO_CONNECTOR";

	public const string AddPrograms = "ADDPROGRAM";

	public const string GPUTuner = "GPUTUNER";

	public const string PartsShop = "PARTSSHOP";

	public const string WaterShop = "WATERSHOP";

	public const string PeripheralShop = "PERIPHERALSHOP";

	public const string EsportsSponge = "EsportsSponge";

	public PartDesc.Type m_type;

	public string m_id;

	public PartDesc.Class m_class;

	public string m_manufacturer;

	public string m_partName;

	/// <summary>
	/// Non-null only on clones made by CreateSubPartDesc. It switches m_uiName to the case-part
	/// name and makes GetCompatiblity require the matching case.
	/// </summary>
	public string m_subPart;

	public string m_nextPartIdInCombo;

	public bool m_isInAssetBundle;

	private string _assetPath;

	/// <summary>
	/// Filled on the first read of m_uiName. An empty or null value means it has not been built
	/// yet.
	/// </summary>
	private string m_uiNameCached;

	public bool m_isPlatformLocked;

	public bool m_excludeFromRandomJobs;

	public bool m_isDLCInstalled;

	public bool m_isDLC;

	public string m_DLCPath;

	public string m_DLCAssetName;

	public bool m_isScaleV2;

	public bool m_inShop;

	public bool m_inFreebuildInventory;

	public bool m_inCareerInventory;

	public bool m_useForWCJobs;

	public int m_price;

	public int m_sellPrice;

	public int m_levelUnlock;

	public int m_kudosUnlock;

	public string m_productPage;

	public string m_headline;

	public string m_variantOf;

	public List<PartDesc> m_variants;

	private string _levelUpName;

	public string m_componentLighting;

	/// <summary>
	/// Built once by GetFilterProps. Later field changes on this instance do not rebuild it.
	/// </summary>
	private List<string> m_cachedFilterProps;

	public string m_SLIModel = string.Empty;

	/// <summary>
	/// Starts true. The Part Type column resets it to the opposite of IsOneTimePurchase, and a
	/// later Can Sell column overwrites it.
	/// </summary>
	public bool m_canSell = true;

	public string m_iconPath = string.Empty;

	/// <summary>
	/// Cleared only when the DLC2 Random Jobs column reads "Exclude".
	/// </summary>
	private bool m_dlc2IncludeInRandomPCGeneration = true;

	/// <summary>
	/// Maps column names to case numbers in ImportProp. It is created on the first ImportProp call
	/// and shared by all instances.
	/// </summary>
	private static Dictionary<string, int> s_importPropIndices;

	/// <summary>
	/// Indexed by ShopID, so entry 0 (None) is the empty string.
	/// </summary>
	public static string[] s_shopIDStrings = InitShopIDStrings();

	/// <summary>
	/// Display names for each Type in enum order. Create and ImportProp use them to parse type
	/// names, and the UI properties use them to build localization keys.
	/// </summary>
	public static string[] s_typeNames = new string[35]
	{
		"Case",
		"PSU",
		"Air Cooler",
		"Motherboard",
		"Liquid Cooler",
		"Lighting",
		"GPU",
		"HDD",
		"RAM",
		"CPU",
		"Case Fan",
		"SSD",
		"DVDROM",
		"USB Drive",
		"Tool",
		"Case Part",
		"Tool Upgrade",
		"Program",
		"Cable",
		"Decoration",
		"M2",
		"Radiator",
		"Reservoir",
		"CPUBlock",
		"WaterCooledGPU",
		"Pipes",
		"PipeConnectors",
		"Coolant",
		"Monitor",
		"Keyboard",
		"Mouse",
		"Mousepad",
		"Headset",
		"Microphone",
		"Liquid GPU"
	};

	private static string[] s_classNames = new string[5] { "Normal", "Good", "Ultra", "TIC", "Dummy" };

	/// <summary>
	/// Shop tab for each Type in enum order. For example, AIR_COOLER and LIQUID_COOLER both map to
	/// Cooling, and DECORATION maps to All.
	/// </summary>
	private static ShopCategory[] s_shopCategory = new ShopCategory[35]
	{
		ShopCategory.Case,
		ShopCategory.PSU,
		ShopCategory.Cooling,
		ShopCategory.Motherboard,
		ShopCategory.Cooling,
		ShopCategory.Misc,
		ShopCategory.GPU,
		ShopCategory.Storage,
		ShopCategory.Memory,
		ShopCategory.CPU,
		ShopCategory.CaseCooling,
		ShopCategory.Storage,
		ShopCategory.Storage,
		ShopCategory.Misc,
		ShopCategory.Misc,
		ShopCategory.CaseParts,
		ShopCategory.Misc,
		ShopCategory.Misc,
		ShopCategory.Cables,
		ShopCategory.All,
		ShopCategory.Storage,
		ShopCategory.Radiators,
		ShopCategory.Reservoir,
		ShopCategory.CPUBlock,
		ShopCategory.WaterCooledGPU,
		ShopCategory.Pipes,
		ShopCategory.PipeConnectors,
		ShopCategory.Coolant,
		ShopCategory.Monitors,
		ShopCategory.Keyboards,
		ShopCategory.Mice,
		ShopCategory.MousePads,
		ShopCategory.Headsets,
		ShopCategory.Microphones,
		ShopCategory.GPU
	};

	/// <summary>
	/// The class that Create instantiates for each Type in enum order, e.g. "Air Cooler" is index
	/// 2, which gives PartDescCooler.
	/// </summary>
	private static System.Type[] s_partConcreteTypes = new System.Type[35]
	{
		typeof(PartDescCase),
		typeof(PartDescPSU),
		typeof(PartDescCooler),
		typeof(PartDescMotherboard),
		typeof(PartDescCooler),
		typeof(PartDesc),
		typeof(PartDescGPU),
		typeof(PartDescStorage),
		typeof(PartDescRAM),
		typeof(PartDescCPU),
		typeof(PartDescCooler),
		typeof(PartDescStorage),
		typeof(PartDescStorage),
		typeof(PartDescTool),
		typeof(PartDescTool),
		typeof(PartDesc),
		typeof(PartDescTool),
		typeof(PartDescTool),
		typeof(PartDescCable),
		typeof(PartDescDecoration),
		typeof(PartDescStorage),
		typeof(PartDescCooler),
		typeof(PartDescReservoir),
		typeof(PartDescCPUBlock),
		typeof(PartDescGPU),
		typeof(PartDescPipe),
		typeof(PartDesc),
		typeof(PartDescCoolant),
		typeof(PartDescMonitorPerif),
		typeof(PartDescKeyboardPerif),
		typeof(PartDescMousePerif),
		typeof(PartDescMousePadPerif),
		typeof(PartDescHeadsetPerif),
		typeof(PartDescMicrophonePerif),
		typeof(PartDescGPU)
	};

	public static Type[] s_abstractTypes = new Type[5]
	{
		Type.TOOL,
		Type.CASE_PART,
		Type.TOOL_UPGRADE,
		Type.PROGRAM,
		Type.CABLE
	};

	public static Type[] s_waterCoolingTypes = new Type[4]
	{
		Type.CPU_BLOCK,
		Type.RESERVOIR,
		Type.RADIATOR,
		Type.WATER_COOLED_GPU
	};

	public static ShopCategory[] s_abstractCategories = new ShopCategory[7]
	{
		ShopCategory.Misc,
		ShopCategory.Cables,
		ShopCategory.Coolant,
		ShopCategory.CaseParts,
		ShopCategory.Pipes,
		ShopCategory.PipeConnectors,
		ShopCategory.Microphones
	};

	public static Type[] s_storageTypes = new Type[3]
	{
		Type.HDD,
		Type.SSD,
		Type.M2
	};

	public static Type[] s_peripheralTypes = new Type[5]
	{
		Type.Monitors,
		Type.Keyboards,
		Type.Mice,
		Type.MousePads,
		Type.Headsets
	};

	public string m_assetPath
	{
		get
		{
			// When no asset path column was imported, the database supplies a generic prefab for
			// the part's type.
			return (!string.IsNullOrEmpty(_assetPath)) ? _assetPath : PartsDatabase.GetGenericPrefab(m_type);
		}
	}

	/// <summary>
	/// Uses the localized "LevelUpName/" key when a level-up name was imported, and otherwise falls
	/// back to the display name.
	/// </summary>
	public string m_levelUpName => (!string.IsNullOrEmpty(_levelUpName)) ? ("LevelUpName/" + _levelUpName).Localized(true) : m_uiName;

	public bool IncludeInDLC2RandomPCGeneration => m_dlc2IncludeInRandomPCGeneration;

	/// <summary>
	/// A decoration takes the shop tab of the type it decorates (m_forType), not the All entry that
	/// its own type maps to.
	/// </summary>
	public ShopCategory m_shopCategory => (m_type == Type.DECORATION) ? s_shopCategory[(int)(this as PartDescDecoration).m_forType] : s_shopCategory[(int)m_type];

	public string m_uiTypeName => string.Format("{0}{1}", "PartTypes/", s_typeNames[(int)m_type]).Localized(true);

	public string m_uiTypeFunction => string.Format("{0}{1} Function", "PartTypes/", s_typeNames[(int)m_type]).Localized(true);

	public string m_uiName
	{
		get
		{
			// Precedence: sub-part name, program key, cable/pipe/coolant subclass names, a
			// localized "PartName/<id>" key, then manufacturer plus part name. RAM also appends
			// its size and speed.
			if (string.IsNullOrEmpty(m_uiNameCached))
			{
				if (m_subPart != null)
				{
					m_uiNameCached = GetSubPartName();
				}
				else if (m_type == Type.PROGRAM)
				{
					m_uiNameCached = string.Format("{0}{1}", "OSProgramName/", m_id).Localized(true);
				}
				else if (m_type == Type.CABLE)
				{
					m_uiNameCached = (this as PartDescCable).GetUIName();
				}
				else if (m_type == Type.PIPES)
				{
					m_uiNameCached = (this as PartDescPipe).GetUIName();
				}
				else if (m_type == Type.PIPE_COOLANT)
				{
					m_uiNameCached = (this as PartDescCoolant).GetUIName();
				}
				else if (!string.IsNullOrEmpty(string.Format("{0}{1}", "PartName/", m_id).Localized(false)))
				{
					m_uiNameCached = string.Format("{0}{1}", "PartName/", m_id).Localized(false);
				}
				else if (m_type != Type.RAM)
				{
					m_uiNameCached = m_manufacturer + " " + m_partName;
				}
				else
				{
					PartDescRAM partDescRAM = this as PartDescRAM;
					// For example, a RAM part gets its manufacturer, its part name, then its size
					// and speed formatted by StringExt.
					m_uiNameCached = m_manufacturer + " " + m_partName + " " + StringExt.ToGB(partDescRAM.m_sizeGb) + " " + StringExt.ToHZ(partDescRAM.m_speedMhz);
				}
			}
			return m_uiNameCached;
		}
	}

	public string m_uiShopName => m_uiName;

	public string m_uiLongSpec
	{
		get
		{
			// GetShopProps returns a flat list of alternating label and value entries.
			List<string> list = new List<string>();
			GetShopProps(list, ShopPropsPurpose.PartSpecs);
			// A single entry is returned as it is, with no bullet.
			if (list.Count == 1)
			{
				return list[0];
			}
			string text = string.Empty;
			// Each pair becomes a bullet line, e.g. ["Lighting","RGB"] gives "• Lighting: RGB\n".
			// The loop reads i+1, so it expects an even count.
			for (int i = 0; i < list.Count; i += 2)
			{
				text += "• ";
				text += list[i] + ": " + list[i + 1] + "\n";
			}
			return text;
		}
	}

	private static string[] InitShopIDStrings()
	{
		// The array is sized from the enum and indexed by ShopID value.
		string[] shopIDStrings = new string[Enum.GetValues(typeof(ShopID)).Length];
		shopIDStrings[0] = string.Empty;
		shopIDStrings[1] = PartsShop;
		shopIDStrings[2] = WaterShop;
		shopIDStrings[3] = PeripheralShop;
		return shopIDStrings;
	}

	public static PartDesc Create(string strType, GetString errorStack)
	{
		// Turns the type name into its enum index, then builds an empty instance of the mapped
		// class through its parameterless constructor.
		int typeIndex = HTMLTableReader.GetEnumFromString(errorStack, s_typeNames, strType);
		return (PartDesc)Activator.CreateInstance(s_partConcreteTypes[typeIndex]);
	}

	public static ShopCategory GetShopCategory(Type type)
	{
		int index = (int)type;
		ShopCategory result = ShopCategory.None;
		// Values past the table, such as COUNT or None, yield ShopCategory.None instead of
		// throwing.
		if (index < s_shopCategory.Length)
		{
			result = s_shopCategory[index];
		}
		return result;
	}

	public string GenerateIconPath()
	{
		// Coolant and pipes use "ComponentIcons/<kind>/<id>". Every other type swaps the
		// "Prefabs/" segment of m_assetPath, e.g. "Prefabs/GPU/X" gives "ComponentIcons/GPU/X".
		return (m_type != Type.PIPE_COOLANT) ? ((m_type != Type.PIPES) ? m_assetPath.Replace("Prefabs/", "ComponentIcons/") : ("ComponentIcons/Pipes/" + m_id)) : ("ComponentIcons/Coolant/" + m_id);
	}

	public string GenerateIconRawPath()
	{
		// Adds the project folder that matches the asset-bundle flag, plus the ".png" extension.
		return (!m_isInAssetBundle) ? ("Assets/Resources/" + GenerateIconPath() + ".png") : ("Assets/ResourcesInAssetBundles/" + GenerateIconPath() + ".png");
	}

	public bool IsOneTimePurchase()
	{
		// ImportProp uses this to default m_canSell to false for these types when the Part Type
		// column is read.
		switch (m_type)
		{
		case Type.PIPES:
		case Type.PIPE_CONNECTORS:
		case Type.PIPE_COOLANT:
		case Type.Monitors:
		case Type.Keyboards:
		case Type.Mice:
		case Type.MousePads:
		case Type.Headsets:
		case Type.USB_DRIVE:
		case Type.TOOL_UPGRADE:
		case Type.PROGRAM:
		case Type.CABLE:
			return true;
		default:
			return false;
		}
	}

	public bool IsVisibleInShopBeforeUnlock()
	{
		return m_type == Type.PROGRAM || m_type == Type.TOOL_UPGRADE || m_type == Type.USB_DRIVE;
	}

	public bool ImmediateDelivery()
	{
		switch (m_type)
		{
		case Type.Monitors:
		case Type.Keyboards:
		case Type.Mice:
		case Type.MousePads:
		case Type.Headsets:
		case Type.TOOL_UPGRADE:
		case Type.PROGRAM:
			return true;
		default:
			return false;
		}
	}

	public bool CanBeBroken()
	{
		switch (m_type)
		{
		case Type.PSU:
		case Type.AIR_COOLER:
		case Type.MOTHERBOARD:
		case Type.LIQUID_COOLER:
		case Type.GPU:
		case Type.HDD:
		case Type.RAM:
		case Type.CPU:
		case Type.CASE_FAN:
		case Type.SSD:
		case Type.M2:
		case Type.RADIATOR:
		case Type.RESERVOIR:
		case Type.CPU_BLOCK:
		case Type.WATER_COOLED_GPU:
			return true;
		default:
			return false;
		}
	}

	public static bool ReducedHeightInInventory(ShopCategory cat)
	{
		switch (cat)
		{
		case ShopCategory.Pipes:
		case ShopCategory.Cables:
		case ShopCategory.PipeConnectors:
			return true;
		default:
			// Together with the cases above, returns true for Pipes, Cables, PipeConnectors and
			// Coolant.
			return cat == ShopCategory.Coolant;
		}
	}

	public bool MatchForUpgrade(Type rhsType)
	{
		// Air- and water-cooled GPUs can replace each other. Every other type must match exactly.
		if (m_type == Type.GPU || m_type == Type.WATER_COOLED_GPU)
		{
			return rhsType == Type.GPU || rhsType == Type.WATER_COOLED_GPU;
		}
		return m_type == rhsType;
	}

	/// <summary>
	/// Besides the GPU pair, CPU blocks can share a slot with air coolers, and liquid coolers with
	/// radiators. Each pairing holds in both directions.
	/// </summary>
	public static bool MatchForSlot(Type lhsType, Type rhsType)
	{
		if (lhsType == Type.GPU || lhsType == Type.WATER_COOLED_GPU)
		{
			return rhsType == Type.GPU || rhsType == Type.WATER_COOLED_GPU;
		}
		if (lhsType == Type.CPU_BLOCK || lhsType == Type.AIR_COOLER)
		{
			return rhsType == Type.CPU_BLOCK || rhsType == Type.AIR_COOLER;
		}
		if (lhsType == Type.LIQUID_COOLER || lhsType == Type.RADIATOR)
		{
			return rhsType == Type.LIQUID_COOLER || rhsType == Type.RADIATOR;
		}
		return lhsType == rhsType;
	}

	public bool IsOfficialManufacturer()
	{
		// False only for the three listed manufacturer names.
		return m_manufacturer != "DFL" && m_manufacturer != "Mortoni" && m_manufacturer != "Shean";
	}

	public virtual void GetHWInfoProps(List<string> props, ShopPropsPurpose purpose)
	{
		GetShopProps(props, purpose);
	}

	/// <summary>
	/// Subclasses add their own label and value pairs. The base class adds only a lighting pair,
	/// and only when the lighting type has a non-empty localized name.
	/// </summary>
	public virtual void GetShopProps(List<string> props, ShopPropsPurpose purpose)
	{
		string lighting = string.Format("{0}{1}", "LightingType/", m_componentLighting).Localized(false);
		if (lighting != string.Empty)
		{
			props.Add(ScriptLocalization.ShopProp.Lighting);
			props.Add(lighting);
		}
	}

	public List<string> GetFilterProps()
	{
		// Built on the first call. The same list instance is returned on every later call.
		if (m_cachedFilterProps == null)
		{
			m_cachedFilterProps = GenerateFilterProps();
		}
		return m_cachedFilterProps;
	}

	private List<string> GenerateFilterProps()
	{
		List<string> list = new List<string>();
		if (!string.IsNullOrEmpty(m_manufacturer))
		{
			list.Add(ScriptLocalization.ShopProp.Manufacturer);
			list.Add(m_manufacturer);
		}
		// Both GPU types are expected to be PartDescGPU instances so that the chipset fields
		// exist.
		if (m_type == Type.GPU || m_type == Type.WATER_COOLED_GPU)
		{
			PartDescGPU partDescGPU = this as PartDescGPU;
			list.Add(ScriptLocalization.ShopProp.ChipsetBrand);
			list.Add(partDescGPU.m_chipSetBrand);
			list.Add(ScriptLocalization.ShopProp.ChipsetSeries);
			list.Add(partDescGPU.m_chipSetSeries);
		}
		if (m_type == Type.CABLE || m_type == Type.PIPES)
		{
			string colours = (m_type == Type.CABLE) ? (this as PartDescCable).m_colour : (this as PartDescPipe).m_colour;
			// A multi-colour value such as "Red/Black" adds one colour pair per part, each
			// localized under "Cables/".
			foreach (string colour in colours.Split('/'))
			{
				list.Add(ScriptLocalization.Lighting.COLOUR);
				list.Add(string.Format("{0}{1}", "Cables/", colour).Localized(true));
			}
		}
		if (m_type == Type.CABLE)
		{
			list.Add(ScriptLocalization.ShopProp.Type);
			list.Add(string.Format("{0}{1}", "Cables/", (this as PartDescCable).m_style).Localized(true));
		}
		else if (m_type == Type.PIPES)
		{
			list.Add(ScriptLocalization.ShopProp.Type);
			list.Add(string.Format("{0}{1}", "Cables/", (this as PartDescPipe).m_pipeType).Localized(true));
		}
		if (m_type == Type.RAM)
		{
			PartDescRAM partDescRAM = this as PartDescRAM;
			list.Add(ScriptLocalization.ShopProp.RAM_Size);
			list.Add(StringExt.ToGB(partDescRAM.m_sizeGb));
		}
		// Price is always added, then the purpose-specific properties from GetShopProps follow it.
		list.Add(ScriptLocalization.ShopProp.Price);
		list.Add(StringExt.ToCash(m_price));
		GetShopProps(list, ShopPropsPurpose.Filters);
		return list;
	}

	public virtual Compatibility GetCompatiblity(ComputerSave computer, ref string reason)
	{
		// A sub-part keeps the id of the case it was cloned from, so it fits only when the saved
		// computer's case has that id. With no case saved, it passes.
		if (m_subPart != null && computer.caseID != null && m_id != computer.caseID.GetPartId())
		{
			// Callers can pass a null reason to skip building the message. A non-null reason is
			// overwritten only on failure.
			if (reason != null)
			{
				reason = string.Format(ScriptLocalization.Inventory.WrongCase, m_uiName, PartsDatabase.GetDesc(m_id, null).m_uiName);
			}
			return Compatibility.WONT_FIT;
		}
		return Compatibility.COMPATIBLE;
	}

	public PartDesc CreateSubPartDesc(string subPart)
	{
		// A shallow copy: reference fields such as m_variants and an already-cached filter list
		// stay shared with the source record.
		PartDesc partDesc = (PartDesc)MemberwiseClone();
		partDesc.m_subPart = subPart;
		partDesc.m_canSell = false;
		partDesc.m_sellPrice = 0;
		// Clearing the cache makes m_uiName rebuild through GetSubPartName, because m_subPart is
		// now set.
		partDesc.m_uiNameCached = null;
		partDesc.m_type = Type.CASE_PART;
		return partDesc;
	}

	private string GetSubPartName()
	{
		// Loads the prefab for this record and localizes its ComponentPC UI name under
		// "CasePartName/".
		GameObject prefab = PartsDatabase.GetPrefab(this);
		return string.Format("{0}{1}", "CasePartName/", prefab.GetComponent<ComponentPC>().UIName).Localized(true);
	}

	public virtual float GetQuality()
	{
		// The base quality is simply the price as a float.
		return m_price;
	}

	public virtual OrientationOption GetOrientable()
	{
		return OrientationOption.FIXED;
	}

	public virtual bool ImportProp(string name, string value, GetString errorStack)
	{
		// Returns true when the column name is known and handled here. It returns false for a null
		// or unknown name.
		if (name != null)
		{
			if (s_importPropIndices == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(33);
				dictionary.Add("Part Type", 0);
				dictionary.Add("ID", 1);
				dictionary.Add("Class", 2);
				dictionary.Add("Manufacturer", 3);
				dictionary.Add("Variant Of", 4);
				dictionary.Add("Part Name", 5);
				dictionary.Add("Rigid SLI Bridge Model", 6);
				dictionary.Add("Price", 7);
				dictionary.Add("SellPrice", 8);
				dictionary.Add("Level", 9);
				dictionary.Add("Percent Through", 10);
				dictionary.Add("Product Page", 11);
				dictionary.Add("Next Part ID In Combo", 12);
				dictionary.Add("Is In Asset Bundle", 13);
				dictionary.Add("Asset Path", 14);
				dictionary.Add("Icon Path", 15);
				dictionary.Add("In Shop", 16);
				dictionary.Add("Start In Freebuild Inventory", 17);
				dictionary.Add("Start In Career Inventory", 18);
				dictionary.Add("Can Sell", 19);
				dictionary.Add("Headline", 20);
				dictionary.Add("LevelUpName", 21);
				dictionary.Add("Component Lighting", 22);
				dictionary.Add("Use For WC Jobs", 23);
				dictionary.Add("Is Scale V2", 24);
				dictionary.Add("Platform Lock", 25);
				dictionary.Add("Release Version", 26);
				dictionary.Add("Exclude From Random Jobs", 27);
				dictionary.Add("Is DLC", 28);
				dictionary.Add("DLC Path", 29);
				dictionary.Add("DLC Asset Name", 30);
				dictionary.Add("DLC Steam AppId", 31);
				dictionary.Add("DLC2 Random Jobs", 32);
				s_importPropIndices = dictionary;
			}
			int propIndex;
			if (s_importPropIndices.TryGetValue(name, out propIndex))
			{
				switch (propIndex)
				{
				case 0:
					m_type = (Type)HTMLTableReader.GetEnumFromString(errorStack, s_typeNames, value);
					m_canSell = !IsOneTimePurchase();
					return true;
				case 1:
					m_id = value;
					return true;
				case 2:
					m_class = (Class)HTMLTableReader.GetEnumFromString(errorStack, s_classNames, value);
					return true;
				case 3:
					m_manufacturer = value;
					return true;
				case 4:
					m_variantOf = value;
					return true;
				case 5:
					m_partName = value;
					return true;
				case 6:
					m_SLIModel = value;
					return true;
				case 7:
					m_price = HTMLTableReader.GetIntFromString(errorStack, value);
					return true;
				case 8:
					m_sellPrice = HTMLTableReader.GetIntFromString(errorStack, value);
					return true;
				case 9:
					m_levelUnlock = HTMLTableReader.GetIntFromString(errorStack, value);
					return true;
				case 10:
					// Reads m_inShop and m_levelUnlock, so the In Shop and Level columns must
					// already be imported. A part that is not in the shop gets int.MaxValue.
					m_kudosUnlock = ((!m_inShop) ? int.MaxValue : LevelProgression.GetPercentThroughLevel(errorStack, m_id, m_levelUnlock, value));
					// In DLC2 part-kudos mode, a shop part needs no kudos.
					if (PartsDatabase.UseDLC2PartKudos() && m_inShop)
					{
						m_kudosUnlock = 0;
					}
					return true;
				case 11:
					m_productPage = value;
					return true;
				case 12:
					m_nextPartIdInCombo = value;
					return true;
				case 13:
					m_isInAssetBundle = HTMLTableReader.GetBoolFromString(errorStack, value);
					return true;
				case 14:
					// Backslashes become forward slashes so the path works with the "Prefabs/"
					// replacement and resource loading.
					_assetPath = value.Replace("\\", "/");
					return true;
				case 15:
					m_iconPath = value.Replace("\\", "/");
					return true;
				case 16:
					// In Shop also sets the freebuild flag. A Start In Freebuild Inventory column
					// read afterwards overrides it.
					m_inFreebuildInventory = (m_inShop = HTMLTableReader.GetBoolFromString(errorStack, value));
					return true;
				case 17:
					m_inFreebuildInventory = HTMLTableReader.GetBoolFromString(errorStack, value);
					return true;
				case 18:
					m_inCareerInventory = HTMLTableReader.GetBoolFromString(errorStack, value);
					return true;
				case 19:
					m_canSell = HTMLTableReader.GetBoolFromString(errorStack, value);
					return true;
				case 20:
					m_headline = value;
					return true;
				case 21:
					_levelUpName = value;
					return true;
				case 22:
					m_componentLighting = value;
					return true;
				case 23:
					m_useForWCJobs = HTMLTableReader.GetBoolFromString(errorStack, value);
					return true;
				case 24:
					m_isScaleV2 = HTMLTableReader.GetBoolFromString(errorStack, value);
					return true;
				case 25:
					if (value != null)
					{
						// Two values clear the lock and four set it. Any other value leaves the
						// flag unchanged.
						switch (value)
						{
						case "PC":
							m_isPlatformLocked = false;
							break;
						case "PC_STEAM":
							m_isPlatformLocked = false;
							break;
						case "PC_WEGAME":
							m_isPlatformLocked = true;
							break;
						case "PC_GOG":
							m_isPlatformLocked = true;
							break;
						case "PC_EPIC":
							m_isPlatformLocked = true;
							break;
						case "CONSOLE":
							m_isPlatformLocked = true;
							break;
						}
					}
					return true;
				case 26:
				{
					string[] versionParts = value.Split('.');
					int minorVersion;
					// Only a two-part value with a numeric second part of at least 12 excludes the
					// part. For example, "1.12" excludes it, while "1.4" or "1.12.1" leave it
					// unchanged.
					if (versionParts.Length == 2 && int.TryParse(versionParts[1], out minorVersion) && minorVersion >= 12)
					{
						m_excludeFromRandomJobs = true;
					}
					return true;
				}
				case 27:
					// The result is ORed so that an exclusion set by the Release Version column is
					// not cleared.
					m_excludeFromRandomJobs = (m_excludeFromRandomJobs || HTMLTableReader.GetBoolFromString(errorStack, value));
					return true;
				case 28:
					m_isDLC = HTMLTableReader.GetBoolFromString(errorStack, value);
					return true;
				case 29:
					m_DLCPath = value.Replace("\\", "/");
					// Depends on Is DLC being read first. It only logs the problem and still
					// stores the path.
					if (m_isDLC && string.IsNullOrEmpty(m_DLCPath))
					{
						Debug.LogError("Null DLC Path: " + m_partName);
					}
					return true;
				case 30:
					m_DLCAssetName = value;
					return true;
				case 31:
					if (m_isDLC)
					{
						if (!string.IsNullOrEmpty(value))
						{
							// Installed only when both the Steam check and the asset bundle
							// manager agree. The bundle check uses m_DLCPath, so the DLC Path
							// column must come first.
							m_isDLCInstalled = (SteamManager.IsDLCInstalled((uint)HTMLTableReader.GetIntFromString(errorStack, value)) && Singleton<AssetBundleManager>.Instance.IsDLCInstalled(m_DLCPath));
						}
						else
						{
							m_isDLCInstalled = false;
							Debug.LogError("Null DLC Steam Id: " + m_partName);
						}
					}
					return true;
				case 32:
					// The match ignores case. Any other value keeps the default of true.
					if (string.Equals(value, "Exclude", StringComparison.OrdinalIgnoreCase))
					{
						m_dlc2IncludeInRandomPCGeneration = false;
					}
					return true;
				}
			}
		}
		return false;
	}

	public bool MatchSearch(string search)
	{
		// An empty search matches every part.
		if (search == string.Empty)
		{
			return true;
		}
		// Every space-separated term must appear in one string, either the display name or a
		// single spec value. Consecutive spaces give empty terms, which IndexOf always finds.
		string[] terms = search.Split(' ');
		if (MatchSearchTerms(m_uiName, terms))
		{
			return true;
		}
		List<string> list = new List<string>();
		GetShopProps(list, ShopPropsPurpose.PartSpecs);
		// Starts at 1 and steps by 2 so that only values are searched, never labels.
		for (int i = 1; i < list.Count; i += 2)
		{
			if (MatchSearchTerms(list[i], terms))
			{
				return true;
			}
		}
		return false;
	}

	private bool MatchSearchTerms(string search, string[] terms)
	{
		foreach (string value in terms)
		{
			// Uses a current-culture, case-insensitive substring test. It returns false on the
			// first missing term.
			if (search.IndexOf(value, 0, StringComparison.CurrentCultureIgnoreCase) == -1)
			{
				return false;
			}
		}
		return true;
	}
}
