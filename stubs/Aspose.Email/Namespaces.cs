// Stand-in for the Aspose.Email library (paid, not served): namespaces that the program names only in
// using directives; each needs one type to exist in the assembly.
namespace Aspose.Email.Mime { internal static class NamespaceMarker { } }
namespace Aspose.Email.Exceptions { internal static class NamespaceMarker { } }
namespace Aspose.Email.Tools.Conversion { internal static class NamespaceMarker { } }
namespace Aspose.Email.Tools.Search { internal static class NamespaceMarker { } }
