using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace SelriTra.Models
{
	/// <summary>
	/// Defines a dictionary to pass along parameters in navigation.
	/// </summary>
	public class NavigationParameters : IEnumerable<KeyValuePair<string, object>>
	{
		/// <summary>
		/// Kept as a list, not a dictionary, so insertion order is preserved and duplicate keys are
		/// allowed.
		/// </summary>
		readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

		/// <summary>
		/// Creates a new instance of <see cref="NavigationParameters"/>
		/// </summary>
		public NavigationParameters()
		{

		}

		/// <summary>
		/// Creates a new instance of <see cref="NavigationParameters"/> based on a query string
		/// </summary>
		/// <param name="query">Query string containing the parameters.</param>
		public NavigationParameters(string query)
		{
			if (!string.IsNullOrWhiteSpace(query))
			{
				int length = query.Length;
				// A single leading '?' is skipped, so "?a=1" and "a=1" parse the same.
				int startIndex = (length > 0 && query[0] == '?') ? 1 : 0;

				for (int i = startIndex; i < length; i++)
				{
					int current = i;
					int separator = -1;

					// Scans to the next '&'; only the first '=' splits the pair, so "a=b=c" gives
					// key "a", value "b=c".
					while (i < length)
					{
						char ch = query[i];
						if (ch == '=')
						{
							if (separator < 0)
								separator = i;
						}
						else if (ch == '&')
						{
							break;
						}
						i++;
					}

					string key = null;
					string value;
					if (separator >= 0)
					{
						key = query.Substring(current, separator - current);
						value = query.Substring(separator + 1, i - separator - 1);
					}
					else
					{
						value = query.Substring(current, i - current);
					}

					// Segments without '=' (e.g. "flag") are dropped; "=x" gives an empty key.
					if (key != null)
						this.Add(Uri.UnescapeDataString(key), Uri.UnescapeDataString(value));
				}
			}
		}

		/// <summary>
		/// Get the parameters according to the key
		/// </summary>
		/// <returns>The parameters.</returns>
		/// <param name="key">Key.</param>
		public object this[string key]
		{
			get
			{
				// Ordinal, case-sensitive match; the first entry wins when a key repeats.
				foreach (KeyValuePair<string, object> kv in this._entries)
				{
					if (string.Compare(kv.Key, key, StringComparison.Ordinal) == 0)
						return kv.Value;
				}
				return null;
			}
		}


		/// <summary>
		/// Returns an enumerator
		/// </summary>
		/// <returns>An enumerator.</returns>
		public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
		{
			return this._entries.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// Add the specified key and value.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		public void Add(string key, object value)
		{
			_entries.Add(new KeyValuePair<string, object>(key, value));
		}

		/// <summary>
		/// Check whether it contains the specified key.
		/// </summary>
		/// <param name="key">Key.</param>
		public bool ContainsKey(string key)
		{
			foreach (KeyValuePair<string, object> kv in this._entries)
			{
				if (string.Compare(kv.Key, key, StringComparison.Ordinal) == 0)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Gets the value of the specified key 
		/// </summary>
		/// <typeparam name="T">Type</typeparam>
		/// <param name="key">Key.</param>
		public T GetValue<T>(string key)
		{
			// Conversion order: exact type, then assignable type, then Convert.ChangeType, which
			// throws for types it cannot convert.
			foreach (KeyValuePair<string, object> kv in this._entries)
			{
				if (string.Compare(kv.Key, key, StringComparison.Ordinal) == 0)
				{
					// A stored null and a missing key both give default(T).
					if (kv.Value == null)
					{
						return default(T);
					}
					else if (kv.Value.GetType() == typeof(T))
					{
						return (T)kv.Value;
					}
					else if (typeof(T).GetTypeInfo().IsAssignableFrom(kv.Value.GetType().GetTypeInfo()))
					{
						return (T)kv.Value;
					}
					else
					{
						return (T)Convert.ChangeType(kv.Value, typeof(T));
					}
				}
			}
			return default(T);
		}

		/// <summary>
		/// Attempts to get the value of the specified key.
		/// </summary>
		/// <returns><c>true</c>, if get was successfuled, <c>false</c> otherwise.</returns>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		/// <typeparam name="T">Type.</typeparam>
		public bool TryGetValue<T>(string key, out T value)
		{
			// Returns true when the key exists even if its value is null; conversion failures
			// throw rather than return false.
			foreach (KeyValuePair<string, object> kv in this._entries)
			{
				if (string.Compare(kv.Key, key, StringComparison.Ordinal) == 0)
				{
					if (kv.Value == null)
					{
						value = default(T);
					}
					else if (kv.Value.GetType() == typeof(T))
					{
						value = (T)kv.Value;
					}

					else if (typeof(T).GetTypeInfo().IsAssignableFrom(kv.Value.GetType().GetTypeInfo()))
					{
						value = (T)kv.Value;
					}
					else
					{
						value = (T)Convert.ChangeType(kv.Value, typeof(T));
					}

					return true;
				}
			}

			value = default(T);
			return false;
		}

		/// <summary>
		/// Attempts to get the value of the specified key.
		/// </summary>
		/// <returns>The get value.</returns>
		/// <param name="key">Key.</param>
		/// <typeparam name="T">Type.</typeparam>
		public T TryGetValue<T>(string key)
		{
			// A missing key yields a default pair whose Value is null, so it reads the same as a
			// stored null.
			KeyValuePair<string, object> kv = this._entries.FirstOrDefault(kvc => { return (string.Compare(kvc.Key, key, StringComparison.Ordinal) == 0); });
			if (kv.Value != null)
			{
				if (kv.Value.GetType() == typeof(T))
				{
					return (T)kv.Value;
				}
				else if (typeof(T).GetTypeInfo().IsAssignableFrom(kv.Value.GetType().GetTypeInfo()))
				{
					return (T)kv.Value;
				}
				else
				{
					return (T)Convert.ChangeType(kv.Value, typeof(T));
				}
			}
			else
			{
				return default(T);
			}
		}

		/// <summary>
		/// Gets the values of the specified key
		/// </summary>
		/// <returns>The values.</returns>
		/// <param name="key">Key.</param>
		/// <typeparam name="T">Type.</typeparam>
		public IEnumerable<T> GetValues<T>(string key)
		{
			// Every entry under the key, in insertion order; null values become default(T).
			var values = new List<T>();

			foreach (KeyValuePair<string, object> kv in this._entries)
			{
				if (string.Compare(kv.Key, key, StringComparison.Ordinal) == 0)
				{
					if (kv.Value == null)
					{
						values.Add(default(T));
					}
					else if (kv.Value.GetType() == typeof(T))
					{
						values.Add((T)kv.Value);
					}
					else if (typeof(T).GetTypeInfo().IsAssignableFrom(kv.Value.GetType().GetTypeInfo()))
					{
						values.Add((T)kv.Value);
					}
					else
					{
						values.Add((T)Convert.ChangeType(kv.Value, typeof(T)));
					}
				}
			}
			return values.AsEnumerable<T>();
		}

		/// <summary>
		/// Returns a query representation of these instances
		/// </summary>
		/// <returns>A query representation.</returns>
		public override string ToString()
		{
			// Empty parameters give "", not "?". Example: a=1, b="x y" gives "?a=1&b=x%20y".
			var args = new StringBuilder();

			if (this._entries.Count > 0)
			{
				args.Append('?');
				bool first = true;
				foreach (KeyValuePair<string, object> kv in this._entries)
				{
					if (!first)
						args.Append('&');
					else
						first = false;
					args.Append(Uri.EscapeDataString(kv.Key));
					args.Append('=');
					// A null value throws here, because ToString is called on it.
					args.Append(Uri.EscapeDataString(kv.Value.ToString()));
				}
			}
			return args.ToString();
		}

		/// <summary>
		/// Gets the number of parameters
		/// </summary>
		/// <value>The count.</value>
		public int Count => _entries.Count;


		/// <summary>
		/// Gets the keys
		/// </summary>
		/// <value>The keys.</value>
		public IEnumerable<string> Keys => _entries.Select(x => x.Key);
	}
}
