using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace Assets.Scripts.Base.Util
{
	/// <summary>
	/// Finds the saved types in the running assembly, whatever assembly version wrote the file, so
	/// data saved by an earlier build of the game still loads.
	/// </summary>
	public sealed class VersionDeserializationBinder : SerializationBinder
	{
		public override Type BindToType(string assemblyName, string typeName)
		{
			if (string.IsNullOrEmpty(assemblyName) || string.IsNullOrEmpty(typeName))
			{
				return null;
			}
			string name = new AssemblyName(assemblyName).Name;
			if (name == Assembly.GetExecutingAssembly().GetName().Name)
			{
				assemblyName = Assembly.GetExecutingAssembly().FullName;
			}
			return Type.GetType(typeName + ", " + assemblyName);
		}
	}
}
