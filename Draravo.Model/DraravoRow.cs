/*
 * DraravoRow is a row of named fields, mapping string keys to object values in a dictionary, and
 * supports both binary serialization and XML serialization. WriteXml writes each field as an item
 * element with key and type attributes and the value serialized by XmlSerializer inside it. A null
 * field is written with a marker type and no content. ReadXml reverses this, creating a serializer
 * for each item's type. Type names resolve only within the core library and this assembly, and an
 * unknown name raises FormatException. Enumerating a row yields the dictionary's key/value
 * entries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Draravo.Model
{
    [Serializable]
    public class DraravoRow : IEnumerable, ISerializable, IXmlSerializable
    {
        /// <summary>
        /// This marker is written as the type for a null value. DeserializeValue recognises it and
        /// returns null without reading any content.
        /// </summary>
        private const string NullValue = "EWI.WebService.NullType";
        private readonly Dictionary<string, object> _fields = new Dictionary<string, object>();

        public object this[string idx]
        {
            // Reading a missing key throws KeyNotFoundException, while setting a key adds or
            // replaces it.
            get { return _fields[idx]; }
            set { _fields[idx] = value; }
        }

        public int FieldCount
        {
            get { return _fields.Count; }
        }

        public override string ToString()
        {
            var ret = new StringBuilder();
            // A null value appends nothing, so fields a=1 and b=null give "a=1;b=;".
            foreach (var column in Headings)
            {
                ret.Append(column);
                ret.Append("=");
                ret.Append(this[column]);
                ret.Append(";");
            }
            return ret.ToString();
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            foreach (var entry in _fields)
            {
                // Each value must be serializable by whichever formatter is in use.
                info.AddValue(entry.Key, entry.Value);
            }
        }

        /// <summary>
        /// Only this row's headings are compared: extra columns in otherRow are ignored, and one it
        /// lacks throws KeyNotFoundException. The static Equals treats nulls as equal and compares
        /// boxed values by type, so a boxed int 1 does not match a long 1.
        /// </summary>
        public bool Matches(DraravoRow otherRow)
        {
            foreach (string column in Headings)
            {
                if(!Equals(this[column], otherRow[column]))
                {
                    return false;
                }
            }

            return true;
        }
        public IEnumerator GetEnumerator()
        {
            // Each element is a KeyValuePair<string, object> returned as object.
            return _fields.GetEnumerator();
        }

        public IEnumerable<string> Headings
        {
            get { return _fields.Keys; }
        }

        public bool ContainsKey(string key)
        {
            return _fields.ContainsKey(key);
        }

        public XmlSchema GetSchema()
        {
            // Returning null is what IXmlSerializable expects from GetSchema.
            return null;
        }

        public void ReadXml(XmlReader reader)
        {
            // IsEmptyElement must be read before Read moves off the start element; an empty row
            // element adds no fields. Existing fields are kept, and a duplicate key throws
            // ArgumentException from Add.
            bool empty = reader.IsEmptyElement;
            reader.Read();

            if (empty)
            {
                return;
            }

            // MoveToContent skips whitespace that a reader reports between the items.
            while(reader.MoveToContent() != XmlNodeType.EndElement)
            {
                // A missing or empty key or type attribute throws FormatException.
                string key = ReadAttribute(reader, "key");
                string type = ReadAttribute(reader, "type");
                // This steps into the item's value element, or past the item when it is the empty
                // element written for null.
                reader.Read();
                object value = DeserializeValue(reader, type);
                _fields.Add(key, value);
            }
            reader.ReadEndElement();
        }

        private static object DeserializeValue(XmlReader reader, string typeName)
        {
            if(typeName == NullValue)
            {
                return null;
            }

            // Deserialize reads the value's root element as XmlSerializer wrote it for that same
            // type.
            var xmlSerializer = new XmlSerializer(ResolveValueType(typeName));
            var value = xmlSerializer.Deserialize(reader);
            // Consumes the item end tag, after any whitespace before it, and MoveToContent then
            // skips whitespace to the next item or the row end.
            reader.MoveToContent();
            reader.Read();
            reader.MoveToContent();
            return value;
        }

        private static Type ResolveValueType(string typeName)
        {
            // Assembly names resolve only against the core library and this model's assembly. An
            // unresolved name raises FormatException.
            // The type resolver looks a name without assembly up as Type.GetType does (Mono calls it
            // for such names too, and a null one throws NullReferenceException there).
            var type = Type.GetType(typeName, ResolveValueAssembly, (assembly, name, ignoreCase) => assembly != null ? assembly.GetType(name, false, ignoreCase) : Type.GetType(name, false, ignoreCase));
            if (type == null)
            {
                throw new FormatException("Okänd typ " + typeName);
            }
            return type;
        }

        private static Assembly ResolveValueAssembly(AssemblyName name)
        {
            // Only the simple name is compared, case-insensitively, while version, culture and key
            // are ignored.
            foreach (var assembly in new[] { typeof(object).Assembly, typeof(DraravoRow).Assembly })
            {
                if (string.Equals(name.Name, assembly.GetName().Name, StringComparison.OrdinalIgnoreCase))
                {
                    return assembly;
                }
            }
            return null;
        }

        private static string ReadAttribute(XmlReader reader, string name)
        {
            string str = reader.GetAttribute(name);
            if(string.IsNullOrEmpty(str))
            {
                throw new FormatException("Hittade inte attributet " + name);
            }
            return str;
        }

        public void WriteXml(XmlWriter writer)
        {
            // Only item elements are written, since the enclosing row element belongs to the
            // caller, while ReadXml consumes that element's start and end itself.
            foreach (var entry in _fields)
            {
                writer.WriteStartElement("item");
                writer.WriteAttributeString("key", entry.Key);

                if(entry.Value == null)
                {
                    writer.WriteAttributeString("type", NullValue);
                }
                else
                {
                    // FullName carries no assembly, so reading goes through the resolver's
                    // no-assembly branch. Generic arguments inside FullName are assembly-qualified
                    // and reach ResolveValueAssembly.
                    writer.WriteAttributeString("type", entry.Value.GetType().FullName);
                    var serializer = new XmlSerializer(entry.Value.GetType());
                    serializer.Serialize(writer, entry.Value);
                }
                writer.WriteEndElement();
            }
        }
    }
}
