/*
 * Builds a tree of Dictionary<string, object> and List<object> from a JSON file by walking LitJson
 * tokens one at a time. Read resets its state and then hands each token to StartScope or AddItem.
 * These attach each new container or scalar to the container that is currently open, and a stack
 * keeps the enclosing containers. The result is the outermost container, or null if the file is
 * missing or reading throws.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

namespace Assets.Scripts.Base.Util
{
	public class JsonReaderHelper
	{
		public JsonReaderHelper()
		{
		}

		public object Read(string fileName)
		{
			if (!File.Exists(fileName))
			{
				return null;
			}
			// Resetting the fields here lets one instance read several files in turn.
			this.mapStack = new Stack<object>();
			this.currentScope = null;
			this.key = null;
			try
			{
				using (StreamReader streamReader = new StreamReader(fileName))
				{
					JsonReader jsonReader = new JsonReader(streamReader);
					while (jsonReader.Read())
					{
						switch (jsonReader.Token)
						{
						case JsonToken.PropertyName:
							// The name is held until the next value or container start, and
							// AddItem then stores that item under it.
							this.key = (string)jsonReader.Value;
							break;
						case JsonToken.ObjectStart:
							this.StartScope(new Dictionary<string, object>());
							break;
						case JsonToken.ObjectEnd:
							if (this.mapStack.Count > 0)
							{
								// Popping restores the parent container. At the outermost end the
								// stack is empty, so currentScope stays on the root, which Read
								// returns.
								this.currentScope = this.mapStack.Pop();
							}
							break;
						case JsonToken.ArrayStart:
							this.StartScope(new List<object>());
							break;
						case JsonToken.ArrayEnd:
							if (this.mapStack.Count > 0)
							{
								this.currentScope = this.mapStack.Pop();
							}
							break;
						default:
							this.AddItem(jsonReader.Value);
							break;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// After a failure, null is returned rather than a partial container.
				Debug.LogError("JsonReaderHelper Exception: " + ex.Message + " " + ex.StackTrace);
				return null;
			}
			return this.currentScope;
		}

		private void StartScope(object newScope)
		{
			// The root container has no parent, so it is neither pushed nor added; it only becomes
			// the current scope.
			if (this.currentScope != null)
			{
				this.mapStack.Push(this.currentScope);
				this.AddItem(newScope);
			}
			this.currentScope = newScope;
		}

		private void AddItem(object item)
		{
			// A top-level scalar with no open container is dropped, so Read returns null for such
			// a file.
			if (this.currentScope != null)
			{
				// Inside an object the last property name is the key, so a repeated name
				// overwrites the earlier value.
				if (this.currentScope is List<object>)
				{
					((List<object>)this.currentScope).Add(item);
				}
				else
				{
					((Dictionary<string, object>)this.currentScope)[this.key] = item;
				}
			}
		}

		private Stack<object> mapStack = new Stack<object>();

		private object currentScope;

		private string key;
	}
}
