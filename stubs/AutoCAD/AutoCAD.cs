// Stand-in for AutoCAD's managed API, written for App.Splines and not Autodesk's code: only the members the plug-in
// calls, doing their work in memory. The editor reads its prompts from the console; the profile lasts the session.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Vector3d
    {
        public readonly double X, Y, Z;
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
    }
    public struct Point3d
    {
        public static readonly Point3d Origin = new Point3d(0, 0, 0);
        public readonly double X, Y, Z;
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Point3d operator +(Point3d p, Vector3d v) => new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
        public Point3d TransformBy(Matrix3d m) => new Point3d(m.M[0] * X + m.M[1] * Y + m.M[2] * Z + m.M[3],
            m.M[4] * X + m.M[5] * Y + m.M[6] * Z + m.M[7], m.M[8] * X + m.M[9] * Y + m.M[10] * Z + m.M[11]);
    }
    public class Point3dCollection : List<Point3d> { }
    public struct CoordinateSystem3d
    {
        public readonly Vector3d Zaxis;
        public CoordinateSystem3d(Vector3d zaxis) { Zaxis = zaxis; }
    }

    // Rows of a 3x3 part and a translation.
    public struct Matrix3d
    {
        internal readonly double[] M;
        Matrix3d(double[] m) { M = m; }
        public static Matrix3d Identity => new Matrix3d(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0 });
        /// <summary>
        /// Only the z axis is carried here, while AutoCAD's CoordinateSystem3d also gives the
        /// origin and the x and y axes.
        /// </summary>
        public CoordinateSystem3d CoordinateSystem3d => new CoordinateSystem3d(new Vector3d(M[2], M[6], M[10]));

        public static Matrix3d Rotation(double angle, Vector3d axis, Point3d center)
        {
            double l = Math.Sqrt(axis.X * axis.X + axis.Y * axis.Y + axis.Z * axis.Z), x = axis.X / l, y = axis.Y / l, z = axis.Z / l;
            double c = Math.Cos(angle), s = Math.Sin(angle), t = 1 - c;
            Matrix3d m = new Matrix3d(new[] { t * x * x + c, t * x * y - s * z, t * x * z + s * y, 0, t * x * y + s * z, t * y * y + c,
                t * y * z - s * x, 0, t * x * z - s * y, t * y * z + s * x, t * z * z + c, 0 });
            Point3d turned = center.TransformBy(m);
            m.M[3] = center.X - turned.X; m.M[7] = center.Y - turned.Y; m.M[11] = center.Z - turned.Z;
            return m;
        }
    }
    public struct Tolerance
    {
        public static readonly Tolerance Global = new Tolerance(1e-12, 1e-10);
        public readonly double EqualPoint;
        /// <summary>
        /// The vector tolerance is dropped in this stub, while AutoCAD's Tolerance also keeps it as
        /// EqualVector.
        /// </summary>
        public Tolerance(double equalVector, double equalPoint) { EqualPoint = equalPoint; }
    }
}

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite }
    public abstract class DBObject { }
    public abstract class Entity : DBObject
    {
        public abstract void TransformBy(Matrix3d transform);
    }
    public class Spline : Entity
    {
        readonly Point3dCollection fitPoints = new Point3dCollection();
        /// <summary>
        /// The order and fit tolerance are ignored in this stub and only the fit points are kept,
        /// whereas AutoCAD builds the spline with the given order and fit tolerance.
        /// </summary>
        public Spline(Point3dCollection fitPoints, int order, double fitTolerance) { this.fitPoints.AddRange(fitPoints); }
        public int NumFitPoints => fitPoints.Count;
        public Point3d GetFitPointAt(int index) => fitPoints[index];
        public object Clone() => new Spline(fitPoints, 4, 0.0);
        public override void TransformBy(Matrix3d transform) { for (int i = 0; i < fitPoints.Count; i++) fitPoints[i] = fitPoints[i].TransformBy(transform); }
    }
    public struct ObjectId { internal DBObject Object; }
    public class BlockTableRecord : DBObject
    {
        public readonly List<Entity> Entities = new List<Entity>();
        public ObjectId AppendEntity(Entity entity) { Entities.Add(entity); return new ObjectId { Object = entity }; }
    }
    public static class SymbolUtilityServices
    {
        public static ObjectId GetBlockModelSpaceId(Database database) => new ObjectId { Object = database.ModelSpace };
    }
    public class Database
    {
        public readonly BlockTableRecord ModelSpace = new BlockTableRecord();
        public int Luprec { get; set; } = 4;
        public TransactionManager TransactionManager { get; } = new TransactionManager();
    }
    public class TransactionManager
    {
        public Transaction StartTransaction() => new Transaction();
    }
    // Every change stands at once in memory: a transaction has nothing to commit or undo.
    public class Transaction : IDisposable
    {
        /// <summary>
        /// The open mode is ignored and the stored object is handed back as is, unlike AutoCAD,
        /// which throws when an object opened for read is changed.
        /// </summary>
        public DBObject GetObject(ObjectId id, OpenMode mode) => id.Object;
        public void AddNewlyCreatedDBObject(DBObject obj, bool add) { }
        public void Commit() { }
        public void Dispose() { }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus { None, OK, Cancel }
    public enum SamplerStatus { OK, NoChange, Cancel }
    public enum CursorType { RubberBand }
    [Flags] public enum UserInputControls { NullResponseAccepted = 8 }
    public class PromptResult { public PromptStatus Status; }
    public class PromptDoubleResult : PromptResult { public double Value; }
    public class PromptPointResult : PromptResult { public Point3d Value; }
    public class Editor
    {
        public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;

        // Up to `count` numbers, comma-separated: None for an empty line.
        internal static PromptStatus Read(string prompt, int count, out double[] values)
        {
            Console.Write(prompt);
            string line = Console.ReadLine();
            string[] parts = (line ?? "").Split(',');
            values = new double[3];
            if (string.IsNullOrWhiteSpace(line)) return line == null ? PromptStatus.Cancel : PromptStatus.None;
            for (int i = 0; i < parts.Length; i++)
                if (i >= count || !double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i])) return PromptStatus.Cancel;
            return PromptStatus.OK;
        }

        public PromptDoubleResult GetDistance(string prompt) => new PromptDoubleResult { Status = Read(prompt, 1, out double[] v), Value = v[0] };
        public PromptPointResult GetPoint(string prompt) => new PromptPointResult { Status = Read(prompt, 3, out double[] v), Value = new Point3d(v[0], v[1], v[2]) };
        public EditorUserInteraction StartUserInteraction(Control control) => new EditorUserInteraction(control);

        public PromptResult Drag(EntityJig jig)
        {
            JigPrompts prompts = new JigPrompts();
            // Samples and updates the jig once from one typed answer, unlike AutoCAD, which keeps
            // calling Sampler and Update as the cursor moves until the user picks or cancels.
            if (jig.Sampler(prompts) == SamplerStatus.OK) jig.Update();
            return new PromptResult { Status = prompts.Status };
        }
    }
    public class EditorUserInteraction : IDisposable
    {
        readonly Control control;
        internal EditorUserInteraction(Control control) { this.control = control; control.Enabled = false; }
        public void Dispose() => control.Enabled = true;
    }
    public abstract class EntityJig
    {
        protected EntityJig(Entity entity) { Entity = entity; }
        protected Entity Entity { get; }
        public Entity GetEntity() => Entity;
        protected internal abstract SamplerStatus Sampler(JigPrompts prompts);
        protected internal abstract bool Update();
    }
    public class JigPromptAngleOptions
    {
        public string Message;
        public double DefaultValue;
        public Point3d BasePoint;
        public bool UseBasePoint;
        public CursorType Cursor;
        public UserInputControls UserInputControls;
        public JigPromptAngleOptions(string message) { Message = message; }
    }
    public class JigPrompts
    {
        internal PromptStatus Status;

        // In degrees.
        public PromptDoubleResult AcquireAngle(JigPromptAngleOptions options)
        {
            Status = Editor.Read(options.Message, 1, out double[] v);
            if (Status == PromptStatus.None && (options.UserInputControls & UserInputControls.NullResponseAccepted) == 0) Status = PromptStatus.Cancel;
            return new PromptDoubleResult { Status = Status, Value = v[0] * Math.PI / 180 };
        }
    }
}

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
        public static UserConfigurationManager UserConfigurationManager { get; set; } = new UserConfigurationManager();
        /// <summary>
        /// Shows the form with no owner window, unlike AutoCAD, which parents the dialog to its
        /// main window.
        /// </summary>
        public static DialogResult ShowModalDialog(Form formToShow) => formToShow.ShowDialog();
    }
    public class DocumentCollection
    {
        public Document MdiActiveDocument { get; } = new Document();
    }
    public class Document
    {
        public Database Database { get; } = new Database();
        public Editor Editor { get; } = new Editor();
    }
    public class UserConfigurationManager
    {
        readonly IConfigurationSection profile = new ConfigurationSection();
        public IConfigurationSection OpenCurrentProfile() => profile;
    }
    public interface IConfigurationSection
    {
        bool ContainsSubsection(string name);
        IConfigurationSection OpenSubsection(string name);
        IConfigurationSection CreateSubsection(string name);
        object ReadProperty(string name, object defaultValue);
        void WriteProperty(string name, object value);
    }
    class ConfigurationSection : IConfigurationSection
    {
        readonly Dictionary<string, IConfigurationSection> subsections = new Dictionary<string, IConfigurationSection>();
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();
        public bool ContainsSubsection(string name) => subsections.ContainsKey(name);
        public IConfigurationSection OpenSubsection(string name) => subsections[name];
        public IConfigurationSection CreateSubsection(string name) => subsections[name] = new ConfigurationSection();
        public object ReadProperty(string name, object defaultValue) => properties.TryGetValue(name, out object value) ? value : defaultValue;
        public void WriteProperty(string name, object value) => properties[name] = value;
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }
}

namespace Autodesk.Windows
{
    public delegate bool TaskDialogCallback();
}

namespace Autodesk.Internal.Windows
{
    public class ControlToolTip : ToolTip { }
}
