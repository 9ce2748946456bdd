using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Globalization;
using System.Linq;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.Diagnostics;

using System.Reflection;
using System.Resources;
using System.IO;
using System.Text;

using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace App.Splines
{
    internal sealed class AssemblyLoader
    {
        static readonly Assembly loadedAssembly;
        static AssemblyLoader()
        {
            if (AssemblyLoader.loadedAssembly == null)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                string assemblyName = assembly.GetName().Name;
                foreach (string resourceName in assembly.GetManifestResourceNames())
                {
                    if (string.Compare(assemblyName, resourceName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        AssemblyLoader.loadedAssembly = Assembly.Load(StreamCache.ReadAllBytes(assembly.GetManifestResourceStream(resourceName)));
                        return;
                    }
                }
            }
        }
    }

    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    internal sealed class LocalizedStrings
    {
        static ResourceManager resourceMan;
        static CultureInfo resourceCulture;
        internal LocalizedStrings()
        {
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (LocalizedStrings.resourceMan == null)
                {
                    LocalizedStrings.resourceMan = new ResourceManager(string_const.string_001, typeof(LocalizedStrings).Assembly);
                }
                return LocalizedStrings.resourceMan;
            }
        }
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return LocalizedStrings.resourceCulture;
            }
            set
            {
                LocalizedStrings.resourceCulture = value;
            }
        }
        internal static Bitmap Contraer
        {
            get
            {
                return (Bitmap)LocalizedStrings.ResourceManager.GetObject(string_const.string_002, LocalizedStrings.resourceCulture);
            }
        }

        internal static Bitmap Expandir
        {
            get
            {
                return (Bitmap)LocalizedStrings.ResourceManager.GetObject(string_const.string_003, LocalizedStrings.resourceCulture);
            }
        }

        internal static string TT_ALTURA
        {
            get
            {
                return LocalizedStrings.ResourceManager.GetString(string_const.string_004, LocalizedStrings.resourceCulture);
            }
        }
        internal static string TT_FINAL
        {
            get
            {
                return LocalizedStrings.ResourceManager.GetString(string_const.string_005, LocalizedStrings.resourceCulture);
            }
        }
        internal static string TT_INICIAL
        {
            get
            {
                return LocalizedStrings.ResourceManager.GetString(string_const.string_006, LocalizedStrings.resourceCulture);
            }
        }
        internal static string TT_MOSTRAR
        {
            get
            {
                return LocalizedStrings.ResourceManager.GetString(string_const.string_007, LocalizedStrings.resourceCulture);
            }
        }
        internal static string TT_OCULTAR
        {
            get
            {
                return LocalizedStrings.ResourceManager.GetString(string_const.string_008, LocalizedStrings.resourceCulture);
            }
        }
        internal static string TT_PASO
        {
            get
            {
                return LocalizedStrings.ResourceManager.GetString(string_const.string_009, LocalizedStrings.resourceCulture);
            }
        }
    }

    public sealed class PluginClass
    {
        public PluginClass()
        {
        }
        [Autodesk.AutoCAD.Runtime.CommandMethod(string_const.string_011)]
        public void Helice()
        {
            Document document = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            using (SplineSettingsForm form = new SplineSettingsForm())
            {
                if (Autodesk.AutoCAD.ApplicationServices.Application.ShowModalDialog(form) != DialogResult.OK)
                {
                    return;
                }
                Entity entity = form.CreateSpline();
                if (form.rotateOnInsert)
                {
                    SplineJig jig = new SplineJig(form.basePoint, 0.0, document.Editor.CurrentUserCoordinateSystem, (Spline)entity);
                    if (document.Editor.Drag(jig).Status == PromptStatus.OK)
                    {
                        entity = jig.GetEntity();
                    }
                }
                using (Transaction transaction = document.Database.TransactionManager.StartTransaction())
                {
                    BlockTableRecord modelSpace = (BlockTableRecord)transaction.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(document.Database), OpenMode.ForWrite);
                    modelSpace.AppendEntity(entity);
                    transaction.AddNewlyCreatedDBObject(entity, true);
                    transaction.Commit();
                }
            }
        }
    }
    public sealed class ConfigSection
    {
        Autodesk.AutoCAD.ApplicationServices.IConfigurationSection section;

        string sectionName = string.Empty;
        public ConfigSection()
        {
            this.sectionName = string_const.string_010;
            this.section = Autodesk.AutoCAD.ApplicationServices.Application.UserConfigurationManager.OpenCurrentProfile();
        }

        public ConfigSection(string name)
        {
            this.sectionName = name;
            this.section = Autodesk.AutoCAD.ApplicationServices.Application.UserConfigurationManager.OpenCurrentProfile();
        }
        public int GetInt(string name)
        {
            return Convert.ToInt32(this.section.OpenSubsection(this.sectionName).ReadProperty(name, 0));
        }
        public double GetDouble(string name, double defaultValue)
        {
            return Convert.ToDouble(this.section.OpenSubsection(this.sectionName).ReadProperty(name, defaultValue));
        }
        public int GetInt(string name, int defaultValue)
        {
            return Convert.ToInt32(this.section.OpenSubsection(this.sectionName).ReadProperty(name, defaultValue));
        }
        public void Set(string name, object value)
        {
            (this.section.ContainsSubsection(this.sectionName) ? this.section.OpenSubsection(this.sectionName) : this.section.CreateSubsection(this.sectionName)).WriteProperty(name, value);
        }
    }
    public sealed class SplineParameters
    {
        const double twoPi = 6.2831853071795862;
        double pitch;
        int segmentsPerTurn;
        double startRadius;
        double endRadius;
        double turns;
        double height;
        ToggleKind profile;
        Autodesk.AutoCAD.Geometry.Point3d basePoint;
        public SplineParameters()
        {
            pitch = 1d;
            segmentsPerTurn = 24;
            startRadius = 1d;
            endRadius = 1d;
            turns = 3d;
            profile = ToggleKind.Circulo;
            basePoint = Autodesk.AutoCAD.Geometry.Point3d.Origin;
            height = pitch * turns;
        }
        public SplineParameters(
            Autodesk.AutoCAD.Geometry.Point3d basePoint,
            double startRadius,
            double endRadius,
            double pitch,
            double turns,
            ToggleKind profile,
            int segmentsPerTurn)
        {
            this.segmentsPerTurn = segmentsPerTurn;
            this.basePoint = basePoint;
            this.startRadius = startRadius;
            this.endRadius = endRadius;
            this.pitch = pitch;
            this.turns = turns;
            this.profile = profile;
            this.height = pitch * turns;
        }
        public Spline CreateSpline()
        {
            return SplineParameters.CreateSpline(this.basePoint, this.profile, this.pitch, this.turns, this.segmentsPerTurn, t => this.startRadius + (this.endRadius - this.startRadius) * t / this.turns);
        }
        // A fit point at each t = turns * i / N, on the circle or square of radius radiusAt(t).
        internal static Spline CreateSpline(Point3d basePoint, ToggleKind profile, double pitch, double turns, int segmentsPerTurn, Func<double, double> radiusAt)
        {
            Point3dCollection points = new Point3dCollection();
            int count = (int)Math.Round(turns * segmentsPerTurn);
            for (int i = 0; i <= count; i++)
            {
                double t = turns * i / count, angle = twoPi * t;
                double radius = radiusAt(t) / ((profile == ToggleKind.Cuadrado) ? Math.Max(Math.Abs(Math.Cos(angle)), Math.Abs(Math.Sin(angle))) : 1.0);
                points.Add(basePoint + new Vector3d(radius * Math.Cos(angle), radius * Math.Sin(angle), pitch * t));
            }
            return new Spline(points, 4, 0.0);
        }
    }
    internal sealed class EmbeddedResourceBytes
    {
        internal static readonly byte[] resourceBytes;
        static EmbeddedResourceBytes()
        {
            if (EmbeddedResourceBytes.resourceBytes == null)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                EmbeddedResourceBytes.resourceBytes = StreamCache.ReadAllBytes(assembly.GetManifestResourceStream(string.Concat(assembly.GetName().Name, assembly.GetName().Name)));
            }
        }
    }
    public sealed partial class SplineSettingsForm : System.Windows.Forms.Form
    {
        System.ComponentModel.IContainer components;
        Button okButton;
        Button cancelButton;
        PictureBox previewPictureBox;
        System.Windows.Forms.Button toggleButton;
        GroupBox modeGroupBox;
        System.Windows.Forms.RadioButton piedRadioButton;
        System.Windows.Forms.RadioButton metrosRadioButton;
        System.Windows.Forms.RadioButton milimetrosRadioButton;
        GroupBox turnsGroupBox;
        Label turnsLabel;
        Label segmentsLabel;
        System.Windows.Forms.GroupBox profileGroupBox;
        System.Windows.Forms.RadioButton circleRadioButton;
        System.Windows.Forms.RadioButton squareRadioButton;
        System.Windows.Forms.GroupBox diameterGroupBox;
        System.Windows.Forms.Label startDiameterLabel;
        System.Windows.Forms.TextBox startDiameterTextBox;
        System.Windows.Forms.Button pickStartDiameterButton;
        System.Windows.Forms.Label endDiameterLabel;
        System.Windows.Forms.TextBox endDiameterTextBox;
        System.Windows.Forms.Button pickEndDiameterButton;
        GroupBox heightGroupBox;
        System.Windows.Forms.TextBox pitchTextBox;
        Button pickPitchButton;
        Button pickHeightButton;
        System.Windows.Forms.TextBox heightTextBox;
        System.Windows.Forms.RadioButton yesRadioButton;
        System.Windows.Forms.RadioButton noRadioButton;
        System.Windows.Forms.NumericUpDown segmentsNumericUpDown;
        System.Windows.Forms.NumericUpDown turnsNumericUpDown;
        System.Windows.Forms.CheckBox rotateCheckBox;

        Button basePointButton;
        double pitch;
        int segments;
        double startRadius;
        double endRadius;
        double turns;
        double height;
        ToggleKind profile;
        internal Autodesk.AutoCAD.Geometry.Point3d basePoint;
        StepKind step;
        ModeKind mode;
        bool initialized;
        internal bool rotateOnInsert;
        bool showPreview;
        Autodesk.Internal.Windows.ControlToolTip toolTip;
        static Autodesk.Windows.TaskDialogCallback taskDialogCallback;
        public SplineSettingsForm()
        {
            this.InitializeComponent();
            this.Text = string_const.string_012;
            this.initialized = false;
            this.pickStartDiameterButton.BackColor = Color.Transparent;
            this.pickEndDiameterButton.BackColor = Color.Transparent;
            this.pickHeightButton.BackColor = Color.Transparent;
            this.pickPitchButton.BackColor = Color.Transparent;
            this.previewPictureBox.BackColor = Color.FromArgb(254, 252, 240);
            this.turns = 3.0;
            this.segments = 24;
            this.startRadius = 1.0;
            this.endRadius = 1.0;
            this.pitch = 1.0;
            this.height = 3.0;
            this.mode = ModeKind.Milimetros;
            this.profile = ToggleKind.Circulo;
            this.step = StepKind.No;
            this.rotateOnInsert = false;
            try
            {
                ConfigSection config = new ConfigSection(string_const.string_013);
                switch (config.GetInt(string_const.string_014))
                {
                    case 0:
                        this.mode = ModeKind.Milimetros;
                        break;
                    case 1:
                        this.mode = ModeKind.Metros;
                        break;
                    default:
                        this.mode = ModeKind.Pied;
                        break;
                }
                this.showPreview = (config.GetInt(string_const.string_015) == 0);
                this.profile = ((config.GetInt(string_const.string_016) == 0) ? ToggleKind.Cuadrado : ToggleKind.Circulo);
                this.step = ((config.GetInt(string_const.string_017) == 0) ? StepKind.No : StepKind.Si);
                this.turns = config.GetDouble(string_const.string_018, 3.0);
                this.segments = config.GetInt(string_const.string_019, 24);
                this.startRadius = 0.5 * config.GetDouble(string_const.string_020, 2.0);
                this.endRadius = 0.5 * config.GetDouble(string_const.string_021, 2.0);
                this.height = config.GetDouble(string_const.string_022, 3.0);
                this.rotateOnInsert = (config.GetInt(string_const.string_023) == 1);
            }
            catch
            {
            }
            if (this.mode == ModeKind.Milimetros)
            {
                this.endRadius = this.startRadius;
            }
            else if (this.mode == ModeKind.Pied)
            {
                if (this.endRadius >= this.startRadius)
                {
                    this.endRadius = 0.0;
                }
                if (this.height > this.startRadius)
                {
                    this.height = this.startRadius;
                }
            }
            this.pitch = this.height / this.turns;
            Autodesk.AutoCAD.DatabaseServices.Database database = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            this.turnsNumericUpDown.DecimalPlaces = ((database.Luprec < 2) ? 2 : database.Luprec);
            this.turnsNumericUpDown.Value = (decimal)this.turns;
            this.segmentsNumericUpDown.Value = this.segments;
            this.startDiameterTextBox.Text = Convert.ToString(this.startRadius * 2.0);
            this.endDiameterTextBox.Text = Convert.ToString(this.endRadius * 2.0);
            this.pitchTextBox.Text = Convert.ToString(this.pitch);
            this.heightTextBox.Text = Convert.ToString(this.height);
            this.rotateCheckBox.Checked = this.rotateOnInsert;
            switch (this.mode)
            {
                case ModeKind.Milimetros:
                    this.milimetrosRadioButton.Checked = true;
                    break;
                case ModeKind.Metros:
                    this.metrosRadioButton.Checked = true;
                    break;
                default:
                    this.piedRadioButton.Checked = true;
                    this.step = StepKind.Si;
                    break;
            }
            if (this.profile == ToggleKind.Cuadrado)
            {
                this.squareRadioButton.Checked = true;
            }
            else
            {
                this.circleRadioButton.Checked = true;
            }
            if (this.step == StepKind.No)
            {
                this.noRadioButton.Checked = true;
                this.EnableHeightInput(true);
            }
            else
            {
                this.yesRadioButton.Checked = true;
                this.EnableHeightInput(false);
                if (this.mode == ModeKind.Pied)
                {
                    this.noRadioButton.Enabled = false;
                }
            }
            this.toolTip = new Autodesk.Internal.Windows.ControlToolTip();
            this.toolTip.SetToolTip(this.pickPitchButton, LocalizedStrings.TT_PASO);
            this.toolTip.SetToolTip(this.pickHeightButton, LocalizedStrings.TT_ALTURA);
            this.toolTip.SetToolTip(this.pickStartDiameterButton, LocalizedStrings.TT_INICIAL);
            this.toolTip.SetToolTip(this.pickEndDiameterButton, LocalizedStrings.TT_FINAL);
            this.initialized = true;
            this.UpdateControls();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        T Place<T>(Control parent, T control, string text, int x, int y, int width, int height) where T : Control
        {
            control.Text = text;
            control.SetBounds(x, y, width, height);
            parent.Controls.Add(control);
            return control;
        }
        void InitializeComponent()
        {
            this.modeGroupBox = this.Place(this, new GroupBox(), string_const.string_024, 8, 8, 120, 92);
            this.milimetrosRadioButton = this.Place(this.modeGroupBox, new RadioButton(), string_const.string_025, 10, 18, 105, 22);
            this.metrosRadioButton = this.Place(this.modeGroupBox, new RadioButton(), string_const.string_026, 10, 42, 105, 22);
            this.piedRadioButton = this.Place(this.modeGroupBox, new RadioButton(), string_const.string_027, 10, 66, 105, 22);
            this.profileGroupBox = this.Place(this, new GroupBox(), string_const.string_028, 136, 8, 120, 92);
            this.circleRadioButton = this.Place(this.profileGroupBox, new RadioButton(), string_const.string_029, 10, 18, 105, 22);
            this.squareRadioButton = this.Place(this.profileGroupBox, new RadioButton(), string_const.string_030, 10, 42, 105, 22);
            this.turnsGroupBox = this.Place(this, new GroupBox(), string_const.string_012, 8, 104, 248, 74);
            this.turnsLabel = this.Place(this.turnsGroupBox, new Label(), string_const.string_031, 10, 22, 132, 20);
            this.turnsNumericUpDown = this.Place(this.turnsGroupBox, new NumericUpDown(), null, 146, 18, 92, 22);
            this.segmentsLabel = this.Place(this.turnsGroupBox, new Label(), string_const.string_032, 10, 48, 132, 20);
            this.segmentsNumericUpDown = this.Place(this.turnsGroupBox, new NumericUpDown(), null, 146, 44, 92, 22);
            this.diameterGroupBox = this.Place(this, new GroupBox(), string_const.string_034, 8, 182, 248, 74);
            this.startDiameterLabel = this.Place(this.diameterGroupBox, new Label(), string_const.string_035, 10, 22, 70, 20);
            this.startDiameterTextBox = this.Place(this.diameterGroupBox, new TextBox(), null, 84, 18, 120, 22);
            this.pickStartDiameterButton = this.Place(this.diameterGroupBox, new Button(), string_const.string_044, 210, 17, 28, 24);
            this.endDiameterLabel = this.Place(this.diameterGroupBox, new Label(), string_const.string_036, 10, 48, 70, 20);
            this.endDiameterTextBox = this.Place(this.diameterGroupBox, new TextBox(), null, 84, 44, 120, 22);
            this.pickEndDiameterButton = this.Place(this.diameterGroupBox, new Button(), string_const.string_044, 210, 43, 28, 24);
            this.heightGroupBox = this.Place(this, new GroupBox(), string_const.string_037, 8, 260, 248, 74);
            this.yesRadioButton = this.Place(this.heightGroupBox, new RadioButton(), string_const.string_038, 10, 18, 70, 24);
            this.pitchTextBox = this.Place(this.heightGroupBox, new TextBox(), null, 84, 18, 120, 22);
            this.pickPitchButton = this.Place(this.heightGroupBox, new Button(), string_const.string_044, 210, 17, 28, 24);
            this.noRadioButton = this.Place(this.heightGroupBox, new RadioButton(), string_const.string_039, 10, 44, 70, 24);
            this.heightTextBox = this.Place(this.heightGroupBox, new TextBox(), null, 84, 44, 120, 22);
            this.pickHeightButton = this.Place(this.heightGroupBox, new Button(), string_const.string_044, 210, 43, 28, 24);
            this.rotateCheckBox = this.Place(this, new CheckBox(), string_const.string_040, 8, 340, 140, 24);
            this.basePointButton = this.Place(this, new Button(), string_const.string_041, 156, 340, 100, 24);
            this.okButton = this.Place(this, new Button(), string_const.string_042, 8, 372, 84, 26);
            this.cancelButton = this.Place(this, new Button(), string_const.string_043, 100, 372, 84, 26);
            this.toggleButton = this.Place(this, new Button(), null, 228, 372, 28, 26);
            this.previewPictureBox = this.Place(this, new PictureBox(), null, 264, 8, 208, 390);
            this.turnsNumericUpDown.Minimum = 0.25m;
            this.turnsNumericUpDown.Maximum = 100m;
            this.segmentsNumericUpDown.Minimum = 4m;
            this.segmentsNumericUpDown.Maximum = 360m;
            this.okButton.DialogResult = DialogResult.OK;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = this.MinimizeBox = this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.previewPictureBox.Paint += this.PreviewPictureBox_Paint;
            foreach (RadioButton radioButton in new[] { this.milimetrosRadioButton, this.metrosRadioButton, this.piedRadioButton, this.circleRadioButton, this.squareRadioButton, this.yesRadioButton, this.noRadioButton })
            {
                radioButton.CheckedChanged += this.RadioButton_CheckedChanged;
            }
            foreach (TextBox textBox in new[] { this.startDiameterTextBox, this.endDiameterTextBox, this.pitchTextBox, this.heightTextBox })
            {
                textBox.Validated += this.TextBox_Validated;
            }
            foreach (Button button in new[] { this.pickStartDiameterButton, this.pickEndDiameterButton, this.pickPitchButton, this.pickHeightButton, this.basePointButton })
            {
                button.Click += this.PickButton_Click;
            }
            this.pickStartDiameterButton.Tag = this.startDiameterTextBox;
            this.pickEndDiameterButton.Tag = this.endDiameterTextBox;
            this.pickPitchButton.Tag = this.pitchTextBox;
            this.pickHeightButton.Tag = this.heightTextBox;
            this.turnsNumericUpDown.ValueChanged += this.NumericUpDown_ValueChanged;
            this.segmentsNumericUpDown.ValueChanged += this.NumericUpDown_ValueChanged;
            this.toggleButton.Click += (sender, e) =>
            {
                this.showPreview = !this.showPreview;
                this.UpdateControls();
            };
            this.okButton.Click += this.OkButton_Click;
        }
        void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (this.initialized && ((RadioButton)sender).Checked)
            {
                this.mode = (sender == this.milimetrosRadioButton) ? ModeKind.Milimetros : ((sender == this.metrosRadioButton) ? ModeKind.Metros : ((sender == this.piedRadioButton) ? ModeKind.Pied : this.mode));
                this.profile = (sender == this.squareRadioButton) ? ToggleKind.Cuadrado : ((sender == this.circleRadioButton) ? ToggleKind.Circulo : this.profile);
                this.step = (sender == this.yesRadioButton) ? StepKind.Si : ((sender == this.noRadioButton) ? StepKind.No : this.step);
                this.UpdateControls();
            }
        }
        void NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            if (this.initialized)
            {
                this.turns = (double)this.turnsNumericUpDown.Value;
                this.segments = (int)this.segmentsNumericUpDown.Value;
                this.UpdateControls();
            }
        }
        // A box whose text is not a number keeps its last good value.
        void TextBox_Validated(object sender, EventArgs e)
        {
            double value;
            if (double.TryParse(this.startDiameterTextBox.Text, out value))
            {
                this.startRadius = 0.5 * value;
            }
            if (double.TryParse(this.endDiameterTextBox.Text, out value))
            {
                this.endRadius = 0.5 * value;
            }
            if (double.TryParse(this.pitchTextBox.Text, out value))
            {
                this.pitch = value;
            }
            if (double.TryParse(this.heightTextBox.Text, out value))
            {
                this.height = value;
            }
            this.UpdateControls();
        }
        void PickButton_Click(object sender, EventArgs e)
        {
            Editor ed = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
            using (ed.StartUserInteraction(this))
            {
                if (sender == this.basePointButton)
                {
                    PromptPointResult point = ed.GetPoint(string_const.string_045);
                    if (point.Status == PromptStatus.OK)
                    {
                        this.basePoint = point.Value;
                    }
                }
                else
                {
                    PromptDoubleResult distance = ed.GetDistance(string.Format(string_const.string_046, this.toolTip.GetToolTip((Control)sender)));
                    if (distance.Status == PromptStatus.OK)
                    {
                        ((TextBox)((Control)sender).Tag).Text = Convert.ToString(distance.Value);
                    }
                }
            }
            this.TextBox_Validated(sender, e);
        }
        void OkButton_Click(object sender, EventArgs e)
        {
            this.TextBox_Validated(sender, e);
            this.rotateOnInsert = this.rotateCheckBox.Checked;
            ConfigSection config = new ConfigSection(string_const.string_013);
            config.Set(string_const.string_014, (int)this.mode);
            config.Set(string_const.string_015, this.showPreview ? 0 : 1);
            config.Set(string_const.string_016, (int)this.profile);
            config.Set(string_const.string_017, (int)this.step);
            config.Set(string_const.string_018, this.turns);
            config.Set(string_const.string_019, this.segments);
            config.Set(string_const.string_020, 2.0 * this.startRadius);
            config.Set(string_const.string_021, 2.0 * this.endRadius);
            config.Set(string_const.string_022, this.height);
            config.Set(string_const.string_023, this.rotateOnInsert ? 1 : 0);
        }
        void EnableHeightInput(bool heightInput)
        {
            this.heightTextBox.Enabled = this.pickHeightButton.Enabled = heightInput;
            this.pitchTextBox.Enabled = this.pickPitchButton.Enabled = !heightInput;
        }
        void UpdateControls()
        {
            this.initialized = false;
            if (this.mode == ModeKind.Milimetros)
            {
                this.endRadius = this.startRadius;
            }
            else if (this.mode == ModeKind.Pied)
            {
                this.step = StepKind.Si;
                if (this.endRadius >= this.startRadius)
                {
                    this.endRadius = 0.0;
                }
            }
            if (this.step == StepKind.Si)
            {
                this.height = this.pitch * this.turns;
            }
            if (this.mode == ModeKind.Pied)
            {
                this.height = Math.Min(this.height, this.startRadius);
            }
            this.pitch = this.height / this.turns;
            this.startDiameterTextBox.Text = Convert.ToString(this.startRadius * 2.0);
            this.endDiameterTextBox.Text = Convert.ToString(this.endRadius * 2.0);
            this.pitchTextBox.Text = Convert.ToString(this.pitch);
            this.heightTextBox.Text = Convert.ToString(this.height);
            this.yesRadioButton.Checked = (this.step == StepKind.Si);
            this.noRadioButton.Checked = (this.step == StepKind.No);
            this.noRadioButton.Enabled = (this.mode != ModeKind.Pied);
            this.endDiameterTextBox.Enabled = this.pickEndDiameterButton.Enabled = (this.mode == ModeKind.Metros);
            this.EnableHeightInput(this.step == StepKind.No);
            this.previewPictureBox.Visible = this.showPreview;
            this.ClientSize = new Size(this.showPreview ? 480 : 264, 406);
            this.toggleButton.Image = this.showPreview ? LocalizedStrings.Contraer : LocalizedStrings.Expandir;
            this.toolTip.SetToolTip(this.toggleButton, this.showPreview ? LocalizedStrings.TT_OCULTAR : LocalizedStrings.TT_MOSTRAR);
            this.previewPictureBox.Invalidate();
            this.initialized = true;
        }
        internal Spline CreateSpline()
        {
            if (this.mode == ModeKind.Pied)
            {
                return new SplineDefinition(this.basePoint, this.startRadius, this.height, this.turns, this.profile, this.segments).CreateSpline();
            }
            return new SplineParameters(this.basePoint, this.startRadius, this.endRadius, this.pitch, this.turns, this.profile, this.segments).CreateSpline();
        }
        // A side view of the fit points, x across and z up.
        void PreviewPictureBox_Paint(object sender, PaintEventArgs e)
        {
            Spline spline = this.CreateSpline();
            Point3d[] points = Enumerable.Range(0, spline.NumFitPoints).Select(spline.GetFitPointAt).ToArray();
            double minX = points.Min(p => p.X), maxX = points.Max(p => p.X), minZ = points.Min(p => p.Z), maxZ = points.Max(p => p.Z);
            int width = this.previewPictureBox.Width, height = this.previewPictureBox.Height;
            double scale = Math.Min((width - 16) / Math.Max(maxX - minX, 1e-9), (height - 16) / Math.Max(maxZ - minZ, 1e-9));
            e.Graphics.DrawLines(Pens.Black, points.Select(p => new PointF((float)(width / 2 + (p.X - (minX + maxX) / 2) * scale), (float)(height / 2 - (p.Z - (minZ + maxZ) / 2) * scale))).ToArray());
        }
    }
    public sealed class SplineJig : Autodesk.AutoCAD.EditorInput.EntityJig
    {
        Autodesk.AutoCAD.Geometry.Point3d basePoint;

        double currentAngle;

        double newAngle;

        double lastAngle;

        Autodesk.AutoCAD.Geometry.Vector3d normal;

        Autodesk.AutoCAD.Geometry.Matrix3d rotation;

        public SplineJig(
            Autodesk.AutoCAD.Geometry.Point3d basePoint,
            double angle,
            Autodesk.AutoCAD.Geometry.Matrix3d ucs,
            Autodesk.AutoCAD.DatabaseServices.Spline spline) : base(spline.Clone() as Entity)
        {
            this.basePoint = basePoint;
            this.lastAngle = (this.currentAngle = angle);
            this.normal = ucs.CoordinateSystem3d.Zaxis;
        }
        protected override Autodesk.AutoCAD.EditorInput.SamplerStatus Sampler(Autodesk.AutoCAD.EditorInput.JigPrompts prompts)
        {
            Autodesk.AutoCAD.EditorInput.JigPromptAngleOptions options = new Autodesk.AutoCAD.EditorInput.JigPromptAngleOptions(string_const.string_033);
            options.DefaultValue = 0.0;
            options.BasePoint = this.basePoint;
            options.UseBasePoint = true;
            options.Cursor = Autodesk.AutoCAD.EditorInput.CursorType.RubberBand;
            options.UserInputControls = Autodesk.AutoCAD.EditorInput.UserInputControls.NullResponseAccepted;
            Autodesk.AutoCAD.EditorInput.PromptDoubleResult result = prompts.AcquireAngle(options);
            if (result.Status == Autodesk.AutoCAD.EditorInput.PromptStatus.OK)
            {
                if (this.currentAngle == result.Value)
                {
                    return Autodesk.AutoCAD.EditorInput.SamplerStatus.NoChange;
                }
                this.lastAngle = (this.newAngle = result.Value);
                return Autodesk.AutoCAD.EditorInput.SamplerStatus.OK;
            }
            return Autodesk.AutoCAD.EditorInput.SamplerStatus.Cancel;
        }
        protected override bool Update()
        {
            double angle = this.newAngle - this.currentAngle;
            if (Math.Abs(angle) > Tolerance.Global.EqualPoint)
            {
                this.rotation = Matrix3d.Rotation(angle, this.normal, this.basePoint);
                this.Entity.TransformBy(this.rotation);
                this.currentAngle = this.newAngle;
                this.newAngle = 0.0;
            }
            return true;
        }
    }
    internal sealed class StreamCache
    {

        static MemoryStream primaryStream = null;

        static MemoryStream secondaryStream = null;

        static object syncRoot;

        static int lowerBound;

        static int upperBound;
        static StreamCache()
        {
            StreamCache.lowerBound = int.MaxValue;
            StreamCache.upperBound = int.MinValue;
            StreamCache.syncRoot = Singleton.Instance();
        }
        internal static byte[] ReadAllBytes(System.IO.Stream stream)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }
    }
    internal static class Singleton
    {
        static readonly object lockObject = new object();
        internal static object Instance()
        {
            return Singleton.lockObject;
        }
    }
    public sealed class SplineDefinition
    {

        Tolerance tolerance = new Tolerance(1e-06, 1e-06);
        const double twoPi = 6.2831853071795862;

        int segmentsPerTurn;

        double pitch;

        double radius;

        double turns;

        double height;

        ToggleKind profile;

        Autodesk.AutoCAD.Geometry.Point3d basePoint;
        public SplineDefinition()
        {
            this.pitch = 1.0;
            this.segmentsPerTurn = 24;
            this.radius = 1.0;
            this.turns = 3.0;
            this.profile = ToggleKind.Circulo;
            this.basePoint = Autodesk.AutoCAD.Geometry.Point3d.Origin;
        }
        public SplineDefinition(
            Autodesk.AutoCAD.Geometry.Point3d basePoint,
            double radius,
            double height,
            double turns,
            ToggleKind profile,
            int segmentsPerTurn)
        {
            this.basePoint = basePoint;
            this.radius = radius;
            this.height = height;
            this.turns = turns;
            this.profile = profile;
            this.segmentsPerTurn = segmentsPerTurn;
            this.pitch = height / turns;
        }
        public Spline CreateSpline()
        {
            return SplineParameters.CreateSpline(this.basePoint, this.profile, this.pitch, this.turns, this.segmentsPerTurn, t => Math.Sqrt(Math.Max(0.0, this.radius * this.radius - this.pitch * t * this.pitch * t)));
        }
    }
    public sealed class ToleranceHolder
    {
        public ToleranceHolder()
        {
        }

        static Tolerance tolerance = new Tolerance(1e-06, 1e-06);
    }
    internal sealed class NativeMethods
    {

        internal const uint SetLastErrorFlag = 1024u;

        internal const uint ProcessFlag = 64u;

        internal const int NoFlags = 0;

        static bool checkedState;
        [StructLayout(LayoutKind.Sequential)]
        internal sealed class ProcessBasicInformation
        {

            internal IntPtr Reserved1;

            internal IntPtr PebBaseAddress;

            internal IntPtr Reserved2;

            internal IntPtr Reserved3;

            internal IntPtr UniqueProcessId;

            internal IntPtr InheritedFromUniqueProcessId;
        }
        internal delegate int QueryProcessInfoDelegate(IntPtr ProcessHandle, int ProcessInformationClass, NativeMethods.ProcessBasicInformation ProcessInformation, uint ProcessInformationLength, out uint ReturnLength);

        internal delegate int QueryDebugPortDelegate(IntPtr ProcessHandle, int ProcessInformationClass, out uint debugPort, uint ProcessInformationLength, out uint ReturnLength);

        internal delegate int IsDebuggerPresentDelegate();

        internal delegate int IsDebuggerPresentByHandleDelegate(IntPtr hProcess, ref int pbDebuggerPresent);

        internal delegate int EnumWindowProc(IntPtr wnd, IntPtr lParam);

        internal delegate int EnumWindowsDelegate(NativeMethods.EnumWindowProc lpEnumFunc, IntPtr lParam);
        [DllImport("kernel32.dll", EntryPoint = "SetLastError", ExactSpelling = true)]
        internal static extern void SetLastError(uint errorCode);
        [DllImport("kernel32.dll", EntryPoint = "CloseHandle", ExactSpelling = true)]
        internal static extern int CloseHandle(IntPtr handle);
        [DllImport("kernel32.dll", EntryPoint = "OpenProcess", ExactSpelling = true)]
        internal static extern IntPtr OpenProcess(uint desiredAccess, int inheritHandle, uint processId);
        [DllImport("kernel32.dll", EntryPoint = "GetCurrentProcessId", ExactSpelling = true)]
        internal static extern uint GetCurrentProcessId();
        [DllImport("kernel32.dll", EntryPoint = "LoadLibrary", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr LoadLibrary(string fileName);
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern NativeMethods.QueryProcessInfoDelegate GetQueryProcessInfo(IntPtr module, string procName);
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern NativeMethods.QueryDebugPortDelegate GetQueryDebugPort(IntPtr module, string procName);
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern NativeMethods.IsDebuggerPresentByHandleDelegate GetIsDebuggerPresentByHandle(IntPtr module, string procName);
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern NativeMethods.IsDebuggerPresentDelegate GetIsDebuggerPresent(IntPtr module, string procName);
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern NativeMethods.OutputDebugStringDelegate GetOutputDebugString(IntPtr module, string procName);
        [DllImport("kernel32.dll", EntryPoint = "GetProcAddress", ExactSpelling = true, CharSet = CharSet.Ansi)]
        internal static extern NativeMethods.EnumWindowsDelegate GetEnumWindows(IntPtr module, string procName);
        [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto)]
        internal static extern int GetClassName(IntPtr hWnd, StringBuilder className, int maxCount);
        internal delegate void OutputDebugStringDelegate([MarshalAs(UnmanagedType.LPStr)] string lpOutputString);

    }
    internal static class string_const
    {
        internal const string string_001 = "App.Splines.Properties.Resources";
        internal const string string_002 = "Contraer";
        internal const string string_003 = "Expandir";
        internal const string string_004 = "TT_ALTURA";
        internal const string string_005 = "TT_FINAL";
        internal const string string_006 = "TT_INICIAL";
        internal const string string_007 = "TT_MOSTRAR";
        internal const string string_008 = "TT_OCULTAR";
        internal const string string_009 = "TT_PASO";
        internal const string string_010 = "App.Splines";
        internal const string string_011 = "HELICE";
        internal const string string_012 = "Hélice";
        internal const string string_013 = "Helice";
        internal const string string_014 = "Tipo";
        internal const string string_015 = "OcultarVista";
        internal const string string_016 = "Perfil";
        internal const string string_017 = "Paso";
        internal const string string_018 = "Vueltas";
        internal const string string_019 = "Segmentos";
        internal const string string_020 = "DiametroInicial";
        internal const string string_021 = "DiametroFinal";
        internal const string string_022 = "Altura";
        internal const string string_023 = "GirarAlInsertar";
        internal const string string_024 = "Tipo";
        internal const string string_025 = "Cilíndrica";
        internal const string string_026 = "Cónica";
        internal const string string_027 = "Esférica";
        internal const string string_028 = "Perfil";
        internal const string string_029 = "Círculo";
        internal const string string_030 = "Cuadrado";
        internal const string string_031 = "Vueltas";
        internal const string string_032 = "Segmentos por vuelta";
        internal const string string_033 = "\nÁngulo de rotación: ";
        internal const string string_034 = "Diámetro";
        internal const string string_035 = "Inicial";
        internal const string string_036 = "Final";
        internal const string string_037 = "Paso o altura";
        internal const string string_038 = "Paso";
        internal const string string_039 = "Altura";
        internal const string string_040 = "Girar al insertar";
        internal const string string_041 = "Punto base <";
        internal const string string_042 = "Aceptar";
        internal const string string_043 = "Cancelar";
        internal const string string_044 = "<";
        internal const string string_045 = "\nPunto base: ";
        internal const string string_046 = "\n{0}: ";
    }
}
