// Stand-in for the instrument-model types of the outside assembly Keysight.BenchVue.Common
// (namespace Keysight.BenchVue.Common.GenericProxy.XMLProxy): the model definitions are read from
// the data file DAQScpiMap.xml into a tree of blocks and properties.
//
// File format: <Models> holds one <Block Name="model" Models="other names"> per instrument model
// and <Template Name> elements. A <Block> has Name, optional BlockType, <Property Name Command
// Query Default> children and child blocks; Use="template" copies a template's content into it. A
// child block named "*" stands for every child name not written out (for example the channels of a
// module).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Keysight.BenchVue.Common.GenericProxy.XMLProxy
{
    /// <summary>
    /// One setting of a block: the instrument's command and query, and its default value.
    /// </summary>
    public class SettingProperty
    {
        public string Name { get; set; }
        public string CommandString { get; set; }
        public string QueryString { get; set; }
        public string DefaultValue { get; set; }
    }

    /// <summary>
    /// A block of an instrument's settings tree.
    /// </summary>
    public class SettingBlock
    {
        readonly List<SettingBlock> _blocks = new List<SettingBlock>();
        readonly List<SettingProperty> _properties = new List<SettingProperty>();
        readonly Dictionary<string, SettingBlock> _templateCopies = new Dictionary<string, SettingBlock>();

        public string Name { get; set; }

        public string BlockType { get; set; }

        public IEnumerable<string> GetAllBlock
        {
            get { return _blocks.Where(b => b.Name != "*").Select(b => b.Name).ToList(); }
        }

        public IList<string> GetAllProperties
        {
            get { return _properties.Select(p => p.Name).ToList(); }
        }

        /// <summary>
        /// The child block of that name, else a copy of the "*" template under that name, else null.
        /// </summary>
        public SettingBlock GetSettingBlock(string name)
        {
            SettingBlock block = _blocks.FirstOrDefault(b => b.Name == name);
            SettingBlock template = _blocks.FirstOrDefault(b => b.Name == "*");
            if (block != null || template == null || name == null)
            {
                return block;
            }
            lock (_templateCopies)
            {
                if (!_templateCopies.TryGetValue(name, out block))
                {
                    block = new SettingBlock();
                    template.CopyTo(block, name);
                    _templateCopies[name] = block;
                }
            }
            return block;
        }

        public SettingProperty GetProperty(string name)
        {
            return _properties.FirstOrDefault(p => p.Name == name);
        }

        internal void CopyTo(SettingBlock target, string name)
        {
            target.Name = name;
            target.BlockType = BlockType;
            target._blocks.AddRange(_blocks);
            target._properties.AddRange(_properties);
        }

        /// <summary>
        /// Fills the block from the element: first the content of the template its Use attribute
        /// names (which may use another), then its own properties and child blocks.
        /// </summary>
        internal static void Read(XElement element, SettingBlock block, IDictionary<string, XElement> templates)
        {
            string use = (string)element.Attribute("Use");
            if (use != null)
            {
                Read(templates[use], block, templates);
            }
            block.Name = (string)element.Attribute("Name");
            block.BlockType = (string)element.Attribute("BlockType") ?? "";
            foreach (XElement property in element.Elements("Property"))
            {
                block._properties.Add(new SettingProperty
                {
                    Name = (string)property.Attribute("Name"),
                    CommandString = (string)property.Attribute("Command") ?? "",
                    QueryString = (string)property.Attribute("Query") ?? "",
                    DefaultValue = (string)property.Attribute("Default") ?? ""
                });
            }
            foreach (XElement child in element.Elements("Block"))
            {
                var childBlock = new SettingBlock();
                Read(child, childBlock, templates);
                block._blocks.Add(childBlock);
            }
        }
    }

    /// <summary>
    /// The settings tree of one instrument model.
    /// </summary>
    public class InstStaticData : SettingBlock
    {
    }

    /// <summary>
    /// Reads the model definitions from DAQScpiMap.xml, found beside this assembly or in the
    /// application's folder, once per model.
    /// </summary>
    public class StaticDataManager
    {
        public const string DataFileName = "DAQScpiMap.xml";
        static readonly StaticDataManager instance = new StaticDataManager();
        readonly Dictionary<string, InstStaticData> _models = new Dictionary<string, InstStaticData>();

        public static StaticDataManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The model's tree, or null when the data file does not define the model.
        /// </summary>
        public InstStaticData GetInstStaticData(string modelNo)
        {
            lock (_models)
            {
                InstStaticData data;
                if (!_models.TryGetValue(modelNo, out data))
                {
                    XElement root = XDocument.Load(DataFilePath()).Root;
                    XElement model = root.Elements("Block").FirstOrDefault(e =>
                        ((string)e.Attribute("Name") + " " + (string)e.Attribute("Models")).Split(' ').Contains(modelNo));
                    if (model != null)
                    {
                        data = new InstStaticData();
                        SettingBlock.Read(model, data, root.Elements("Template").ToDictionary(t => (string)t.Attribute("Name")));
                        data.Name = modelNo;
                    }
                    _models[modelNo] = data;
                }
                return data;
            }
        }

        static string DataFilePath()
        {
            string besideAssembly = Path.Combine(Path.GetDirectoryName(typeof(StaticDataManager).Assembly.Location), DataFileName);
            return File.Exists(besideAssembly) ? besideAssembly : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DataFileName);
        }
    }

    /// <summary>
    /// The instrument an application connects to: a VISA-style address, for a socket connection
    /// "TCPIP0::host::port::SOCKET", and its model number.
    /// </summary>
    public class InstrumentResource
    {
        public InstrumentResource(string address, string modelNo, bool isSimulated = false)
        {
            Address = address;
            ModelNo = modelNo;
            IsSimulated = isSimulated;
        }

        public string Address { get; private set; }
        public string ModelNo { get; private set; }
        public bool IsSimulated { get; private set; }
    }
}
