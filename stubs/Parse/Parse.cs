// The score server's stand-in: a plain replacement for the Parse SDK and its server. The objects
// live in one JSON file that PARSE_FILE names (parse.json by default), a list of rows per class;
// it is read at first use and written after each save, and every task is complete at once. A request
// that PARSE_FAIL names (FindAsync, FirstAsync, SaveAsync) fails, as when the connection drops.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Parse
{
	public class ParseObject
	{
		readonly string className;
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();
		/// <summary>
		/// The server's row of this object; null until its first save.
		/// </summary>
		Dictionary<string, object> row;

		public ParseObject(string className)
		{
			this.className = className;
		}

		internal ParseObject(string className, Dictionary<string, object> row) : this(className)
		{
			this.row = row;
			fields = new Dictionary<string, object>(row);
		}

		public object this[string key] {
			get {
				fields.TryGetValue(key, out object value);
				return value;
			}
			set { fields[key] = value; }
		}

		/// <summary>
		/// Numbers convert, so a long stored reads as int.
		/// </summary>
		public T Get<T>(string key)
		{
			object value = this[key];
			return value is IConvertible ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : (T)value;
		}

		public static ParseQuery<ParseObject> GetQuery(string className)
		{
			return new ParseQuery<ParseObject>(className);
		}

		public Task SaveAsync()
		{
			return Server.Request("SaveAsync", () => row = Server.Save(className, fields, row));
		}
	}

	public class ParseQuery<T> where T : ParseObject
	{
		readonly string className;
		Func<ParseObject, bool> filter = o => true;
		string orderKey;
		int skip;
		int limit = int.MaxValue;

		internal ParseQuery(string className)
		{
			this.className = className;
		}

		ParseQuery<T> With(Action<ParseQuery<T>> change)
		{
			var query = (ParseQuery<T>)MemberwiseClone();
			change(query);
			return query;
		}

		ParseQuery<T> Where(Func<ParseObject, bool> condition)
		{
			return With(q => q.filter = o => filter(o) && condition(o));
		}

		public ParseQuery<T> WhereEqualTo(string key, object value)
		{
			return Where(o => Server.Compare(o[key], value) == 0);
		}

		public ParseQuery<T> WhereNotEqualTo(string key, object value)
		{
			return Where(o => Server.Compare(o[key], value) != 0);
		}

		/// <summary>
		/// A field, or "updatedAt".
		/// </summary>
		public ParseQuery<T> OrderByDescending(string key)
		{
			return With(q => q.orderKey = key);
		}

		public ParseQuery<T> Skip(int count)
		{
			return With(q => q.skip = count);
		}

		public ParseQuery<T> Limit(int count)
		{
			return With(q => q.limit = count);
		}

		IEnumerable<T> Find()
		{
			var found = Server.Rows(className).Select(row => new ParseObject(className, row)).Where(filter).ToList();
			if (orderKey != null)
				found.Sort((a, b) => Server.Compare(b[orderKey], a[orderKey]));
			return found.Skip(skip).Take(limit).Cast<T>().ToList();
		}

		public Task<IEnumerable<T>> FindAsync()
		{
			return Server.Request("FindAsync", Find);
		}

		/// <summary>
		/// Null where nothing matches.
		/// </summary>
		public Task<T> FirstAsync()
		{
			return Server.Request("FirstAsync", () => Find().FirstOrDefault());
		}
	}

	static class Server
	{
		static string file;
		static Dictionary<string, List<Dictionary<string, object>>> classes;
		static DateTime lastUpdate;

		internal static Task<R> Request<R>(string name, Func<R> work)
		{
			if ((Environment.GetEnvironmentVariable("PARSE_FAIL") ?? string.Empty).Contains(name))
				return Task.FromException<R>(new IOException("no connection to the score server"));
			return Task.FromResult(work());
		}

		internal static List<Dictionary<string, object>> Rows(string className)
		{
			string name = Environment.GetEnvironmentVariable("PARSE_FILE") ?? "parse.json";
			if (name != file) {
				file = name;
				classes = new Dictionary<string, List<Dictionary<string, object>>>();
				if (File.Exists(file)) {
					foreach (var table in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
						classes[table.Name] = table.Value.EnumerateArray().Select(row => row.EnumerateObject().ToDictionary(p => p.Name, p => Value(p.Value))).ToList();
				}
			}
			if (!classes.TryGetValue(className, out var rows))
				classes[className] = rows = new List<Dictionary<string, object>>();
			return rows;
		}

		static object Value(JsonElement element)
		{
			switch (element.ValueKind) {
				case JsonValueKind.Number:
					return element.TryGetInt64(out long l) ? l : element.GetDouble();
				case JsonValueKind.String:
					return element.GetString();
				default:
					return null;
			}
		}

		/// <summary>
		/// Gives an objectId the first time and a new updatedAt each time.
		/// </summary>
		internal static Dictionary<string, object> Save(string className, Dictionary<string, object> fields, Dictionary<string, object> row)
		{
			if (row == null) {
				fields["objectId"] = Guid.NewGuid().ToString("N").Substring(0, 10);
				row = new Dictionary<string, object>();
				Rows(className).Add(row);
			}
			DateTime now = DateTime.UtcNow;
			lastUpdate = now > lastUpdate ? now : lastUpdate.AddTicks(1);
			fields["updatedAt"] = lastUpdate.ToString("o");
			row.Clear();
			foreach (var field in fields)
				row[field.Key] = field.Value;
			File.WriteAllText(file, JsonSerializer.Serialize(classes));
			return row;
		}

		/// <summary>
		/// Numbers compare by value whatever their type, then strings; null is the least.
		/// </summary>
		internal static int Compare(object a, object b)
		{
			if (a == null || b == null)
				return (a == null ? 0 : 1) - (b == null ? 0 : 1);
			if (a is string || b is string)
				return string.CompareOrdinal(a.ToString(), b.ToString());
			return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
		}
	}
}
