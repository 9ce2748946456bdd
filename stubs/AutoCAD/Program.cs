// Stand-in for AutoCAD's command line: `acad.exe PATH/App.Splines.dll` loads the plug-in, runs the [CommandMethod]
// that a typed line names, and after each command lists model space.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.Runtime;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var commands = Assembly.LoadFrom(args[0]).GetTypes().SelectMany(t => t.GetMethods()).Where(m => m.IsDefined(typeof(CommandMethodAttribute)))
            .ToDictionary(m => m.GetCustomAttribute<CommandMethodAttribute>().GlobalName.ToUpperInvariant());
        while (true)
        {
            Console.Write("Command: ");
            string line = Console.ReadLine();
            if (line == null) return;
            if (line.Trim() == "") continue;
            if (!commands.TryGetValue(line.Trim().ToUpperInvariant(), out MethodInfo command))
            {
                Console.WriteLine("Unknown command \"" + line.Trim() + "\".");
                continue;
            }
            // Builds a fresh object for each run of a non-static command, unlike AutoCAD, which
            // keeps one instance of the command class per document and reuses it.
            try { command.Invoke(command.IsStatic ? null : Activator.CreateInstance(command.DeclaringType), null); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
            foreach (Spline spline in Application.DocumentManager.MdiActiveDocument.Database.ModelSpace.Entities.OfType<Spline>())
                Console.WriteLine("Spline: " + spline.NumFitPoints + " fit points, " + Text(spline.GetFitPointAt(0)) + " to " + Text(spline.GetFitPointAt(spline.NumFitPoints - 1)));
        }
    }

    static string Text(Point3d p) => "(" + string.Join(",", new[] { p.X, p.Y, p.Z }.Select(v => (Math.Round(v, 6) + 0.0).ToString(CultureInfo.InvariantCulture))) + ")";
}
