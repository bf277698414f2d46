using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Engineer.Tools
{
    /// <summary>
    /// Lets the binary formatter build only what the program's own files hold: its own types,
    /// plain values, and the framework's lists and dictionaries of those. Any other type named in
    /// a project, preset or output settings file stops the load before an object of it is made.
    /// </summary>
    public sealed class DataFileBinder : SerializationBinder
    {
        private static readonly string[] Collections =
        {
            "System.Collections.Generic.List`1",
            "System.Collections.Generic.Dictionary`2",
            "System.Collections.Generic.KeyValuePair`2",
            "System.Collections.Generic.GenericEqualityComparer`1",
            "System.Collections.ObjectModel.Collection`1"
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsDataType(type))
            {
                throw new SerializationException("The file holds " + typeName + ", which is no part of the program's data.");
            }
            return type;
        }

        private static bool IsDataType(Type type)
        {
            if (type.IsArray)
            {
                return IsDataType(type.GetElementType());
            }
            if (type.IsGenericType)
            {
                return type.Assembly == typeof(object).Assembly
                    && Collections.Contains(type.GetGenericTypeDefinition().FullName)
                    && type.GetGenericArguments().All(IsDataType);
            }
            return type.Assembly == typeof(DataFileBinder).Assembly || type.IsPrimitive || type.IsEnum || type == typeof(string);
        }
    }
}
