// Strongly typed access to the texts in Resources.resx.
namespace MBOXConverterWizard.Properties
{
    internal static class Resources
    {
        static System.Resources.ResourceManager resourceManager;

        internal static System.Resources.ResourceManager ResourceManager =>
            resourceManager ?? (resourceManager = new System.Resources.ResourceManager("MBOXConverterWizard.Properties.Resources", typeof(Resources).Assembly));

        internal static string STR_IBM_LOTUS_NOTES => ResourceManager.GetString(nameof(STR_IBM_LOTUS_NOTES));
        internal static string STR_MBOX_DATABASE_TEMPLATE => ResourceManager.GetString(nameof(STR_MBOX_DATABASE_TEMPLATE));
        internal static string STR_NSF_EXTENSION => ResourceManager.GetString(nameof(STR_NSF_EXTENSION));
        internal static string STR_UNABLE_CREATE_NSF_FILE => ResourceManager.GetString(nameof(STR_UNABLE_CREATE_NSF_FILE));
        internal static string STR_MBOX_SUFFIX => ResourceManager.GetString(nameof(STR_MBOX_SUFFIX));
        internal static string STR_NSF_CREATED_ABORT => ResourceManager.GetString(nameof(STR_NSF_CREATED_ABORT));
        internal static string STR_NSF_CREATED_COMPLETE => ResourceManager.GetString(nameof(STR_NSF_CREATED_COMPLETE));
        internal static string STR_LOG_File_Created => ResourceManager.GetString(nameof(STR_LOG_File_Created));
        internal static string STR_SHELL => ResourceManager.GetString(nameof(STR_SHELL));
    }
}
