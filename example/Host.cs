using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
	/// <summary>Takes one command a line (load, frames, call, key, mouse, enter/exit/collide, set, show, prefs, app, quit).</summary>
	public class Host
	{
		private static readonly Assembly game = typeof(ManageDialog).Assembly;

		public bool Execute(string line)
		{
			string[] w = System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
			if (w.Length == 0 || w[0].StartsWith("#")) return true;
			try
			{
				switch (w[0])
				{
					case "quit": PlayerPrefs.Save(); return false;
					case "load": Engine.Load(w[1]); break;
					case "frames":
						float seconds = w.Length > 2 ? float.Parse(w[2], CultureInfo.InvariantCulture) : 0.02f;
						for (int i = 0; i < int.Parse(w[1]); i++) Engine.Frame(seconds);
						break;
					case "call": Call(w); break;
					case "key": Input.QueueKey(Enum.Parse<KeyCode>(w[1])); break;
					case "mouse": Input.QueueMouse(w[1], Number(w[2]), Number(w[3])); break;
					case "enter": Touch(w, "OnTriggerEnter"); break;
					case "exit": Touch(w, "OnTriggerExit"); break;
					case "collide": Touch(w, "OnCollisionEnter"); break;
					case "set": Set(w); break;
					case "show": Show(w.Length > 1 ? Object(w[1]) : null); break;
					case "prefs": foreach (KeyValuePair<string, object> p in PlayerPrefs.All) Engine.Print(p.Key + " = " + Format(p.Value)); break;
					case "stats": Stats(w); break;
					case "app": Engine.Broadcast(w[1] == "focus" ? "OnApplicationFocus" : "OnApplicationPause", w[1] == "pause"); break;
					default: Engine.Print("Unknown command: " + w[0]); break;
				}
			}
			catch (TargetInvocationException e)
			{
				Engine.Print("Exception: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
			}
			catch (Exception e)
			{
				Engine.Print("Host: " + e.Message);
			}
			Engine.FlushLoads();
			return true;
		}

		private static StatsServer.StatsServer stats;

		/// <summary>stats &lt;host&gt; [provider] [frequency] starts the stats stand-in for that host name; stats alone shows its counts.</summary>
		private static void Stats(string[] w)
		{
			if (w.Length > 1)
			{
				stats?.Dispose();
				stats = new StatsServer.StatsServer(w.Length > 2 ? int.Parse(w[2]) : 1, w.Length > 3 ? int.Parse(w[3]) : 2);
				WWW.hosts[w[1]] = "127.0.0.1:" + stats.Port;
				Engine.Print("Stats server for " + w[1] + " on 127.0.0.1:" + stats.Port);
			}
			if (stats != null) Engine.Print("Stats requests: " + string.Join(", ", stats.Counts.Select(c => c.Key + "=" + c.Value)));
		}

		private static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		private static GameObject Object(string name)
		{
			return Engine.FindAny(name) ?? throw new ArgumentException("no object " + name);
		}

		private static Component Script(GameObject o, string type)
		{
			return o.GetComponent(type) ?? throw new ArgumentException(o.name + " has no " + type);
		}

		private static void Call(string[] w)
		{
			string[] target = w[2].Split('.');
			if (target[1].EndsWith("CallBack") || target[1] == "retourPurchaseOK")
			{
				Engine.Print("Refused: " + target[1] + " is called only by the store or ad plugin");
				return;
			}
			Engine.Starts();
			Component c = Script(Object(w[1]), target[0]);
			if (c is CamGarage garage && target[1] == "clickStarCar" && !garage.starUnlock.activeInHierarchy)
			{
				Engine.Print("Refused: clickStarCar is reached only by the star button, which is not shown");
				return;
			}
			string[] args = w.Skip(3).ToArray();
			MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == target[1] && x.GetParameters().Length == args.Length)
				?? throw new ArgumentException(target[0] + " declares no public " + target[1] + " with " + args.Length + " arguments");
			object result = m.Invoke(c, args.Select((a, i) => Convert(a, m.GetParameters()[i].ParameterType)).ToArray());
			if (m.ReturnType != typeof(void)) Engine.Print("= " + Format(result));
		}

		private static void Touch(string[] w, string message)
		{
			GameObject other = Object(w[2]);
			Collider collider = other.GetComponent<Collider>() ?? throw new ArgumentException(other.name + " has no collider");
			Object(w[1]).SendMessage(message, message == "OnCollisionEnter" ? new Collision { collider = collider } : (object)collider);
		}

		private static void Set(string[] w)
		{
			object owner = null;
			string[] target;
			string value;
			FieldInfo f;
			if (w.Length == 3)
			{
				target = w[1].Split('.');
				Type type = game.GetType(target[0]) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + target[0]) ?? throw new ArgumentException("no class " + target[0]);
				f = type.GetField(target[1], BindingFlags.Public | BindingFlags.Static);
				value = w[2];
				if (f == typeof(Config).GetField("NOADS"))
				{
					Engine.Print("Refused: NOADS is set only by a purchase");
					return;
				}
			}
			else
			{
				target = w[2].Split('.');
				owner = Script(Object(w[1]), target[0]);
				if (owner is CarInfo)
				{
					Engine.Print("Refused: a model's CarInfo is the game's own data");
					return;
				}
				f = owner.GetType().GetField(target[1], BindingFlags.Public | BindingFlags.Instance);
				value = w[3];
			}
			if (f == null && owner?.GetType().GetProperty(target[1]) is PropertyInfo p && p.DeclaringType.Assembly == typeof(GameObject).Assembly)
			{
				p.SetValue(owner, Convert(value, p.PropertyType));
				return;
			}
			if (f == null) throw new ArgumentException("no public field " + string.Join(".", target));
			f.SetValue(owner, Convert(value, f.FieldType));
		}

		/// <summary>Text to a value of the type a field or parameter wants; a class with an Id is found in the game's lists by it.</summary>
		private static object Convert(string s, Type type)
		{
			if (type == typeof(string)) return s;
			if (type == typeof(int)) return int.Parse(s);
			if (type == typeof(float)) return Number(s);
			if (type == typeof(bool)) return bool.Parse(s);
			if (type.IsEnum) return Enum.Parse(type, s);
			if (type == typeof(Vector3))
			{
				float[] v = s.Split(',').Select(Number).ToArray();
				return new Vector3(v[0], v[1], v[2]);
			}
			if (type == typeof(GameObject)) return Object(s);
			if (typeof(Component).IsAssignableFrom(type)) return Object(s).GetComponent(type);
			FieldInfo id = type.GetField("Id");
			foreach (FieldInfo list in game.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)).Where(x => x.FieldType == typeof(List<>).MakeGenericType(type)))
				foreach (object item in (IEnumerable)list.GetValue(null))
					if (id != null && id.GetValue(item).ToString() == s) return item;
			throw new ArgumentException("cannot make a " + type.Name + " of " + s);
		}

		private static void Show(GameObject only)
		{
			IEnumerable<GameObject> roots = only != null ? new[] { only } : Engine.Objects.Where(o => o.transform.parent == null);
			foreach (GameObject o in roots) Show(o, "");
		}

		private static void Show(GameObject o, string indent)
		{
			Engine.Print(indent + o.name + (o.transform.localPosition == Vector3.zero ? "" : " at " + o.transform.localPosition) + (o.activeSelf ? "" : " (inactive)") + (o.layer != 0 ? " layer=" + o.layer : "") + (o.tag != "Untagged" ? " tag=" + o.tag : ""));
			foreach (Component c in o.GetComponentsInChildren<Component>(true).Where(c => c.gameObject == o && !(c is Transform)))
			{
				IEnumerable<string> values = Members(c.GetType()).Select(m => m.Name + "=" + Format(m is FieldInfo f ? f.GetValue(c) : ((PropertyInfo)m).GetValue(c)));
				Engine.Print(indent + "  " + c.GetType().Name + (c is Behaviour b && !b.enabled ? " (disabled)" : "") + ": " + string.Join(", ", values));
			}
			foreach (Transform child in o.transform) Show(child.gameObject, indent + "    ");
		}

		private static IEnumerable<MemberInfo> Members(Type type)
		{
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) yield return f;
				if (t.Assembly != game)
					foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(p => p.GetIndexParameters().Length == 0 && p.PropertyType != typeof(Transform))) yield return p;
			}
		}

		private static string Format(object v)
		{
			if (v is UnityEngine.Object o) return o ? o.name : "null";
			if (v == null) return "null";
			if (v is string s) return "\"" + s + "\"";
			if (v is float f) return f.ToString("0.###", CultureInfo.InvariantCulture);
			if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Take(8).Select(Format)) + "]";
			return System.Convert.ToString(v, CultureInfo.InvariantCulture);
		}
	}
}
