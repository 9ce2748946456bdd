using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Globalization;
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
                System.IO.Stream stream;
                byte[] assemblyBytes;
                foreach (string resourceName in assembly.GetManifestResourceNames())
                {
                    if (string.Compare(assemblyName, resourceName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        stream = assembly.GetManifestResourceStream(resourceName);
                        assemblyBytes = StreamCache.rp(stream);
                        AssemblyLoader.loadedAssembly = Assembly.Load(assemblyBytes);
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
                    ResourceManager resourceManager = new ResourceManager(string_const.string_001, typeof(LocalizedStrings).Assembly);
                    LocalizedStrings.resourceMan = resourceManager;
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
                object @object = LocalizedStrings.ResourceManager.GetObject(string_const.string_002, LocalizedStrings.resourceCulture);
                return (Bitmap)@object;
            }
        }

        internal static Bitmap Expandir
        {
            get
            {
                object @object = LocalizedStrings.ResourceManager.GetObject(string_const.string_003, LocalizedStrings.resourceCulture);
                return (Bitmap)@object;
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
        ToggleKind02 profile;
        Autodesk.AutoCAD.Geometry.Point3d basePoint;
        public SplineParameters()
        {
            pitch = 1d;
            segmentsPerTurn = 24;
            startRadius = 1d;
            endRadius = 1d;
            turns = 3d;
            profile = ToggleKind02.Circulo;
            basePoint = Autodesk.AutoCAD.Geometry.Point3d.Origin;
            height = pitch * turns;
        }
        public SplineParameters(
            Autodesk.AutoCAD.Geometry.Point3d basePoint,
            double startRadius,
            double endRadius,
            double pitch,
            double turns,
            ToggleKind02 profile,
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
    }
    internal sealed class EmbeddedResourceBytes
    {
        internal static readonly byte[] resourceBytes;
        static EmbeddedResourceBytes()
        {
            if (EmbeddedResourceBytes.resourceBytes == null)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                System.IO.Stream stream = assembly.GetManifestResourceStream(string.Concat(assembly.GetName().Name, assembly.GetName().Name));
                EmbeddedResourceBytes.resourceBytes = StreamCache.rp(stream);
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
        System.Windows.Forms.CheckBox optionCheckBox;

        Button actionButton;
        double pitch;
        int segments;
        double startRadius;
        double endRadius;
        double turns;
        double height;
        ToggleKind02 profile;
        Autodesk.AutoCAD.Geometry.Point3d basePoint;
        StepKind03 step;
        ModeKind01 mode;
        bool initialized;
        bool optionChecked;
        bool configFlag;
        Autodesk.Internal.Windows.ControlToolTip toolTip;
        static Autodesk.Windows.TaskDialogCallback taskDialogCallback;
        public SplineSettingsForm()
        {
            this.ql();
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
            this.mode = ModeKind01.Milimetros;
            this.profile = ToggleKind02.Circulo;
            this.step = StepKind03.No;
            this.optionChecked = false;
            try
            {
                ConfigSection @object = new ConfigSection(string_const.string_013);
                switch (@object.aui(string_const.string_014))
                {
                    case 0:
                        this.mode = ModeKind01.Milimetros;
                        break;
                    case 1:
                        this.mode = ModeKind01.Metros;
                        break;
                    default:
                        this.mode = ModeKind01.Pied;
                        break;
                }
                this.configFlag = (@object.aui(string_const.string_015) == 0);
                this.profile = ((@object.aui(string_const.string_016) == 0) ? ToggleKind02.Cuadrado : ToggleKind02.Circulo);
                this.step = ((@object.aui(string_const.string_017) == 0) ? StepKind03.No : StepKind03.Si);
                this.turns = @object.nz(string_const.string_018, 3.0);
                this.segments = @object.ny(string_const.string_019, 24);
                this.startRadius = 0.5 * @object.nz(string_const.string_020, 2.0);
                this.endRadius = 0.5 * @object.nz(string_const.string_021, 2.0);
                this.height = @object.nz(string_const.string_022, 3.0);
                this.optionChecked = (@object.aui(string_const.string_023) == 1);
            }
            catch
            {
            }
            if (this.mode == ModeKind01.Milimetros)
            {
                this.endRadius = this.startRadius;
            }
            else if (this.mode == ModeKind01.Pied)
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
            this.optionCheckBox.Checked = this.optionChecked;
            switch (this.mode)
            {
                case ModeKind01.Milimetros:
                    this.milimetrosRadioButton.Checked = true;
                    break;
                case ModeKind01.Metros:
                    this.metrosRadioButton.Checked = true;
                    break;
                default:
                    this.piedRadioButton.Checked = true;
                    this.step = StepKind03.Si;
                    break;
            }
            if (this.profile == ToggleKind02.Cuadrado)
            {
                this.squareRadioButton.Checked = true;
            }
            else
            {
                this.circleRadioButton.Checked = true;
            }
            if (this.step == StepKind03.No)
            {
                this.noRadioButton.Checked = true;
                this.aum(true);
            }
            else
            {
                this.yesRadioButton.Checked = true;
                this.aum(false);
                if (this.mode == ModeKind01.Pied)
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
            this.qn();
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
            {
                Autodesk.AutoCAD.Geometry.CoordinateSystem3d coordinateSystem = ucs.CoordinateSystem3d;
                this.normal = coordinateSystem.Zaxis;
            }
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
            double num = this.newAngle;
            Autodesk.AutoCAD.Geometry.Tolerance tolerance = Autodesk.AutoCAD.Geometry.Tolerance.Global;
            if (num > tolerance.EqualPoint)
            {
                Autodesk.AutoCAD.Geometry.Vector3d axis = this.normal;
                double angle = this.newAngle - this.currentAngle;
                Autodesk.AutoCAD.DatabaseServices.Entity entity = this.Entity;
                this.rotation = Autodesk.AutoCAD.Geometry.Matrix3d.Rotation(angle, axis, this.basePoint);
                entity.TransformBy(this.rotation);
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
            StreamCache.syncRoot = Singleton47.apq();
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

        ToggleKind02 profile;

        Autodesk.AutoCAD.Geometry.Point3d basePoint;
        public SplineDefinition()
        {
            this.pitch = 1.0;
            this.segmentsPerTurn = 24;
            this.radius = 1.0;
            this.turns = 3.0;
            this.profile = ToggleKind02.Circulo;
            this.basePoint = Autodesk.AutoCAD.Geometry.Point3d.Origin;
        }
        public SplineDefinition(
            Autodesk.AutoCAD.Geometry.Point3d basePoint,
            double radius,
            double height,
            double turns,
            ToggleKind02 profile,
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
}
