using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace App.Splines.Tests
{
    public class HeliceTests
    {
        public HeliceTests()
        {
            Autodesk.AutoCAD.ApplicationServices.Application.UserConfigurationManager = new UserConfigurationManager();
        }

        // Runs HELICE as the console would, with `input` typed at its prompts: `act` works the open dialog, then OK or
        // Cancel closes it. Returns the spline the command placed, or null.
        static Spline Helice(Action<SplineSettingsForm> act = null, bool ok = true, string input = "")
        {
            Console.SetIn(new StringReader(input));
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                System.Windows.Forms.Application.Idle -= idle;
                SplineSettingsForm form = System.Windows.Forms.Application.OpenForms.OfType<SplineSettingsForm>().Single();
                act?.Invoke(form);
                Field<Button>(form, ok ? "okButton" : "cancelButton").PerformClick();
            };
            System.Windows.Forms.Application.Idle += idle;
            var entities = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database.ModelSpace.Entities;
            int count = entities.Count;
            new PluginClass().Helice();
            return entities.Count > count ? (Spline)entities.Last() : null;
        }

        static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        static void AssertPoint(double x, double y, double z, Point3d p)
        {
            Assert.Equal(x, p.X, 6);
            Assert.Equal(y, p.Y, 6);
            Assert.Equal(z, p.Z, 6);
        }

        [Fact]
        public void HeliceDrawsTheDefaultHelixOnOkAndNothingOnCancel()
        {
            Spline spline = Helice();
            Assert.Equal(73, spline.NumFitPoints);
            AssertPoint(1, 0, 0, spline.GetFitPointAt(0));
            AssertPoint(0, 1, 0.25, spline.GetFitPointAt(6));
            AssertPoint(1, 0, 3, spline.GetFitPointAt(72));
            Assert.Null(Helice(ok: false));
        }

        [Fact]
        public void ShapesFollowTheirRadiusAndProfile()
        {
            Spline cone = new SplineParameters(new Point3d(1, 1, 1), 2, 1, 3, 2, ToggleKind02.Circulo, 12).CreateSpline();
            Assert.Equal(25, cone.NumFitPoints);
            AssertPoint(3, 1, 1, cone.GetFitPointAt(0));
            AssertPoint(2.5, 1, 4, cone.GetFitPointAt(12));
            AssertPoint(2, 1, 7, cone.GetFitPointAt(24));
            Spline sphere = new SplineDefinition(Point3d.Origin, 2, 1.5, 3, ToggleKind02.Circulo, 24).CreateSpline();
            for (int i = 0; i < sphere.NumFitPoints; i++)
            {
                Point3d p = sphere.GetFitPointAt(i);
                Assert.Equal(2, Math.Sqrt(p.X * p.X + p.Y * p.Y + p.Z * p.Z), 9);
            }
            AssertPoint(Math.Sqrt(4 - 2.25), 0, 1.5, sphere.GetFitPointAt(72));
            Spline square = new SplineParameters(Point3d.Origin, 1, 1, 1, 1, ToggleKind02.Cuadrado, 8).CreateSpline();
            AssertPoint(1, 1, 0.125, square.GetFitPointAt(1));
            AssertPoint(0, 1, 0.25, square.GetFitPointAt(2));
        }
    }
}
