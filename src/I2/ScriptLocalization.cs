/*
 * The game's generated accessor for its localization terms: one static class a category, one
 * property a term, each the translation of "Category/TERM" (null when the term is missing).
 */
namespace I2.Loc
{
    /// <summary>
    /// Each property is expression-bodied, so every read calls LocalizationManager.GetTranslation
    /// again instead of keeping an earlier answer; callers that store the string keep whatever text
    /// that one call returned.
    /// </summary>
    public static class ScriptLocalization
    {
        /// <summary>
        /// Each category class holds only the terms it lists. A term missing here can still be
        /// fetched by passing its full key to LocalizationManager.GetTranslation directly.
        /// </summary>
        public static class Calendar
        {
            public static string LOCALE => LocalizationManager.GetTranslation("Calendar/LOCALE");
        }

        public static class InWorldActions
        {
            /// <summary>
            /// The key string is the only link to the term: it must be the category, a slash and
            /// the term name spelled exactly as the property. For example,
            /// "InWorldActions/CANT_RENAME_COMPANY" here. A mistyped key still compiles and only
            /// fails when the property is read.
            /// </summary>
            public static string CANT_RENAME_COMPANY => LocalizationManager.GetTranslation("InWorldActions/CANT_RENAME_COMPANY");
            public static string CHANGE_DECORATION_CHRISTMAS => LocalizationManager.GetTranslation("InWorldActions/CHANGE_DECORATION_CHRISTMAS");
            public static string CHANGE_DECORATION_DEFAULT => LocalizationManager.GetTranslation("InWorldActions/CHANGE_DECORATION_DEFAULT");
            public static string CHANGE_DECORATION_HALLOWEEN => LocalizationManager.GetTranslation("InWorldActions/CHANGE_DECORATION_HALLOWEEN");
            public static string COLLECT_DELIVERY => LocalizationManager.GetTranslation("InWorldActions/COLLECT_DELIVERY");
            public static string CUPBOARD => LocalizationManager.GetTranslation("InWorldActions/CUPBOARD");
            public static string DROP_TO_INTERACT => LocalizationManager.GetTranslation("InWorldActions/DROP_TO_INTERACT");
            public static string JALNOVEX_GPU => LocalizationManager.GetTranslation("InWorldActions/JALNOVEX_GPU");
            public static string JALNOVEX_VIDEO_WALL => LocalizationManager.GetTranslation("InWorldActions/JALNOVEX_VIDEO_WALL");
            public static string PAN_CAMERA => LocalizationManager.GetTranslation("InWorldActions/PAN_CAMERA");
            public static string RENAME_COMPANY => LocalizationManager.GetTranslation("InWorldActions/RENAME_COMPANY");
            public static string ROTATE_CAMERA => LocalizationManager.GetTranslation("InWorldActions/ROTATE_CAMERA");
            public static string SCREW => LocalizationManager.GetTranslation("InWorldActions/SCREW");
            public static string SCREW_STANDOFFS => LocalizationManager.GetTranslation("InWorldActions/SCREW_STANDOFFS");
            public static string STORE_PC => LocalizationManager.GetTranslation("InWorldActions/STORE_PC");
            public static string UNSCREW => LocalizationManager.GetTranslation("InWorldActions/UNSCREW");
            public static string UNSCREW_STANDOFFS => LocalizationManager.GetTranslation("InWorldActions/UNSCREW_STANDOFFS");
        }

        public static class Inventory
        {
            /// <summary>
            /// Terms keep their stored case, so this key is "Inventory/WrongCase" in mixed case,
            /// while the other categories' terms are upper case.
            /// </summary>
            public static string WrongCase => LocalizationManager.GetTranslation("Inventory/WrongCase");
        }

        public static class Lighting
        {
            public static string COLOUR => LocalizationManager.GetTranslation("Lighting/COLOUR");
        }

        public static class Menu
        {
            public static string FreeBuild => LocalizationManager.GetTranslation("Menu/FreeBuild");
        }

        public static class ShopProp
        {
            public static string ChipsetBrand => LocalizationManager.GetTranslation("ShopProp/ChipsetBrand");
            public static string ChipsetSeries => LocalizationManager.GetTranslation("ShopProp/ChipsetSeries");
            /// <summary>
            /// Inside ShopProp the simple name Lighting means this property, which reads
            /// "ShopProp/Lighting". Code here that wants the Lighting category class must write
            /// ScriptLocalization.Lighting.
            /// </summary>
            public static string Lighting => LocalizationManager.GetTranslation("ShopProp/Lighting");
            public static string Manufacturer => LocalizationManager.GetTranslation("ShopProp/Manufacturer");
            public static string Price => LocalizationManager.GetTranslation("ShopProp/Price");
            public static string RAM_Size => LocalizationManager.GetTranslation("ShopProp/RAM_Size");
            /// <summary>
            /// Inside ShopProp the simple name Type means this string property, not System.Type.
            /// </summary>
            public static string Type => LocalizationManager.GetTranslation("ShopProp/Type");
        }
    }
}
