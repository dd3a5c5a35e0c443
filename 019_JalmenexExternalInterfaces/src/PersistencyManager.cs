/*
 * Saves and loads PersistentDocument through Serializer. OnSerializing runs before a save and
 * OnDeserialized after a load. Saving with no document, or loading an object that is not an
 * NPersistentDocument, throws SerializationException; otherwise both methods return true.
 */
using System.IO;
using System.Runtime.Serialization;
using Nevron.Diagram.Extensions;
using Nevron.Serialization;

namespace Jalmenex.ExternalInterfaces;

public class PersistencyManager : NPersistencyManager
{
    public override bool SaveToStream(Stream stream, PersistencyFormat format, INSerializationFilter filter)
    {
        NPersistentDocument persistentDocument = PersistentDocument;
        
        if(persistentDocument is null)
            throw new SerializationException();

        persistentDocument.OnSerializing();

        Serializer.SaveToStream(persistentDocument, stream, format, filter);

        return true;
    }

    public override bool LoadFromStream(Stream stream, PersistencyFormat format, INSerializationFilter filter)
    {
        object obj = Serializer.LoadFromStream(typeof(NPersistentDocument), stream, format, filter);

        var persistentDocument = obj as NPersistentDocument ?? throw new SerializationException();

        persistentDocument.OnDeserialized();

        // The document is assigned only after OnDeserialized has run on it.
        PersistentDocument = persistentDocument;

        return true;
    }
}
