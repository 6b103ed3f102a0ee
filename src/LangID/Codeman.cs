namespace LangID
{
    internal static class Codeman
    {
        public static string ProductNumber = "0000";
        public static string ObjectName = "LangID2.Interop";
        public static string ModuleName = "LangID";
        public static string VersionShort = "1.0.0";
        /// <summary>
        /// The long form adds a fourth version component to the short form.
        /// </summary>
        public static string VersionLong = "1.0.0.0";
        public static string UpdateVersionShort = "1.0.0";
        public static string DisplayVersionShort = "1.0.0";
        public static string DisplayVersionLong = "1.0.0.0";
        public static string WindowsRegistryKey = @"Software\Pelmerel\Pelmerel LanguageID API";
        /// <summary>
        /// Same path as the key above without its leading "Software\" segment.
        /// </summary>
        public static string WindowsRegistryKeyNoSoftware = @"Pelmerel\Pelmerel LanguageID API";
        public static string ApplicationName = "Pelmerel LanguageID API";
        public static string ApplicationNameNoSpace = "PelmerelLanguageIDAPI";
        public static string ApplicationCompany = "Pelmerel";
        public static string ApplicationCopyright = "Copyright (C) 2008-2024 Pelmerel Technology GmbH & Co. KG";
    }
}
