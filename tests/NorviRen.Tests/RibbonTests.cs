using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using Autodesk.Windows;
using EvleTra;
using Xunit;

namespace NorviRen.Tests
{
    public class RibbonTests
    {
        [Fact]
        public void ShippedMenuHasOneButtonPerCommandClassOfTheAddIn()
        {
            var addIn = typeof(EvleTra.RibbonMenu).Assembly;
            string folder = Path.GetDirectoryName(addIn.Location);
            var app = new UIControlledApplication(new Application());
            new RibbonMenu(app, Path.Combine(folder, "NorviRen.xml"), folder, "").CreateMenu();
            var buttons = app.GetRibbonPanels("NorviRen").SelectMany(p => p.GetItems()).OfType<PulldownButton>()
                .SelectMany(p => p.GetItems()).Cast<PushButton>().ToList();
            var commands = LoadableTypes(addIn).Where(IsCommand).ToList();

            Assert.Equal(commands.Select(t => t.FullName).OrderBy(n => n), buttons.Select(b => b.ClassName).OrderBy(n => n));
            Assert.All(buttons, b => Assert.Equal(addIn.Location, b.AssemblyName));
        }

        private static bool IsCommand(Type t)
        {
            try
            {
                return typeof(IExternalCommand).IsAssignableFrom(t) && !t.IsAbstract;
            }
            catch (TypeLoadException)
            {
                return false;
            }
        }

        /// <summary>The add-in's types that load here: WPF ones do not under Mono.</summary>
        internal static Type[] LoadableTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }
    }
}
