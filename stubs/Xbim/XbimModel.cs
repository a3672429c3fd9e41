// Replacement for the xBIM toolkit's Xbim.IO model: an in-memory IFC 2x3 model whose instances are made in
// transactions (rolled back unless committed), validated for the inverse relations the exporter's entities
// need, and saved as an IFC STEP (ISO 10303-21) file, or that file zipped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Numerics;
using System.Text;
using Xbim.Common.Logging;
using Xbim.Ifc2x3.ActorResource;
using Xbim.Ifc2x3.Kernel;
using Xbim.Ifc2x3.UtilityResource;
using Xbim.XbimExtensions;
using Xbim.XbimExtensions.Interfaces;

namespace Xbim.IO
{
    public enum XbimStorageType
    {
        IFC,
        IFCXML,
        IFCZIP
    }

    public class XbimInstanceCollection : IEnumerable<IPersistIfcEntity>
    {
        private readonly XbimModel _model;
        internal readonly List<PersistIfcEntity> Items = new List<PersistIfcEntity>();
        private int _nextLabel = 1;

        internal XbimInstanceCollection(XbimModel model)
        {
            _model = model;
        }

        /// <summary>A new instance of <typeparamref name="T"/>, made in the open transaction; a rooted
        /// entity gets a new GlobalId and the model's owner history.</summary>
        public T New<T>() where T : PersistIfcEntity, new()
        {
            var tx = _model.CurrentTransaction;
            if (tx == null)
                throw new InvalidOperationException("Instances can only be created inside a transaction.");
            T e = Add(new T());
            if (e is IfcRoot root)
            {
                root.GlobalId = XbimModel.NewGlobalId();
                root.OwnerHistory = _model.OwnerHistory;
            }
            tx.Created.Add(e);
            return e;
        }

        internal T Add<T>(T e) where T : PersistIfcEntity
        {
            e.EntityLabel = _nextLabel++;
            e.ModelOf = _model;
            Items.Add(e);
            return e;
        }

        public IEnumerable<T> OfType<T>() => Items.OfType<T>();

        public IEnumerator<IPersistIfcEntity> GetEnumerator() => Items.Cast<IPersistIfcEntity>().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class XbimReadWriteTransaction : IDisposable
    {
        private readonly XbimModel _model;
        internal readonly List<PersistIfcEntity> Created = new List<PersistIfcEntity>();
        private bool _done;

        public string Name { get; }

        internal XbimReadWriteTransaction(XbimModel model, string name)
        {
            _model = model;
            Name = name;
        }

        /// <summary>The instances made in this transaction.</summary>
        public IEnumerable<IPersistIfcEntity> Modified() => Created.ToArray();

        public void Commit()
        {
            _done = true;
            _model.CurrentTransaction = null;
        }

        /// <summary>Without a commit, the instances made in the transaction are taken out of the model.</summary>
        public void Dispose()
        {
            if (_done)
                return;
            _done = true;
            foreach (var e in Created)
                _model.Instances.Items.Remove(e);
            _model.CurrentTransaction = null;
        }
    }

    public class XbimModel
    {
        private const string Base64 = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_$";

        public XbimInstanceCollection Instances { get; }
        public IfcPersonAndOrganization DefaultOwningUser { get; }
        public IfcApplication DefaultOwningApplication { get; }
        internal IfcOwnerHistory OwnerHistory { get; }
        internal XbimReadWriteTransaction CurrentTransaction { get; set; }

        private XbimModel()
        {
            Instances = new XbimInstanceCollection(this);
            DefaultOwningUser = Instances.Add(new IfcPersonAndOrganization
            {
                ThePerson = Instances.Add(new IfcPerson()),
                TheOrganization = Instances.Add(new IfcOrganization())
            });
            DefaultOwningApplication = Instances.Add(new IfcApplication { ApplicationDeveloper = Instances.Add(new IfcOrganization()) });
            OwnerHistory = Instances.Add(new IfcOwnerHistory
            {
                OwningUser = DefaultOwningUser,
                OwningApplication = DefaultOwningApplication,
                CreationDate = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds()
            });
        }

        /// <summary>A model held in memory only, until it is saved.</summary>
        public static XbimModel CreateTemporaryModel()
        {
            return new XbimModel();
        }

        public IfcProject IfcProject => Instances.OfType<IfcProject>().FirstOrDefault();

        public XbimReadWriteTransaction BeginTransaction(string name)
        {
            if (CurrentTransaction != null)
                throw new InvalidOperationException("A transaction is already open: " + CurrentTransaction.Name);
            return CurrentTransaction = new XbimReadWriteTransaction(this, name);
        }

        /// <summary>Checks <paramref name="entities"/>; writes one line per error to <paramref name="log"/>
        /// and returns the number of errors.</summary>
        public int Validate(IEnumerable<IPersistIfcEntity> entities, TextWriter log, ValidationFlags flags)
        {
            int errors = 0;
            if ((flags & ValidationFlags.Inverses) == 0)
                return 0;
            foreach (var e in entities.OfType<PersistIfcEntity>())
            {
                foreach (var message in e.BrokenInverses())
                {
                    string line = "#" + e.EntityLabel + "=" + e.GetType().Name + ": " + message;
                    log.WriteLine(line);
                    XbimLog.Write(line);
                    errors++;
                }
            }
            return errors;
        }

        public void SaveAs(string fileName, XbimStorageType storageType)
        {
            switch (storageType)
            {
                case XbimStorageType.IFC:
                    File.WriteAllText(fileName, StepText(Path.GetFileName(fileName)), new UTF8Encoding(false));
                    break;
                case XbimStorageType.IFCZIP:
                    using (var zip = ZipFile.Open(fileName, ZipArchiveMode.Create))
                    {
                        string inner = Path.ChangeExtension(Path.GetFileName(fileName), ".ifc");
                        using (var w = new StreamWriter(zip.CreateEntry(inner).Open(), new UTF8Encoding(false)))
                            w.Write(StepText(inner));
                    }
                    break;
                default:
                    // Saving as IFCXML throws in this stub, whereas the xBIM model can write
                    // ifcXML.
                    throw new NotSupportedException("This IFC model is saved as IFC or IFCZIP only, not as " + storageType + ".");
            }
        }

        public void Close()
        {
            CurrentTransaction = null;
            Instances.Items.Clear();
        }

        private string StepText(string name)
        {
            var sb = new StringBuilder();
            sb.Append("ISO-10303-21;\nHEADER;\n");
            sb.Append("FILE_DESCRIPTION(('ViewDefinition [CoordinationView]'),'2;1');\n");
            sb.Append("FILE_NAME(");
            Step.String(sb, name);
            sb.Append(',');
            Step.String(sb, DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture));
            sb.Append(",(");
            Step.String(sb, DefaultOwningUser.ThePerson.FamilyName ?? "");
            sb.Append("),(");
            Step.String(sb, DefaultOwningUser.TheOrganization.Name ?? "");
            sb.Append("),'Xbim',");
            Step.String(sb, DefaultOwningApplication.ApplicationFullName ?? "");
            sb.Append(",'');\nFILE_SCHEMA(('IFC2X3'));\nENDSEC;\nDATA;\n");
            foreach (var e in Instances.Items.OrderBy(i => i.EntityLabel))
                sb.Append(e.ToStep()).Append('\n');
            sb.Append("ENDSEC;\nEND-ISO-10303-21;\n");
            return sb.ToString();
        }

        /// <summary>A new GUID in the 22-character IFC form (base 64 with the IFC alphabet).</summary>
        internal static string NewGlobalId()
        {
            var n = BigInteger.Parse("0" + Guid.NewGuid().ToString("N"), NumberStyles.HexNumber);
            var chars = new char[22];
            for (int i = 21; i >= 0; i--)
            {
                chars[i] = Base64[(int)(n & 63)];
                n >>= 6;
            }
            return new string(chars);
        }
    }
}

namespace Xbim.Common.Logging
{
    /// <summary>Where the model's messages (validation errors) go besides the caller's writer: the trace.</summary>
    public static class XbimLog
    {
        public static void Write(string message)
        {
            System.Diagnostics.Trace.WriteLine("Xbim: " + message);
        }
    }
}
