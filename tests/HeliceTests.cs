/*
 * These xUnit tests run the HELICE command through its settings dialog and check the fit points of
 * the spline it places. They also build splines straight from SplineParameters and
 * SplineDefinition. The Helice helper feeds console input through Console.SetIn. It hooks
 * Application.Idle to work the dialog once it is open, then closes the dialog with OK or Cancel
 * and returns any new model-space entity. The tests share process-wide state: console input, the
 * Idle event, open forms, the active document's model space and UserConfigurationManager.
 */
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
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a new
        /// UserConfigurationManager. Within one test it is shared by every Helice call, which
        /// OkRemembersTheSettingsAndCancelDoesNot relies on.
        /// </summary>
        public HeliceTests()
        {
            Autodesk.AutoCAD.ApplicationServices.Application.UserConfigurationManager = new UserConfigurationManager();
        }

        // HELICE with `input` at the console: `act` works the dialog, then OK or Cancel. Returns the spline placed.
        static Spline Helice(Action<SplineSettingsForm> act = null, bool ok = true, string input = "")
        {
            // Console input is set before the command runs, because the pick buttons and the
            // rotate prompt read their answers from it.
            Console.SetIn(new StringReader(input));
            Exception error = null;
            EventHandler idle = null;
            idle = (sender, e) =>
            {
                // The handler unsubscribes first, so it acts on the dialog only once even though
                // Idle keeps firing in the modal loop.
                System.Windows.Forms.Application.Idle -= idle;
                // Single throws if no SplineSettingsForm is open, or if more than one is.
                SplineSettingsForm form = System.Windows.Forms.Application.OpenForms.OfType<SplineSettingsForm>().Single();
                // Exceptions thrown inside the message loop, such as failed asserts, are caught so
                // that the dialog still gets closed. They are then reported by Assert.Null after
                // the command returns.
                try { act?.Invoke(form); }
                catch (Exception exception) { error = exception; }
                Field<Button>(form, ok ? "okButton" : "cancelButton").PerformClick();
            };
            System.Windows.Forms.Application.Idle += idle;
            var entities = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database.ModelSpace.Entities;
            // The entity count is taken first, so a cancelled command that adds nothing returns
            // null.
            int count = entities.Count;
            new PluginClass().Helice();
            Assert.Null(error);
            return entities.Count > count ? (Spline)entities.Last() : null;
        }

        /// <summary>
        /// Reads a private instance field by name; a misspelled name makes GetField return null and
        /// GetValue then throws.
        /// </summary>
        static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        // Focus in, text, focus out.
        static void Type(SplineSettingsForm form, string box, string text)
        {
            // Moving focus into the box and then to OK makes the form handle the text as it would
            // when the user leaves the field. That is how "abc" gets rejected in
            // EditedValuesMakeTheSpline.
            form.ActiveControl = Field<TextBox>(form, box);
            form.ActiveControl.Text = text;
            form.ActiveControl = Field<Button>(form, "okButton");
        }

        static void AssertPoint(double x, double y, double z, Point3d p)
        {
            // Each coordinate is compared to 6 decimal places.
            Assert.Equal(x, p.X, 6);
            Assert.Equal(y, p.Y, 6);
            Assert.Equal(z, p.Z, 6);
        }

        [Fact]
        public void HeliceDrawsTheDefaultHelixOnOkAndNothingOnCancel()
        {
            Spline spline = Helice();
            // The default helix has 73 fit points; the last one sits 3 units straight above the
            // first, at (1, 0, 0).
            Assert.Equal(73, spline.NumFitPoints);
            AssertPoint(1, 0, 0, spline.GetFitPointAt(0));
            AssertPoint(1, 0, 3, spline.GetFitPointAt(72));
            Assert.Null(Helice(ok: false));
        }

        [Fact]
        public void ShapesFollowTheirRadiusAndProfile()
        {
            Spline cone = new SplineParameters(new Point3d(1, 1, 1), 2, 1, 3, 2, ToggleKind.Circulo, 12).CreateSpline();
            // The radius shrinks linearly from 2 to 1 while z rises from 1 to 7. The middle point,
            // index 12, is at radius 1.5 and z 4, so it lies at (2.5, 1, 4).
            Assert.Equal(25, cone.NumFitPoints);
            AssertPoint(3, 1, 1, cone.GetFitPointAt(0));
            AssertPoint(2.5, 1, 4, cone.GetFitPointAt(12));
            AssertPoint(2, 1, 7, cone.GetFitPointAt(24));
            Spline sphere = new SplineDefinition(Point3d.Origin, 2, 1.5, 3, ToggleKind.Circulo, 24).CreateSpline();
            for (int i = 0; i < sphere.NumFitPoints; i++)
            {
                Point3d p = sphere.GetFitPointAt(i);
                // Every fit point lies on the sphere of radius 2 about the origin, to 9 decimals.
                Assert.Equal(2, Math.Sqrt(p.X * p.X + p.Y * p.Y + p.Z * p.Z), 9);
            }
            // At z = 1.5 the horizontal radius is sqrt(4 − 2.25) ≈ 1.32.
            AssertPoint(Math.Sqrt(4 - 2.25), 0, 1.5, sphere.GetFitPointAt(72));
            Spline square = new SplineParameters(Point3d.Origin, 1, 1, 1, 1, ToggleKind.Cuadrado, 8).CreateSpline();
            // On the square profile, point 1 is the corner (1, 1) and point 2 is (0, 1), with z
            // rising 0.125 per point.
            AssertPoint(1, 1, 0.125, square.GetFitPointAt(1));
            AssertPoint(0, 1, 0.25, square.GetFitPointAt(2));
        }
    
        [Fact]
        public void ModesApplyTheirRules()
        {
            Helice(form =>
            {
                // The checks that follow show how switching units changes which choices are forced
                // and what values are filled in.
                Field<RadioButton>(form, "piedRadioButton").Checked = true;
                Assert.True(Field<RadioButton>(form, "yesRadioButton").Checked);
                Assert.False(Field<RadioButton>(form, "noRadioButton").Enabled);
                Assert.Equal("1", Field<TextBox>(form, "heightTextBox").Text);
                Assert.Equal("0", Field<TextBox>(form, "endDiameterTextBox").Text);
                Field<RadioButton>(form, "metrosRadioButton").Checked = true;
                Assert.True(Field<RadioButton>(form, "noRadioButton").Enabled);
                Assert.True(Field<TextBox>(form, "endDiameterTextBox").Enabled);
                Field<RadioButton>(form, "milimetrosRadioButton").Checked = true;
                Assert.False(Field<TextBox>(form, "endDiameterTextBox").Enabled);
                Assert.Equal("2", Field<TextBox>(form, "endDiameterTextBox").Text);
            }, ok: false);
        }

        [Fact]
        public void EditedValuesMakeTheSpline()
        {
            Spline spline = Helice(form =>
            {
                Field<RadioButton>(form, "yesRadioButton").Checked = true;
                // With "yes" selected, a pitch of 2 gives a height of 6, that is 3 turns times 2.
                Type(form, "pitchTextBox", "2");
                Assert.Equal("6", Field<TextBox>(form, "heightTextBox").Text);
                Field<RadioButton>(form, "noRadioButton").Checked = true;
                Field<NumericUpDown>(form, "turnsNumericUpDown").Value = 2;
                // With "no" selected, 2 turns over the height of 6 gives a pitch of 3.
                Assert.Equal("3", Field<TextBox>(form, "pitchTextBox").Text);
                Field<NumericUpDown>(form, "segmentsNumericUpDown").Value = 12;
                Field<RadioButton>(form, "metrosRadioButton").Checked = true;
                Type(form, "startDiameterTextBox", "4");
                Type(form, "endDiameterTextBox", "2");
                Type(form, "startDiameterTextBox", "abc");
                // The invalid text is rejected and the box goes back to its last value.
                Assert.Equal("4", Field<TextBox>(form, "startDiameterTextBox").Text);
            });
            // 25 points, matching 2 turns of 12 segments plus the end point.
            Assert.Equal(25, spline.NumFitPoints);
            // A start diameter of 4 gives radius 2 at z 0, and an end diameter of 2 gives radius 1
            // at z 6.
            AssertPoint(2, 0, 0, spline.GetFitPointAt(0));
            AssertPoint(1, 0, 6, spline.GetFitPointAt(24));
        }

        [Fact]
        public void PickButtonsTakeValuesFromTheConsole()
        {
            Spline spline = Helice(form =>
            {
                Field<Button>(form, "pickStartDiameterButton").PerformClick();
                Field<Button>(form, "pickHeightButton").PerformClick();
                Field<Button>(form, "basePointButton").PerformClick();
                Assert.Equal("5", Field<TextBox>(form, "startDiameterTextBox").Text);
                Assert.Equal("3", Field<TextBox>(form, "heightTextBox").Text);
            }, input: "5\n\n1,2,3\n");
            // Base (1, 2, 3) plus radius 2.5 gives x 3.5; the top is 3 higher, at z 6.
            AssertPoint(3.5, 2, 3, spline.GetFitPointAt(0));
            AssertPoint(3.5, 2, 6, spline.GetFitPointAt(72));
        }

        [Fact]
        public void ToggleButtonShowsAndHidesThePreview()
        {
            Helice(form =>
            {
                Button toggle = Field<Button>(form, "toggleButton");
                PictureBox preview = Field<PictureBox>(form, "previewPictureBox");
                // The first click shows the preview, and the tooltip changes to the hide text.
                toggle.PerformClick();
                Assert.True(preview.Visible);
                Assert.Equal(LocalizedStrings.TT_OCULTAR, Field<ToolTip>(form, "toolTip").GetToolTip(toggle));
                toggle.PerformClick();
                Assert.False(preview.Visible);
                Assert.Equal(LocalizedStrings.TT_MOSTRAR, Field<ToolTip>(form, "toolTip").GetToolTip(toggle));
            });
        }

        [Fact]
        public void OkRemembersTheSettingsAndCancelDoesNot()
        {
            // OK stores metros and 2 turns; the second call then sees them, switches to feet and
            // cancels.
            Helice(form =>
            {
                Field<RadioButton>(form, "metrosRadioButton").Checked = true;
                Field<NumericUpDown>(form, "turnsNumericUpDown").Value = 2;
            });
            Helice(form =>
            {
                Assert.True(Field<RadioButton>(form, "metrosRadioButton").Checked);
                Assert.Equal(2, Field<NumericUpDown>(form, "turnsNumericUpDown").Value);
                Field<RadioButton>(form, "piedRadioButton").Checked = true;
            }, ok: false);
            // Metros is still selected, so the Cancel did not store anything.
            Helice(form => Assert.True(Field<RadioButton>(form, "metrosRadioButton").Checked), ok: false);
        }

        [Fact]
        public void RotateOnInsertTurnsTheHelixByTheTypedAngle()
        {
            Spline spline = Helice(form => Field<CheckBox>(form, "rotateCheckBox").Checked = true, input: "90\n");
            // The typed angle of 90 turns the start point from (1, 0, 0) to (0, 1, 0).
            AssertPoint(0, 1, 0, spline.GetFitPointAt(0));
            AssertPoint(0, 1, 3, spline.GetFitPointAt(72));
            // The cursor back at zero turns the helix back.
            Console.SetIn(new StringReader("90\n0\n"));
            // The jig starts from the already turned spline at angle 0. Two drags read 90 and then
            // 0, and the first point ends back at (0, 1, 0), so the angles are not added up across
            // drags.
            var jig = new SplineJig(Point3d.Origin, 0, Matrix3d.Identity, spline);
            var editor = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
            editor.Drag(jig);
            editor.Drag(jig);
            AssertPoint(0, 1, 0, ((Spline)jig.GetEntity()).GetFitPointAt(0));
        }

        [Fact]
        public void RotateOnInsertKeepsTheHelixOnANullResponse()
        {
            Spline spline = Helice(form => Field<CheckBox>(form, "rotateCheckBox").Checked = true, input: "\n");
            // An empty answer to the angle prompt leaves the helix unturned.
            AssertPoint(1, 0, 0, spline.GetFitPointAt(0));
        }
    }
}
