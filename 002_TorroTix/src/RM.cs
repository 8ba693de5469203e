using System.Text;
using System.Resources;
using System.Windows;

public class RM
{
    public static string GetString(string keyName)
    {
        // A new ResourceManager is built on every call. An unknown key yields null.
        var response = new ResourceManager(NorviRenRes.STR_GLSRNKMResourcesPath, typeof(RM).Assembly).GetString(keyName);
        return response;
    }
}
