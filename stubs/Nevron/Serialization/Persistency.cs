// Stand-in for Nevron persistency: documents saved and loaded whole with the binary formatter.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace Nevron.Serialization
{
    public enum PersistencyFormat { Binary, XML, CustomBinary, CustomXML }

    public interface INSerializationFilter
    {
    }

    public class NSerializer
    {
        public void SaveToStream(object obj, Stream stream, PersistencyFormat format, INSerializationFilter filter)
            => new BinaryFormatter().Serialize(stream, obj);

        public object LoadFromStream(Type type, Stream stream, PersistencyFormat format, INSerializationFilter filter)
            => new BinaryFormatter().Deserialize(stream);
    }
}

namespace Nevron.Diagram.Extensions
{
    using Nevron.Serialization;

    /// <summary>A named object saved in a persistent document.</summary>
    [Serializable]
    public class NPersistentSection
    {
        public NPersistentSection(string name, object obj) { Name = name; Object = obj; }
        public string Name { get; }
        public object Object { get; }
    }

    [Serializable]
    public class NPersistentSectionCollection : List<NPersistentSection>
    {
        public NPersistentSection GetByName(string name) => this.FirstOrDefault(section => section.Name == name);
    }

    [Serializable]
    public class NPersistentDocument
    {
        public NPersistentSectionCollection Sections { get; } = new NPersistentSectionCollection();
        public virtual void OnSerializing() { }
        public virtual void OnDeserialized() { }
    }

    public class NPersistencyManager
    {
        public NPersistentDocument PersistentDocument { get; set; }

        protected NSerializer Serializer { get; } = new NSerializer();

        public bool SaveToStream(Stream stream) => SaveToStream(stream, PersistencyFormat.Binary, null);

        public bool LoadFromStream(Stream stream) => LoadFromStream(stream, PersistencyFormat.Binary, null);

        public virtual bool SaveToStream(Stream stream, PersistencyFormat format, INSerializationFilter filter)
        {
            PersistentDocument.OnSerializing();
            Serializer.SaveToStream(PersistentDocument, stream, format, filter);
            return true;
        }

        public virtual bool LoadFromStream(Stream stream, PersistencyFormat format, INSerializationFilter filter)
        {
            if (!(Serializer.LoadFromStream(typeof(NPersistentDocument), stream, format, filter) is NPersistentDocument document))
                return false;
            document.OnDeserialized();
            PersistentDocument = document;
            return true;
        }
    }
}
