/*
 * A protobuf-net TypeModel subclass holding one static table that maps types to integers.
 */
using System;
using System.Collections.Generic;

using ProtoBuf.Meta;

namespace com.zenmera.ralrorex
{
    public sealed partial class DataModelSerializer : TypeModel
    {
        /// <summary>
        /// Static, so every instance shares this one table.
        /// </summary>
        private static readonly Dictionary<Type, int> knownTypes;

        public DataModelSerializer()
        {
        }
    }
}
