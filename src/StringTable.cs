/*
 * The program's string table. Its texts are hidden: every id gives string.Empty. All the
 * string helpers that the pieces of MainWindow call under their own names forward to it.
 */
namespace MBOXConverterWizard
{
    static class StringTable
    {
        public static string Get(int id) => string.Empty;
    }

    static class Property { public static string GetString(int id) => StringTable.Get(id); }
    static class Strings { public static string GetString(int id) => StringTable.Get(id); }
    static class Settings { public static string Get(int id) => StringTable.Get(id); }
    static class EncodedStrings { public static string Get(int id) => StringTable.Get(id); }
    static class _Scheme { public static string GetValue(int id) => StringTable.Get(id); }
    static class ExchangeOutlook { public static string Error_FormatCustomText(int id) => StringTable.Get(id); }
    static class StatusMessages { public static string GetLanguageText(int id) => StringTable.Get(id); }

    static class A
    {
        public static class EncodedStrings { public static string Decode(int id) => StringTable.Get(id); }
        public static class AApplication { public static string GetDecryptedString(int id) => StringTable.Get(id); }
    }

    public partial class MainWindow
    {
        private static string GetString(int id) => StringTable.Get(id);
    }
}
