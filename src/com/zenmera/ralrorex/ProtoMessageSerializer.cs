/*
 * Maps protobuf wire data onto plain objects by reflection. ProtoMessageSerializer<T> sends an
 * enum straight to one varint and any other T to ProtoMessage. ProtoMessage builds a tag-sorted
 * table of accessors once per type, under a lock. Read loops over field headers and looks each tag
 * up in that table; Write walks the table in ascending tag order. Nested messages recurse through
 * ReadValue and WriteValue inside a sub-item, so the same tables serve every depth.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using ProtoBuf;

namespace com.zenmera.ralrorex
{
    /// <summary>
    /// The base of every named serializer that DataModelSerializer calls (PBFooSerializer.Read and
    /// .Write). It reads and writes the [ProtoMember] fields and properties of T: integers, bools,
    /// floats, strings, bytes, enums, nested [ProtoContract] messages, and lists or arrays of them.
    /// A member with a bool xxxSpecified beside it is written when that flag is set or its value is
    /// not the default; every other member when it is not the default. Reading sets the flag.
    /// </summary>
    public abstract class ProtoMessageSerializer<T>
    {
        /// <summary>
        /// For an enum T, obj is ignored and the value is one Int32 converted to T. For a message,
        /// a non-null obj is filled in place and returned.
        /// </summary>
        public static T Read(T obj, ProtoReader reader)
        {
            if (typeof(T).IsEnum)
            {
                return (T)Enum.ToObject(typeof(T), reader.ReadInt32());
            }
            return (T)ProtoMessage.Read(typeof(T), obj, reader);
        }

        /// <summary>
        /// For an enum, only the value is written as an Int32; no field header is written here.
        /// </summary>
        public static void Write(T obj, ProtoWriter writer)
        {
            if (typeof(T).IsEnum)
            {
                ProtoWriter.WriteInt32(Convert.ToInt32(obj), writer);
                return;
            }
            ProtoMessage.Write(obj, writer);
        }
    }

    /// <summary>
    /// The reflection behind ProtoMessageSerializer: one table of [ProtoMember] tags per type.
    /// </summary>
    internal static class ProtoMessage
    {
        /// <summary>
        /// ItemType is set only for repeated members, meaning arrays other than byte[] and
        /// List&lt;&gt;. IsArray tells Append which of the two it must grow. The Specified
        /// accessors stay null when the type has no xxxSpecified member.
        /// </summary>
        private sealed class Member
        {
            public int Tag;
            public Type Type;
            public Type ItemType;
            public bool IsArray;
            public Func<object, object> Get;
            public Action<object, object> Set;
            public Func<object, bool> GetSpecified;
            public Action<object, bool> SetSpecified;
        }

        private static readonly Dictionary<Type, SortedList<int, Member>> tables = new Dictionary<Type, SortedList<int, Member>>();

        /// <summary>
        /// Lookup and build both run under the lock, so a type's table is built once even across
        /// threads. Only instance fields and properties with [ProtoMember] are kept. Because the
        /// table is keyed by tag, a duplicate tag keeps the last member seen. Write emits in key
        /// order: members declared with tags 3, 1, 2 come out as 1, 2, 3.
        /// </summary>
        private static SortedList<int, Member> TableOf(Type type)
        {
            lock (tables)
            {
                SortedList<int, Member> table;
                if (tables.TryGetValue(type, out table))
                {
                    return table;
                }
                table = new SortedList<int, Member>();
                const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
                foreach (MemberInfo info in type.GetMembers(flags))
                {
                    ProtoMemberAttribute attr = info.GetCustomAttribute<ProtoMemberAttribute>();
                    if (attr == null || !(info is FieldInfo || info is PropertyInfo))
                    {
                        continue;
                    }
                    Member member = new Member { Tag = attr.Tag };
                    Bind(info, out member.Type, out member.Get, out member.Set);
                    // byte[] is one length-delimited value, not a repeated field of bytes.
                    if (member.Type != typeof(byte[]) && member.Type.IsArray)
                    {
                        member.IsArray = true;
                        member.ItemType = member.Type.GetElementType();
                    }
                    else if (member.Type.IsGenericType && member.Type.GetGenericTypeDefinition() == typeof(List<>))
                    {
                        // Only a member declared as List<> is repeated; any other generic type
                        // takes the single-value path.
                        member.ItemType = member.Type.GetGenericArguments()[0];
                    }
                    // The flag is looked up by name, property before field, so a member count
                    // pairs with countSpecified. Its value is unboxed to bool.
                    MemberInfo specified = (MemberInfo)type.GetProperty(info.Name + "Specified", flags) ?? type.GetField(info.Name + "Specified", flags);
                    if (specified != null)
                    {
                        Type flagType;
                        Func<object, object> get;
                        Action<object, object> set;
                        Bind(specified, out flagType, out get, out set);
                        member.GetSpecified = o => (bool)get(o);
                        member.SetSpecified = (o, v) => set(o, v);
                    }
                    table[member.Tag] = member;
                }
                tables[type] = table;
                return table;
            }
        }

        /// <summary>
        /// A property without a getter reads as null, which Write skips. One without a setter drops
        /// whatever is read into it.
        /// </summary>
        private static void Bind(MemberInfo info, out Type type, out Func<object, object> get, out Action<object, object> set)
        {
            FieldInfo field = info as FieldInfo;
            if (field != null)
            {
                type = field.FieldType;
                get = field.GetValue;
                set = field.SetValue;
            }
            else
            {
                PropertyInfo property = (PropertyInfo)info;
                type = property.PropertyType;
                get = property.CanRead ? property.GetValue : o => null;
                set = property.CanWrite ? property.SetValue : (o, v) => { };
            }
        }

        /// <summary>
        /// Reads until ReadFieldHeader returns 0, which marks the end of the message or sub-item.
        /// Unknown tags are skipped. A null obj becomes a new instance, even through a non-public
        /// constructor. Otherwise, fields absent from the data keep their current values. Every
        /// field read sets its Specified flag, even when the value is the default.
        /// </summary>
        public static object Read(Type type, object obj, ProtoReader reader)
        {
            if (obj == null)
            {
                obj = Activator.CreateInstance(type, true);
            }
            SortedList<int, Member> table = TableOf(type);
            int tag;
            while ((tag = reader.ReadFieldHeader()) > 0)
            {
                Member member;
                if (!table.TryGetValue(tag, out member))
                {
                    reader.SkipField();
                    continue;
                }
                if (member.ItemType == null)
                {
                    // The current value is passed in, so a nested message that is already present
                    // is merged into rather than replaced.
                    member.Set(obj, ReadValue(member.Type, member.Get(obj), reader));
                }
                else
                {
                    IList items = new List<object>();
                    // A length-delimited field with a numeric or enum item type is a packed run.
                    // For example, tag 4 with bytes holding three varints gives three items. Any
                    // other field carries one item per occurrence.
                    if (reader.WireType == WireType.String && IsPackable(member.ItemType))
                    {
                        SubItemToken token = ProtoReader.StartSubItem(reader);
                        while (ProtoReader.HasSubValue(WireTypeOf(member.ItemType), reader))
                        {
                            items.Add(ReadValue(member.ItemType, null, reader));
                        }
                        ProtoReader.EndSubItem(token, reader);
                    }
                    else
                    {
                        items.Add(ReadValue(member.ItemType, null, reader));
                    }
                    // Items are appended, so reading into an existing obj keeps the old entries
                    // and adds the new ones.
                    Append(obj, member, items);
                }
                if (member.SetSpecified != null)
                {
                    member.SetSpecified(obj, true);
                }
            }
            return obj;
        }

        /// <summary>
        /// An array can't grow, so a new one is built and the old one copied into it. An array of 2
        /// receiving 3 items becomes a new array of 5, with the old items at 0..1 and the new at
        /// 2..4. A null list is created with its parameterless constructor and then filled in
        /// place.
        /// </summary>
        private static void Append(object obj, Member member, IList items)
        {
            if (member.IsArray)
            {
                Array old = (Array)member.Get(obj);
                int count = old == null ? 0 : old.Length;
                Array grown = Array.CreateInstance(member.ItemType, count + items.Count);
                if (old != null)
                {
                    Array.Copy(old, grown, count);
                }
                for (int i = 0; i < items.Count; i++)
                {
                    grown.SetValue(items[i], count + i);
                }
                member.Set(obj, grown);
                return;
            }
            IList list = (IList)member.Get(obj);
            if (list == null)
            {
                list = (IList)Activator.CreateInstance(member.Type);
                member.Set(obj, list);
            }
            foreach (object item in items)
            {
                list.Add(item);
            }
        }

        /// <summary>
        /// Nullable&lt;T&gt; is read as T. byte[] is read whole. Any type outside the switch is
        /// taken as a nested message, read between StartSubItem and EndSubItem so that Read's
        /// header loop stops at the sub-item's end. old is used only in that nested case.
        /// </summary>
        private static object ReadValue(Type type, object old, ProtoReader reader)
        {
            Type inner = Nullable.GetUnderlyingType(type);
            if (inner != null)
            {
                type = inner;
            }
            if (type.IsEnum)
            {
                return Enum.ToObject(type, reader.ReadInt32());
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: return reader.ReadBoolean();
                case TypeCode.Byte: return reader.ReadByte();
                case TypeCode.SByte: return reader.ReadSByte();
                case TypeCode.Int16: return reader.ReadInt16();
                case TypeCode.UInt16: return reader.ReadUInt16();
                case TypeCode.Int32: return reader.ReadInt32();
                case TypeCode.UInt32: return reader.ReadUInt32();
                case TypeCode.Int64: return reader.ReadInt64();
                case TypeCode.UInt64: return reader.ReadUInt64();
                case TypeCode.Single: return reader.ReadSingle();
                case TypeCode.Double: return reader.ReadDouble();
                case TypeCode.String: return reader.ReadString();
            }
            if (type == typeof(byte[]))
            {
                return ProtoReader.AppendBytes(null, reader);
            }
            SubItemToken token = ProtoReader.StartSubItem(reader);
            object value = Read(type, old, reader);
            ProtoReader.EndSubItem(token, reader);
            return value;
        }

        /// <summary>
        /// A null member is never written. Each non-null item of a repeated member is written as
        /// its own field, so packed input is written back unpacked. A scalar equal to its default
        /// is skipped unless its flag is set. For example, int 0 is left out, but with
        /// countSpecified true it is written as 0.
        /// </summary>
        public static void Write(object obj, ProtoWriter writer)
        {
            if (obj == null)
            {
                return;
            }
            foreach (Member member in TableOf(obj.GetType()).Values)
            {
                object value = member.Get(obj);
                if (value == null)
                {
                    continue;
                }
                if (member.ItemType != null)
                {
                    foreach (object item in (IEnumerable)value)
                    {
                        if (item != null)
                        {
                            WriteValue(member.Tag, item, writer);
                        }
                    }
                }
                else if (member.GetSpecified != null ? member.GetSpecified(obj) || !IsDefault(value) : !IsDefault(value))
                {
                    WriteValue(member.Tag, value, writer);
                }
            }
        }

        /// <summary>
        /// Compares against a new default of the runtime type, meaning 0, false or the zero enum
        /// value. Strings, byte[] and messages never count as default, so an empty string is still
        /// written.
        /// </summary>
        private static bool IsDefault(object value)
        {
            Type type = value.GetType();
            if (type.IsEnum || type.IsPrimitive)
            {
                return value.Equals(Activator.CreateInstance(type));
            }
            return false;
        }

        private static bool IsPackable(Type type)
        {
            return type.IsEnum || type.IsPrimitive;
        }

        /// <summary>
        /// float and double use fixed widths. Other numbers, bools and enums use varint. Strings,
        /// bytes and messages are length-delimited.
        /// </summary>
        private static WireType WireTypeOf(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(float))
            {
                return WireType.Fixed32;
            }
            if (type == typeof(double))
            {
                return WireType.Fixed64;
            }
            return IsPackable(type) ? WireType.Variant : WireType.String;
        }

        /// <summary>
        /// The header's wire type comes from the runtime type, so a boxed Nullable is written as
        /// its underlying value. A message recurses into Write between StartSubItem and EndSubItem.
        /// </summary>
        private static void WriteValue(int tag, object value, ProtoWriter writer)
        {
            Type type = value.GetType();
            ProtoWriter.WriteFieldHeader(tag, WireTypeOf(type), writer);
            if (type.IsEnum)
            {
                ProtoWriter.WriteInt32(Convert.ToInt32(value), writer);
                return;
            }
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Boolean: ProtoWriter.WriteBoolean((bool)value, writer); return;
                case TypeCode.Byte: ProtoWriter.WriteByte((byte)value, writer); return;
                case TypeCode.SByte: ProtoWriter.WriteSByte((sbyte)value, writer); return;
                case TypeCode.Int16: ProtoWriter.WriteInt16((short)value, writer); return;
                case TypeCode.UInt16: ProtoWriter.WriteUInt16((ushort)value, writer); return;
                case TypeCode.Int32: ProtoWriter.WriteInt32((int)value, writer); return;
                case TypeCode.UInt32: ProtoWriter.WriteUInt32((uint)value, writer); return;
                case TypeCode.Int64: ProtoWriter.WriteInt64((long)value, writer); return;
                case TypeCode.UInt64: ProtoWriter.WriteUInt64((ulong)value, writer); return;
                case TypeCode.Single: ProtoWriter.WriteSingle((float)value, writer); return;
                case TypeCode.Double: ProtoWriter.WriteDouble((double)value, writer); return;
                case TypeCode.String: ProtoWriter.WriteString((string)value, writer); return;
            }
            if (type == typeof(byte[]))
            {
                ProtoWriter.WriteBytes((byte[])value, writer);
                return;
            }
            SubItemToken token = ProtoWriter.StartSubItem(value, writer);
            Write(value, writer);
            ProtoWriter.EndSubItem(token, writer);
        }
    }
}
