namespace TELVOTO
{
    /// <summary>
    /// The add-in's name and version as the KR MOArch screens show them.
    /// </summary>
    public static class App
    {
        public static class NorviRen
        {
            public static string CurrentVersionName = "NorviRen";

            public static string CurrentVersionFullName = CurrentVersionName + " " + typeof(App).Assembly.GetName().Version.ToString(3);
        }
    }
}
