/*
 * Exception message is the NotImplementInterface resource format filled with TInterface's simple
 * type name; the parameterless form passes a null inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Jalmenex.ExternalInterfaces;

[Serializable]
public class NotImplementInterfaceException<TInterface> : Exception
{
    public NotImplementInterfaceException() : this(null) { }

    public NotImplementInterfaceException(Exception inner) : base(string.Format(Properties.Resources.NotImplementInterface, typeof(TInterface).Name), inner) { }

    protected NotImplementInterfaceException(SerializationInfo info, StreamingContext context) : base(info, context) { }
}
